/*
 * Fills a help label with the games-per-match setting, worded for the language stored under the
 * Language preference.
 */
using UnityEngine;

[System.Serializable]
public class helpScreen : MonoBehaviour {
	
	public UILabel gamesPerMatchLabel;
	
	public helpScreen () {}
	
	public virtual void updateGamesPerMatch () {
		// An unset gamesPerSet reads as 0 here, because this method has no fallback to 4 like the
		// options list.
		int gp = PlayerPrefs.GetInt("gamesPerSet");
		// A language missing from this chain leaves the label text as it was.
		if(PlayerPrefs.GetString("Language") == "English") {
			// In NGUI label markup, [000000] colours the heading black and [-] restores the
			// previous colour before the count.
			this.gamesPerMatchLabel.text = "[000000]Game Play:[-] " + gp + " games per match.";
		}else if(PlayerPrefs.GetString("Language") == "French") {
			this.gamesPerMatchLabel.text = "[000000]Format de jeu:[-] " + gp + " parties par match.";
		}else if(PlayerPrefs.GetString("Language") == "Italian") {
			this.gamesPerMatchLabel.text = "[000000]Gioco:[-] " + gp + " giochi per partita.";
		}else if(PlayerPrefs.GetString("Language") == "Spanish") {
			this.gamesPerMatchLabel.text = "[000000]Jugar:[-] " + gp + " juegos por partido.";
		}else if(PlayerPrefs.GetString("Language") == "German") {
			this.gamesPerMatchLabel.text = "[000000]Spiel:[-] " + gp + " Spiele pro Match.";
		}else if(PlayerPrefs.GetString("Language") == "Japanese") {
			this.gamesPerMatchLabel.text = "[000000]ゲームプレイ:[-] 1試合当たり" + gp + "ゲーム";
		}else if(PlayerPrefs.GetString("Language") == "Korean") {
			this.gamesPerMatchLabel.text = "[000000]게임 플레이:[-] 경기당 " + gp + "게임";
		}else if(PlayerPrefs.GetString("Language") == "Chinese") {
			this.gamesPerMatchLabel.text = "[000000]比赛方式:[-] 每场比赛" + gp + "局";
		}else if(PlayerPrefs.GetString("Language") == "Arabic") {
			// Arabic reuses the English wording.
			this.gamesPerMatchLabel.text = "[000000]Game Play:[-] " + gp + " games per match";
		}else if(PlayerPrefs.GetString("Language") == "Russian") {
			this.gamesPerMatchLabel.text = "[000000]Игровой процесс:[-] " + gp + " игр за матч.";
		}
	}
}
