// Jobs 21 to 24: pause and match settings, match end and save, ad space and the tutorial, in the
// match scene, after a first launch's defaults and import.
using UnityEngine;
using Xunit;

public class MatchEndTests
{
	/// <summary>
	/// This is the same start as the career tests, without a player profile.
	/// </summary>
	public MatchEndTests()
	{
		Engine.Fresh();
		Engine.Scene(Scenes.Title);
		Host.Reset();
		Prefabs.Register();
		PlayerPrefs.SetString("Language", "English");
	}

	[Fact]
	public void Pause_stops_time_and_shows_the_pause_screen_and_the_match_settings_apply()
	{
		matchControlScript match = MatchTests.Ready();
		Host.RunSeconds(0.6f);
		// Pausing sets timeScale to 0. Because Time.Advance multiplies each step by timeScale, the
		// five frames that follow add 0 to Time.time.
		match.pauseGame();
		Assert.Equal(0, Time.timeScale);
		Assert.True(match.pauseScreenPanel.activeSelf);
		Assert.False(match.gameScreenPanel.activeSelf);
		float before = Time.time;
		Host.Frames(5);
		Assert.Equal(before, Time.time);
		match.unpauseGame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(match.pauseScreenPanel.activeSelf);
		Assert.True(match.joystickControls.activeSelf);

		// The camera is placed above and then behind, which stores cameraPref 0 and moves it to a
		// different position.
		Transform camera = GameObject.FindWithTag("MainCamera").transform;
		match.cameraAbove();
		Vector3 above = camera.position;
		match.cameraBehind();
		Assert.Equal(0, PlayerPrefs.GetInt("cameraPref"));
		Assert.NotEqual(above, camera.position);
		match.setLargeBall();
		Assert.Equal(1, PlayerPrefs.GetInt("ballSize"));

		GameObject lodButton = null, lodSprite = null;
		manageLOD lod = null;
		// The slice button and sprite are switched off before graphicsMinimum runs. Turning them
		// on afterwards shows they take the current LOD setting when enabled, not only when the
		// setting changes.
		Engine.Scene(() =>
		{
			MatchScene.Tagged("shadow", typeof(FS_ShadowSimple));
			lod = MatchScene.Wire(MatchScene.Tagged("manageLODs").AddComponent<manageLOD>());
			lod.highLOD_parent.AddComponent<MeshRenderer>();
			lod.lowLOD_parent.AddComponent<MeshRenderer>();
			lodButton = new GameObject("SliceButton");
			MatchScene.Wire(lodButton.AddComponent<buttonLOD_manage>());
			lodSprite = new GameObject("SliceSprite");
			MatchScene.Wire(lodSprite.AddComponent<nguiLOD_manage>());
			lodButton.SetActive(false);
			lodSprite.SetActive(false);
		});
		match.graphicsMinimum();
		Assert.False(GameObject.FindWithTag("shadow").GetComponent<FS_ShadowSimple>().enabled);
		Assert.False(lod.highLOD_parent.activeSelf);
		// The minimum graphics setting changes physics and frame rate as well: a 0.015 fixed step
		// (checked to five decimals) and 30 frames per second.
		Assert.Equal(0.015f, Time.fixedDeltaTime, 5);
		Assert.Equal(30, Application.targetFrameRate);
		lodButton.SetActive(true);
		lodSprite.SetActive(true);
		Assert.True(lodButton.GetComponent<buttonLOD_manage>().lowLOD_go.activeSelf);
		Assert.False(lodSprite.GetComponent<nguiLOD_manage>().NGUI_sprite.enabled);
		match.graphicsMaximum();
		Assert.True(lod.highLOD_parent.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("graphicsPref"));

		// The stored value is not the raw factor: a factor of 2 is saved as 0.9, and the
		// customizedControls flag is set to 1.
		match.controlSizeFactor = 2f;
		match.controlSize();
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("customControlSizeFactor"));
		Assert.Equal(1, PlayerPrefs.GetInt("customizedControls"));
		match.adjustControls();
		Assert.True(match.dummyControls.activeSelf);
		match.adjustControlsDone();
		Assert.False(match.dummyControls.activeSelf);
		// The audio level goes straight to the global listener volume.
		match.audioLevel = 0.25f;
		match.audioLevelAdjust();
		Assert.Equal(0.25f, AudioListener.volume);
		// Quitting from the pause screen must put timeScale back to 1, or the next scene would
		// start frozen.
		match.pauseGame();
		match.quitMatch();
		Assert.Equal(1, Time.timeScale);
		Engine.NoErrors();
	}

	[Fact]
	public void A_career_win_moves_level_ranking_and_round_on_and_a_loss_starts_a_new_tournament()
	{
		// Level 2 is also the highest level so far, so a win that reaches 3 counts as a new
		// highest level.
		PlayerPrefs.SetInt("player1gameLevel", 2);
		PlayerPrefs.SetInt("player1highestGameLevel", 2);
		PlayerPrefs.SetInt("player1currentTournament", 1);
		PlayerPrefs.SetInt("player1currentRound", 1);
		matchControlScript match = MatchTests.Ready(100, 0);
		match.forceWin();
		Host.RunSeconds(1f);
		// A win moves level 2 to 3 and round 1 to 2. The expected ranking of 925 equals 1000 −
		// 25·3.
		Assert.Equal(3, PlayerPrefs.GetInt("player1gameLevel"));
		Assert.Equal(2, PlayerPrefs.GetInt("player1currentRound"));
		Assert.InRange(PlayerPrefs.GetInt("player1ranking"), 925 - 4, 925 + 4);
		// Level 3 is a new highest level: a credit for the multiple of three and one for the level.
		Assert.Equal(4, PlayerPrefs.GetInt("player1trainingCredits"));
		// The round-two slot is filled with the lower of the two first-round AI indices.
		Assert.Equal(PlayerPrefs.GetInt("player1tournament_AI1") <= PlayerPrefs.GetInt("player1tournament_AI2") ? PlayerPrefs.GetInt("player1tournament_AI1") : PlayerPrefs.GetInt("player1tournament_AI2"),
			PlayerPrefs.GetInt("player1_Round2_AI1"));
		Assert.Contains("endMatch", match.matchEndFSM.events);
		match.showStats();
		// The final score line reads "<player> def. <ai> <score>"; a forced win with no points
		// played shows 0-0.
		Assert.Equal(match.playerNameString + " def. " + match.aiNameString + " 0-0", match.finalScoreLabel.text);

		// The prefs from the win remain; only the scene and engine state are cleared before the
		// loss is set up.
		Host.Reset();
		PlayerPrefs.SetInt("player1gameLevel", 8);
		PlayerPrefs.SetInt("player1currentTournament", 5);
		PlayerPrefs.SetInt("player1currentRound", 2);
		match = MatchTests.Ready(100, 0);
		// A loss at level 8 drops to 6 and round 1 like a forfeit. Only a change of tournament is
		// required, not a specific next one.
		match.forceLose();
		Host.RunSeconds(1f);
		Assert.Equal(6, PlayerPrefs.GetInt("player1gameLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("player1currentRound"));
		Assert.NotEqual(5, PlayerPrefs.GetInt("player1currentTournament"));
		Engine.NoErrors();
	}

	[Fact]
	public void Winning_a_final_presents_the_trophy_and_a_quick_play_win_unlocks_the_next_match()
	{
		// Round 3 of tournament 2 is a final here, so the win presents the trophy instead of
		// moving to a next round.
		PlayerPrefs.SetInt("player1gameLevel", 2);
		PlayerPrefs.SetInt("player1currentTournament", 2);
		PlayerPrefs.SetInt("player1currentRound", 3);
		matchControlScript match = MatchTests.Ready(100, 0);
		match.forceWin();
		Host.RunSeconds(1f);
		Assert.Contains("presentTrophy", match.matchEndFSM.events);
		Assert.Equal("trophyFutures", PlayerPrefs.GetString("lastTrophyWon"));
		Assert.Equal(22222, PlayerPrefs.GetInt("player1showTrophy"));
		// Setting up the presentation places the Player-tagged object at (0, 0, −7).
		match.setupTrophyPresentation();
		Assert.Contains("trophyReady", match.matchEndFSM.events);
		Assert.Equal(new Vector3(0, 0, -7), GameObject.FindWithTag("Player").transform.position);

		Host.Reset();
		// A win in quick play with this match set-up raises quickMatchUnlocked from 1 to 2.
		PlayerPrefs.SetInt("quickMatchUnlocked", 1);
		match = MatchTests.Ready(2, 0);
		match.forceWin();
		Host.RunSeconds(1f);
		Assert.Equal(2, PlayerPrefs.GetInt("quickMatchUnlocked"));
		Engine.NoErrors();
	}

	[Fact]
	public void A_career_game_saves_the_score_so_an_interrupted_match_resumes()
	{
		// Four aces in a row win one game, and both the game count and the ace count are stored in
		// prefs as they happen.
		PlayerPrefs.SetInt("matchInProgress", 11111);
		matchControlScript match = MatchTests.Ready(100, 0);
		for (int i = 0; i < 4; i++) MatchTests.Ace(match);
		Assert.Equal(1, PlayerPrefs.GetInt("player1_playerGames"));
		Assert.Equal(4, PlayerPrefs.GetInt("acesPlayer"));

		Host.Reset();
		// With 22222 instead of 11111 in matchInProgress, the new match loads the saved games
		// instead of starting at zero.
		PlayerPrefs.SetInt("matchInProgress", 22222);
		match = MatchTests.Ready(100, 0);
		Assert.Equal(1, match.gamesPlayer);
	}

	[Fact]
	public void A_shown_banner_moves_the_scaled_UI_down_and_back_and_a_challenge_defers_it()
	{
		matchControlScript match = MatchTests.Ready(3, 0);
		GameObject waypoint = null, pause = null;
		Engine.Scene(() =>
		{
			// Both objects start at a local y of 100. The waypoint and the pause-scale child have
			// different keyInt values, and the move depends on it: 100 becomes 50 for the waypoint
			// and 20 for the pause child.
			waypoint = MatchScene.Tagged("scoreWaypoint", typeof(makeAdSpace));
			waypoint.transform.localPosition = new Vector3(0, 100, 0);
			pause = MatchScene.Tagged("pauseScale");
			GameObject button = MatchScene.Child(pause, "Untagged", typeof(makeAdSpace));
			button.GetComponent<makeAdSpace>().keyInt = 1;
			button.transform.localPosition = new Vector3(0, 100, 0);
		});
		// cameraBehind sets the field of view first, so the change to 23 can be seen as caused by
		// the banner.
		Camera camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		match.cameraBehind();
		float fieldOfView = camera.fieldOfView;
		match.adViewDidChange(true);
		Assert.True(match.adShowing);
		Assert.Equal(50, waypoint.transform.localPosition.y);
		Assert.Equal(20, pause.transform.GetChild(0).localPosition.y);
		Assert.Equal(23, camera.fieldOfView);
		Assert.NotEqual(fieldOfView, camera.fieldOfView);
		// Hiding the banner puts both objects back to exactly 100.
		match.adViewDidChange(false);
		Assert.Equal(100, waypoint.transform.localPosition.y);
		Assert.Equal(100, pause.transform.GetChild(0).localPosition.y);

		// During a challenge the move is made and kept to be made again once the controls return.
		match.startChallenge();
		match.adViewDidChange(true);
		match.beginMatchAgain();
		match.adViewDidChange(false);
		match.showControlsAfterChallenge();
		// The waypoint ends at 50 even though the last banner event reported it hidden.
		Assert.Equal(50, waypoint.transform.localPosition.y);
	}

	[Fact]
	public void Tutorial_steps_hold_and_free_the_serve_then_feed_balls_then_rally()
	{
		// The match index is set before the import and the scene build, which read it.
		PlayerPrefs.SetInt("matchIndex", 1000);
		Engine.ImportData();
		matchControlScript match = MatchScene.Build();
		MatchScene.Register();
		// The ball machine is added in a second scene build and wired like the other scene
		// scripts.
		Engine.Scene(() => MatchScene.Wire(MatchScene.Tagged("ballMachine", typeof(PlayMakerFSM)).AddComponent<ballMachineScript>()));
		serveControl serve = GameObject.FindWithTag("serveControl").GetComponent<serveControl>();
		// Two frames are run so the training start can hold the serve and show the deuce
		// container.
		match.startTraining();
		Host.Frames(2);
		Assert.True(serve.preventServe);
		Assert.True(GameObject.FindWithTag("containerDeuce0").activeSelf);
		// Step 2 frees the serve. One simulated second after startServe, the serve is counted and
		// the tutorial FSM is told to move on.
		match.tutorialStep2();
		Assert.False(serve.preventServe);
		serve.startServe();
		Host.RunSeconds(1f);
		Assert.Equal(1, match.serveCount);
		Assert.Contains("nextStep", match.tutorialControlFSM.events);

		// Step 3 holds the serve again while the ball machine takes over, alternating sides.
		match.tutorialStep3();
		Assert.True(serve.preventServe);
		ballMachineScript machine = GameObject.FindWithTag("ballMachine").GetComponent<ballMachineScript>();
		Assert.True(machine.alternateSides);
		Assert.Contains("getBallInterval", machine.GetComponent<PlayMakerFSM>().events);
		match.tutorialStep4a();
		match.tutorialStep4b();
		Assert.Contains("startBallMachine", machine.GetComponent<PlayMakerFSM>().events);
		// Three late hits trigger the tap-early reminder, and needAimReminder sends the aim
		// reminder.
		for (int i = 0; i < 3; i++) match.lateHit();
		Assert.Contains("tapEarlyReminder", match.tutorialControlFSM.events);
		match.needAimReminder();
		Assert.Contains("aimReminder", match.tutorialControlFSM.events);

		// The ball machine is gone only after a frame has run, so the Null check follows
		// Host.Frame.
		match.tutorialStep5();
		Host.Frame();
		Assert.Null(GameObject.FindWithTag("ballMachine"));
		match.tutorial5b();
		match.tutorialStep5c();
		match.tutorialStep5d();
		// The label update goes through SendMessage and shows after a frame. No rally has been
		// played yet, so it reads 0 hits.
		match.SendMessage("updateTrainingLabel");
		Host.Frame();
		Assert.Equal("0 hits", match.duringPointLabel.text);
		Host.RunSeconds(1f);
		Assert.NotNull(match.tennisBall);
		Assert.True(match.isPlayerTurn);
		// The last step only has to run 1.5 seconds without logging an error.
		match.tutorial6();
		Host.RunSeconds(1.5f);
		Engine.NoErrors();
	}
}
