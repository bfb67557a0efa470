// Job 13: the career home screen and what it hands on, after a first launch's defaults and import.
using System.Linq;
using UnityEngine;
using Xunit;

public class CareerTests
{
	/// <summary>
	/// Each test starts from empty prefs and runs the Title scene for one frame. Host.Reset then
	/// clears the scene, but unlike Engine.Fresh it is not followed by a prefs reset, so the
	/// defaults and imported arrays that the Title scene stored are kept.
	/// </summary>
	public CareerTests()
	{
		Engine.Fresh();
		Engine.Scene(Scenes.Title);
		Host.Reset();
		Prefabs.Register();
		// The player 1 profile is written after the reset, so every scene built later sees a
		// player named Ann, which the round-one label check relies on.
		PlayerPrefs.SetString("Language", "English");
		PlayerPrefs.SetString("player1name", "Ann");
		PlayerPrefs.SetInt("player1model", 1);
		PlayerPrefs.SetInt("player1hair", 1);
		PlayerPrefs.SetString("player1skin", "Skin1_Blue");
	}

	/// <summary>
	/// Scene objects can only be made inside the build action, and an out parameter cannot be
	/// assigned inside a lambda. The objects are therefore caught in locals and copied to the out
	/// argument after one simulated second of start-up frames.
	/// </summary>
	static careerControl Home(out tournamentSceneToLoad scene)
	{
		careerControl career = null;
		tournamentSceneToLoad s = null;
		Engine.Scene(() =>
		{
			MatchScene.Tagged("benchWeights");
			MatchScene.Tagged("dumbbell");
			MatchScene.Tagged("walkInCamera");
			MatchScene.Tagged("tennisBag");
			career = MatchScene.Wire(new GameObject("CareerHome", typeof(PlayMakerFSM)).AddComponent<careerControl>());
			s = new GameObject("SceneToLoad").AddComponent<tournamentSceneToLoad>();
			// Forty levels map to rankings of 1000 − 25·level: level 0 gives 1000, level 6 gives
			// 850 and level 8 gives 800. The forfeit test's ranking range is built on this.
			s.playerLevelArray = Enumerable.Range(0, 40).Select(level => 1000 - 25 * level).ToArray();
		});
		Host.RunSeconds(1f);
		scene = s;
		return career;
	}

	[Fact]
	public void Career_home_fills_the_bracket_and_tournament_and_loadMatch_picks_the_opponent()
	{
		PlayerPrefs.SetInt("player1currentTournament", 4);
		tournamentSceneToLoad scene;
		careerControl career = Home(out scene);
		Engine.NoErrors();
		// The bracket stores only indices into the imported aiNames array, so each label is
		// checked against the name at the stored index.
		string[] ai = PlayerPrefsX.GetStringArray("aiNames");
		Assert.Equal(ai[PlayerPrefs.GetInt("player1tournament_AI1")], career.round1_AI1_label.text);
		Assert.Equal(ai[PlayerPrefs.GetInt("player1tournament_AI8")], career.round1_AI8_label.text);
		Assert.Equal("Ann", career.round1_player_label.text);
		Assert.Equal("Tournament 4", career.tournamentNameLabel.text);
		Assert.Equal("Surface: Clay", career.tournamentSurface.text);
		Assert.Equal("City 4, France", career.tournamentLocation.text);
		Assert.Equal("french", career.tournamentFlag.spriteName);
		// The first-launch defaults give two training credits.
		Assert.Equal("You have 2 credits for training.", career.trainingCreditsLabel2.text);
		Assert.Equal("courtClayEarly", scene.sceneToLoadString);
		Assert.Contains("tweenInCareerHome", career.GetComponent<PlayMakerFSM>().events);

		// Buying training 1007 marks player1servePowerSkill1_bought with 22222 and spends one
		// credit, taking the count from 2 to 1.
		career.currentTrainingIndex = 1007;
		career.trainingBought();
		Assert.Equal(22222, PlayerPrefs.GetInt("player1servePowerSkill1_bought"));
		Assert.Equal(1, PlayerPrefs.GetInt("player1trainingCredits"));

		// The call goes through SendMessage, and five frames are run before the checks so the
		// match set-up has time to store its choice. For round one the chosen opponent is the AI
		// stored under player1tournament_AI6.
		career.SendMessage("loadMatch");
		Host.Frames(5);
		Assert.Equal(PlayerPrefs.GetInt("player1tournament_AI6"), PlayerPrefs.GetInt("currentAIcharacter"));
		Assert.Contains("loadMatchupScene", career.GetComponent<PlayMakerFSM>().events);
		// The key is added before Host.Frame so that frame's update sees Escape released.
		// Input.EndFrame clears keysUp again afterwards.
		Input.keysUp.Add(KeyCode.Escape);
		Host.Frame();
		Assert.Contains("goBackOnce", career.GetComponent<PlayMakerFSM>().events);
	}

	[Fact]
	public void Match_win_message_shows_once_then_careerOpenedCheck_stores_the_last_level()
	{
		// Game level 1 together with 22222 in careerOpenedYet leads the career home to show the
		// match-win message.
		PlayerPrefs.SetInt("player1gameLevel", 1);
		PlayerPrefs.SetInt("player1careerOpenedYet", 22222);
		tournamentSceneToLoad scene;
		careerControl career = Home(out scene);
		Assert.Contains("Congratulations on winning your match!", career.consoleLabel.text);
		// careerOpenedCheck copies the current game level, 1, into both the last and the highest
		// level.
		scene.careerOpenedCheck();
		Assert.Equal(1, PlayerPrefs.GetInt("player1lastGameLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("player1highestGameLevel"));

		// The prefs survive Host.Reset, so building the home a second time finds the message
		// already shown and leaves it out.
		Host.Reset();
		career = Home(out scene);
		Assert.DoesNotContain("Congratulations", career.consoleLabel.text);
	}

	[Fact]
	public void Forfeit_drops_to_the_band_start_and_moves_to_the_next_tournament()
	{
		// Forfeiting at level 8 in round 2 drops the level to 6. The expected ranking of 850 ± 4
		// is playerLevelArray[6] = 1000 − 25·6.
		PlayerPrefs.SetInt("player1currentTournament", 5);
		PlayerPrefs.SetInt("player1currentRound", 2);
		PlayerPrefs.SetInt("player1gameLevel", 8);
		tournamentSceneToLoad scene;
		Home(out scene);
		scene.forfeitMatch();
		Assert.Equal(6, PlayerPrefs.GetInt("player1gameLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("player1currentRound"));
		Assert.InRange(PlayerPrefs.GetInt("player1ranking"), 1000 - 150 - 4, 1000 - 150 + 4);
		// A forfeit moves the career to the tournament after the current one, so 5 becomes 6.
		Assert.Equal(6, PlayerPrefs.GetInt("player1currentTournament"));
	}

	[Fact]
	public void Trophy_ticker_back_buttons_and_loading_indicator()
	{
		// Tournament 12 makes trophyControl create the trophySlams prefab. The field is cleared
		// first, so the test proves the object was made during the frames.
		PlayerPrefs.SetInt("player1currentTournament", 12);
		trophyControl trophy = null;
		tickerControl ticker = null;
		loadCareerFromBackButton careerBack = null;
		loadTitleFromBackButton titleBack = null;
		Engine.Scene(() =>
		{
			trophy = MatchScene.Wire(new GameObject("Trophy").AddComponent<trophyControl>());
			trophy.trophy = null;
			ticker = new GameObject("Ticker").AddComponent<tickerControl>();
			ticker.tickerObjects = new[] { new GameObject("rank"), new GameObject("credits") };
			careerBack = MatchScene.Wire(new GameObject("CareerBack").AddComponent<loadCareerFromBackButton>());
			titleBack = MatchScene.Wire(new GameObject("TitleBack").AddComponent<loadTitleFromBackButton>());
		});
		Host.Frames(4);
		Assert.Equal("trophySlams(Clone)", trophy.trophy.name);
		Assert.Equal(trophy.transform, trophy.trophy.transform.parent);
		// The ticker wraps round, so the second call after the last object returns to the first.
		ticker.nextObject();
		Assert.Equal("credits", ticker.currentTickerObject.name);
		ticker.nextObject();
		Assert.Equal("rank", ticker.currentTickerObject.name);
		// One Escape release sends exactly one event from each back button's FSM.
		Input.keysUp.Add(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(new[] { "loadCareerScene" }, careerBack.loadSceneFSM.events);
		Assert.Equal(new[] { "loadTitleScene" }, titleBack.loadSceneFSM.events);
		// The indicator is created outside any scene build. The checks read only the Handheld flag
		// that the stub's Start and Stop set.
		loadingIndicators loading = new GameObject("Loading").AddComponent<loadingIndicators>();
		loading.showLoadingIndicator();
		Assert.True(Handheld.activityIndicatorShown);
		loading.hideLoadingIndicator();
		Assert.False(Handheld.activityIndicatorShown);
	}
}
