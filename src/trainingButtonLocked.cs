/*
 * Once, at start, locks or unlocks a training button by comparing the saved player level with
 * myFirstLevel. At or above that level, the button is enabled, the lock icon is hidden and the
 * label is opaque. Below it, the button is disabled and the label is shown at 75% alpha.
 */
using System;
[Serializable]
public class trainingButtonLocked : UnityEngine.MonoBehaviour
{
	public UISprite myLockSprite;
	public UILabel myLabel;
	public UIButton myButton;
	public int myFirstLevel;
	private bool unlocked;
	public virtual void  Start()
	{
		// A missing key reads as 0, so on a fresh save every button with myFirstLevel above 0
		// starts locked.
		int gameLevel = UnityEngine.PlayerPrefs.GetInt("player1gameLevel");
		if (gameLevel >= this.myFirstLevel)
		{
			this.unlocked = true;
		}
		else
		{
			this.unlocked = false;
		}
		if (!this.unlocked)
		{
			this.myButton.isEnabled = false;
			this.myLockSprite.enabled = true;
			((UIWidget) this.myLabel).color = new UnityEngine.Color(1f, 1f, 1f, 0.75f);
		}
		else
		{
			this.myButton.isEnabled = true;
			this.myLockSprite.enabled = false;
			((UIWidget) this.myLabel).color = new UnityEngine.Color(1f, 1f, 1f, 1f);
		}
	}
	public virtual void  Main()
	{
	}
}
