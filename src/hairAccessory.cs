/*
 * Toggles one accessory prop: index 1 shows it, 2 hides it, and any other index leaves it as it
 * was.
 */
using UnityEngine;

[System.Serializable]
public class hairAccessory : MonoBehaviour {
	
	public GameObject myHair;
	public GameObject prop1;
	
	public hairAccessory () {}
	
	public virtual void updateProp (int propIndex) {
		if(propIndex == 1) {
			this.prop1.SetActive(true);
		}else if(propIndex == 2) {
			this.prop1.SetActive(false);
			}
	}
}
