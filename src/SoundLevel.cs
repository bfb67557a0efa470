/// <summary>
/// Saves audioLevel to player preferences under "audioLevel". It then sets it as the global
/// AudioListener volume, which scales all game audio.
/// </summary>
[System.Serializable]
public class SoundLevel : UnityEngine.MonoBehaviour
{
	public float audioLevel = 1;
	public virtual void audioLevelAdjust ()
	{
		UnityEngine.PlayerPrefs.SetFloat ("audioLevel", audioLevel);
		UnityEngine.AudioListener listener = UnityEngine.GameObject.FindWithTag ("MainCamera").GetComponent (typeof(UnityEngine.AudioListener)) as UnityEngine.AudioListener;
		UnityEngine.AudioListener.volume = audioLevel;
	}
}
