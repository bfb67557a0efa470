// Job 17: serving, through serveControl and aiServeControl in a match scene.
using UnityEngine;
using Xunit;

public class ServeTests
{
	public ServeTests() { Engine.Fresh(); }

	// A match with the given server at the first serve or, after a long fault, at the second.
	static matchControlScript StartMatch(int whoServes, int serveIndex = 0)
	{
		Engine.ImportData();
		matchControlScript match = MatchTests.Ready(1, whoServes);
		// The AI serves the second game; both serve their fastest, as AssetController copies it.
		match.gamesPlayer = whoServes;
		GameObject.FindWithTag("serveControl").GetComponent<serveControl>().servePowerSkill = 2;
		GameObject.FindWithTag("aiServeControl").GetComponent<aiServeControl>().servePowerSkill = 2;
		if (serveIndex == 1)
		{
			MatchTests.Serve(match);
			MatchTests.Bounce(match, 0, whoServes == 0 ? 8 : -8);
			Host.RunSeconds(2f);
			MatchTests.Stances(match);
		}
		return match;
	}

	// The serve's flight from contact, in closed form, as the engine flies it: gravity and the
	// spin force (force / mass 0.06) down, no side force. Returns where it bounces; clears says
	// whether it passes z = 0 above the net cord (0.914 m).
	static Vector3 Flight(GameObject ball, out bool clears)
	{
		Vector3 v = ball.GetComponent<Rigidbody>().velocity, p = ball.transform.position;
		float a = 9.81f - ball.GetComponent<ConstantForce>().force.y / 0.06f;
		float atNet = -p.z / v.z;
		clears = p.y + v.y * atNet - a * atNet * atNet / 2 > 0.914f;
		float bounce = (v.y + Mathf.Sqrt(v.y * v.y + 2 * a * p.y)) / a;
		return p + v * bounce;
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void Player_serves_from_the_stance_over_the_net_into_the_diagonal_box_and_starts_the_point(int serveIndex)
	{
		matchControlScript match = StartMatch(0, serveIndex);
		Transform player = GameObject.FindWithTag("Player").transform;
		Assert.Equal(match.servePositionDeuce0, player.position);
		GameObject.FindWithTag("serveControl").SendMessage("startServe");
		Assert.Equal(serveIndex, GameObject.FindWithTag("serveControl").GetComponent<serveControl>().serveIndex);
		Host.Frame();
		// A serve toss: it tops out as the ball is hit, 0.6 s later.
		Assert.Equal(0.6f, match.tennisBall.GetComponent<Rigidbody>().velocity.y / 9.81f, 2);
		Host.RunSeconds(1f);
		Engine.NoErrors();
		Vector3 landing = Flight(match.tennisBall, out bool clears);
		Assert.True(clears);
		Assert.InRange(landing.x, -4.115f, 0f);
		Assert.InRange(landing.z, 0f, 6.4f);
		Assert.True(match.pointOn);
		Assert.True(match.isAIturn);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void AI_serves_by_itself_over_the_net_into_the_diagonal_box_and_starts_the_point(int serveIndex)
	{
		matchControlScript match = StartMatch(1, serveIndex);
		Assert.Equal(serveIndex, GameObject.FindWithTag("aiServeControl").GetComponent<aiServeControl>().serveIndex);
		Host.RunSeconds(0.5f);
		Assert.False(match.pointOn);
		Assert.Equal(match.aiServePositionDeuce1, GameObject.FindWithTag("AI").transform.position);
		Host.RunSeconds(2.5f);
		Engine.NoErrors();
		Vector3 landing = Flight(match.tennisBall, out bool clears);
		Assert.True(clears);
		Assert.InRange(landing.x, 0f, 4.115f);
		Assert.InRange(landing.z, -6.4f, 0f);
		Assert.True(match.pointOn);
		Assert.True(match.isPlayerTurn);
	}

	[Fact]
	public void A_challenge_during_the_AI_wait_drops_its_serve_until_the_next_stance()
	{
		matchControlScript match = StartMatch(1);
		Host.RunSeconds(0.5f);
		// What startChallenge does to the serve controllers; the replay runs past the AI's wait.
		GameObject.FindWithTag("aiServeControl").GetComponent<aiServeControl>().challengeInProcess = true;
		Host.RunSeconds(2f);
		match.beginMatchAgain();
		Host.RunSeconds(2f);
		Engine.NoErrors();
		Assert.Null(match.tennisBall);
		Assert.False(match.pointOn);
		match.SendMessage("setServeStances");
		Host.RunSeconds(2.5f);
		Assert.True(match.pointOn);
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
