using System;
/// <summary>
/// Reads the tournament text into the parallel arrays at Start and saves each array to prefs. Row n
/// of the text fills slot n of every array.
/// </summary>
[Serializable]
public class tournamentTextImportToPrefs : UnityEngine.MonoBehaviour
{
    public UnityEngine.TextAsset tournamentTextAsset;
    public string[] tournamentNames;
    public string[] tournamentLocation;
    public string[] tournamentSurface;
    public string[] tournamentFlag;
    public string[] tournamentType;
    public string[] tournamentEarlyScene;
    public string[] tournamentFinalScene;
    public string[] tournamentTrophy;
    public virtual void Start()
    {
        int num = 0;
        // Each line must have at least eight comma-separated fields. Each array must already have
        // a slot for every line, or indexing throws. An empty last line, left by a trailing
        // newline, is skipped.
        string[] array = this.tournamentTextAsset.text.Split('\n');
        string[] array2 = array;
        int i = 0;
        int num2 = ((System.Array) array2).Length;
        while (true)
        {
            if (i >= num2)
                break;
            if (array2[i].Trim().Length == 0) { i++; continue; }
            string[] array3 = array2[i].Split(',');
            this.tournamentNames[num] = array3[0];
            this.tournamentLocation[num] = array3[1];
            this.tournamentSurface[num] = array3[2];
            this.tournamentFlag[num] = array3[3];
            this.tournamentType[num] = array3[4];
            this.tournamentEarlyScene[num] = array3[5];
            this.tournamentFinalScene[num] = array3[6];
            this.tournamentTrophy[num] = array3[7];
            num++;
            i++;
        }
        // Whole arrays are saved, including any slots past the last line read. trophyControl reads
        // "tournamentTrophy" back from this key.
        PlayerPrefsX.SetStringArray("tournamentNames", this.tournamentNames);
        PlayerPrefsX.SetStringArray("tournamentLocation", this.tournamentLocation);
        PlayerPrefsX.SetStringArray("tournamentSurface", this.tournamentSurface);
        PlayerPrefsX.SetStringArray("tournamentFlag", this.tournamentFlag);
        PlayerPrefsX.SetStringArray("tournamentType", this.tournamentType);
        PlayerPrefsX.SetStringArray("tournamentEarlyScene", this.tournamentEarlyScene);
        PlayerPrefsX.SetStringArray("tournamentFinalScene", this.tournamentFinalScene);
        PlayerPrefsX.SetStringArray("tournamentTrophy", this.tournamentTrophy);
    }
    public virtual void Main()
	{
	}
}
