/// <summary>
/// Reads a comma-separated player table from a text asset and saves each column to player
/// preferences as a string array. Each non-blank line is one player. Its fields 0 to 42 are copied
/// into element i of 43 parallel string arrays, one array per column. After the whole file has been
/// read, every array is stored under a key equal to its field name. Nothing is parsed or checked
/// here; numbers and flags stay as text. An exception while reading any line ends Start before any
/// key is written.
/// </summary>
[System.Serializable]
public class PlayerTextImportToPrefs : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Source table. Its text is read once, in Start.
	/// </summary>
	public UnityEngine.TextAsset playerTextAsset;
	/// <summary>
	/// Each of these arrays is one column, and element i of every array belongs to the same player.
	/// The arrays must already be sized, for example in the Inspector. A row index past an array's
	/// length throws and ends the import before anything is saved. Elements past the last row keep
	/// whatever they held.
	/// </summary>
	public string[] playerNames;
	public string[] playerRightOrLeft;
	public string[] playerOneOrTwoHand;
	public string[] playerPrefabGame;
	public string[] playerCharacterMaterial;
	public string[] playerPrefabMatchup;
	public string[] playerPrefabHeadProp;
	public string[] playerHeadPropMaterial;
	public string[] playerPropScaleX;
	public string[] playerPropScaleY;
	public string[] playerPropScaleZ;
	public string[] playerPropPosX;
	public string[] playerPropPosY;
	public string[] playerPropPosZ;
	public string[] playerPropAngleX;
	public string[] playerPropAngleY;
	public string[] playerPropAngleZ;
	public string[] playerCountry;
	public string[] playerRank;
	public string[] playerShortDesc;
	public string[] playerServePowerSKill;
	public string[] playerNetAwarenessSKill;
	public string[] playerReturnSkill;
	public string[] playerSpeedSkill;
	public string[] playerTopspinSkill_fh;
	public string[] playerOverheadSKill;
	public string[] playerLobSkill;
	public string[] playerDropshotSkill;
	public string[] playerPowerSkill_fh;
	public string[] playerPowerSkill_bh;
	public string[] playerPassingShotSkill;
	public string[] playerAccuracySKill_fh;
	public string[] playerAccuracySKill_bh;
	public string[] playerAccuracySKill_overhead;
	public string[] playerAccuracySKill_volley;
	public string[] playerAccuracySKill_lunge;
	public string[] playerAccuracySKill_dropshot;
	public string[] playerAccuracySKill_lob;
	public string[] playerAccuracySKill_defense;
	public string[] playerPowerhandlingSKill;
	public string[] playerPrefabWalkin;
	public string[] playerTopspinSkill_bh;
	public string[] playerPowerSkill_volley;
	/// <summary>
	/// Unity calls Start once, so the import runs a single time per enabled component.
	/// </summary>
	public virtual void Start ()
	{
		// Blank lines do not advance i, so i is the count of non-blank lines before the current
		// one. Example: lines "A,...", "", "B,..." store A at row 0 and B at row 1.
		int i = 0;
		// Each line is one player. A trailing newline leaves a final empty line, which the loop
		// skips. With Windows line endings, the '\r' stays at the end of the last
		// field.
		string[] lines = playerTextAsset.text.Split ('\n');
		string line;
		string[] data;
		{
			// Lines are visited in file order, so a player's position in the file becomes its
			// index in every array.
			var data_enumerator = ((System.Collections.IEnumerable)(lines)).GetEnumerator();
			while (data_enumerator.MoveNext()) {
				line = ((string)(data_enumerator.Current));
				// Whitespace-only lines count as blank. An example is a lone "\r" left by an empty
				// line in a file with Windows line endings.
				if (line.Trim ().Length == 0) {
					continue;
				}
				// Split has no quoting, so a comma inside a field such as the short description
				// shifts every later column by one. A line needs at least 43 fields, or the first
				// index past its end throws. Fields after index 42 are ignored.
				data = line.Split (',');
				// The column order is fixed by these indices. Reordering columns in the text file
				// requires the same change here.
				playerNames [i] = data [0];
				playerRightOrLeft [i] = data [1];
				playerOneOrTwoHand [i] = data [2];
				playerPrefabGame [i] = data [3];
				playerCharacterMaterial [i] = data [4];
				playerPrefabMatchup [i] = data [5];
				playerPrefabHeadProp [i] = data [6];
				playerHeadPropMaterial [i] = data [7];
				playerPropScaleX [i] = data [8];
				playerPropScaleY [i] = data [9];
				playerPropScaleZ [i] = data [10];
				playerPropPosX [i] = data [11];
				playerPropPosY [i] = data [12];
				playerPropPosZ [i] = data [13];
				playerPropAngleX [i] = data [14];
				playerPropAngleY [i] = data [15];
				playerPropAngleZ [i] = data [16];
				playerCountry [i] = data [17];
				playerRank [i] = data [18];
				playerShortDesc [i] = data [19];
				playerServePowerSKill [i] = data [20];
				playerNetAwarenessSKill [i] = data [21];
				playerReturnSkill [i] = data [22];
				playerSpeedSkill [i] = data [23];
				playerTopspinSkill_fh [i] = data [24];
				playerOverheadSKill [i] = data [25];
				playerLobSkill [i] = data [26];
				playerDropshotSkill [i] = data [27];
				playerPowerSkill_fh [i] = data [28];
				playerPowerSkill_bh [i] = data [29];
				playerPassingShotSkill [i] = data [30];
				playerAccuracySKill_fh [i] = data [31];
				playerAccuracySKill_bh [i] = data [32];
				playerAccuracySKill_overhead [i] = data [33];
				playerAccuracySKill_volley [i] = data [34];
				playerAccuracySKill_lunge [i] = data [35];
				playerAccuracySKill_dropshot [i] = data [36];
				playerAccuracySKill_lob [i] = data [37];
				playerAccuracySKill_defense [i] = data [38];
				playerPowerhandlingSKill [i] = data [39];
				playerPrefabWalkin [i] = data [40];
				playerTopspinSkill_bh [i] = data [41];
				playerPowerSkill_volley [i] = data [42];
				// The row index advances once per non-blank line read.
				i++;
			}
		}
		// Keys repeat the field names exactly. The whole array is stored, including any tail
		// elements that no row filled.
		PlayerPrefsX.SetStringArray ("playerNames", playerNames);
		PlayerPrefsX.SetStringArray ("playerRightOrLeft", playerRightOrLeft);
		PlayerPrefsX.SetStringArray ("playerOneOrTwoHand", playerOneOrTwoHand);
		PlayerPrefsX.SetStringArray ("playerPrefabGame", playerPrefabGame);
		PlayerPrefsX.SetStringArray ("playerCharacterMaterial", playerCharacterMaterial);
		PlayerPrefsX.SetStringArray ("playerPrefabMatchup", playerPrefabMatchup);
		PlayerPrefsX.SetStringArray ("playerPrefabHeadProp", playerPrefabHeadProp);
		PlayerPrefsX.SetStringArray ("playerHeadPropMaterial", playerHeadPropMaterial);
		PlayerPrefsX.SetStringArray ("playerPropScaleX", playerPropScaleX);
		PlayerPrefsX.SetStringArray ("playerPropScaleY", playerPropScaleY);
		PlayerPrefsX.SetStringArray ("playerPropScaleZ", playerPropScaleZ);
		PlayerPrefsX.SetStringArray ("playerPropPosX", playerPropPosX);
		PlayerPrefsX.SetStringArray ("playerPropPosY", playerPropPosY);
		PlayerPrefsX.SetStringArray ("playerPropPosZ", playerPropPosZ);
		PlayerPrefsX.SetStringArray ("playerPropAngleX", playerPropAngleX);
		PlayerPrefsX.SetStringArray ("playerPropAngleY", playerPropAngleY);
		PlayerPrefsX.SetStringArray ("playerPropAngleZ", playerPropAngleZ);
		PlayerPrefsX.SetStringArray ("playerCountry", playerCountry);
		PlayerPrefsX.SetStringArray ("playerRank", playerRank);
		PlayerPrefsX.SetStringArray ("playerShortDesc", playerShortDesc);
		PlayerPrefsX.SetStringArray ("playerServePowerSKill", playerServePowerSKill);
		PlayerPrefsX.SetStringArray ("playerNetAwarenessSKill", playerNetAwarenessSKill);
		PlayerPrefsX.SetStringArray ("playerReturnSkill", playerReturnSkill);
		PlayerPrefsX.SetStringArray ("playerSpeedSkill", playerSpeedSkill);
		PlayerPrefsX.SetStringArray ("playerTopspinSkill_fh", playerTopspinSkill_fh);
		PlayerPrefsX.SetStringArray ("playerOverheadSKill", playerOverheadSKill);
		PlayerPrefsX.SetStringArray ("playerLobSkill", playerLobSkill);
		PlayerPrefsX.SetStringArray ("playerDropshotSkill", playerDropshotSkill);
		PlayerPrefsX.SetStringArray ("playerPowerSkill_fh", playerPowerSkill_fh);
		PlayerPrefsX.SetStringArray ("playerPowerSkill_bh", playerPowerSkill_bh);
		PlayerPrefsX.SetStringArray ("playerPassingShotSkill", playerPassingShotSkill);
		PlayerPrefsX.SetStringArray ("playerAccuracySKill_fh", playerAccuracySKill_fh);
		PlayerPrefsX.SetStringArray ("playerAccuracySKill_bh", playerAccuracySKill_bh);
		PlayerPrefsX.SetStringArray ("playerAccuracySKill_overhead", playerAccuracySKill_overhead);
		PlayerPrefsX.SetStringArray ("playerAccuracySKill_volley", playerAccuracySKill_volley);
		PlayerPrefsX.SetStringArray ("playerAccuracySKill_lunge", playerAccuracySKill_lunge);
		PlayerPrefsX.SetStringArray ("playerAccuracySKill_dropshot", playerAccuracySKill_dropshot);
		PlayerPrefsX.SetStringArray ("playerAccuracySKill_lob", playerAccuracySKill_lob);
		PlayerPrefsX.SetStringArray ("playerAccuracySKill_defense", playerAccuracySKill_defense);
		PlayerPrefsX.SetStringArray ("playerPowerhandlingSKill", playerPowerhandlingSKill);
		PlayerPrefsX.SetStringArray ("playerPrefabWalkin", playerPrefabWalkin);
		PlayerPrefsX.SetStringArray ("playerTopspinSkill_bh", playerTopspinSkill_bh);
		PlayerPrefsX.SetStringArray ("playerPowerSkill_volley", playerPowerSkill_volley);
	}

}
