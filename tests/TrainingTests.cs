// Jobs 14 and 15: the training screen and the drills.
using UnityEngine;
using Xunit;

public class TrainingTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test begins from a fresh engine and
	/// fresh prefs.
	/// </summary>
	public TrainingTests() { Engine.Fresh(); }

	[Fact]
	public void Training_screen_locks_below_the_unlock_level_and_hands_the_drill_to_career()
	{
		// Game level 3 equals the serve drill's unlock level below, so serve unlocks, while speed
		// (level 6) and the later button (level 9) stay locked.
		PlayerPrefs.SetInt("player1gameLevel", 3);
		PlayerPrefs.SetInt("player1trainingCredits", 2);
		// The two marker values let the purchase at the end be seen: after it, the serve key must
		// read the speed key's value.
		PlayerPrefs.SetInt("player1servePowerSkill1_bought", 11111);
		PlayerPrefs.SetInt("player1speedSkill1_bought", 22222);
		// With forehand power and accuracy at 1 each, the forehand stars are expected lit through
		// index 1 and unlit at index 2.
		PlayerPrefs.SetInt("player1powerSkill_fh", 1);
		PlayerPrefs.SetInt("player1accuracySkill_fh", 1);
		trainingSkillManager serve = null, speed = null;
		trainingButtonLocked later = null;
		skillsStars stars = null;
		careerControl career = null;
		Engine.Scene(() =>
		{
			MatchScene.Tagged("benchWeights");
			MatchScene.Tagged("dumbbell");
			career = new GameObject("Career").AddComponent<careerControl>();
			career.enabled = false;
			serve = MatchScene.Wire(new GameObject("Serve").AddComponent<trainingSkillManager>());
			// Index 1007 is the serve-power drill, matching the drill table in the skills test
			// below.
			serve.myTrainingIndex = 1007; serve.myUnlockLevel = 3; serve.careerController = career;
			speed = MatchScene.Wire(new GameObject("Speed").AddComponent<trainingSkillManager>());
			speed.myTrainingIndex = 1009; speed.myUnlockLevel = 6; speed.careerController = career;
			later = MatchScene.Wire(new GameObject("Later").AddComponent<trainingButtonLocked>());
			later.myFirstLevel = 9;
			stars = new GameObject("ForehandStars").AddComponent<skillsStars>();
			stars.keyWord = "forehand"; stars.isMainScreen = true;
			stars.myStars = new GameObject[4];
			for (int i = 0; i < 4; i++) stars.myStars[i] = new GameObject("star" + i, typeof(UISprite));
		});
		// Several frames run before any assertion, so each component's own setup has run by then.
		Host.Frames(6);
		Assert.True(serve.unlocked);
		Assert.True(serve.myButton.isEnabled);
		Assert.False(serve.isPurchased);
		Assert.True(career.newTrainingAvailable);
		Assert.False(speed.unlocked);
		Assert.True(speed.myLockSprite.enabled);
		// A locked button's label is checked at 75% alpha.
		Assert.Equal(new Color(1, 1, 1, 0.75f), speed.myLabel.color);
		Assert.True(speed.isPurchased);
		Assert.False(later.myButton.isEnabled);
		Color lit = new Color(0.745f, 0.745f, 0.129f);
		Assert.Equal(lit, stars.myStars[1].GetComponent<UISprite>().color);
		Assert.NotEqual(lit, stars.myStars[2].GetComponent<UISprite>().color);

		// The index must be set before trainingBought, which spends one credit (2 to 1) and
		// changes the serve key from 11111 to 22222.
		serve.setTargetTrainingIndex();
		career.trainingBought();
		Assert.Equal(22222, PlayerPrefs.GetInt("player1servePowerSkill1_bought"));
		Assert.Equal(1, PlayerPrefs.GetInt("player1trainingCredits"));
	}

	// A drill's match scene: the match, the ball machine and the training control.
	static matchControlScript Drill(int drill, out ballMachineScript machine, out trainingControl training)
	{
		// The drill index is stored before ImportData, then the match is built and registered
		// before the machine and training objects are added.
		PlayerPrefs.SetInt("matchIndex", drill);
		Engine.ImportData();
		matchControlScript match = MatchScene.Build();
		MatchScene.Register();
		ballMachineScript m = null;
		trainingControl t = null;
		Engine.Scene(() =>
		{
			m = MatchScene.Wire(MatchScene.Tagged("ballMachine", typeof(PlayMakerFSM)).AddComponent<ballMachineScript>());
			// The machine starts at z 11; the trajectory check below extrapolates from the ball's
			// position, not from this point.
			m.startPositionTransform.position = new Vector3(0, 1, 11);
			t = MatchScene.Tagged("trainingControl", typeof(PlayMakerFSM)).AddComponent<trainingControl>();
		});
		machine = m;
		training = t;
		return match;
	}

	[Fact]
	public void Forehand_drill_sets_up_the_machine_which_fires_a_ball_at_the_forehand_and_hands_it_on()
	{
		ballMachineScript machine;
		trainingControl training;
		matchControlScript match = Drill(1001, out machine, out training);
		// startTraining is expected to set the forehand flag and a minimum depth of 8, and to send
		// the machine FSM these two events in order.
		training.startTraining();
		Assert.True(machine.forceForehand);
		Assert.Equal(8, machine.ballDepthAimMin);
		PlayMakerFSM machineFSM = machine.GetComponent<PlayMakerFSM>();
		Assert.Equal(new[] { "getBallInterval", "startBallMachine" }, machineFSM.events);
		Assert.True(match.trainingOn);

		// Firing a ball should raise the training ball count, send "newBall", and hand the same
		// clone to the match and to the player's stroke control.
		machine.fireOffBall();
		Host.Frames(3);
		Engine.NoErrors();
		Assert.Equal(1, training.ballCount);
		Assert.Contains("newBall", training.GetComponent<PlayMakerFSM>().events);
		GameObject ball = match.tennisBall;
		Assert.Equal("Tennis_Ball(Clone)", ball.name);
		Assert.Equal(ball, GameObject.FindWithTag("playerStrokes").GetComponent<strokeControl>().tennisBall);
		// The player stands at x 0: the target is 0.5..2 to the forehand side at depth 8..10, and the launch reaches it.
		bool rightHanded = GameObject.FindWithTag("playerStrokes").GetComponent<strokeControl>().isRightHanded;
		Vector3 target = GameObject.FindWithTag("aiHitTarget").transform.position, p = ball.transform.position;
		Vector3 v = ball.GetComponent<Rigidbody>().velocity;
		// Mirroring x for a left-handed player lets one range, 0.5 to 2, cover both forehand
		// sides.
		Assert.InRange(rightHanded ? target.x : -target.x, 0.5f, 2f);
		Assert.InRange(target.z, -10f, -8f);
		// Straight-line extrapolation in x and z ignores gravity, which only affects y; e.g. p =
		// (0, 1, 11), target z = -9, v.x = 0.5, v.z = -10 gives time 2 and x = 1.
		Assert.Equal(target.x, p.x + v.x * (target.z - p.z) / v.z, 3);
		Assert.Equal(1, match.ballMachineCount);
	}

	[Fact]
	public void Passed_drills_raise_their_skills_and_the_career_screen_reports_it()
	{
		// Each row gives a drill index, the skill key it raises and the level expected afterwards;
		// 1008, 1010 and 1013 raise a skill to 2.
		var table = new (int drill, string key, int level)[]
		{
			(1001, "player1powerSkill_fh", 1), (1002, "player1accuracySkill_fh", 1), (1003, "player1topspinSkill_fh", 1),
			(1004, "player1powerSkill_bh", 1), (1005, "player1accuracySkill_bh", 1), (1006, "player1topspinSkill_bh", 1),
			(1007, "player1servePowerSkill", 1), (1008, "player1servePowerSkill", 2), (1009, "player1speedSkill", 1),
			(1010, "player1speedSkill", 2), (1011, "player1powerSkill_volley", 1), (1012, "player1netAwarenessSkill", 1),
			(1013, "player1powerSkill_volley", 2), (1014, "player1returnSkill", 1), (1015, "player1passingShotSkill", 1),
			(1016, "player1accuracySkill_lunge", 1), (1017, "player1overheadPowerSkill", 1), (1018, "player1accuracySkill_lob", 1),
			(1019, "player1accuracySkill_dropshot", 1), (1020, "player1accuracySkill_overhead", 1),
		};
		// Each row gets its own savePlayerSkill, created after the drill index is stored.
		foreach (var row in table)
		{
			PlayerPrefs.SetInt("matchIndex", row.drill);
			savePlayerSkill save = null;
			Engine.Scene(() => save = new GameObject("Save").AddComponent<savePlayerSkill>());
			save.saveNewSKillLevel();
			// The message names the drill and key, so a failing row can be identified.
			Assert.True(row.level == PlayerPrefs.GetInt(row.key), row.drill + " " + row.key);
		}
		// A skill already higher is not lowered.
		PlayerPrefs.SetInt("matchIndex", 1007);
		savePlayerSkill again = null;
		Engine.Scene(() => again = new GameObject("Save").AddComponent<savePlayerSkill>());
		again.saveNewSKillLevel();
		Assert.Equal(2, PlayerPrefs.GetInt("player1servePowerSkill"));
		// The passed-training pref is expected to hold 22222 after all rows.
		Assert.Equal(22222, PlayerPrefs.GetInt("player1passedTraining"));
	}

	[Fact]
	public void Prop_checks_report_fallen_broken_and_hit_props()
	{
		fallenPropCheck fallen = null;
		brokenPropCheck broken = null;
		brokenTVcheck tv = null;
		triggeredPropCheck triggered = null;
		boxHeightCheck boxes = null;
		behindLineCheck behind = null;
		GameObject cone = null, crate = null, screen = null, target = null;
		Engine.Scene(() =>
		{
			cone = new GameObject("Cone");
			// The cone at y 1 is above its 0.5 threshold, so it is not fallen until it moves to y
			// 0 below.
			cone.AddComponent<fallenProp>().yThreshhold = 0.5f;
			cone.transform.localPosition = new Vector3(0, 1, 0);
			fallen = new GameObject("Fallen").AddComponent<fallenPropCheck>();
			fallen.fallenStuff = new[] { cone };
			crate = new GameObject("Crate", typeof(BreakableObject));
			broken = new GameObject("Broken").AddComponent<brokenPropCheck>();
			// The null entry must not keep allBroken false once the crate breaks.
			broken.brokenStuff = new[] { crate, null };
			screen = new GameObject("Screen", typeof(unluckBreakableScreen));
			tv = new GameObject("TV").AddComponent<brokenTVcheck>();
			tv.brokenStuff = new[] { screen };
			target = new GameObject("Target", typeof(AudioSource), typeof(MeshRenderer), typeof(targetTriggered));
			triggered = new GameObject("Triggered").AddComponent<triggeredPropCheck>();
			triggered.triggeredStuff = new[] { target };
			boxes = MatchScene.Wire(new GameObject("Boxes").AddComponent<boxHeightCheck>());
			boxes.box3.position = new Vector3(0, 1, 0);
			behind = MatchScene.Wire(new GameObject("Player").AddComponent<behindLineCheck>());
			// With the line at z -6.4, the player at the origin sends no event, but at z -6 sends
			// "trainingSuccess".
			behind.line.position = new Vector3(0, 0, -6.4f);
		});
		// One frame runs before the checks, so the components are set up when they run.
		Host.Frame();
		fallen.checkFallenStuff(); broken.checkBrokenStuff(); tv.checkBrokenStuff(); triggered.checkTriggeredStuff(); boxes.checkBoxes();
		// Before anything happens, every check must report false and the training FSM must have no
		// events.
		Assert.False(fallen.allFallen || broken.allBroken || tv.allBroken || triggered.allTriggered || boxes.trainingPassed);
		Assert.Empty(behind.trainingControlFSM.events);

		// What the physics would do: the cone falls, the ball hits the crate, the screen and the target.
		cone.transform.localPosition = Vector3.zero;
		// SendMessage calls the collision and trigger handlers directly, standing in for a physics
		// step.
		crate.SendMessage("OnCollisionEnter", new Collision());
		screen.SendMessage("OnCollisionEnter", new Collision());
		target.SendMessage("OnTriggerEnter", new Collision());
		boxes.box3.position = Vector3.zero;
		behind.transform.position = new Vector3(0, 0, -6);
		Host.Frame();
		fallen.checkFallenStuff(); broken.checkBrokenStuff(); tv.checkBrokenStuff(); triggered.checkTriggeredStuff(); boxes.checkBoxes();
		Assert.True(fallen.allFallen && broken.allBroken && tv.allBroken && triggered.allTriggered && boxes.trainingPassed);
		// A triggered target is expected to hide its renderer.
		Assert.False(target.GetComponent<Renderer>().enabled);
		Assert.Equal(new[] { "trainingSuccess" }, behind.trainingControlFSM.events);
	}
}
