// Job 17: serving, through serveControl and aiServeControl in a match scene.
using UnityEngine;
using Xunit;

public class ServeTests
{
	public ServeTests() { Engine.Fresh(); }

	matchControlScript StartMatch(int whoServes)
	{
		PlayerPrefs.SetInt("matchIndex", 1);
		Engine.ImportData();
		matchControlScript match = MatchScene.Build();
		MatchScene.Register();
		match.whoServesIndex = whoServes;
		match.startMatch();
		Assert.Contains("resetPoint", match.setupPointFSM.events);
		// The setupPoint FSM's part: the serve stances and the returner.
		match.SendMessage("setServeStances");
		match.SendMessage("setupReturner");
		Host.Frames(2);
		return match;
	}

	// Where the launched ball crosses the target's depth, as the ball flies with no side force.
	static Vector3 Landing(GameObject ball, float targetZ)
	{
		Vector3 v = ball.GetComponent<Rigidbody>().velocity, p = ball.transform.position;
		return new Vector3(p.x + v.x * (targetZ - p.z) / v.z, 0, targetZ);
	}

	[Fact]
	public void Player_serves_from_the_stance_into_the_diagonal_box_and_starts_the_point()
	{
		matchControlScript match = StartMatch(0);
		Transform player = GameObject.FindWithTag("Player").transform;
		Assert.Equal(match.servePositionDeuce0, player.position);
		GameObject.FindWithTag("serveControl").SendMessage("startServe");
		Host.RunSeconds(1f);
		Engine.NoErrors();
		GameObject ball = match.tennisBall;
		Vector3 v = ball.GetComponent<Rigidbody>().velocity;
		Assert.True(v.z > 0);
		Vector3 landing = Landing(ball, 4f);
		Assert.InRange(landing.x, -4.1f, 0f);
		Assert.True(match.pointOn);
		Assert.True(match.isAIturn);
	}

	[Fact]
	public void AI_serves_by_itself_into_the_diagonal_box_and_starts_the_point()
	{
		matchControlScript match = StartMatch(1);
		Host.RunSeconds(0.5f);
		Assert.Null(match.tennisBall);
		Assert.Equal(match.aiServePositionDeuce1, GameObject.FindWithTag("AI").transform.position);
		Host.RunSeconds(2.5f);
		Engine.NoErrors();
		Vector3 v = match.tennisBall.GetComponent<Rigidbody>().velocity;
		Assert.True(v.z < 0);
		Assert.InRange(Landing(match.tennisBall, -4f).x, 0f, 4.1f);
		Assert.True(match.pointOn);
		Assert.True(match.isPlayerTurn);
	}

	[Fact]
	public void PreventServe_and_a_challenge_hold_the_player_serve_back()
	{
		matchControlScript match = StartMatch(0);
		serveControl serve = GameObject.FindWithTag("serveControl").GetComponent<serveControl>();
		serve.preventServe = true;
		serve.startServe();
		serve.preventServe = false;
		serve.challengeInProcess = true;
		serve.startServe();
		Host.RunSeconds(1f);
		Assert.Null(match.tennisBall);
		Assert.False(match.pointOn);
		serve.challengeInProcess = false;
		serve.startServe();
		Host.RunSeconds(1f);
		Assert.True(match.pointOn);
	}
}
