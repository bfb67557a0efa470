// Jobs 16, 18, 19 and 20: the match set-up, the rally, line calls and score, and challenges, through
// the real scripts in the match scene that MatchScene builds.
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	public MatchTests()
	{
		Engine.Fresh();
		Engine.ImportData();
		Prefabs.Register();
		PlayerPrefs.SetString("Language", "English");
	}

	// The assetControl FSM's part: instance both players, then each register call.
	static matchControlScript SetUp(int matchIndex)
	{
		// matchIndex goes into the prefs before Build, since the scene reads it while it starts.
		// Build(false) leaves the players to the two instance coroutines, and the second of run
		// time lets them finish before Register, whose calls need both players present.
		PlayerPrefs.SetInt("matchIndex", matchIndex);
		matchControlScript match = MatchScene.Build(false);
		GameObject assets = GameObject.FindWithTag("assetControl");
		assets.SendMessage("instancePlayerCoroutine");
		assets.SendMessage("instanceAIcoroutine");
		Host.RunSeconds(1f);
		MatchScene.Register();
		return match;
	}

	[Fact]
	public void Match_set_up_builds_both_players_from_the_rosters_and_every_controller_answers()
	{
		PlayerPrefs.SetInt("currentPlayerCharacter", 1);
		PlayerPrefs.SetInt("currentAIcharacter", 5);
		matchControlScript match = SetUp(1);
		Engine.NoErrors();
		PlayMakerFSM assets = GameObject.FindWithTag("assetControl").GetComponent<PlayMakerFSM>();
		Assert.Contains("playerInstanced", assets.events);
		Assert.Contains("aiInstanced", assets.events);
		foreach (string answer in new[] { "matchControlRegisteredPlayer", "strokeControlRegisteredPlayer", "serveControlRegisteredPlayer",
			"locomotionRegisteredPlayer", "smoothCameraRegisteredPlayer", "aiStrokesRegisteredPlayer", "aiServeRegisteredPlayer",
			"matchControlRegisteredAI", "aiStrokesRegisteredAI", "aiServeRegisteredAI", "aiLocomotionRegisteredAI", "serveControlRegisteredAI" })
			Assert.Contains(answer, assets.events);
		Assert.Equal("aiCharacterGame(Clone)", GameObject.FindWithTag("AI").name);
		aiStrokeControl aiStrokes = GameObject.FindWithTag("aiStrokes").GetComponent<aiStrokeControl>();
		Assert.Equal(2, aiStrokes.powerSkill_fh);
		Assert.Equal(2, GameObject.FindWithTag("aiServeControl").GetComponent<aiServeControl>().servePowerSkill);
		Assert.Equal(1, GameObject.FindWithTag("serveControl").GetComponent<serveControl>().servePowerSkill);
		Assert.Equal("Player 1", match.playerNameLabel.text);
	}

	[Fact]
	public void Player1_in_a_career_match_brings_every_skill_from_the_prefs_including_volley_power()
	{
		PlayerPrefs.SetInt("player1createdYet", 22222);
		PlayerPrefs.SetInt("player1model", 2);
		PlayerPrefs.SetInt("player1hair", 3);
		PlayerPrefs.SetInt("player1powerSkill_volley", 2);
		PlayerPrefs.SetInt("player1servePowerSkill", 1);
		PlayerPrefs.SetInt("player1powerSkill_fh", 2);
		PlayerPrefs.SetString("player1name", "Ann");
		PlayerPrefs.SetInt("matchInProgress", 11111);
		matchControlScript match = SetUp(100);
		Engine.NoErrors();
		strokeControl strokes = GameObject.FindWithTag("playerStrokes").GetComponent<strokeControl>();
		Assert.Equal("GarnonoTankTop_singleMat(Clone)", GameObject.FindWithTag("Player").name);
		Assert.Equal(2, strokes.powerSkill_volley);
		Assert.Equal(2, strokes.powerSkill_fh);
		Assert.Equal(1, GameObject.FindWithTag("serveControl").GetComponent<serveControl>().servePowerSkill);
		Assert.Equal("Ann", match.playerNameLabel.text);
	}

	// A quick match with the players in place, the player to serve and the first stances taken.
	internal static matchControlScript Ready() { return Ready(1, 0); }

	/// <summary>
	/// gamesPerSet 4 shortens the set, so eight held games bring it to 4-4, which the tiebreak test
	/// uses. Build() makes both models, so Register runs at once with no instancing wait. The court
	/// gets a BoxCollider for Bounce to put in its Collision, and whoServesIndex is set before
	/// startMatch.
	/// </summary>
	internal static matchControlScript Ready(int matchIndex, int whoServes)
	{
		PlayerPrefs.SetInt("matchIndex", matchIndex);
		PlayerPrefs.SetInt("gamesPerSet", 4);
		matchControlScript match = MatchScene.Build();
		MatchScene.Register();
		Engine.Scene(() => MatchScene.Tagged("court", typeof(BoxCollider)));
		match.whoServesIndex = whoServes;
		match.startMatch();
		Stances(match);
		return match;
	}

	// The setupPoint FSM's part after each reset: the reset is over, then the stances.
	internal static void Stances(matchControlScript match)
	{
		// resetting is cleared before the stance messages go out, and the two frames let the
		// stances act.
		match.resetting = false;
		match.SendMessage("setServeStances");
		match.SendMessage("setupReturner");
		Host.Frames(2);
	}

	internal static void Serve(matchControlScript match)
	{
		// Only the player's serve is started by message. The AI serves by itself, so on its side
		// the helper only waits, and for longer: 2.5 seconds against 0.7.
		if (match.whoServesIndex == 0) GameObject.FindWithTag("serveControl").SendMessage("startServe");
		Host.RunSeconds(match.whoServesIndex == 0 ? 0.7f : 2.5f);
	}

	// Where the physics puts the ball: it bounces on the court there.
	internal static void Bounce(matchControlScript match, float x, float z)
	{
		// y 0.03 puts the ball just above the court at the given x and z. The collision message
		// carries the court's collider, and one frame lets the match react.
		match.tennisBall.transform.position = new Vector3(x, 0.03f, z);
		match.tennisBall.SendMessage("OnCollisionEnter", new Collision(GameObject.FindWithTag("court").GetComponent<BoxCollider>()));
		Host.Frame();
	}

	internal static void Ace(matchControlScript match)
	{
		Serve(match);
		// side is +1 when the ball heads toward positive z, the AI's half, and -1 when it heads
		// toward the player. box gives the x sign of the target box. For the player serving into
		// box 0, side is 1 and box is -1, so the ball bounces at (-2, 4), inside the service line
		// at 6.4, then at (-2, 9), a second bounce that ends the point.
		float side = match.tennisBall.GetComponent<Rigidbody>().velocity.z > 0 ? 1 : -1;
		float box = (match.serveBoxIndex == 0 ? -1 : 1) * side;
		Bounce(match, box * 2, side * 4);
		Bounce(match, box * 2, side * 9);
		Host.RunSeconds(2f);
		Stances(match);
	}

	// Both serves land long: the receiver wins the point.
	static void DoubleFault(matchControlScript match)
	{
		for (int serve = 0; serve < 2; serve++)
		{
			Serve(match);
			float side = match.tennisBall.GetComponent<Rigidbody>().velocity.z > 0 ? 1 : -1;
			// z 8 on the receiver's side is past the service line at 6.4, so the serve is long;
			// the loop does this for both serves.
			Bounce(match, 0, side * 8);
			Host.RunSeconds(2f);
			Stances(match);
		}
	}

	[Fact]
	public void Serve_in_then_a_second_bounce_wins_the_point_and_the_serve_box_changes()
	{
		matchControlScript match = Ready();
		Serve(match);
		Bounce(match, -2, 4);
		Assert.True(match.pointOn);
		Assert.Equal(1, match.bounceCount);
		Bounce(match, -2, 9);
		Assert.False(match.pointOn);
		Assert.True(match.playerWonPoint);
		Assert.Contains("resetPoint", match.setupPointFSM.events);
		match.displayScore();
		Assert.Equal(15, match.actualPointsPlayer);
		Assert.Equal(1, match.serveBoxIndex);
		Engine.NoErrors();
	}

	[Fact]
	public void Long_and_wide_serves_are_faults_and_two_make_a_double_fault()
	{
		matchControlScript match = Ready();
		Serve(match);
		// z 8 lands past the service line, so it is a fault: no point is scored, and the box stays
		// 0 for the second serve.
		Bounce(match, -2, 8);
		Assert.True(match.isLong);
		Assert.Contains("outCallLongUmpire", GameObject.FindWithTag("audioHits").GetComponent<PlayMakerFSM>().events);
		Host.RunSeconds(2f);
		Stances(match);
		match.displayScore();
		Assert.Equal(0, match.actualPointsPlayer + match.actualPointsAI);
		Assert.Equal(0, match.serveBoxIndex);

		Serve(match);
		// x 2 is on the positive-x side, while box 0 for the player's serve is at negative x (Ace
		// aims at x -2). The ball is in the wrong box and is called wide, and this second fault
		// gives the AI 15.
		Bounce(match, 2, 4);
		Assert.True(match.isWide);
		Host.RunSeconds(2f);
		Stances(match);
		match.displayScore();
		Assert.Equal(15, match.actualPointsAI);
		Engine.NoErrors();
	}

	[Fact]
	public void A_serve_that_clips_the_net_cord_and_lands_in_is_a_let()
	{
		matchControlScript match = Ready();
		Engine.Scene(() => MatchScene.Tagged("netCordTop", typeof(netCordCollision)));
		Serve(match);
		GameObject.FindWithTag("netCordTop").SendMessage("OnCollisionEnter");
		Assert.True(match.isNetCord);
		Bounce(match, -2, 4);
		Bounce(match, -2, 9);
		Host.RunSeconds(2f);
		Stances(match);
		match.displayScore();
		// A let scores no point and keeps the serve box, so the serve is played again.
		Assert.Equal(0, match.actualPointsPlayer + match.actualPointsAI);
		Assert.Equal(0, match.serveBoxIndex);
		Engine.NoErrors();
	}

	[Fact]
	public void Points_go_through_deuce_and_advantage_to_games_and_the_server_changes()
	{
		matchControlScript match = Ready();
		// Three aces take the player to 40-0. Three double faults then give the AI a point each,
		// making 40-40, shown as deuce, and a fourth gives the AI the advantage.
		for (int i = 0; i < 3; i++) Ace(match);
		match.displayScore();
		Assert.Equal(40, match.actualPointsPlayer);
		for (int i = 0; i < 3; i++) DoubleFault(match);
		match.displayScore();
		Assert.Equal("DEUCE", match.pointsString);
		DoubleFault(match);
		match.displayScore();
		Assert.Equal("Advantage\n" + match.aiNameString, match.pointsString);
		Ace(match);
		match.displayScore();
		Assert.Equal("DEUCE", match.pointsString);
		Ace(match);
		Assert.Equal(0, match.gamesPlayer);
		Ace(match);
		Assert.Equal(1, match.gamesPlayer);
		Assert.Equal(1, match.whoServesIndex);
		// The AI now serves. Ace works for it too, since side and box follow the ball's direction,
		// so four aces win its game and hand the serve back to the player.
		for (int i = 0; i < 4; i++) Ace(match);
		Assert.Equal(1, match.gamesAI);
		Assert.Equal(0, match.whoServesIndex);
		Engine.NoErrors();
	}

	[Fact]
	public void At_games_all_a_tiebreak_decides_the_set_at_seven_points()
	{
		matchControlScript match = Ready();
		// Each side holds serve through eight games of four aces, so the set stands at 4-4 with
		// nobody winning yet.
		for (int game = 0; game < 8; game++)
			for (int i = 0; i < 4; i++) Ace(match);
		Assert.Equal(4, match.gamesPlayer);
		Assert.Equal(4, match.gamesAI);
		Assert.False(match.playerWins);
		for (int point = 0; point < 6; point++)
		{
			// In the tiebreak every point goes to the player: an ace on the player's serve and a
			// double fault on the AI's. Six points make 6-0 and match point, and the seventh wins,
			// counted as a fifth game.
			if (match.whoServesIndex == 0) Ace(match); else DoubleFault(match);
			match.displayScore();
		}
		Assert.Equal("6", match.pointsStringPlayer);
		Assert.Equal("0", match.pointsStringAI);
		Assert.Equal("MATCH POINT", match.pointsString);
		Assert.False(match.playerWins);
		if (match.whoServesIndex == 0) Ace(match); else DoubleFault(match);
		Assert.True(match.playerWins);
		Assert.Equal(5, match.gamesPlayer);
		Engine.NoErrors();
	}

	[Fact]
	public void The_net_check_turns_a_serve_about_to_pass_through_the_net_back_as_a_fault()
	{
		matchControlScript match = Ready();
		Serve(match);
		GameObject ball = match.tennisBall;
		// The ball starts 0.3 short of the net plane at z 0, at y 0.5, below the net's top at
		// 1.07, and moves at 20 along +z toward the net.
		ball.transform.position = new Vector3(0, 0.5f, -0.3f);
		ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
		Host.Frame();
		// One frame later the velocity has been cut to a slow (0, 0, 1). The point is over and
		// nobody scores, as the test name's first-serve fault requires.
		Assert.Equal(new Vector3(0, 0, 1), ball.GetComponent<Rigidbody>().velocity);
		Assert.False(match.pointOn);
		match.displayScore();
		Assert.Equal(0, match.actualPointsPlayer + match.actualPointsAI);
		Engine.NoErrors();
	}

	[Fact]
	public void Rally_the_AI_returns_the_serve_and_the_player_hits_back_toward_the_aim()
	{
		matchControlScript match = Ready();
		Serve(match);
		Bounce(match, -2, 4);
		GameObject aiHit = null, playerHit = null;
		Engine.Scene(() =>
		{
			aiHit = new GameObject("aiHitCollider", typeof(aiHitTrigger));
			playerHit = new GameObject("playerHitCollider", typeof(playerHitTrigger));
		});
		// The ball is put on the AI's half at z 10 before the AI's hit trigger fires. The return
		// sends it toward negative z and makes it the player's turn.
		match.tennisBall.transform.position = new Vector3(-2, 1, 10);
		aiHit.SendMessage("OnTriggerEnter");
		Host.Frame();
		Assert.True(match.isPlayerTurn);
		Assert.True(match.tennisBall.GetComponent<Rigidbody>().velocity.z < 0);

		// The joystick: once the animation graph is back in idle after the last point's reaction, the
		// player runs and the animator hears of it.
		Animator anim = GameObject.FindWithTag("Player").GetComponent<Animator>();
		anim.currentState.nameHash = Animator.StringToHash("Base Layer.idle");
		locomotionControlTwo locomotion = GameObject.FindWithTag("playerLocomotion").GetComponent<locomotionControlTwo>();
		locomotion.joystickScript.axis = new Vector2(1, 0);
		Host.Frames(3);
		Assert.False(anim.GetBool("stop"));
		Assert.True(anim.GetFloat("speed") > 0);
		locomotion.joystickScript.axis = Vector2.zero;

		// The ball comes to the player, the shot button is down and the ball enters the hit trigger.
		strokeControl strokes = GameObject.FindWithTag("playerStrokes").GetComponent<strokeControl>();
		match.tennisBall.transform.position = new Vector3(0.5f, 1, -11);
		Bounce(match, 0.5f, -9);
		strokes.topspinButtonPressed = true;
		Host.Frame();
		// The animation graph answers the stroke index with its forehand transition.
		anim.currentTransition.nameHash = Animator.StringToHash("AnyState -> forehand");
		Host.Frame();
		// The ball is set back to the same spot before the player's hit trigger fires, since the
		// frames since the bounce can have moved it.
		match.tennisBall.transform.position = new Vector3(0.5f, 1, -11);
		playerHit.SendMessage("OnTriggerEnter");
		Host.Frame();
		Engine.NoErrors();
		Assert.True(match.isAIturn);
		Vector3 v = match.tennisBall.GetComponent<Rigidbody>().velocity;
		Assert.True(v.z > 0);
		Assert.True(GameObject.FindWithTag("playerHitTarget").transform.position.z > 0);
		Assert.True(v.y > 0);
	}

	// An AI ace in match 3 that the player challenges; the replay shows the ball in or out.
	static challengeControl ChallengeAnAce(matchControlScript match, bool ballIn)
	{
		// The AI serves from the positive side, so its ace lands at z -6.3, just 0.1 inside the
		// service line at -6.4, then bounces again at -9. This close call is the one that gets
		// challenged.
		Serve(match);
		Bounce(match, 2, -6.3f);
		Bounce(match, 2, -9);
		match.displayScore();
		Assert.Equal(15, match.actualPointsAI);
		Assert.True(match.challengeShowing);
		Assert.Contains("enableChallenge", match.challengeFSM.events);

		Host.Build(() =>
		{
			// The replay has 30 before-bounce and 30 after-bounce markers, the same count as the
			// match's position arrays, and six trigger zones named zone1 to zone6 that start
			// inactive, all parented to the replay. The skid-mark object that Wire created gets a
			// MeshRenderer.
			challengeControl replay = MatchScene.Wire(new GameObject("challengeReplayPrefab").AddComponent<challengeControl>());
			replay.beforeBounceObjects = Enumerable.Range(0, 30).Select(i => new GameObject("before", typeof(MeshRenderer))).ToArray();
			replay.afterBounceObjects = Enumerable.Range(0, 30).Select(i => new GameObject("after", typeof(MeshRenderer))).ToArray();
			replay.triggerObjects = Enumerable.Range(0, 6).Select(i => new GameObject("zone" + (i + 1))).ToArray();
			replay.skidMark.AddComponent<MeshRenderer>();
			foreach (GameObject go in replay.beforeBounceObjects.Concat(replay.afterBounceObjects).Concat(replay.triggerObjects)) go.transform.parent = replay.transform;
			foreach (GameObject zone in replay.triggerObjects) zone.SetActive(false);
			Resources.Register("challengeReplayPrefab", MatchScene.Prefab(replay.gameObject));
		});
		match.startChallenge();
		Host.Frame();
		challengeControl control = GameObject.Find("challengeReplayPrefab(Clone)").GetComponent<challengeControl>();
		// The replay's FSM: the ball touches the line trigger or not, then the outcome and the skid mark.
		if (ballIn) control.ballIsIn();
		control.determineChallengeOutcome();
		control.SendMessage("renderSkidMark");
		Host.RunSeconds(2f);
		control.beginMatchAgain();
		return control;
	}

	[Fact]
	public void A_won_challenge_of_an_AI_ace_makes_it_a_fault_and_keeps_the_challenges()
	{
		matchControlScript match = Ready(3, 1);
		challengeControl control = ChallengeAnAce(match, false);
		Engine.NoErrors();
		Assert.True(match.playerWonChallenge);
		Assert.Equal("challengeWon", control.playerWinsOrLoseLabel.key);
		match.displayScore();
		// A won challenge turns the AI's ace into a first-serve fault: the AI's 15 is taken back,
		// a second serve follows, and the challenge count stays at 3. The asserts also expect the
		// fifth zone, index 4, to be active and the first to be inactive.
		Assert.Equal(0, match.actualPointsAI);
		Assert.Equal("2ND SERVE", match.pointsString);
		Assert.Equal(3, PlayerPrefs.GetInt("challengesRemaining"));
		Assert.True(control.triggerObjects[4].activeSelf);
		Assert.False(control.triggerObjects[0].activeSelf);
	}

	[Fact]
	public void A_lost_challenge_keeps_the_point_and_uses_up_a_challenge()
	{
		matchControlScript match = Ready(3, 1);
		challengeControl control = ChallengeAnAce(match, true);
		Engine.NoErrors();
		Assert.False(match.playerWonChallenge);
		match.displayScore();
		// A lost challenge leaves the AI's 15 and drops the challenges from 3 to 2, which the
		// label key shows.
		Assert.Equal(15, match.actualPointsAI);
		Assert.Equal(2, PlayerPrefs.GetInt("challengesRemaining"));
		Assert.Equal("challengeRemain2", control.challengesRemainLabel.key);
	}
}
