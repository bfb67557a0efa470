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
}
