// Job 25: the tools kept in the project: the physics calibration scene, the AI viewer and the launch
// test, and the small helpers.
using UnityEngine;
using Xunit;

public class ToolTests
{
	public ToolTests() { Engine.Fresh(); }

	[Fact]
	public void Calibration_launch_solves_for_the_target_and_a_bounce_halves_the_spin()
	{
		physicsCalibrationScript calibration = null;
		ballBouncePhysicsCal bounce = null;
		Engine.Scene(() =>
		{
			calibration = MatchScene.Wire(MatchScene.Tagged("physicsController").AddComponent<physicsCalibrationScript>());
			calibration.debugOnScreen.AddComponent<GUIText>();
			calibration.debugOnScreen2.AddComponent<GUIText>();
			calibration.tennisBall = MatchScene.Ball();
			calibration.tennisBall.transform.position = new Vector3(0, 1, -11);
			calibration.ballTarget.transform.position = new Vector3(2, 0, 9);
			calibration.topspin = 1;
			bounce = new GameObject("Court").AddComponent<ballBouncePhysicsCal>();
		});
		// The ball goes from (0, 1, -11) to (2, 0, 9): 20 in z, 2 in x, 1 down. With t = 20 /
		// 20.1168 ≈ 0.9942 s, vz ≈ 20.117, vx ≈ 0.201 and vy = (-1 + 24.81·t²/2)/t ≈ 11.33.
		calibration.setTennisBall();
		Vector3 v = calibration.tennisBall.GetComponent<Rigidbody>().velocity;
		// 20 m at 20.1168 m/s; y solves 1 m down under gravity and topspin 15.
		float t = 20 / 20.1168f;
		Assert.Equal(20 / t, v.z, 3);
		Assert.Equal(2 / t, v.x, 3);
		Assert.Equal((-1 + (9.81f + 15) * t * t / 2) / t, v.y, 3);
		// Topspin 1 gives a downward force of 0.9; the bounce at the target halves it to 0.45.
		Assert.Equal(-0.9f, calibration.tennisBall.GetComponent<ConstantForce>().force.y, 3);
		// Two frames pass before the debug text, which must end in mph, is read.
		Host.Frames(2);
		Assert.EndsWith("mph", calibration.debugOnScreen.GetComponent<GUIText>().text);
		bounce.bouncePosition = new Vector3(2, 0, 9);
		bounce.bounced();
		Assert.Equal(-0.45f, calibration.tennisBall.GetComponent<ConstantForce>().force.y, 3);
	}

	[Fact]
	public void Launch_test_reaches_the_target_in_z_over_speed()
	{
		hitBallTesting tester = null;
		Engine.Scene(() =>
		{
			MatchScene.Tagged("aiHitTarget").transform.position = new Vector3(1, 0, 10);
			tester = new GameObject("Tester").AddComponent<hitBallTesting>();
			tester.tennisBall = MatchScene.Ball();
			tester.tennisBall.transform.position = new Vector3(0, 1, 0);
		});
		// The target is 10 in z from the ball, so vz 10 means a 1 s flight: vx = 1, and vy = (-1 +
		// 9.81·1²/2)/1 = 3.905 to drop 1 m under gravity.
		tester.hitBall();
		Assert.Equal(new Vector3(1, (-1 + 9.81f / 2) / 1, 10), tester.tennisBall.GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void AI_viewer_builds_an_opponent_from_the_roster_and_steps_through_the_models()
	{
		// ImportData and Prefabs.Register fill the data and resources the viewer loads.
		Engine.ImportData();
		Prefabs.Register();
		testAIcontrol viewer = null;
		Engine.Scene(() =>
		{
			MatchScene.Tagged("playerLight", typeof(Light));
			MatchScene.Tagged("MainCamera", typeof(Camera));
			viewer = MatchScene.Wire(new GameObject("Viewer").AddComponent<testAIcontrol>());
			// aiObject and aiRacquet are nulled after wiring, so the racquet checked after one
			// second is one the viewer placed.
			viewer.aiObject = null;
			viewer.aiRacquet = null;
			viewer.maxAIindex = 46;
		});
		Host.RunSeconds(1f);
		Engine.NoErrors();
		Assert.Equal("0 - Opponent 0", viewer.aiNameLabel.text);
		Assert.Equal("USA", viewer.aiFlagSprite.spriteName);
		Assert.Equal("leftWristAI", viewer.aiRacquet.transform.parent.tag);
		// Each switch gets a second of frames: nextModel must show Match Up, then lastModel must
		// show Game LOD0.
		viewer.SendMessage("nextModel");
		Host.RunSeconds(1f);
		Assert.Equal("Match Up", viewer.modelTypeLabel.text);
		viewer.SendMessage("lastModel");
		Host.RunSeconds(1f);
		Assert.Equal("Game LOD0", viewer.modelTypeLabel.text);
		Engine.NoErrors();
	}

	[Fact]
	public void Follow_transform_keeps_to_its_target()
	{
		FollowTransform follow = null;
		Engine.Scene(() =>
		{
			follow = MatchScene.Wire(new GameObject("Shadow").AddComponent<FollowTransform>());
			follow.faceForward = true;
			new GameObject("Meter").AddComponent<strokeDistance>();
		});
		// The target moves after the scene is built; one frame later the follower sits on it and,
		// with faceForward, takes its heading: a 90° yaw turns (0, 0, 1) into (1, 0, 0).
		follow.targetTransform.position = new Vector3(3, 0, -5);
		follow.targetTransform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Frame();
		Assert.Equal(new Vector3(3, 0, -5), follow.transform.position);
		Assert.Equal(new Vector3(1, 0, 0), follow.transform.forward);
		Engine.NoErrors();
	}
}
