/*
 * Syncs one UI widget on the same GameObject with a stored PlayerPrefs value chosen by keyName, on
 * Awake or whenever updateList is called again. Each key turns an integer or float preference into
 * a popup selection, a slider value, a localization key or label text. An unrecognized stored
 * integer logs a warning and leaves the widget unchanged. The component fetched depends on the
 * key, so the GameObject must carry the matching UIPopupList, UISlider, UILocalize or UILabel.
 */
using UnityEngine;

[System.Serializable]
public class getPlayerPrefOnStart : MonoBehaviour {
	
	public string keyName;
	
	public getPlayerPrefOnStart () {}
	
	public virtual void Awake () {
		this.updateList();
	}
	
	public virtual void updateList () {
		if(keyName == "cameraPref") {
			UIPopupList camList = this.GetComponent<UIPopupList>();
			// Index 0 shows BEHIND and 1 shows ABOVE; an unset key reads as 0, so it defaults to
			// BEHIND.
			if(PlayerPrefs.GetInt("cameraPref") == 0) {
				camList.selection = "BEHIND";
			}else if(PlayerPrefs.GetInt("cameraPref") == 1) {
				camList.selection = "ABOVE";
			} else {
				Debug.LogWarning("Need valid option.");
			}
		}else if(keyName == "graphicsPref") {
			UIPopupList graphicsList = this.GetComponent<UIPopupList>();
			if(PlayerPrefs.GetInt("graphicsPref") == 0) {
				graphicsList.selection = "MINIMUM";
			}else if(PlayerPrefs.GetInt("graphicsPref") == 1) {
				graphicsList.selection = "MEDIUM";
			} else if (PlayerPrefs.GetInt("graphicsPref") == 2){
				graphicsList.selection = "MAXIMUM";
			} else {
				Debug.LogWarning("Need valid option.");
			}
		}else if(keyName == "controlSizeFactor") {
			UISlider controlsSlider = this.GetComponent<UISlider>();
			
			// Only 1111 counts as the iPad flag, and any other value uses the non-iPad keys.
			// Within each branch, a customizedControls value of 0 picks the default size factor
			// and anything else picks the custom one.
			if(PlayerPrefs.GetInt("isIpad") == 1111) {
				if(PlayerPrefs.GetInt("customizedControls") == 0) {
					controlsSlider.sliderValue = PlayerPrefs.GetFloat("controlSizeFactorIpad");
				} else {
					controlsSlider.sliderValue = PlayerPrefs.GetFloat("customControlSizeFactorIpad");
				}
			}else{
				if(PlayerPrefs.GetInt("customizedControls") == 0) {
					controlsSlider.sliderValue = PlayerPrefs.GetFloat("controlSizeFactor");
				}else{
					controlsSlider.sliderValue = PlayerPrefs.GetFloat("customControlSizeFactor");
				}
			}
			// Called after sliderValue is assigned, so the slider refreshes with the loaded value.
			controlsSlider.ForceUpdate();
		} else if(keyName == "audioLevel") {
			UISlider audioSlider = this.GetComponent<UISlider>();
			
			audioSlider.sliderValue = PlayerPrefs.GetFloat("audioLevel");
		} else if(keyName == "analogOffsetX") {
		} else if(keyName == "sliceOffsetX") {
		} else if(keyName == "topspinOffsetX") {
		} else if(keyName == "ballSize") {
			UIPopupList ballSizeList = this.GetComponent<UIPopupList>();
			if(PlayerPrefs.GetInt("ballSize") == 0) {
				ballSizeList.selection = "SMALL";
			}else if(PlayerPrefs.GetInt("ballSize") == 1) {
				ballSizeList.selection = "LARGE";
			} else {
				Debug.LogWarning("Need valid option.");
			}
		} else if(keyName == "controls") {
			UIPopupList ctrlsList = this.GetComponent<UIPopupList>();
			if(PlayerPrefs.GetInt("controlsIndex") == 0) {
				ctrlsList.selection = "JOYSTICK";
			} else if(PlayerPrefs.GetInt("controlsIndex") == 1) {
				ctrlsList.selection = "PAD";
			} else {
				Debug.LogWarning("Need valid option.");
			}
		} else if(keyName == "difficultyLevel") {
			UILocalize diffLocalize = this.GetComponent<UILocalize>();
			// Indices 0, 1 and 2 map to the Easy, Medium and Hard localization keys.
			if(PlayerPrefs.GetInt("difficultyIndex") == 0) {
				diffLocalize.key = "Difficulty.Easy";
			} else if(PlayerPrefs.GetInt("difficultyIndex") == 1) {
				diffLocalize.key = "Difficulty.Medium";
			} else if(PlayerPrefs.GetInt("difficultyIndex") == 2) {
				diffLocalize.key = "Difficulty.Hard";
			} else {
				Debug.LogWarning("Need valid option.");
			}
		} else if(keyName == "gamesPerSet") {
			UIPopupList gamesPerSetList = this.GetComponent<UIPopupList>();
			int gps = PlayerPrefs.GetInt("gamesPerSet");
			
			// Out-of-range counts fall back to 4; for example, an unset key reads 0, fails the 3
			// to 6 range and shows 4.
			if(gps < 3 || gps > 6) {
				gps = 4;
			}
			gamesPerSetList.selection = gps.ToString();
		} else if(keyName == "playerName") {
			string playerNameString = PlayerPrefs.GetString("player1name");
			// The default name PLAYER1 goes through localization so it is translated, while any
			// other stored name is shown as typed.
			if(playerNameString == "PLAYER1") {
				UILocalize playerNameLocalize = this.GetComponent<UILocalize>();
				playerNameLocalize.key = "PLAYER1".ToString();
				playerNameLocalize.Localize();
			}else{
			UILabel playerNameLabel = this.GetComponent<UILabel>();
			playerNameLabel.text = PlayerPrefs.GetString("player1name");
			}
		} else if(keyName == "createOrDelete") {
			UILocalize playerCreateLocalize = this.GetComponent<UILocalize>();
			// Only the value 22222 marks a created player and shows DELETE; any other value,
			// including an unset key, shows CREATE.
			if(PlayerPrefs.GetInt("player1createdYet") != 22222) {
				playerCreateLocalize.key = "CREATE";
				}else {
				playerCreateLocalize.key = "DELETE";
				}
		} else {
			Debug.LogWarning("Need valid player pref key.");
		}
	}
}
