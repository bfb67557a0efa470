using UnityEngine; 

/// <summary>
/// Does nothing at runtime. Mouse events are turned off in the editor instead.
/// </summary>
[System.Serializable]
public class disableNGUIMouseEventsonDeploy : MonoBehaviour{
	
	public UICamera NGUIcameraComponent;
	
	// Use this for initialization
	public virtual void  Start (){
		//this script is not functional.
		//disabling mouse events is done through object context menu, at bottom, in edit mode.
		//turrns off 'eventReceiverMask' for shouldraycast function
	}
}
