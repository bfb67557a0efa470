using System;
using UnityEngine;

[Serializable]
public class InitialListenerVolume : MonoBehaviour
{
	public void Start()
{
	// 12345 marks an earlier run; until then the listener volume stays at its default instead of
	// reading an unset float, which is 0.
	if(PlayerPrefs.GetInt("openedYet") == 12345){//It is not first time opening game
		AudioListener.volume = PlayerPrefs.GetFloat("audioLevel");
	}
}
}
