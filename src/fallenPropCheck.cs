/*
 * Reports whether every listed prop has fallen by reading each prop's fallenProp flag whenever
 * checkFallenStuff is called. Start caches the array length, so checks must come after Start.
 */
using UnityEngine;

[System.Serializable]
public class fallenPropCheck : MonoBehaviour {
	
	public GameObject[] fallenStuff;
	private int fallenStuffLength;
	public bool allFallen;
	
	public fallenPropCheck () {}
	
	public virtual void Start () {
		this.fallenStuffLength = this.fallenStuff.Length;
		}
	
	public virtual void checkFallenStuff () {
		int stuffFallen = 0;
		int i = 0;
		fallenProp fallenPropScript = null;
		
		for(i=0; i < this.fallenStuffLength; i++) {
			if(this.fallenStuff[i] != null) {
				fallenPropScript = this.fallenStuff[i].GetComponent<fallenProp>();
				// Counts props still standing, despite the variable name; null entries are skipped
				// and so count as fallen.
				if(fallenPropScript.fallen == false) {
					stuffFallen++;
				}
			}
		}
		
		// An empty or all-null array leaves the count at zero and sets allFallen true.
		if(stuffFallen > 0) {
			this.allFallen = false;
		}else{
			this.allFallen = true;
		}
		
	}
}
