/*
 * Forwards every trigger entry on this object to hitBall on the aiStrokeControl tagged
 * "aiStrokes".
 */
using UnityEngine;

[System.Serializable]
public class aiHitTrigger : MonoBehaviour {
	 public aiStrokeControl aiStrokeScript;
	public void Start() {
		aiStrokeScript = (aiStrokeControl)GameObject.FindWithTag ("aiStrokes").GetComponent (typeof(aiStrokeControl));
	}
	public void OnTriggerEnter () {
		aiStrokeScript.hitBall ();
	}
}
