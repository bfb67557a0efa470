/*
 * Exposes one Inspector-assigned GameObject field; Awake performs no work.
 */
using UnityEngine;

[System.Serializable]
public class enableInEditorOnly : MonoBehaviour {
	
	public GameObject objectToEnable;
	
	public enableInEditorOnly () {}
	
	public virtual void Awake () {
	}
}
