/// <summary>
/// Computes a uniform control scale. It multiplies scaleFactor by a size factor read from player
/// preferences. The key is chosen by whether the stored "isIpad" value equals 1111 and whether
/// "customizedControls" is nonzero. updateScale applies the result to the transform's local scale.
/// getTargetSize only stores it in targetSize.
/// </summary>
[System.Serializable]
public class actualControlSize : UnityEngine.MonoBehaviour
{
	public float scaleFactor = 2;
	public UnityEngine.Vector3 targetSize;
	public virtual void updateScale ()
	{
		float globalScale = 1;
		// Any other value, including a missing key (GetInt returns 0), selects the non-iPad keys.
		if (UnityEngine.PlayerPrefs.GetInt ("isIpad") == 1111) {
			if (UnityEngine.PlayerPrefs.GetInt ("customizedControls") == 0) {
				// A missing float key reads as 0 and gives a scale of zero.
				globalScale = UnityEngine.PlayerPrefs.GetFloat ("controlSizeFactorIpad");
			} else {
				globalScale = UnityEngine.PlayerPrefs.GetFloat ("customControlSizeFactorIpad");
			}
		} else {
			if (UnityEngine.PlayerPrefs.GetInt ("customizedControls") == 0) {
				globalScale = UnityEngine.PlayerPrefs.GetFloat ("controlSizeFactor");
			} else {
				globalScale = UnityEngine.PlayerPrefs.GetFloat ("customControlSizeFactor");
			}
		}
		// Example: a factor of 0.8 with scaleFactor 2 gives (1.6, 1.6, 1). Z stays 1.
		transform.localScale = new UnityEngine.Vector3 (globalScale * scaleFactor, globalScale * scaleFactor, 1);
	}

	/// <summary>
	/// Uses the same key selection as updateScale, so any key change must be made in both methods.
	/// </summary>
	public virtual void getTargetSize ()
	{
		float globalScale = 1;
		if (UnityEngine.PlayerPrefs.GetInt ("isIpad") == 1111) {
			if (UnityEngine.PlayerPrefs.GetInt ("customizedControls") == 0) {
				globalScale = UnityEngine.PlayerPrefs.GetFloat ("controlSizeFactorIpad");
			} else {
				globalScale = UnityEngine.PlayerPrefs.GetFloat ("customControlSizeFactorIpad");
			}
		} else {
			if (UnityEngine.PlayerPrefs.GetInt ("customizedControls") == 0) {
				globalScale = UnityEngine.PlayerPrefs.GetFloat ("controlSizeFactor");
			} else {
				globalScale = UnityEngine.PlayerPrefs.GetFloat ("customControlSizeFactor");
			}
		}

		targetSize = new UnityEngine.Vector3 (globalScale * scaleFactor, globalScale * scaleFactor, 1);
	}
}
