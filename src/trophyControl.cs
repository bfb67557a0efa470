/*
 * Spawns the trophy model for the current tournament as a child of this object. The resource is
 * loaded by the name stored for that tournament in the saved "tournamentTrophy" array. trophyTest
 * swaps the model for the next stored trophy, cycling through indices 1 to 15, and shows its name
 * on a label.
 */
using System;
using System.Collections;
[Serializable]
public class trophyControl : UnityEngine.MonoBehaviour
{
	public int trophyIndex;
	public UnityEngine.GameObject trophy;
	public UILabel trophyLabel;
	public trophyControl()
	{
		this.trophyIndex = 1;
	}
	public virtual IEnumerator Start()
	{
		// Waiting three frames means the prefs are read only after the Start methods of objects
		// present in the first frame have run.
		yield return null;
		yield return null;
		yield return null;
		// A missing key reads as 0, which selects entry 0. Either way, the index must fall within
		// the stored array.
		int tournamentIndex = UnityEngine.PlayerPrefs.GetInt("player1currentTournament");
		string[] tournamentTrophyArray = PlayerPrefsX.GetStringArray("tournamentTrophy", "empty", 31);
		// Placed at this object's position with no rotation, then parented so it moves with this
		// object.
		this.trophy = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(tournamentTrophyArray[tournamentIndex]), this.transform.position, UnityEngine.Quaternion.Euler(0, 0, 0)));
		this.trophy.transform.parent = this.transform;
	}
	public virtual void  trophyTest()
	{
		// The current model is removed before the next one is spawned, so only one trophy exists
		// at a time.
		UnityEngine.Object.Destroy(this.trophy);
		// The index is incremented before loading, so the first test shows entry 2. After 15 it
		// wraps, so 15 becomes 16 and is then reset to 1.
		this.trophyIndex++;
		if (this.trophyIndex > 15)
		{
			this.trophyIndex = 1;
		}
		string[] tournamentTrophyArray = PlayerPrefsX.GetStringArray("tournamentTrophy", "empty", 31);
		this.trophy = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(tournamentTrophyArray[this.trophyIndex]), this.transform.position, UnityEngine.Quaternion.Euler(0, 0, 0)));
		this.trophy.transform.parent = this.transform;
		this.trophyLabel.text = tournamentTrophyArray[this.trophyIndex];
	}
	public virtual void  Main()
	{
	}
}
