/*
 * Sends the loadCareerScene event to a PlayMaker FSM when Escape, which is also the Android back
 * key, is released.
 */
using UnityEngine;

[System.Serializable]
public class loadCareerFromBackButton : MonoBehaviour {
	
	public PlayMakerFSM loadSceneFSM;
	
	public loadCareerFromBackButton () {}
	
	public virtual void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			this.loadSceneFSM.Fsm.Event("loadCareerScene");
		}
	}
}
