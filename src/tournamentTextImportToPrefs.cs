/*
 * Parses a text asset of comma-separated tournament rows into eight parallel string arrays, one
 * per column, then saves each array to player prefs under a key that matches the field's name. Row
 * k of every array comes from the k-th non-blank line, so the arrays stay aligned by index. The
 * trophy loader reads "tournamentTrophy" back by that key and indexes it by tournament number.
 */
using System;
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
        // row counts only the lines that were stored, while i counts every line. They differ once
        // a blank line is skipped: with lines "A", "" and "B", B is stored at row 1 while i is 2.
        int row = 0;
        // Each line must have at least eight comma-separated fields. Each array must already have
        // a slot for every line, or indexing throws. An empty last line, left by a trailing
        // newline, is skipped.
        string[] lines = this.tournamentTextAsset.text.Split('\n');
        int i = 0;
        int lineCount = lines.Length;
        while (true)
        {
            if (i >= lineCount)
                break;
            if (lines[i].Trim().Length == 0) { i++; continue; }
            // Fields after the eighth are ignored. Nothing is trimmed, so a carriage return at the
            // end of a line stays on the last field read.
            string[] fields = lines[i].Split(',');
            this.tournamentNames[row] = fields[0];
            this.tournamentLocation[row] = fields[1];
            this.tournamentSurface[row] = fields[2];
            this.tournamentFlag[row] = fields[3];
            this.tournamentType[row] = fields[4];
            this.tournamentEarlyScene[row] = fields[5];
            this.tournamentFinalScene[row] = fields[6];
            this.tournamentTrophy[row] = fields[7];
            row++;
            i++;
        }
        // Whole arrays are saved, so any slots past the last parsed row keep whatever values they
        // already held.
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
