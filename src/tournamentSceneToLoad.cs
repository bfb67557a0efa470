/*
 * Picks the tournament scene and, on a forfeit, rolls the career back. Start takes
 * sceneToLoadString from stored scene lists by tournament and round. careerOpenedCheck copies
 * ranking, credits and level into last* prefs. forfeitMatch later reads player1lastGameLevel from
 * that copy while it drops the level to a band floor, recomputes ranking, moves to the next
 * tournament in the tier, and draws seven AI opponents from a shuffled index range.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class tournamentSceneToLoad : MonoBehaviour
{
	public string sceneToLoadString;
	public int[] playerLevelArray;
	private int minAIindex = 1;
	/// <summary>
	/// forfeitMatch counts down from this value per game level and uses it as the upper clamp for
	/// every AI index.
	/// </summary>
	private int maxAIindex = 44;
	
	public virtual void Start()
	{
		int currentTournament = PlayerPrefs.GetInt("player1currentTournament");
		int currentRound = PlayerPrefs.GetInt("player1currentRound");
		string[] earlyScenes = PlayerPrefsX.GetStringArray("tournamentEarlyScene", "empty", 31);
		string[] finalScenes = PlayerPrefsX.GetStringArray("tournamentFinalScene", "empty", 31);
		// Rounds 1 and 2 use the early list and later rounds the final list. currentTournament
		// must be a valid index into both.
		if (currentRound < 3)
		{
			sceneToLoadString = earlyScenes[currentTournament];
		}
		else
		{
			sceneToLoadString = finalScenes[currentTournament];
		}
	}
	
	public virtual void careerOpenedCheck()
	{
		// Moves the opened flag from 11111 to 22222 once; any other value is left alone.
		if (PlayerPrefs.GetInt("player1careerOpenedYet") == 11111)
		{
			PlayerPrefs.SetInt("player1careerOpenedYet", 22222);
		}
		int ranking = PlayerPrefs.GetInt("player1ranking");
		PlayerPrefs.SetInt("player1lastRanking", ranking);
		int trainingCredits = PlayerPrefs.GetInt("player1trainingCredits");
		PlayerPrefs.SetInt("player1lastTrainingCredits", trainingCredits);
		int gameLevel = PlayerPrefs.GetInt("player1gameLevel");
		PlayerPrefs.SetInt("player1lastGameLevel", gameLevel);
		int highestGameLevel = PlayerPrefs.GetInt("player1highestGameLevel");
		// The stored highest level is raised here only when the current level is above it.
		if (gameLevel > highestGameLevel)
		{
			PlayerPrefs.SetInt("player1highestGameLevel", gameLevel);
		}
	}
	
	public virtual void forfeitMatch()
	{
		string[] tournamentTypes = PlayerPrefsX.GetStringArray("tournamentType", "empty", 31);
		int currentTournament = PlayerPrefs.GetInt("player1currentTournament");
		int currentRound = PlayerPrefs.GetInt("player1currentRound");
		int gameLevel = PlayerPrefs.GetInt("player1gameLevel");
		// Each tournament type drops the level to the floor of its band. For pro1, level 17
		// matches >= 16 and becomes 15. An unmatched type keeps the level.
		if (tournamentTypes[currentTournament] == "futures")
		{
			gameLevel = 0;
		}
		else if (tournamentTypes[currentTournament] == "challengers")
		{
			if (gameLevel >= 7)
			{
				gameLevel = 6;
			}
			else
			{
				gameLevel = 3;
			}
		}
		else if (tournamentTypes[currentTournament] == "pro1")
		{
			if (gameLevel >= 19)
			{
				gameLevel = 18;
			}
			else if (gameLevel >= 16)
			{
				gameLevel = 15;
			}
			else if (gameLevel >= 13)
			{
				gameLevel = 12;
			}
			else
			{
				gameLevel = 9;
			}
		}
		else if (tournamentTypes[currentTournament] == "slams")
		{
			if (gameLevel >= 37)
			{
				gameLevel = 36;
			}
			else if (gameLevel >= 34)
			{
				gameLevel = 33;
			}
			else if (gameLevel >= 31)
			{
				gameLevel = 30;
			}
			else if (gameLevel >= 28)
			{
				gameLevel = 27;
			}
			else if (gameLevel >= 25)
			{
				gameLevel = 24;
			}
			else
			{
				gameLevel = 21;
			}
		}
		currentRound = 1;
		// Keeps the level at 0 or above before it indexes playerLevelArray, which must be long
		// enough for it.
		gameLevel = Mathf.Clamp(gameLevel, 0, 1000);
		int ranking = 0;
		int rankingOffsetMin = -4;
		int rankingOffsetMax = 4;
		// Level 0 gets a fixed ranking of 1000. Levels from 25 up take the table value with no
		// jitter.
		if (gameLevel == 0)
		{
			ranking = 1000;
		}
		else if (gameLevel < 25)
		{
			// Random.Range with int bounds excludes the maximum, so the offset is -4 to 3; a table
			// value of 200 gives 196 to 203.
			ranking = playerLevelArray[gameLevel] + UnityEngine.Random.Range(rankingOffsetMin, rankingOffsetMax);
		}
		else
		{
			ranking = playerLevelArray[gameLevel];
		}
		PlayerPrefs.SetInt("player1ranking", ranking);
		int lastGameLevel = PlayerPrefs.GetInt("player1lastGameLevel");
		// The next tournament wraps within the level's tier: 1 below level 3, 3–6 below 9, 7–11
		// below 21, and 12–15 above. A lastGameLevel of 2, 8 or 20 first jumps to 3, 9 or 12.
		currentTournament++;
		if (gameLevel < 3)
		{
			if (currentTournament > 2)
			{
				currentTournament = 1;
			}
		}
		else if (gameLevel < 9)
		{
			if (lastGameLevel == 2)
			{
				currentTournament = 3;
			}
			if (currentTournament > 6)
			{
				currentTournament = 3;
			}
		}
		else if (gameLevel < 21)
		{
			if (lastGameLevel == 8)
			{
				currentTournament = 9;
			}
			if (currentTournament > 11)
			{
				currentTournament = 7;
			}
		}
		else
		{
			if (lastGameLevel == 20)
			{
				currentTournament = 12;
			}
			if (currentTournament > 15)
			{
				currentTournament = 12;
			}
		}
		PlayerPrefs.SetInt("player1currentTournament", currentTournament);
		float aiStepPerLevel = 1.3846154f;
		// Higher levels give lower indexes. At level 10, 44 - 13.846 = 30.15 rounds to 30, and the
		// last branch clamps the pool to 14..30.
		float targetAIindex = maxAIindex - gameLevel * aiStepPerLevel;
		int roundedAIindex = (int) Mathf.Round(targetAIindex);
		int lowestAIindex = 0;
		int highestAIindex = 0;
		if (gameLevel < 3)
		{
			lowestAIindex = Mathf.Clamp(roundedAIindex - 10, 2, maxAIindex);
			highestAIindex = Mathf.Clamp(roundedAIindex, 2, maxAIindex);
		}
		else if (gameLevel < 9)
		{
			lowestAIindex = Mathf.Clamp(roundedAIindex - 12, 2, maxAIindex);
			highestAIindex = Mathf.Clamp(roundedAIindex, 2, maxAIindex);
		}
		else
		{
			// The inner clamp keeps the top at 10 or more. At level 30 the index rounds to 2,
			// giving a pool of 2..10.
			highestAIindex = Mathf.Clamp(Mathf.Clamp(roundedAIindex, 10, maxAIindex), 1, maxAIindex);
			if (gameLevel < 30)
			{
				lowestAIindex = Mathf.Clamp(roundedAIindex - 16, 1, maxAIindex);
			}
			else if (gameLevel >= 30)
			{
				lowestAIindex = Mathf.Clamp(roundedAIindex - 16, 2, maxAIindex);
			}
		}
		UnityScript.Lang.Array aiPool = new UnityScript.Lang.Array();
		int poolIndex = 0;
		int poolStart = lowestAIindex;
		poolIndex = 0;
		// Fills every index from lowest to highest, inclusive. The reads below need at least seven
		// entries.
		for (; poolIndex <= highestAIindex - lowestAIindex; poolIndex++)
		{
			aiPool[poolIndex] = poolStart + poolIndex;
		}
		RandomizeArray(aiPool);
		// From level 30 the first slot is fixed to 1, which the pool never holds there because its
		// bottom is clamped to 2.
		if (gameLevel >= 30)
		{
			PlayerPrefs.SetInt("player1tournament_AI1", 1);
		}
		else
		{
			PlayerPrefs.SetInt("player1tournament_AI1", RuntimeServices.UnboxInt32(aiPool[0]));
		}
		// Pool entries 1 to 6 go to keys AI2–AI4 and AI6–AI8.
		PlayerPrefs.SetInt("player1tournament_AI2", RuntimeServices.UnboxInt32(aiPool[1]));
		PlayerPrefs.SetInt("player1tournament_AI3", RuntimeServices.UnboxInt32(aiPool[2]));
		PlayerPrefs.SetInt("player1tournament_AI4", RuntimeServices.UnboxInt32(aiPool[3]));
		PlayerPrefs.SetInt("player1tournament_AI6", RuntimeServices.UnboxInt32(aiPool[4]));
		PlayerPrefs.SetInt("player1tournament_AI7", RuntimeServices.UnboxInt32(aiPool[5]));
		PlayerPrefs.SetInt("player1tournament_AI8", RuntimeServices.UnboxInt32(aiPool[6]));
		PlayerPrefs.SetInt("player1gameLevel", gameLevel);
		PlayerPrefs.SetInt("matchInProgress", 11111);
		PlayerPrefs.SetInt("player1currentRound", currentRound);
	}
	
	/// <summary>
	/// Walks the array once and swaps each slot with a random slot from itself to the end (the int
	/// Range excludes length), shuffling it in place. The same array is returned.
	/// </summary>
	public virtual UnityScript.Lang.Array RandomizeArray(UnityScript.Lang.Array data)
	{
		int length = data.length;
		int i = 0;
		for (; i < length; i++)
		{
			int swapIndex = UnityEngine.Random.Range(i, length);
			object temp = data[i];
			data[i] = data[swapIndex];
			data[swapIndex] = temp;
		}
		return data;
	}
}
