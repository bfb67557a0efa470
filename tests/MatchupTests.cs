// Job 11: the player preview and the matchup screens, dressed from the prefs and the rosters.
using UnityEngine;
using Xunit;

public class MatchupTests
{
	public MatchupTests()
	{
		Engine.Fresh();
		Engine.ImportData();
		Prefabs.Register();
		PlayerPrefs.SetString("Language", "English");
	}

	/// <summary>
	/// C# lambdas cannot capture out parameters, so the results pass through the locals p and a and
	/// are copied out at the end. The AI's playerParentScript is set by hand because Wire leaves
	/// references to game scripts empty, and half a second lets both screens build.
	/// </summary>
	static void Matchup(out playerCharacterMatchup player, out aiCharacterMatchup ai)
	{
		playerCharacterMatchup p = null;
		aiCharacterMatchup a = null;
		Engine.Scene(() =>
		{
			MatchScene.Tagged("playerRacquet", typeof(MeshRenderer));
			MatchScene.Tagged("aiRacquet", typeof(MeshRenderer));
			p = MatchScene.Wire(new GameObject("PlayerParent", typeof(PlayMakerFSM)).AddComponent<playerCharacterMatchup>());
			a = MatchScene.Wire(new GameObject("AIParent", typeof(PlayMakerFSM)).AddComponent<aiCharacterMatchup>());
			a.playerParentScript = p;
		});
		Host.RunSeconds(0.5f);
		player = p;
		ai = a;
	}

	[Fact]
	public void Matchup_screen_builds_both_players_from_the_rosters_with_name_rank_flag_and_hand()
	{
		// Roster player 2 plays roster AI 4 in match 1.
		PlayerPrefs.SetInt("matchIndex", 1);
		PlayerPrefs.SetInt("currentPlayerCharacter", 2);
		PlayerPrefs.SetInt("currentAIcharacter", 4);
		PlayerPrefs.SetInt("player1ranking", 5);
		playerCharacterMatchup player;
		aiCharacterMatchup ai;
		Matchup(out player, out ai);
		Engine.NoErrors();
		Assert.Equal("Player 2", player.nameScript.text);
		Assert.Equal("Rank: 3", player.rankScript.text);
		Assert.Equal("canada", player.flagScript.spriteName);
		Assert.Equal("Opponent 4", ai.nameScript.text);
		// The AI's rank 5 equals the player's ranking, so it shows one more.
		Assert.Equal("Rank: 6", ai.rankScript.text);
		Assert.Equal("Short description 4", ai.descLocalize.key);
		// Opponent 4 is left-handed: the racquet goes to the left wrist.
		Assert.Equal("leftWristAI", GameObject.FindWithTag("aiRacquet").transform.parent.tag);

		// The instant-match arrow picks the roster player for the new match and builds it again.
		player.matchIndex = 5;
		player.SendMessage("increaseInstantMatch");
		Host.RunSeconds(0.5f);
		Assert.Equal("Player 3", player.nameScript.text);
		Assert.Equal(3, PlayerPrefs.GetInt("currentPlayerCharacter"));

		// Three games to one, read from the prefs, make the summary sentence. The summary's two
		// parent references are set by hand, for the same reason as in Matchup.
		PlayerPrefs.SetInt("player1_playerGames", 3);
		PlayerPrefs.SetInt("player1_aiGames", 1);
		matchSummary summary = MatchScene.Wire(new GameObject("Summary").AddComponent<matchSummary>());
		summary.playerParentScript = player;
		summary.aiParentScript = ai;
		summary.showMatchSummary();
		Assert.Equal("Player 3 is winning 3-1.", summary.matchSummaryLabel.text);
	}

	[Fact]
	public void Player_preview_and_matchup_use_player1_once_created()
	{
		// Match 100 with player1 created, so the name, flag and hand come from player1's prefs. A
		// hand value of 2 is expected to put the racquet on the left wrist, tagged leftWrist
		// without the AI suffix.
		PlayerPrefs.SetInt("matchIndex", 100);
		PlayerPrefs.SetInt("player1createdYet", 22222);
		PlayerPrefs.SetString("player1name", "Ann");
		PlayerPrefs.SetInt("player1model", 1);
		PlayerPrefs.SetInt("player1hair", 2);
		PlayerPrefs.SetInt("player1accessory", 1);
		PlayerPrefs.SetString("player1skin", "Skin1_Blue");
		PlayerPrefs.SetString("player1hairColor", "Short_Blonde_Blue");
		PlayerPrefs.SetString("player1flag", "japan");
		PlayerPrefs.SetInt("player1RightOrLeft", 2);
		playerCharacterMatchup player;
		aiCharacterMatchup ai;
		Matchup(out player, out ai);
		Engine.NoErrors();
		Assert.Equal("Ann", player.nameScript.text);
		Assert.Equal("japan", player.flagScript.spriteName);
		Assert.Equal("leftWrist", GameObject.FindWithTag("playerRacquet").transform.parent.tag);

		playerSelect preview = null;
		Engine.Scene(() =>
		{
			// Wire gave both renderer slots plain objects, so each gets a SkinnedMeshRenderer for
			// the material checks. The five hair slots come from an instance of the
			// hairStuffParent resource, switched on before its hairControl is read.
			preview = MatchScene.Wire(new GameObject("Preview").AddComponent<playerSelect>());
			preview.tshirtRenderer.AddComponent<SkinnedMeshRenderer>();
			preview.tankRenderer.AddComponent<SkinnedMeshRenderer>();
			GameObject hair = (GameObject)Object.Instantiate(Resources.Load("hairStuffParent"));
			hair.SetActive(true);
			hairControl hairs = hair.GetComponent<hairControl>();
			preview.hair1 = hairs.hair1; preview.hair2 = hairs.hair2; preview.hair3 = hairs.hair3; preview.hair4 = hairs.hair4; preview.hair5 = hairs.hair5;
		});
		preview.instancePlayerCharacter();
		// Model 1 is expected to show the t-shirt body and hide the tank one, and hair 2 to show
		// the second hair slot with the chosen colour texture.
		Assert.True(preview.tshirtRenderer.activeSelf);
		Assert.False(preview.tankRenderer.activeSelf);
		Assert.Equal("Skin1_Blue", preview.tshirtRenderer.GetComponent<Renderer>().material.mainTexture.name);
		Assert.True(preview.hair2.activeSelf);
		Assert.Equal("Short_Blonde_Blue", preview.hair2.GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal("japan", preview.flagSprite.spriteName);
	}
}
