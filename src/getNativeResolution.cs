/*
 * At Start, saves the current screen width and height into PlayerPrefs as the native resolution.
 */
using UnityEngine;

[System.Serializable]
public class getNativeResolution : MonoBehaviour {
	
	public getNativeResolution () {}
	
	public virtual void Start () {
		PlayerPrefs.SetInt("nativeScreenWidth",Screen.width);
		PlayerPrefs.SetInt("nativeScreenHeight",Screen.height);
	}
}
