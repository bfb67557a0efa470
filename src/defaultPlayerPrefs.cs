/*
 * Writes first-launch defaults and a fresh player-one career into PlayerPrefs. A stored
 * "openedYet" of 12345 marks that the defaults exist. Awake resets "setLanguageYet" while that
 * marker is absent, and Start calls initializePrefs and then sets the marker, so later launches
 * skip both. initializePrefs writes general settings and calls resetPlayer1, which writes the
 * profile, zeroed skills and award flags. resetPlayer1 also calls randomDraw to shuffle AI indices
 * into tournament slots, and then saves.
 */
using UnityEngine; 

[System.Serializable]
public class defaultPlayerPrefs : MonoBehaviour{
	
	private bool simulateIpad;
	private bool debugging;
	private bool simMode;
	private int minAIindex;
	private int maxAIindex;
	
	/// <summary>
	/// These bounds are written to prefs as the AI range; maxAIindex also sets the top of the pool
	/// that randomDraw shuffles.
	/// </summary>
	public defaultPlayerPrefs (){
		minAIindex = 1;
		maxAIindex = 44;
	}
	
	public virtual void  Awake (){   
		// Unity runs every Awake before any Start for objects loaded together. On a first launch,
		// "setLanguageYet" is therefore already 0 before initializePrefs and before other scripts'
		// Start methods read it.
		if(PlayerPrefs.GetInt("openedYet") != 12345)
		{			
			PlayerPrefs.SetInt("setLanguageYet", 0);
		}
    }
    
	// Use this for initialization
	public virtual void  Start (){ 
		// The marker is written only after initializePrefs returns, so if initialization stops
		// partway, the next launch writes the defaults again.
		if(PlayerPrefs.GetInt("openedYet") != 12345)
		{
			initializePrefs();
			PlayerPrefs.SetInt("openedYet", 12345);
		}
		
	}
	
	public virtual void  initializePrefs (){
		//region is set in localization
		//commonly used settings, and decoupled from deviceSizePrefs.js
		
		PlayerPrefs.SetInt("cameraPref", 1);
		PlayerPrefs.SetInt("graphicsPref", 2);
		PlayerPrefs.SetInt("ballSize", 0);
		
		// These layout numbers match what setPrefSmall in deviceSizeManager and deviceSizeOptions
		// writes for the small size.
		PlayerPrefs.SetFloat("controlSizeFactor", 0.5f);
		PlayerPrefs.SetFloat("analogOffsetX", 150.0f);
		PlayerPrefs.SetFloat("analogOffsetY", 182.0f);
		PlayerPrefs.SetFloat("sliceOffsetX", -80.0f);
		PlayerPrefs.SetFloat("sliceOffsetY", 289.0f);
		PlayerPrefs.SetFloat("topspinOffsetX", -80.0f);
		PlayerPrefs.SetFloat("topspinOffsetY", 109.0f);
		
		PlayerPrefs.SetFloat("customControlSizeFactor", 0.5f);
		PlayerPrefs.SetFloat("customAnalogOffsetX", 150.0f);
		PlayerPrefs.SetFloat("customAnalogOffsetY", 182.0f);
		PlayerPrefs.SetFloat("customSliceOffsetX", -80.0f);
		PlayerPrefs.SetFloat("customSliceOffsetY", 289.0f);
		PlayerPrefs.SetFloat("customTopspinOffsetX", -80.0f);
		PlayerPrefs.SetFloat("customTopspinOffsetY", 109.0f);
		
		
		//following don't apply when deviceSizeManager script is used, as that script handles the updating of these parameters
		PlayerPrefs.SetInt("isIpad", 2222); 
		// ballSize and cameraPref are written twice in this method, and these later writes win.
		// ballSize ends as 1, which together with isIpad 2222 matches the small-size values.
		PlayerPrefs.SetInt("ballSize", 1);
		PlayerPrefs.SetInt("cameraPref", 1);
		
		
		PlayerPrefs.SetInt("customizedControls", 0);
		PlayerPrefs.SetFloat("audioLevel", 1.0f);
		
		//character selection, character customization, ai opponent character
		PlayerPrefs.SetInt("currentAIcharacter", 45);
		// Stores the range 1 to 44 from the constructor; currentAIcharacter above is set on its
		// own, not from this range.
		PlayerPrefs.SetInt("minAIindex", minAIindex);
		PlayerPrefs.SetInt("maxAIindex", maxAIindex);
		PlayerPrefs.SetInt("currentPlayerCharacter", 0);
		
		
		PlayerPrefs.SetInt("setLanguageYet", 0);
		PlayerPrefs.SetInt("tutorialCompletedYet", 0);
		
		//if in career, set equal to 11111 after game session
		//if in quick match, set equal to 22222 after game session
		//if in training, set equal to 33333 after game session
		PlayerPrefs.SetInt("matchIndex", 0);
		
		PlayerPrefs.SetInt("controlsIndex", 0); //analog 0, 1 swipe, 2 tap, 3 customizable swipe 4 customizable tap
		PlayerPrefs.SetInt("difficultyIndex", 1); //0 easy 1 default 2 hard
		PlayerPrefs.SetInt("gamesPerSet", 4); //"2, 4, or 6 games per set"
		PlayerPrefs.SetInt("quickMatchUnlocked", 1);
		
		resetPlayer1();
		
		PlayerPrefs.SetString("comingFrom", "nothing"); //set to either "career", "training", or "quickMatch" when setting lastGameDisplay class
		
		
		// For both debuggingIndex and simMode, 12345 marks the flag as on and 0 as off.
		if(debugging)
			PlayerPrefs.SetInt("debuggingIndex", 12345);
		else
			PlayerPrefs.SetInt("debuggingIndex", 0);
		if(simMode)
			PlayerPrefs.SetInt("simMode", 12345);
		else
			PlayerPrefs.SetInt("simMode", 0);
		
		Debug.LogWarning("I just initialized player prefs");
		
	}
	
	/// <summary>
	/// Resets player one to a new career. It ends with PlayerPrefs.Save, so that explicit save
	/// covers the keys written before it returns, including those initializePrefs wrote before
	/// calling it.
	/// </summary>
	public virtual void  resetPlayer1 (){
		PlayerPrefs.SetInt("player1gameLevel", 0);
		PlayerPrefs.SetInt("player1lastGameLevel", 0);
		PlayerPrefs.SetInt("player1highestGameLevel", 0);
		
		PlayerPrefs.SetInt("player1showTrophy", 11111);
		PlayerPrefs.SetString("lastTrophyWon", "cup05-01");
		
		PlayerPrefs.SetInt("player1createdYet", 11111);
		PlayerPrefs.SetInt("player1careerOpenedYet", 11111);
		PlayerPrefs.SetString("player1name", "PLAYER1");
		PlayerPrefs.SetString("player1skin", "Skin1_Blue");
		PlayerPrefs.SetString("player1skin_white", "Skin1_White");
		PlayerPrefs.SetInt("player1model", 1);
		
		PlayerPrefs.SetInt("player1hair", 1);
		PlayerPrefs.SetInt("player1accessory", 1);
		PlayerPrefs.SetString("player1hairColor", "Short_Blonde_Red"); 
		PlayerPrefs.SetString("player1hairColor_white", "Short_Blonde_White");
		
		//handedness settings
		PlayerPrefs.SetInt("player1RightOrLeft", 1);
		PlayerPrefs.SetInt("player1OneOrTwoHand", 1);
		
		
		//ranking portion
		PlayerPrefs.SetString("player1flag", "USA");
		// The current and last ranking both start at 1000, so the two begin equal.
		PlayerPrefs.SetInt("player1ranking", 1000);
		PlayerPrefs.SetInt("player1lastRanking", 1000);
		
		//training/storyline portion
		PlayerPrefs.SetInt("player1trainingCredits", 2);
		PlayerPrefs.SetInt("player1lastTrainingCredits", 2);
		PlayerPrefs.SetInt("player1creditsEarned", 2);
		
		PlayerPrefs.SetInt("player1passedTraining", 11111);
		PlayerPrefs.SetInt("player1currentTournament", 1);
		PlayerPrefs.SetInt("player1currentRound", 1);
		
		PlayerPrefs.SetInt("player1_Round2_AI1", 1);
		PlayerPrefs.SetInt("player1_Round2_AI2", 1);
		PlayerPrefs.SetInt("player1_Round2_AI4", 1);
		PlayerPrefs.SetInt("player1_Round3_AI1", 1);
		
		// Fills seven tournament slots from the shuffled pool. It relies on maxAIindex, which the
		// constructor has already set.
		randomDraw(); //includes round 1 player 2 and round 4 player 2 prefs
		
		PlayerPrefs.SetInt("matchInProgress", 11111);
		
		PlayerPrefs.SetInt("player1_playerGames", 0);
		PlayerPrefs.SetInt("player1_aiGames", 0);
		
		//skills portion
		PlayerPrefs.SetInt("player1servePowerSkill", 0);        //[1,30]
		PlayerPrefs.SetInt("player1netAwarenessSkill", 0);      //[1,30]
		PlayerPrefs.SetInt("player1returnSkill", 0);        //[1,30]
		PlayerPrefs.SetInt("player1speedSkill", 0);             //[1,30]
		PlayerPrefs.SetInt("player1topspinSkill_fh", 0);        //[1,30]
		PlayerPrefs.SetInt("player1topspinSkill_bh", 0);        //[1,30]
		PlayerPrefs.SetInt("player1overheadPowerSkill", 0);     //[1,30]
		PlayerPrefs.SetInt("player1overheadAccuracySkill", 0);  //[1,30]
		PlayerPrefs.SetInt("player1lobSkill", 0);               //[1,30]
		PlayerPrefs.SetInt("player1dropshotSkill", 0);          //[1,30]
		PlayerPrefs.SetInt("player1powerSkill_fh", 0);         //[1,30]
		PlayerPrefs.SetInt("player1powerSkill_bh", 0);         //[1,30]
		PlayerPrefs.SetInt("player1powerSkill_volley", 0);     //[1,30]
		PlayerPrefs.SetInt("player1passingShotSkill", 0);       //[1,30]			
		PlayerPrefs.SetInt("player1accuracySkill_fh", 0);      //[1,45]                  
		PlayerPrefs.SetInt("player1accuracySkill_bh", 0);      //[1,45]                  
		PlayerPrefs.SetInt("player1accuracySkill_overhead", 0); //[1,45]                  
		PlayerPrefs.SetInt("player1accuracySkill_volley", 0);  //[1,45]                  
		PlayerPrefs.SetInt("player1accuracySkill_lunge", 0);   //[1,45]                    
		PlayerPrefs.SetInt("player1accuracySkill_dropshot", 0); //[1,45]                 
		PlayerPrefs.SetInt("player1accuracySkill_lob", 0);     //[1,45]                  
		PlayerPrefs.SetInt("player1accuracySkill_defense", 0); //[1,45]                  
		PlayerPrefs.SetInt("player1powerHandlingSkill", 0);//[1,30]
		
		//Player 1 skill-awards claimed portion
		PlayerPrefs.SetInt("player1servePowerSkill1_bought", 11111);
		// Every player-one award flag in this block is written as 11111.
		PlayerPrefs.SetInt("player1servePowerSkill2_bought", 11111);
		PlayerPrefs.SetInt("player1netAwarenessSkill_bought", 11111);
		PlayerPrefs.SetInt("player1returnSkill_bought", 11111);
		PlayerPrefs.SetInt("player1speedSkill1_bought", 11111);
		PlayerPrefs.SetInt("player1speedSkill2_bought", 11111);
		PlayerPrefs.SetInt("player1topspinSkill_bought", 11111);
		PlayerPrefs.SetInt("player1overheadPowerSkill_bought", 11111);
		PlayerPrefs.SetInt("player1overheadAccuracySkill_bought", 11111); 
		PlayerPrefs.SetInt("player1lobSkill_bought", 11111);
		PlayerPrefs.SetInt("player1dropshotSkill_bought", 11111);
		PlayerPrefs.SetInt("player1power1Skill_fh_bought", 11111);
		PlayerPrefs.SetInt("player1power1Skill_bh_bought", 11111);
		PlayerPrefs.SetInt("player1power2Skill_fh_bought", 11111);
		PlayerPrefs.SetInt("player1power2Skill_bh_bought", 11111);
		PlayerPrefs.SetInt("player1power1Skill_volley_bought", 11111);				
		PlayerPrefs.SetInt("player1power2Skill_volley_bought", 11111);				
		PlayerPrefs.SetInt("player1passingShotSkill_bought", 11111);
		PlayerPrefs.SetInt("player1accuracySkill_fh_bought", 11111);
		PlayerPrefs.SetInt("player1accuracySkill_bh_bought", 11111);
		PlayerPrefs.SetInt("player1accuracySkill_overhead_bought", 11111);
		PlayerPrefs.SetInt("player1accuracySkill_volley_bought", 11111);
		PlayerPrefs.SetInt("player1accuracySkill_lunge_bought", 11111);
		PlayerPrefs.SetInt("player1accuracySkill_dropshot_bought", 11111);
		PlayerPrefs.SetInt("player1accuracySkill_lob_bought", 11111);
		PlayerPrefs.SetInt("player1accuracySkill_defense_bought", 11111);
		PlayerPrefs.SetInt("player1powerHandlingSkill_bought", 11111);
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Builds the ten indices maxAIindex - 9 through maxAIindex (35 to 44 with the default 44),
	/// shuffles them, and keeps the first seven. The seven slots therefore get distinct indices,
	/// and three of the ten go unused.
	/// </summary>
	public virtual void  randomDraw (){
		UnityScript.Lang.Array unassigned_ai = new UnityScript.Lang.Array();
		
		//assign characters randomly
		for(var c=0;c<10;c++)
		{
			unassigned_ai[c] = (c + (maxAIindex-9));
		}
		
		unassigned_ai = RandomizeArray(unassigned_ai);
		
		// Shuffled positions 0 to 6 fill slots AI1 to AI4 and AI6 to AI8; no AI5 key is written
		// here.
		PlayerPrefs.SetInt("player1tournament_AI1",(int)unassigned_ai[0]); //round1_player2
		PlayerPrefs.SetInt("player1tournament_AI2",(int)unassigned_ai[1]); //round2_player2	
		PlayerPrefs.SetInt("player1tournament_AI3",(int)unassigned_ai[2]); //player1
		PlayerPrefs.SetInt("player1tournament_AI4",(int)unassigned_ai[3]); //round1_player1
		PlayerPrefs.SetInt("player1tournament_AI6",(int)unassigned_ai[4]); //round1_player4
		PlayerPrefs.SetInt("player1tournament_AI7",(int)unassigned_ai[5]); //round3_player2
		PlayerPrefs.SetInt("player1tournament_AI8",(int)unassigned_ai[6]); //round4_player2, which will become australian trainer upon winning 2 tournaments
	}
	
	/// <summary>
	/// Shuffles in place by swapping each position i with a random position from i to the end.
	/// Random.Range with ints excludes its upper bound, so r lies in [i, n-1]. The same array
	/// object is returned, and an empty array comes back unchanged.
	/// </summary>
	public virtual UnityScript.Lang.Array  RandomizeArray ( UnityScript.Lang.Array data  ){
		var n = data.length;
		
		for(var i = 0; i < n; ++i){
			// With n = 10 and i = 9, r is always 9, so the last step moves nothing.
			var r = Random.Range(i, n);
			var tmp = data[i];
			data[i] = data[r];
			data[r] = tmp;
		}
		
		return data;
	}
}
