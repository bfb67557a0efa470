/*
 * Loads a table of computer opponents from a comma-separated text asset into parallel string
 * arrays, then saves each array to player preferences. Start walks the rows in order. It writes
 * column k of the n-th non-blank row into slot n of the array bound to column k, so every array
 * shares the same opponent index. After the loop, each array is stored through
 * PlayerPrefsX.SetStringArray under a key spelled exactly like its field. No value is parsed here,
 * so numbers, names and flags all stay text.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AItextImportToPrefs : MonoBehaviour {
	/// <summary>
	/// Must be assigned in the Inspector. Start reads its text with no null check, so an empty slot
	/// throws and stops the import before any array is saved.
	/// </summary>
	public TextAsset aiTextAsset;
	/// <summary>
	/// Every array below must already have a length before Start runs, normally set as its size in
	/// the Inspector, because Start only writes into existing slots. Slots beyond the number of
	/// data rows keep whatever they held and are saved as they are.
	/// </summary>
	public String [] aiNames;
	public String [] aiRightOrLeft;
	public String [] aiOneOrTwoHand;
	public String [] aiPrefabGame;
	public String [] aiCharacterMaterial;
	public String [] aiPrefabMatchup;
	public String [] aiPrefabHeadProp;
	public String [] aiHeadPropMaterial;
	public String [] aiPropScaleX;
	public String [] aiPropScaleY;
	public String [] aiPropScaleZ;
	public String [] aiPropPosX;
	public String [] aiPropPosY;
	public String [] aiPropPosZ;
	public String [] aiPropAngleX;
	public String [] aiPropAngleY;
	public String [] aiPropAngleZ;	
	public String [] aiCountry;
	public String [] aiRank;
	public String [] aiShortDesc;
	public String [] aiServePowerSkill;
	public String [] aiNetAwarenessSkill;
	public String [] aiWagSkill;	
	public String [] aiwagProbability;		
	public String [] aiReturnSkill;
	public String [] aiSpeedSkill;
	public String [] aiTopspinSkill;
	public String [] aiOverheadSkill;
	public String [] aiLobSkill;
	public String [] aiDropshotSkill;
	public String [] aiPowerSkill_fh;
	public String [] aiPowerSkill_bh;
	public String [] aiPassingShotSkill;
	public String [] aiAccuracySkill_fh;
	public String [] aiAccuracySkill_bh;
	public String [] aiAccuracySkill_overhead;
	public String [] aiAccuracySkill_volley;
	public String [] aiAccuracySkill_lunge;
	public String [] aiAccuracySkill_dropshot;
	public String [] aiAccuracySkill_lob;
	public String [] aiAccuracySkill_defense;
	public String [] aiPowerHandlingSkill;
	public String [] aiReactTimeSkill;
	public String [] aiStayAtNetFactor;
	public String [] aiServeVolleyFactor;
	public String [] aiTopspinOrSlice;
	public String [] aiDropshotFactor;
	public String [] aiAimAwayFactor;
	public String [] aiLobFactor;
	public String [] aiPassOrLob;
	public String [] aiChipOrTopspinApproach;
	public String [] aiDropshotChargeFactor;
	public String [] aiDropVolleyFactor;
	public String [] aiPlayNetFactor;
	
	public String [] aiPrefabWalkin;
	
	/// <summary>
	/// Six racquet transform values come from columns 55 to 60: positions first, then angles, each
	/// in X, Y, Z order.
	/// </summary>
	public String [] aiRacquetPosX;
	public String [] aiRacquetPosY;
	public String [] aiRacquetPosZ;
	public String [] aiRacquetAngleX;
	public String [] aiRacquetAngleY;
	public String [] aiRacquetAngleZ;
	
	public String[] aiCrossCourtFactor;
	
	public String[] aiWhiteOutfitTexture;
	public String[] aiWhiteHeadOutfitTexture;
	
	/// <summary>
	/// Filled from column 64, the last one read, so every row needs at least 65 comma-separated
	/// fields.
	/// </summary>
	public String[] aiReturnPowerSkill;
	
	/// <summary>
	/// Runs once when the component starts and rewrites every key each time, so editing the text
	/// asset and restarting replaces the earlier saved values for all its rows.
	/// </summary>
	public void Start () {
		
		// i counts only rows that hold data, so it is the opponent's index in every array.
		int i = 0;
		// Each newline-separated row of the text asset is one opponent, so the row count must not
		// exceed the length of any of the arrays below or indexing throws. A trailing newline
		// yields a final empty row, which is skipped.
		String[] fullFile = aiTextAsset.text.Split("\n"[0]);
		foreach(String inC in fullFile){
		   // Rows that are empty or only whitespace are skipped before i advances. Example: rows
		   // A, blank, B put A in slot 0 and B in slot 1.
		   if (inC.Trim().Length == 0) continue;
		   // This is a plain comma split with no quoting, so no field, not even the short
		   // description, can contain a comma. One extra comma moves every later value into the
		   // wrong array. A row with fewer than 65 fields makes line[64] throw, which ends Start
		   // before any save call.
		   String[] line = inC.Split(","[0]);
		   // Column k goes to the k-th assignment in this block. Adding a column means adding a
		   // field, reading the next index (65) here, and adding a matching save call after the
		   // loop.
		   aiNames[i] = line[0];
		   aiRightOrLeft[i] = line[1];
		   aiOneOrTwoHand[i] = line[2];
		   aiPrefabGame[i] = line[3];
		   aiCharacterMaterial[i] = line[4];
		   aiPrefabMatchup[i] = line[5];
		   aiPrefabHeadProp[i] = line[6];
		   aiHeadPropMaterial[i] = line[7];
		   aiPropScaleX[i] = line[8];
		   aiPropScaleY[i] = line[9];
		   aiPropScaleZ[i] = line[10];
		   aiPropPosX[i] = line[11];
		   aiPropPosY[i] = line[12];
		   aiPropPosZ[i] = line[13];
		   aiPropAngleX[i] = line[14];
		   aiPropAngleY[i] = line[15];
		   aiPropAngleZ[i] = line[16];
		   aiCountry[i] = line[17];
		   aiRank[i] = line[18];
		   aiShortDesc[i] = line[19];
		   aiServePowerSkill[i] = line[20];
		   aiNetAwarenessSkill[i] = line[21];
		   aiWagSkill[i] = line[22];
		   aiwagProbability[i] = line[23];
		   aiReturnSkill[i] = line[24];
		   aiSpeedSkill[i] = line[25];
		   aiTopspinSkill[i] = line[26];
		   aiOverheadSkill[i] = line[27];
		   aiLobSkill[i] = line[28];
		   aiDropshotSkill[i] = line[29];
		   aiPowerSkill_fh[i] = line[30];
		   aiPowerSkill_bh[i] = line[31];
		   aiPassingShotSkill[i] = line[32];
		   aiAccuracySkill_fh[i] = line[33];
		   aiAccuracySkill_bh[i] = line[34];
		   aiAccuracySkill_overhead[i] = line[35];
		   aiAccuracySkill_volley[i] = line[36];
		   aiAccuracySkill_lunge[i] = line[37];
		   aiAccuracySkill_dropshot[i] = line[38];
		   aiAccuracySkill_lob[i] = line[39];
		   aiAccuracySkill_defense[i] = line[40];
		   aiPowerHandlingSkill[i] = line[41];
		   aiReactTimeSkill[i] = line[42];
		   aiStayAtNetFactor[i] = line[43];
		   aiServeVolleyFactor[i] = line[44];
		   aiTopspinOrSlice[i] = line[45];
		   aiDropshotFactor[i] = line[46];
		   aiAimAwayFactor[i] = line[47];
		   aiLobFactor[i] = line[48];
		   aiPassOrLob[i] = line[49];
		   aiChipOrTopspinApproach[i] = line[50];
		   aiDropshotChargeFactor[i] = line[51];
		   aiDropVolleyFactor[i] = line[52];
		   aiPlayNetFactor[i] = line[53];
		   aiPrefabWalkin[i] = line[54];
		   
		   aiRacquetPosX[i] = line[55];
		   aiRacquetPosY[i] = line[56];
		   aiRacquetPosZ[i] = line[57];
		   aiRacquetAngleX[i] = line[58];
		   aiRacquetAngleY[i] = line[59];
		   aiRacquetAngleZ[i] = line[60];
		   
		   aiCrossCourtFactor[i] = line[61];
		   
		   aiWhiteOutfitTexture[i] = line[62];
		   aiWhiteHeadOutfitTexture[i] = line[63];
		   
		   aiReturnPowerSkill[i] = line[64];
		   i++;
		} //End of AI loop
		
		// Saving starts only after the whole file has been read, so a bad row anywhere leaves the
		// stored preferences untouched.
		PlayerPrefsX.SetStringArray("aiNames",aiNames);
		PlayerPrefsX.SetStringArray("aiRightOrLeft",aiRightOrLeft);
		PlayerPrefsX.SetStringArray("aiOneOrTwoHand",aiOneOrTwoHand);
		PlayerPrefsX.SetStringArray("aiPrefabGame",aiPrefabGame);
		PlayerPrefsX.SetStringArray("aiCharacterMaterial",aiCharacterMaterial);
		PlayerPrefsX.SetStringArray("aiPrefabMatchup",aiPrefabMatchup);
		PlayerPrefsX.SetStringArray("aiPrefabHeadProp",aiPrefabHeadProp);
		PlayerPrefsX.SetStringArray("aiHeadPropMaterial",aiHeadPropMaterial);
		PlayerPrefsX.SetStringArray("aiPropScaleX",aiPropScaleX);
		PlayerPrefsX.SetStringArray("aiPropScaleY",aiPropScaleY);
		PlayerPrefsX.SetStringArray("aiPropScaleZ",aiPropScaleZ);
		PlayerPrefsX.SetStringArray("aiPropPosX",aiPropPosX);
		PlayerPrefsX.SetStringArray("aiPropPosY",aiPropPosY);
		PlayerPrefsX.SetStringArray("aiPropPosZ",aiPropPosZ);
		PlayerPrefsX.SetStringArray("aiPropAngleX",aiPropAngleX);
		PlayerPrefsX.SetStringArray("aiPropAngleY",aiPropAngleY);
		PlayerPrefsX.SetStringArray("aiPropAngleZ",aiPropAngleZ);
		PlayerPrefsX.SetStringArray("aiCountry",aiCountry);
		PlayerPrefsX.SetStringArray("aiRank",aiRank);
		PlayerPrefsX.SetStringArray("aiShortDesc",aiShortDesc);
		PlayerPrefsX.SetStringArray("aiServePowerSkill",aiServePowerSkill);
		PlayerPrefsX.SetStringArray("aiNetAwarenessSkill",aiNetAwarenessSkill);
		PlayerPrefsX.SetStringArray("aiWagSkill",aiWagSkill);
		// The key keeps the lower-case w of the field name, so code reading it back must use this
		// exact spelling.
		PlayerPrefsX.SetStringArray("aiwagProbability",aiwagProbability);
		PlayerPrefsX.SetStringArray("aiReturnSkill",aiReturnSkill);
		PlayerPrefsX.SetStringArray("aiSpeedSkill",aiSpeedSkill);
		PlayerPrefsX.SetStringArray("aiTopspinSkill",aiTopspinSkill);
		PlayerPrefsX.SetStringArray("aiOverheadSkill",aiOverheadSkill);
		PlayerPrefsX.SetStringArray("aiLobSkill",aiLobSkill);
		PlayerPrefsX.SetStringArray("aiDropshotSkill",aiDropshotSkill);
		PlayerPrefsX.SetStringArray("aiPowerSkill_fh",aiPowerSkill_fh);
		PlayerPrefsX.SetStringArray("aiPowerSkill_bh",aiPowerSkill_bh);
		PlayerPrefsX.SetStringArray("aiPassingShotSkill",aiPassingShotSkill);
		PlayerPrefsX.SetStringArray("aiAccuracySkill_fh",aiAccuracySkill_fh);
		PlayerPrefsX.SetStringArray("aiAccuracySkill_bh",aiAccuracySkill_bh);
		PlayerPrefsX.SetStringArray("aiAccuracySkill_overhead",aiAccuracySkill_overhead);
		PlayerPrefsX.SetStringArray("aiAccuracySkill_volley",aiAccuracySkill_volley);
		PlayerPrefsX.SetStringArray("aiAccuracySkill_lunge",aiAccuracySkill_lunge);
		PlayerPrefsX.SetStringArray("aiAccuracySkill_dropshot",aiAccuracySkill_dropshot);
		PlayerPrefsX.SetStringArray("aiAccuracySkill_lob",aiAccuracySkill_lob);
		PlayerPrefsX.SetStringArray("aiAccuracySkill_defense",aiAccuracySkill_defense);
		PlayerPrefsX.SetStringArray("aiPowerHandlingSkill",aiPowerHandlingSkill);
		PlayerPrefsX.SetStringArray("aiReactTimeSkill",aiReactTimeSkill);
		PlayerPrefsX.SetStringArray("aiStayAtNetFactor",aiStayAtNetFactor);
		PlayerPrefsX.SetStringArray("aiServeVolleyFactor",aiServeVolleyFactor);
		PlayerPrefsX.SetStringArray("aiTopspinOrSlice",aiTopspinOrSlice);
		PlayerPrefsX.SetStringArray("aiDropshotFactor",aiDropshotFactor);
		PlayerPrefsX.SetStringArray("aiAimAwayFactor",aiAimAwayFactor);
		PlayerPrefsX.SetStringArray("aiLobFactor",aiLobFactor);
		PlayerPrefsX.SetStringArray("aiPassOrLob",aiPassOrLob);
		PlayerPrefsX.SetStringArray("aiChipOrTopspinApproach",aiChipOrTopspinApproach);
		PlayerPrefsX.SetStringArray("aiDropshotChargeFactor",aiDropshotChargeFactor);
		PlayerPrefsX.SetStringArray("aiDropVolleyFactor",aiDropVolleyFactor);
		PlayerPrefsX.SetStringArray("aiPlayNetFactor",aiPlayNetFactor);
		PlayerPrefsX.SetStringArray("aiPrefabWalkin",aiPrefabWalkin);
		
		PlayerPrefsX.SetStringArray("aiRacquetPosX",aiRacquetPosX);
		PlayerPrefsX.SetStringArray("aiRacquetPosY",aiRacquetPosY);
		PlayerPrefsX.SetStringArray("aiRacquetPosZ",aiRacquetPosZ);
		PlayerPrefsX.SetStringArray("aiRacquetAngleX",aiRacquetAngleX);
		PlayerPrefsX.SetStringArray("aiRacquetAngleY",aiRacquetAngleY);
		PlayerPrefsX.SetStringArray("aiRacquetAngleZ",aiRacquetAngleZ);
		
		PlayerPrefsX.SetStringArray("aiCrossCourtFactor",aiCrossCourtFactor);
		
		PlayerPrefsX.SetStringArray("aiWhiteOutfitTexture",aiWhiteOutfitTexture);
		PlayerPrefsX.SetStringArray("aiWhiteHeadOutfitTexture",aiWhiteHeadOutfitTexture);
		
		// Each array is saved whole, including any slots the text asset did not fill.
		PlayerPrefsX.SetStringArray("aiReturnPowerSkill",aiReturnPowerSkill);
		
		
	} //End of Start Method
} //End of AItextImportToPrefs class
