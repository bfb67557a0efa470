/*
 * Builds a one-line score summary from the stored game counts of both sides and writes it to a
 * label, in the language named by the Language preference. The side with more games is the leader,
 * and its name comes from the player or AI matchup script. A tie prints the player's count first;
 * a lead prints the leader's count first in every language except Arabic.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class matchSummary : MonoBehaviour
{
	public UILabel matchSummaryLabel;

	public playerCharacterMatchup playerParentScript;

	public aiCharacterMatchup aiParentScript;

	public matchSummary()
	{
	}

	/// <summary>
	/// The game counts come from PlayerPrefs, so they must be stored before this is called. Missing
	/// keys read as 0, which shows as a 0-0 tie.
	/// </summary>
	public virtual void showMatchSummary()
	{
		string summary = null;
		int aiGames = PlayerPrefs.GetInt("player1_aiGames");
		int playerGames = PlayerPrefs.GetInt("player1_playerGames");
		string leaderName = null;
		int leaderGames = 0;
		int trailerGames = 0;
		// When the counts are equal, neither branch runs and leaderName stays null, but the tie
		// branch below never uses it.
		if (aiGames > playerGames)
		{
			leaderName = aiParentScript.aiName;
			leaderGames = aiGames;
			trailerGames = playerGames;
		}
		else if (aiGames < playerGames)
		{
			leaderName = playerParentScript.playerName;
			leaderGames = playerGames;
			trailerGames = aiGames;
		}
		// Example: player 3 and AI 3 in English gives "The score is tied at 3-3.".
		if (aiGames == playerGames)
		{
			if (PlayerPrefs.GetString("Language") == "English")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("The score is tied at ", playerGames), "-"), aiGames), ".").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "French")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Le score est à égalité ", playerGames), "-"), aiGames), ".").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Italian")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Il punteggio è di ", playerGames), "-"), aiGames), " pari.").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Spanish")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("El resultado es empate ", playerGames), "-"), aiGames), ".").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "German")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Es steht unentschieden mit ", playerGames), "-"), aiGames), ".").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Japanese")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("得点は", playerGames), "-"), aiGames), "の引き分けです。").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Korean")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("점수는 ", playerGames), "-"), aiGames), "로 동점입니다.").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Chinese")
			{
				// The Chinese text has no leading phrase, so the result starts with the player's
				// count.
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition((object)playerGames, "-"), aiGames), "平分。").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Arabic")
			{
				// The Arabic text is assembled from the end: the full stop first, then the counts,
				// then the phrase.
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(".", playerGames), "-"), aiGames), " النتيجة تعادل").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Russian")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Счет ничейный ", playerGames), "-"), aiGames), ".").ToString();
			}
		}
		else
		{
			// Example: the AI leads 5 to 2 in English, giving the AI name followed by " is winning
			// 5-2.". If no language matches, the label shows only the leader's name.
			summary = leaderName;
			if (PlayerPrefs.GetString("Language") == "English")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(summary, " is winning "), leaderGames), "-"), trailerGames), ".").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "French")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(summary, " gagne "), leaderGames), "-"), trailerGames), ".").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Italian")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(summary, " vince "), leaderGames), "-"), trailerGames), ".").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Spanish")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(summary, " gana "), leaderGames), "-"), trailerGames), ".").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "German")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(summary, " gewinnt "), leaderGames), "-"), trailerGames), ".").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Japanese")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(summary, " が"), leaderGames), "-"), trailerGames), "でリードしています。").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Korean")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(summary, " 님이 "), leaderGames), "-"), trailerGames), "로 이기고 있습니다.").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Chinese")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(summary, " 以"), leaderGames), "-"), trailerGames), "获胜。").ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Arabic")
			{
				// Arabic lists the trailer's count before the leader's and places the name last,
				// reversing the order the other languages use.
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(".", trailerGames), "-"), leaderGames), " يفوز "), summary).ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Russian")
			{
				summary = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(summary, " выигрывает "), leaderGames), "-"), trailerGames), ".").ToString();
			}
		}
		// Assigned even when null, which blanks the label for a tie in an unmatched language.
		matchSummaryLabel.text = summary;
	}

	public virtual void Main()
	{
	}
}
