/*
 * Shows one of five hair objects chosen by an index from 1 to 5 and records it in activeHair.
 */
using UnityEngine;

[System.Serializable]
public class hairControl : MonoBehaviour {
	
	
	public GameObject hair1;
	public GameObject hair2;
	public GameObject hair3;
	public GameObject hair4;
	public GameObject hair5;
	public GameObject activeHair;
	
	public hairControl () {}
	
	public virtual void enableHair (int hairType) {
		// All five are hidden first so only the chosen one stays active; an index outside 1 to 5
		// leaves every hair hidden while activeHair still points at the previous choice.
		this.hair1.SetActive(false);
		this.hair2.SetActive(false);
		this.hair3.SetActive(false);
		this.hair4.SetActive(false);
		this.hair5.SetActive(false);
		
		if(hairType == 1) {
			this.hair1.SetActive(true);
			this.activeHair = this.hair1;
		}else if(hairType == 2) {
			this.hair2.SetActive(true);
			this.activeHair = this.hair2;
		}else if(hairType == 3) {
			this.hair3.SetActive(true);
			this.activeHair = this.hair3;
		}else if(hairType == 4) {
			this.hair4.SetActive(true);
			this.activeHair = this.hair4;
		}else if(hairType == 5) {
			this.hair5.SetActive(true);
			this.activeHair = this.hair5;
		}
	}
}
