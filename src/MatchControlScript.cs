/*
 * Runs a tennis match or training drill in Unity. It finds court lines, serve containers, UI
 * panels and scripts by tag, and derives an out-of-bounds coordinate just past each line. For
 * career matches it reads back or clears stored statistics through PlayerPrefs. On every physics
 * step it watches the ball for the net layer and logs the ball's positions before and after the
 * first bounce. Awake must cache the tagged objects before Start hides some of them. FixedUpdate
 * then ends a net-hit point through updateScore and resetPoint, or a drill through resetTraining.
 */
using UnityEngine;
using System;

[Serializable] public partial class matchControlScript : MonoBehaviour {

	public int[] playerLevelArray;			
	/// <summary>
	/// Ring buffer of ball positions. FixedUpdate writes one entry per physics step while a point
	/// is live and no bounce has happened, wrapping to slot 0 when full.
	/// </summary>
	public Vector3[] beforeBouncePosArray;
	/// <summary>
	/// Positions after the first bounce, written from slot 0 on each step until the array is full.
	/// Unlike the pre-bounce buffer it never wraps, so later positions are dropped.
	/// </summary>
	public Vector3[] afterBouncePosArray;
	public Vector3[] arrangedBeforePosArray;
	/// <summary>
	/// Array lengths cached in Start. FixedUpdate uses them to wrap or stop its indexes, so Start
	/// must run before the first physics step that records positions.
	/// </summary>
	private int beforeBounceArrayLength;
	private int afterBounceArrayLength;
	/// <summary>
	/// Next slot to write in beforeBouncePosArray. It always stays within 0..length-1 because
	/// FixedUpdate wraps it.
	/// </summary>
	private int beforeBounceCount;
	/// <summary>
	/// Next slot in afterBouncePosArray. Every pre-bounce step sets it back to 0, so the
	/// post-bounce log starts fresh for each rally.
	/// </summary>
	private int afterBounceCount;
	public GameObject tennisBall;
	/// <summary>
	/// Origin of the net raycast in FixedUpdate.
	/// </summary>
	private Transform tennisBallTransform;
	/// <summary>
	/// Only colliders on layers in this mask count as the net for the raycast.
	/// </summary>
	public LayerMask layerMaskNet;
	private Transform playerTransform;
	private Transform aiTransform;
	/// <summary>
	/// The four serve containers are found while still active in Awake and hidden in Start.
	/// </summary>
	private GameObject serveContainerDeuce0;
	private GameObject serveContainerAd0;
	private GameObject serveContainerDeuce1;
	private GameObject serveContainerAd1;
	/// <summary>
	/// Court line objects. Start reads only their transforms to compute the out thresholds further
	/// down.
	/// </summary>
	private GameObject alleyLinePosX;
	private GameObject alleyLineNegX;
	private GameObject baseLinePosZ;
	private GameObject baseLineNegZ;
	private GameObject serveLinePosZ;
	private GameObject serveLineNegZ;
	private GameObject serveLineCenter;
	private GameObject skidMarkGO;
	public GameObject joystickControls;
	public GameObject pauseScreenPanel;
	public GameObject gameScreenPanel;
	public GameObject uiMessagePanel;
	public GameObject dummyControls;
	public GameObject trophy;
	public GameObject upsellAd;
	public GameObject challengeParent;
	public int courtSideIndex;
	/// <summary>
	/// In a career match this is 0 when the total games played is even and 1 when it is odd.
	/// </summary>
	public int whoServesIndex;
	public int serveBoxIndex;	
	public int lastWhoServesIndex;
	public int lastServeBoxIndex;	
	private int serveIndex;
	private int lastServeIndex;
	public int bounceCount;
	public int ballSizeIndex;
	private int nextBallSizeIndex;
	public int trainingPosIndex;
	public int gameLevelIndex;
	public int propHitCount;
	public int serveCount;
	public int ballMachineCount;
	public int lateHitCount;
	private int maxHits;
	private int minAIindex = 1;
	private int maxAIindex = 44;
	private int tournamentIndex;
	private int trophyIndex;
	private int adRefreshCount;
	public int challengeZoneIndex;
	/// <summary>
	/// Defaults to 3. A resumed career match replaces it with the stored value, and Start then
	/// clamps it to 0..3.
	/// </summary>
	private int challengesRemaining = 3;
	public bool pointOn;
	public bool trainingOn;
	public bool isPlayerTurn;
	public bool isAIturn;
	public bool isNetCord;
	private bool serving;
	private bool isLet;
	public bool playerWonPoint;
	public bool aiWonPoint;
	private bool switchBallSize;
	private bool isTraining;
	private int matchIndex;
	private bool practiceServing;
	private bool practiceBallMachine;
	private bool practiceRally;
	private bool isStep2;
	private bool isStep3;	
	public bool nobodyWonPoint;
	public bool resetting;
	public bool isWide;
	public bool isLong;
	private bool dontAllowPause = true;
	public bool serveReminderDone;
	public bool aimReminderDone;
	private bool isTutorialStep5d;
	private bool newQuickMatchUnlocked;
	private bool isCareerMatch;
	private bool lobUnlocked;
	private bool dropshotUnlocked;
	private bool isFutures;
	private bool isChallengers;
	private bool isPros;
	private bool isSlamsMatch;
	private bool needTrophyEvent;
	private bool isUnlockedApp;
	private bool gamePaused;
	public bool needNewIad;
	private bool iADtestShown = false;
	public bool adShowing;
	private bool isKindle;
	private bool useUpsellAd;
	public bool allowGoogleAd;
	public bool quitQuestion;
	public bool challengeShowing;
	public bool playerWonChallenge;
	private bool challengeInProcess;
	private bool tryAgainToMakeRoom;
	private bool tryAgainToUseSpace;
	private bool applausePrevented;
	public bool upsellAdOn;
	private bool bounceBehindAI;
	public Vector3 servePositionDeuce0;
	public Vector3 servePositionAd0;
	public Vector3 servePositionDeuce1;
	public Vector3 servePositionAd1;
	public Vector3 aiServePositionDeuce0;
	public Vector3 aiServePositionAd0;
	public Vector3 aiServePositionDeuce1;
	public Vector3 aiServePositionAd1;
	public Vector3 returnPositionDeuce0;
	public Vector3 returnPositionAd0;
	public Vector3 returnPositionDeuce1;
	public Vector3 returnPositionAd1;
	private Vector3 bouncePosition;
	private Vector3 aiChallengePosition;
	public float ballHitVolume;	
	public float delayResetPoint;
	public float controlSizeFactor;
	public float audioLevel;
	private float challengeThreshhold = 1f;
	public float challengeSkidStretchFactor = 1f;
	private float aiDistanceToBall;
	public PlayMakerFSM resetFSM;
	public PlayMakerFSM setupPointFSM;
	public PlayMakerFSM setupTrainingFSM;
	private PlayMakerFSM audioFSM;
	public PlayMakerFSM gameScoreFSM;
	public PlayMakerFSM scoreboardTweenFSM;	
	public PlayMakerFSM aiGameScoreFSM;
	public PlayMakerFSM aiPointScoreFSM;
	public PlayMakerFSM isAIservingFSM;
	public PlayMakerFSM playerGameScoreFSM;
	public PlayMakerFSM playerPointScoreFSM;
	public PlayMakerFSM isPlayerServingFSM;
	public UILabel playerNameLabel;
	public UILabel aiNameLabel;
	private PlayMakerFSM assetControlFSM;
	public PlayMakerFSM tutorialControlFSM;
	private PlayMakerFSM ballMachineFSM;
	private PlayMakerFSM chairUmpFSM;
	private PlayMakerFSM cheerAudioFSM;
	public PlayMakerFSM matchEndFSM;
	public UILabel finalScoreLabel;
	public UILabel statsLabel;
	public UILabel rewardLabel;
	public UILabel duringPointLabel;	
	public PlayMakerFSM quitYesFSM;
	public PlayMakerFSM GUIscorePauseFSM;		
	public PlayMakerFSM challengeFSM;	
	private strokeControl playerStrokeScript;
	private aiStrokeControl aiStrokeScript;
	private aiLocomotionControl aiLocomotionScript;
	private serveControl playerServeScript;
	private locomotionControlTwo playerLocomotionScript;
	private AnimatorIKControl playerIKscript;
	private AnimatorIKControl aiIKscript;
	private aiServeControl aiServeScript;
	private setButtonPositions resizeButtonsScript;	
	private ballMachineScript ballMachineControl;
	private chairUmpire chairUmpireScript;
	private bool ballIsOut;	
	private int internalPointsPlayer;
	private int internalPointsAI;
	private int lastPointsPlayer;
	private int lastPointsAI;
	public int actualPointsPlayer;
	public int actualPointsAI;
	public int gamesPlayer;
	public int gamesAI;
	public int lastGamesPlayer;
	public int lastGamesAI;
	public string pointsString;
	public string pointsStringAI;
	public string pointsStringPlayer;
	public string setScoreString;
	public string playerNameString;
	public string aiNameString;
	private bool isTiebreak;
	private bool aiWins;
	public bool playerWins;
	public bool ballIsIn;
	private int gamesPerSet = 6;
	public int exciteLevel;
	public int numHits;
	private bool closeToLine;
	private bool matchPoint;
	public bool playerHitLetCord;
	public bool aiHitLetCord;
	private bool firstPoint;
	private float distanceToLosePoint = 1.8f;
	/// <summary>
	/// Coordinates just beyond the outer edge of each line, set once in Start. Each is the line's
	/// local centre plus or minus half its width plus a 0.01 margin.
	/// </summary>
	private float alleyLinePosXout;
	private float alleyLineNegXout;
	private float baseLinePosZout;
	private float baseLineNegZout;
	private float serveLinePosZout;
	private float serveLineNegZout;
	private float serveLineCenterPosXout;
	private float serveLineCenterNegXout;
	public GameObject debugOnScreen;
	public GameObject debugOnScreen2;
	public GameObject debugOnScreen3;
	/// <summary>
	/// PlayMaker event names, filled in Awake. Start sends offScreen to the scoreboard tween.
	/// </summary>
	private string audioReset;
	private string outCall;
	private string outCallUmpire;
	private string outCallLongUmpire;
	private string outCallWideUmpire;
	private string faultCallUmpire;
	private string faultCallLongUmpire;
	private string faultCallWideUmpire;
	private string raiseArmOutCall;
	private string faultCall;
	private string offScreen;
	private string updateLabel;
	private string netcord;
	private string resetPointString;
	private string onScreen;
	private string cheerLevel1;
	private string cheerLevel2;
	private string cheerLevel3;
	private string cheerLevel4;
	private string cheerLevel5;
	private string cheerLevel6;
	private string enableChallengeString;
	private string disableChallengeString;

	public UILabel acesAIlabel;
	public UILabel acesPlayerLabel;
	public UILabel doubleFaultAIlabel;
	public UILabel doubleFaultPlayerLabel;
	public UILabel firstServePercAIlabel;
	public UILabel firstServePercPlayerLabel;
	public UILabel netPointsWonAIlabel;
	public UILabel netPointsWonPlayerLabel;
	public UILabel unforcedErrorsAIlabel;
	public UILabel unforcedErrorsPlayerLabel;
	public UILabel winnersAIlabel;
	public UILabel winnersPlayerLabel;
	public UILabel nameAIlabel;
	public UILabel namePlayerLabel;
	/// <summary>
	/// Match statistics. In a career match they share PlayerPrefs keys of the same names, so they
	/// carry across scene loads.
	/// </summary>
	private int acesAI;
	private int acesPlayer;
	private int doubleFaultsAI;
	private int doubleFaultsPlayer;
	/// <summary>
	/// The first-serve counts are floats, so a percentage can be computed from them without integer
	/// division.
	/// </summary>
	private float firstServePercentAI;
	private float firstServePercentPlayer;
	private float firstServePointsAI;
	private float firstServePointsPlayer;
	private float firstServePointsWonAI;
	private float firstServePointsWonPlayer;
	private int netPointsWonAI;
	private int netPointsWonPlayer;
	private int winnerAI;
	private int winnerPlayer;
	private int unforcedErrorAI;
	private int unforcedErrorPlayer;	

	/// <summary>
	/// Awake runs before any Start. It locates the tagged objects while they are still active,
	/// which matters because GameObject.FindWithTag finds only active objects. If this search ran
	/// after Start deactivates the serve containers and pause panel, it would return null.
	/// </summary>
	public void Awake () {		
		
		serveContainerDeuce0 = GameObject.FindWithTag("containerDeuce0");
		serveContainerAd0 = GameObject.FindWithTag("containerAd0");
		serveContainerDeuce1 = GameObject.FindWithTag("containerDeuce1");
		serveContainerAd1 = GameObject.FindWithTag("containerAd1");
		alleyLinePosX = GameObject.FindWithTag("alleyLinePosX");
		alleyLineNegX = GameObject.FindWithTag("alleyLineNegX");
		baseLinePosZ = GameObject.FindWithTag("baseLinePosZ");
		baseLineNegZ = GameObject.FindWithTag("baseLineNegZ");
		serveLinePosZ = GameObject.FindWithTag("serveLinePosZ");
		serveLineNegZ = GameObject.FindWithTag("serveLineNegZ");
		serveLineCenter = GameObject.FindWithTag("serveLineCenter");
		joystickControls = GameObject.FindWithTag("joystickControls");
		pauseScreenPanel = GameObject.FindWithTag("pauseScreen");
		gameScreenPanel = GameObject.FindWithTag("gameScreen");
		uiMessagePanel = GameObject.FindWithTag("messageUI");
		dummyControls = GameObject.FindWithTag("joystickDummy");
		// If no object has this tag, FindWithTag returns null and the GetComponent call throws.
		audioFSM = (PlayMakerFSM)GameObject.FindWithTag("audioHits").GetComponent(typeof(PlayMakerFSM));
		assetControlFSM = (PlayMakerFSM) GameObject.FindWithTag("assetControl").GetComponent(typeof(PlayMakerFSM));
		// Calling ToString on a string literal returns that same string. The fields just keep the
		// event names in one place for later Fsm.Event calls.
		audioReset = "audioReset".ToString();
		outCall = "outCall".ToString();
		outCallUmpire = "outCallUmpire".ToString();
		outCallLongUmpire = "outCallLongUmpire".ToString();
		outCallWideUmpire = "outCallWideUmpire".ToString();
		faultCallUmpire = "faultCallUmpire".ToString();
		faultCallLongUmpire = "faultCallLongUmpire".ToString();
		faultCallWideUmpire = "faultCallWideUmpire".ToString();
		raiseArmOutCall = "raiseArmOutCall".ToString();
		faultCall = "faultCall".ToString();
		offScreen = "offScreen".ToString();
		updateLabel = "updateLabel".ToString();
		netcord = "netcord".ToString();
		resetPointString = "resetPoint".ToString();
		onScreen = "onScreen".ToString();
		cheerLevel1 = "cheerLevel1".ToString();
		cheerLevel2 = "cheerLevel2".ToString();
		cheerLevel3 = "cheerLevel3".ToString();
		cheerLevel4 = "cheerLevel4".ToString();
		cheerLevel5 = "cheerLevel5".ToString();
		cheerLevel6 = "cheerLevel6".ToString();
		enableChallengeString = "enableChallenge".ToString();
		disableChallengeString = "disableChallenge".ToString();
		return;
    }
	
	/// <summary>
	/// Start runs after every Awake, so the objects cached there can now be hidden and measured. It
	/// fetches the stroke, locomotion and serve scripts, computes line bounds, then loads match
	/// settings and career state from PlayerPrefs.
	/// </summary>
	public void Start () {
		aiStrokeScript = (aiStrokeControl) GameObject.FindWithTag("aiStrokes").GetComponent(typeof(aiStrokeControl));		
		aiLocomotionScript = (aiLocomotionControl) GameObject.FindWithTag("aiLocomotion").GetComponent(typeof(aiLocomotionControl));
		playerStrokeScript = (strokeControl) GameObject.FindWithTag("playerStrokes").GetComponent(typeof(strokeControl));
		playerLocomotionScript = (locomotionControlTwo)GameObject.FindWithTag("playerLocomotion").GetComponent(typeof(locomotionControlTwo));
		playerServeScript = (serveControl)GameObject.FindWithTag("serveControl").GetComponent(typeof(serveControl));
		aiServeScript = (aiServeControl)GameObject.FindWithTag("aiServeControl").GetComponent(typeof(aiServeControl));
		resizeButtonsScript = (setButtonPositions)GameObject.FindWithTag("resizeButtons").GetComponent(typeof(setButtonPositions));
		// These are hidden only here, after Awake has already found them.
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		pauseScreenPanel.SetActive(false);
		dummyControls.SetActive(false);
		// Extra margin beyond each line's edge. A ball must pass the line by this much before it
		// counts as out.
		var endLocalDeltaOut = 0.01f;
		// Worked example: a line centred at x = 4.1 with localScale.x = 0.05 gives 4.1 + 0.025 +
		// 0.01 = 4.135. The Z lines below also take their width from localScale.x.
		alleyLinePosXout = alleyLinePosX.transform.localPosition.x + 0.5f*alleyLinePosX.transform.localScale.x + endLocalDeltaOut;
		alleyLineNegXout = alleyLineNegX.transform.localPosition.x - 0.5f*alleyLineNegX.transform.localScale.x - endLocalDeltaOut;
		baseLinePosZout = baseLinePosZ.transform.localPosition.z + 0.5f*baseLinePosZ.transform.localScale.x + endLocalDeltaOut;
		baseLineNegZout = baseLineNegZ.transform.localPosition.z - 0.5f*baseLineNegZ.transform.localScale.x - endLocalDeltaOut;
		serveLinePosZout = serveLinePosZ.transform.localPosition.z + 0.5f*serveLinePosZ.transform.localScale.x + endLocalDeltaOut;
		serveLineNegZout = serveLineNegZ.transform.localPosition.z - 0.5f*serveLineNegZ.transform.localScale.x - endLocalDeltaOut;
		// The centre service line yields two bounds, one on each side of its width.
		serveLineCenterPosXout = serveLineCenter.transform.localPosition.x + 0.5f*serveLineCenter.transform.localScale.x + endLocalDeltaOut;
		serveLineCenterNegXout = serveLineCenter.transform.localPosition.x - 0.5f*serveLineCenter.transform.localScale.x - endLocalDeltaOut;
		StartCoroutine(setInitialGraphics());
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install reads every setting
		// here as 0.
		ballSizeIndex = PlayerPrefs.GetInt("ballSize");
		matchIndex = PlayerPrefs.GetInt("matchIndex");
		gamesPerSet = PlayerPrefs.GetInt("gamesPerSet");
		gameLevelIndex = PlayerPrefs.GetInt("player1gameLevel");
		int i;
		// A matchIndex below 1000 is a match, and 1000 or above is training (see the check further
		// down). The chair umpire and crowd audio are looked up only for matches.
		if(matchIndex<1000) {
			chairUmpireScript = (chairUmpire)GameObject.FindWithTag("chairUmp").GetComponent(typeof(chairUmpire));
			chairUmpFSM = (PlayMakerFSM)GameObject.FindWithTag("chairUmp").GetComponent(typeof(PlayMakerFSM));
			cheerAudioFSM = (PlayMakerFSM)GameObject.FindWithTag("cheeringAudio").GetComponent(typeof(PlayMakerFSM));			
			firstPoint = true;
			walkInApplause();
			// A matchIndex of exactly 100 takes the career path, which sets isCareerMatch.
			if(matchIndex==100) {
				// When the stored matchInProgress value equals this constant, the stored career
				// statistics are zeroed and challenges go back to 3, while the games fields keep
				// their zero defaults. Any other value resumes the match by reading games and
				// statistics back.
				if(PlayerPrefs.GetInt("matchInProgress")==11111) {
					PlayerPrefs.SetInt("player1_aiGames",0);
					PlayerPrefs.SetInt("player1_playerGames",0);
					PlayerPrefs.SetInt("acesAI",0);
					PlayerPrefs.SetInt("acesPlayer",0);
					PlayerPrefs.SetInt("doubleFaultsAI",0);
					PlayerPrefs.SetInt("doubleFaultsPlayer",0);
					PlayerPrefs.SetFloat("firstServePointsAI",0);
					PlayerPrefs.SetFloat("firstServePointsPlayer",0);
					PlayerPrefs.SetFloat("firstServePointsWonAI",0);
					PlayerPrefs.SetFloat("firstServePointsWonPlayer",0);
					PlayerPrefs.SetInt("netPointsWonAI",0);
					PlayerPrefs.SetInt("netPointsWonPlayer",0);
					PlayerPrefs.SetInt("winnerAI",0);
					PlayerPrefs.SetInt("winnerPlayer",0);
					PlayerPrefs.SetInt("unforcedErrorAI",0);
					PlayerPrefs.SetInt("unforcedErrorPlayer",0);
					PlayerPrefs.SetInt("challengesRemainingPlayer",3);					
				} else {
					gamesAI = PlayerPrefs.GetInt("player1_aiGames");
					gamesPlayer = PlayerPrefs.GetInt("player1_playerGames");
					acesAI = PlayerPrefs.GetInt("acesAI");
					acesPlayer = PlayerPrefs.GetInt("acesPlayer");
					doubleFaultsAI = PlayerPrefs.GetInt("doubleFaultsAI");
					doubleFaultsPlayer = PlayerPrefs.GetInt("doubleFaultsPlayer");
					firstServePointsAI = PlayerPrefs.GetFloat("firstServePointsAI");
					firstServePointsPlayer = PlayerPrefs.GetFloat("firstServePointsPlayer");
					firstServePointsWonAI = PlayerPrefs.GetFloat("firstServePointsWonAI");
					firstServePointsWonPlayer = PlayerPrefs.GetFloat("firstServePointsWonPlayer");
					netPointsWonAI = PlayerPrefs.GetInt("netPointsWonAI");
					netPointsWonPlayer = PlayerPrefs.GetInt("netPointsWonPlayer");
					winnerAI = PlayerPrefs.GetInt("winnerAI");
					winnerPlayer = PlayerPrefs.GetInt("winnerPlayer");
					unforcedErrorAI = PlayerPrefs.GetInt("unforcedErrorAI");
					unforcedErrorPlayer = PlayerPrefs.GetInt("unforcedErrorPlayer");
					challengesRemaining = PlayerPrefs.GetInt("challengesRemainingPlayer");
				}
				isCareerMatch = true;
				// The server alternates by total games. For example, 3 games to 2 gives 5, which
				// is odd, so whoServesIndex becomes 1.
				i = gamesPlayer + gamesAI;
				if(i%2==0) whoServesIndex = 0; else whoServesIndex = 1;
				tournamentIndex = PlayerPrefs.GetInt("player1currentTournament");
				trophyIndex = tournamentIndex;
				// tournamentIndex must fall inside the returned array. At most one of the four
				// tier flags gets set, and a type string matching none of them leaves all four
				// false.
				var tournamentTypeArray = PlayerPrefsX.GetStringArray("tournamentType","empty",31);
				if(tournamentTypeArray[tournamentIndex]=="futures") isFutures = true; else if(tournamentTypeArray[tournamentIndex]=="challengers") isChallengers = true; else if(tournamentTypeArray[tournamentIndex]=="pro1") isPros = true; else if(tournamentTypeArray[tournamentIndex]=="slams") isSlamsMatch = true;
			} else {
				// Non-career matches use this fixed trophy index.
				trophyIndex = 15;
			}
		}
		// The clamp applies to both the default and a loaded count. The result is saved under
		// "challengesRemaining", a different key from the career key "challengesRemainingPlayer".
		challengesRemaining = Mathf.Clamp(challengesRemaining,0,3);
		PlayerPrefs.SetInt("challengesRemaining",challengesRemaining);
		// Training moves the scoreboard off screen and sets isTraining. Matches hide the message
		// panel instead.
		if(matchIndex>=1000) {
			scoreboardTweenFSM.Fsm.Event(offScreen);
			isTraining = true;
		} else uiMessagePanel.SetActive(false);
		// AI serve spots sit 0.45 further along z than the player's on court side 0, and 0.45 back
		// on side 1. For example, a z of -11.9 becomes -11.45 for side 0.
		aiServePositionDeuce0 = servePositionDeuce0 + new Vector3(0f, 0f, 0.45f);
		aiServePositionAd0 = servePositionAd0 + new Vector3(0f, 0f, 0.45f);
		aiServePositionDeuce1 = servePositionDeuce1 - new Vector3(0f, 0f, 0.45f);
		aiServePositionAd1 = servePositionAd1 - new Vector3(0f, 0f, 0.45f);
		// These lengths are cached before FixedUpdate relies on them for wrapping and bounds.
		beforeBounceArrayLength = beforeBouncePosArray.Length;
		afterBounceArrayLength = afterBouncePosArray.Length;		
		// Only when freeVersion holds this constant is the unlock flag checked. In that case the
		// Kindle and upsell flags are read only while the game is locked. Any other value counts
		// as unlocked.
		if(PlayerPrefs.GetInt("freeVersion")==22222) {
			if(PlayerPrefs.GetInt("isGameUnlocked")!=123456789) isUnlockedApp = false; else isUnlockedApp = true;
			if(!isUnlockedApp) {
				if(PlayerPrefs.GetInt("isKindle")==12345) isKindle = true;
				if(PlayerPrefs.GetInt("useUpsellAd")==12345) useUpsellAd = true;
			}
		} else isUnlockedApp = true;
	}

	/// <summary>
	/// KeyCode.Escape is also what Unity reports for the Android back button. The pause event is
	/// sent first, and if a quit question is already open, the same press also confirms quit.
	/// </summary>
	public void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)) {
			GUIscorePauseFSM.Fsm.Event("backButtonPause");
			if(quitQuestion) {
				quitYesFSM.Fsm.Event("quit");
			}
		}
	}

	/// <summary>
	/// Runs once per physics step. The ray length is the ball's speed times fixedDeltaTime, the
	/// distance it will cover this step. For example, 20 units/s × 0.02 s gives a 0.4-unit ray, so
	/// the net is caught before the ball can pass through it in a single step. A stationary ball
	/// casts a zero-length ray.
	/// </summary>
	public void FixedUpdate () {			
		if(tennisBall!=null) {	
			if(Physics.Raycast(tennisBallTransform.position, tennisBall.GetComponent<Rigidbody>().velocity, tennisBall.GetComponent<Rigidbody>().velocity.magnitude*Time.fixedDeltaTime, layerMaskNet.value)) {							
				// On a net hit, the ball's velocity is replaced with 1 unit/s toward z = 0 from
				// whichever side it is on. The next three lines zero the x, y and z parts of its
				// ConstantForce in turn, leaving no constant force.
				if(tennisBallTransform.position.z>=0) tennisBall.GetComponent<Rigidbody>().velocity = new Vector3(0,0,-1);
				else tennisBall.GetComponent<Rigidbody>().velocity = new Vector3(0,0,1);
				(tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force = new Vector3((tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force.x, 0, (tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force.z);
				(tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force = new Vector3(0, (tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force.y, (tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force.z);
				(tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force = new Vector3((tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force.x, (tennisBall.GetComponent(typeof(ConstantForce)) as ConstantForce).force.y, 0);
				// During a live point, a net ball on the player's turn is charged to the AI, and
				// one on the AI's turn is charged to the player. Each counts as an unforced error
				// only if that side was not flagged out of position.
				if(pointOn) {
					if(isPlayerTurn) {
						if(!aiStrokeScript.outOfPositionAI) unforcedErrorAI +=1;
					}
					else if(isAIturn) {
						if(!playerStrokeScript.outOfPosition) unforcedErrorPlayer +=1;
					}
					// The score is updated before the point is reset.
					updateScore();
					resetPoint();
				} else if(isTraining) resetTraining();

			}

			// With a length of 5, writes go to slots 0 through 4 and then back to 0, so the buffer
			// holds the last five pre-bounce positions in rotating order.
			if((pointOn==true)&&(bounceCount==0)) {
				beforeBouncePosArray[beforeBounceCount] = tennisBallTransform.position;
			    beforeBounceCount++;
				if(beforeBounceCount>beforeBounceArrayLength-1) beforeBounceCount = 0;
				afterBounceCount = 0;
			}
			// This branch does not check pointOn. After exactly one bounce it logs positions until
			// the array is full, and a second bounce stops the logging.
			if((bounceCount==1)&&(afterBounceCount<afterBounceArrayLength)) {
				afterBouncePosArray[afterBounceCount] = tennisBallTransform.position;
				afterBounceCount++;
			}
		}				
	}

}
