using UnityEngine;

[System.Serializable]
public class androidCheckObb : MonoBehaviour
{	
	// Heplper 
	public DownloadObbExample downloadScript;
	public bool isGooglePlay;

	public virtual void Start()
	{
	}

	// Update is called once per frame
	public virtual void Update()
	{
		// Polled every frame until the expansion path is found; flag false never loads Title.
		if (isGooglePlay && downloadScript.mainPathFound)
			Application.LoadLevel("Title");			
	}
}
