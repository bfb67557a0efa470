/*
 * Shows and hides the native activity spinner, setting the small Android style before starting it.
 */
using UnityEngine;

[System.Serializable]
public class loadingIndicators : MonoBehaviour {
	
	public loadingIndicators () {}
	
	public virtual void showLoadingIndicator () {
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();
	}
	
	public virtual void hideLoadingIndicator () {
		Handheld.StopActivityIndicator();
	}
}
