/*
 * Sends the loadTitleScene event to a PlayMaker FSM when Escape, which is also the Android back
 * key, is released.
 */
using UnityEngine;

[System.Serializable]
public class loadTitleFromBackButton : MonoBehaviour {
	
	public PlayMakerFSM loadSceneFSM;
	
	public loadTitleFromBackButton () {}
	
	public virtual void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			this.loadSceneFSM.Fsm.Event("loadTitleScene");
		}
	}
}
