// Jobs 8 and 9: screen size and control layout, and the settings screen.
using UnityEngine;
using Xunit;

public class SettingsTests
{
	public SettingsTests() { Engine.Fresh(); }

	[Fact]
	public void Large_and_small_screen_choices_write_their_layout_and_the_controls_follow_it()
	{
		deviceSizeManager manager = null;
		// Checking the small box during setup is enough for 2222 to be saved under isIpad by the
		// time Engine.Scene returns.
		Engine.Scene(() =>
		{
			manager = MatchScene.Wire(new GameObject("DeviceSize").AddComponent<deviceSizeManager>());
			manager.titleController = new GameObject("Title").AddComponent<titleScreenControl>();
			manager.titleController.enabled = false;
			manager.smallSizeCheckbox.isChecked = true;
		});
		Assert.Equal(2222, PlayerPrefs.GetInt("isIpad"));
		Assert.True(manager.smallSizeCheckbox.isChecked);
		// Checking the large box takes effect over one frame: it saves 1111, unchecks the small
		// box and writes controlSizeFactorIpad 0.3.
		manager.largeSizeCheckbox.isChecked = true;
		Host.Frame();
		Assert.Equal(1111, PlayerPrefs.GetInt("isIpad"));
		Assert.False(manager.smallSizeCheckbox.isChecked);
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("controlSizeFactorIpad"));

		setButtonPositions buttons = null;
		actualControlSize size = null;
		// The test calls initializeButtons and updateScale itself; the expected offsets and the
		// 0.6 scale are the values for the layout just saved.
		Engine.Scene(() =>
		{
			buttons = MatchScene.Wire(new GameObject("Buttons").AddComponent<setButtonPositions>());
			size = new GameObject("Analog").AddComponent<actualControlSize>();
		});
		buttons.initializeButtons();
		size.updateScale();
		Assert.Equal(new Vector3(106, 106, 0), buttons.analogOffset.localPosition);
		Assert.Equal(new Vector3(-85, 58, 0), buttons.topspinOffset.localPosition);
		Assert.Equal(new Vector3(0.6f, 0.6f, 1), size.transform.localScale);
	}

	[Fact]
	public void Dragging_a_dummy_control_moves_it_and_updatePositions_saves_the_custom_layout()
	{
		// Saved before the scene, so the buttons start in the layout that the small box writes.
		PlayerPrefs.SetInt("isIpad", 2222);
		moveDummyControls dummy = null;
		setButtonPositions buttons = null;
		Engine.Scene(() =>
		{
			Camera camera = new GameObject("UICamera").AddComponent<Camera>();
			// With orthographicSize 320 on a 960 by 640 screen, one world unit is one pixel and
			// the screen centre (480, 320) is world (0, 0), so screen (150, 150) minus the centre
			// gives world (-330, -170).
			camera.orthographicSize = 320;
			camera.transform.position = new Vector3(0, 0, -10);
			Screen.width = 960; Screen.height = 640;
			buttons = MatchScene.Wire(new GameObject("Buttons").AddComponent<setButtonPositions>());
			dummy = buttons.analogDummyOffset.gameObject.AddComponent<moveDummyControls>();
			dummy.cameraForRay = camera;
			// -1 sets every bit, so the ray is tested against all layers.
			dummy.layerMask = -1;
			BoxCollider box = dummy.gameObject.AddComponent<BoxCollider>();
			// A 100 by 100 box centred on the control, so a touch at its centre lands inside it.
			box.size = new Vector3(100, 100, 1);
			dummy.myCollider = box;
			dummy.transform.localPosition = new Vector3(-330, -170, 0);
			// Built in the same scene, it stores the 960-pixel width as nativeScreenWidth.
			new GameObject("Native").AddComponent<getNativeResolution>();
		});
		Assert.Equal(960, PlayerPrefs.GetInt("nativeScreenWidth"));
		// The touch lands on the control (screen 150,150 is world -330,-170), then moves 40 right and 20 up.
		Input.touches = new[] { new Touch { position = new Vector2(150, 150), phase = TouchPhase.Began } };
		Host.Frame();
		Input.touches = new[] { new Touch { position = new Vector2(190, 170), phase = TouchPhase.Moved } };
		Host.Frame();
		// At one pixel per unit, the 40,20 drag moves the control from (-330, -170) to (-290,
		// -150).
		Assert.Equal(new Vector3(-290, -150, 0), dummy.transform.localPosition);
		Input.touches = new Touch[0];
		// updatePositions saves the dragged position as the custom layout and also applies it to
		// the real analog offset.
		buttons.updatePositions();
		Assert.Equal(1, PlayerPrefs.GetInt("customizedControls"));
		Assert.Equal(-290f, PlayerPrefs.GetFloat("customAnalogOffsetX"));
		Assert.Equal(new Vector3(-290, -150, 0), buttons.analogOffset.localPosition);
	}

	/// <summary>
	/// Builds one settings widget on an object named after key: a UILabel first unless T is
	/// UILabel, so the UILocalize checks below have a label to read, then T, then a
	/// getPlayerPrefOnStart with keyName set to key.
	/// </summary>
	static T Widget<T>(string key) where T : Component
	{
		T widget = null;
		Engine.Scene(() =>
		{
			GameObject go = new GameObject(key);
			if (typeof(T) != typeof(UILabel)) go.AddComponent<UILabel>();
			widget = go.AddComponent<T>();
			go.AddComponent<getPlayerPrefOnStart>().keyName = key;
		});
		return widget;
	}

	[Fact]
	public void Settings_widgets_show_their_saved_values()
	{
		// Every pref is saved before any widget is built; some widget keys differ from the pref
		// names, e.g. controls against controlsIndex 1 and controlSizeFactor against
		// customControlSizeFactor 0.7 with customizedControls 1.
		PlayerPrefs.SetInt("cameraPref", 0);
		PlayerPrefs.SetInt("graphicsPref", 1);
		PlayerPrefs.SetInt("ballSize", 1);
		PlayerPrefs.SetInt("controlsIndex", 1);
		PlayerPrefs.SetInt("gamesPerSet", 9);
		PlayerPrefs.SetInt("difficultyIndex", 2);
		PlayerPrefs.SetInt("customizedControls", 1);
		PlayerPrefs.SetFloat("customControlSizeFactor", 0.7f);
		PlayerPrefs.SetFloat("audioLevel", 0.4f);
		PlayerPrefs.SetString("player1name", "Ann");
		PlayerPrefs.SetInt("player1createdYet", 22222);
		Assert.Equal("BEHIND", Widget<UIPopupList>("cameraPref").selection);
		Assert.Equal("MEDIUM", Widget<UIPopupList>("graphicsPref").selection);
		Assert.Equal("LARGE", Widget<UIPopupList>("ballSize").selection);
		Assert.Equal("PAD", Widget<UIPopupList>("controls").selection);
		// The shown choice differs from the stored number: gamesPerSet 9 shows "4".
		Assert.Equal("4", Widget<UIPopupList>("gamesPerSet").selection);
		Assert.Equal("Difficulty.Hard", Widget<UILocalize>("difficultyLevel").GetComponent<UILabel>().text);
		Assert.Equal(0.7f, Widget<UISlider>("controlSizeFactor").sliderValue);
		Assert.Equal(0.4f, Widget<UISlider>("audioLevel").sliderValue);
		Assert.Equal("Ann", Widget<UILocalize>("playerName").GetComponent<UILabel>().text);
		// With player1createdYet saved, the create-or-delete label reads DELETE.
		Assert.Equal("DELETE", Widget<UILocalize>("createOrDelete").GetComponent<UILabel>().text);
		Engine.NoErrors();
	}

	[Fact]
	public void Help_screen_writes_the_games_per_match_in_the_chosen_language()
	{
		// Only the label is wired; each call reads gamesPerSet and Language afresh, so switching
		// Language and calling again writes the same count in German.
		helpScreen help = new GameObject("Help").AddComponent<helpScreen>();
		help.gamesPerMatchLabel = help.gameObject.AddComponent<UILabel>();
		PlayerPrefs.SetInt("gamesPerSet", 6);
		PlayerPrefs.SetString("Language", "English");
		help.updateGamesPerMatch();
		Assert.Equal("[000000]Game Play:[-] 6 games per match.", help.gamesPerMatchLabel.text);
		PlayerPrefs.SetString("Language", "German");
		help.updateGamesPerMatch();
		Assert.Equal("[000000]Spiel:[-] 6 Spiele pro Match.", help.gamesPerMatchLabel.text);
	}
}
