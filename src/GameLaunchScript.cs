using System;
using UnityEngine;

[Serializable]
public class GameLaunchScript : MonoBehaviour
{
	public void Awake(){
		// Set in Awake so the cap applies before any Start runs.
		Application.targetFrameRate = 60;
	}
	public void Start()
	{
	//Apply the lowest quality level, then open the title screen
	QualitySettings.SetQualityLevel(0, false);
	// The level name must be in the build settings.
	Application.LoadLevel("Title");
}
}
