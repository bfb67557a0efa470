/*
 * Makes two NGUI checkboxes for large and small device size act as a pair and writes the matching
 * control-layout preferences. Update reads both boxes each frame and compares them with the
 * previous frame. On a change it checks one box, clears the other and calls setPrefLarge or
 * setPrefSmall; unchecking the selected box checks it again. Start forces the large choice when
 * titleController reports an Amazon Kindle.
 */
using UnityEngine; 

[System.Serializable]
public class deviceSizeManager : MonoBehaviour{
	
	public UICheckbox largeSizeCheckbox;
	public UICheckbox smallSizeCheckbox;
	public bool largeChecked;
	public bool smallChecked;
	private bool lastLargeChecked;
	private bool lastSmallChecked;
	public bool largeStateChange;
	public bool smallStateChange;
	public titleScreenControl titleController;
	public UILabel kindleLabel;
	
	/// <summary>
	/// Because this starts true and both last values start false, the first Update treats a box
	/// that begins checked as newly checked and writes its prefs.
	/// </summary>
	public deviceSizeManager (){
		smallStateChange = true;
	}
	
	public virtual void  Start (){
		if(titleController.isAmazonKindle)
		{
			smallChecked = false;
			smallSizeCheckbox.isChecked = false;
			largeChecked = true;
			largeSizeCheckbox.isChecked = true;
			// On the next Update, large still differs from the false last value, so setPrefLarge
			// runs again and the small box is cleared again.
			setPrefLarge();
			kindleLabel.text = "(Kindle, etc.)".ToString();
		}
		
	}
	
	public virtual void  Update (){
		largeChecked = largeSizeCheckbox.isChecked;
		smallChecked = smallSizeCheckbox.isChecked;
		
		if(largeChecked != lastLargeChecked) largeStateChange = true;
		if(smallChecked != lastSmallChecked) smallStateChange = true;
		
		// The large block runs first and may set smallChecked to false; the small block then tests
		// that updated value, not what the checkbox reported.
		if(largeStateChange)
		{
			if(largeChecked && !lastLargeChecked)
			{
				smallChecked = false;
				smallSizeCheckbox.isChecked = false;
				setPrefLarge();
			}
			else if(!largeChecked && lastLargeChecked)
			{
				// A click that unchecks the selected large box puts it back, leaving the large
				// choice in place.
				smallChecked = false;
				smallSizeCheckbox.isChecked = false;
				largeChecked = true;
				largeSizeCheckbox.isChecked = true;
				setPrefLarge();
			}
			
			largeStateChange = false;
		}
		
		if(smallStateChange)
		{
			if(smallChecked && !lastSmallChecked)
			{
				largeChecked = false;
				largeSizeCheckbox.isChecked = false;
				setPrefSmall();
			}
			else if(!smallChecked && lastSmallChecked)
			{
				largeChecked = false;
				largeSizeCheckbox.isChecked = false;
				smallChecked = true;
				smallSizeCheckbox.isChecked = true;
				setPrefSmall();
			}
			
			smallStateChange = false;
		}
		
		// These are stored after both blocks, so checkbox changes made by code in this frame are
		// not seen as user changes next frame.
		lastLargeChecked = largeChecked;
		lastSmallChecked = smallChecked;
	}
	
	/// <summary>
	/// Writes the large layout only to keys ending in "Ipad" and leaves the small keys as they
	/// were. isIpad 1111 is the value deviceSizeOptions.Start checks.
	/// </summary>
	public virtual void  setPrefLarge (){
		PlayerPrefs.SetFloat("controlSizeFactorIpad", 0.30f); //0.53 for ps3 tablet?	
		PlayerPrefs.SetFloat("analogOffsetXipad", 106.0f);
		PlayerPrefs.SetFloat("analogOffsetYipad", 106.0f);
		PlayerPrefs.SetFloat("sliceOffsetXipad", -85f);
		PlayerPrefs.SetFloat("sliceOffsetYipad", 166f);
		PlayerPrefs.SetFloat("topspinOffsetXipad", -85f);
		PlayerPrefs.SetFloat("topspinOffsetYipad", 58f);
		
		PlayerPrefs.SetFloat("customControlSizeFactorIpad", 0.30f); //0.53 for ps3 tablet?	
		PlayerPrefs.SetFloat("customAnalogOffsetXipad", 106.0f);
		PlayerPrefs.SetFloat("customAnalogOffsetYipad", 106.0f);
		PlayerPrefs.SetFloat("customSliceOffsetXipad", -85f);
		PlayerPrefs.SetFloat("customSliceOffsetYipad", 166f);
		PlayerPrefs.SetFloat("customTopspinOffsetXipad", -85f);
		PlayerPrefs.SetFloat("customTopspinOffsetYipad", 58f);
		
		PlayerPrefs.SetInt("isIpad", 1111);   	//set to 1111 if isIpad, 2222 if not //poor naming choice, doesn't really matter that it is an ipad
		PlayerPrefs.SetInt("ballSize", 0); //0 is large, 1 is small + non large player has better graphics
		PlayerPrefs.SetInt("cameraPref", 1);
	}
	
	public virtual void  setPrefSmall (){
		PlayerPrefs.SetFloat("controlSizeFactor", 0.5f);
		PlayerPrefs.SetFloat("analogOffsetX", 150.0f);
		PlayerPrefs.SetFloat("analogOffsetY", 182.0f);
		PlayerPrefs.SetFloat("sliceOffsetX", -80.0f);
		PlayerPrefs.SetFloat("sliceOffsetY", 289.0f);
		PlayerPrefs.SetFloat("topspinOffsetX", -80.0f);
		PlayerPrefs.SetFloat("topspinOffsetY", 109.0f);
		
		PlayerPrefs.SetFloat("customControlSizeFactor", 0.5f);
		PlayerPrefs.SetFloat("customAnalogOffsetX", 150.0f);
		PlayerPrefs.SetFloat("customAnalogOffsetY", 182.0f);
		PlayerPrefs.SetFloat("customSliceOffsetX", -80.0f);
		PlayerPrefs.SetFloat("customSliceOffsetY", 289.0f);
		PlayerPrefs.SetFloat("customTopspinOffsetX", -80.0f);
		PlayerPrefs.SetFloat("customTopspinOffsetY", 109.0f);
		
		PlayerPrefs.SetInt("isIpad", 2222);   	//set to 1111 if isIpad, 2222 if not //poor naming choice, doesn't really matter that it is an ipad
		PlayerPrefs.SetInt("ballSize", 1); //0 is large, 1 is small + non large player has better graphics
		PlayerPrefs.SetInt("cameraPref", 1);
	}
}
