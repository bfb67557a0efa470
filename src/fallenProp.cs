/*
 * Latches fallen once local y drops below yThreshhold, checked each frame; nothing here resets it.
 */
using UnityEngine;

[System.Serializable]
public class fallenProp : MonoBehaviour {
	
	public bool fallen;
	public float yThreshhold;
	
	public fallenProp () {}
	
	public virtual void Update () {
		if(this.fallen == false) {
			if(this.transform.localPosition.y >= this.yThreshhold) {return;}
			else{
				this.fallen = true;
			}
		}
	}
}
