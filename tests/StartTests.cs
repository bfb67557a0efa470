// Jobs 1, 3, 4 and 7: the launch, the first-launch defaults, the title menu's start branches and the
// sound level, through the real scripts in the scenes that the start registers.
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	public StartTests() { Engine.Fresh(); }

	/// <summary>
	/// Registers the Launch and Title builders, loads Launch, then runs three frames and one second
	/// before any assertion.
	/// </summary>
	static void Start()
	{
		Host.RegisterScene("Launch", Scenes.Launch);
		Host.RegisterScene("Title", Scenes.Title);
		Application.LoadLevel("Launch");
		Host.Frames(3);
		Host.RunSeconds(1f);
	}

	[Fact]
	public void Launch_sets_frame_rate_and_quality_then_loads_Title()
	{
		Start();
		Assert.Equal(new[] { "Launch", "Title" }, Host.LevelsLoaded);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.NotNull(GameObject.Find("MainGUI").GetComponent<titleScreenControl>());
		Engine.NoErrors();
	}

	[Fact]
	public void First_launch_writes_defaults_and_a_draw_of_seven_different_AI_then_later_starts_leave_them()
	{
		Start();
		Assert.Equal(12345, PlayerPrefs.GetInt("openedYet"));
		Assert.Equal(1, PlayerPrefs.GetInt("quickMatchUnlocked"));
		Assert.Equal(0, PlayerPrefs.GetInt("matchIndex"));
		Assert.Equal(1000, PlayerPrefs.GetInt("player1ranking"));
		Assert.Equal(2, PlayerPrefs.GetInt("player1trainingCredits"));
		// Reads tournament slots 1 to 4 and 6 to 8, skipping 5; the draw passes only if all seven
		// differ and each lies in 35 to 44.
		int[] drawn = new[] { 1, 2, 3, 4, 6, 7, 8 }.Select(i => PlayerPrefs.GetInt("player1tournament_AI" + i)).ToArray();
		Assert.Equal(7, drawn.Distinct().Count());
		Assert.All(drawn, ai => Assert.InRange(ai, 35, 44));
		Assert.Equal(new[] { "MainGUI: setLanguageAndSize" }, PlayMakerFSM.EventsSent);

		// For the second start, a changed ranking and setLanguageYet are saved and reloaded, and
		// the host and sent events are reset; a ranking still at 500 shows the defaults were not
		// rewritten.
		PlayerPrefs.SetInt("player1ranking", 500);
		PlayerPrefs.SetInt("setLanguageYet", 12345);
		PlayerPrefs.Save();
		PlayerPrefs.Reload();
		Host.Reset();
		PlayMakerFSM.EventsSent.Clear();
		Start();
		Assert.Equal(500, PlayerPrefs.GetInt("player1ranking"));
		Assert.Equal(new[] { "MainGUI: tweenInMainStuff" }, PlayMakerFSM.EventsSent);
	}

	[Fact]
	public void Title_menu_coming_from_the_player_creator_loads_career_after_a_quarter_second()
	{
		PlayerPrefs.SetInt("openedYet", 12345);
		PlayerPrefs.SetInt("setLanguageYet", 12345);
		PlayerPrefs.SetString("comingFrom", "fromPlayerCreator");
		Engine.Scene(Scenes.Title);
		// No event comes right after the scene loads; loadCareer must arrive within 0.3 s.
		Assert.Empty(PlayMakerFSM.EventsSent);
		Host.RunSeconds(0.3f);
		Assert.Equal(new[] { "MainGUI: loadCareer" }, PlayMakerFSM.EventsSent);
	}

	[Fact]
	public void Sound_level_is_saved_set_on_the_listener_and_restored_at_the_next_start()
	{
		PlayerPrefs.SetInt("openedYet", 12345);
		Engine.Scene(Scenes.Title);
		GameObject slider = new GameObject("AudioSlider");
		SoundLevel level = slider.AddComponent<SoundLevel>();
		// Setting audioLevel and sending audioLevelAdjust sets the listener volume; after Save, a
		// reset and Reload, a fresh Title scene restores 0.3 from prefs.
		level.audioLevel = 0.3f;
		slider.SendMessage("audioLevelAdjust");
		Assert.Equal(0.3f, AudioListener.volume);
		PlayerPrefs.Save();

		Host.Reset();
		PlayerPrefs.Reload();
		Engine.Scene(Scenes.Title);
		Assert.Equal(0.3f, AudioListener.volume);
	}
}
