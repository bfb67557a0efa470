/*
 * Controls a computer tennis opponent. It predicts where and when the incoming ball reaches the
 * AI, steers a smoothed run target for aiLocomotionControl, picks stroke animations through
 * integer Animator parameters, and at contact sets the ball's launch velocity and spin forces so
 * it lands near a chosen target. FixedUpdate refreshes ball velocity and timeToImpact, which
 * Update reads to run the stroke state machine while isAIturn is set. nextStrategy picks the shot
 * type and target, and hitBall spends them through getPower and getAccuracy, then calls resetAI
 * and hands the turn to the player's strokeControl. registerAI caches the animator and the hashed
 * names that most of Update needs.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Public fields hold tuning values and flags such as pointOn, isReturning and isServing, which
/// this class only reads or clears. The private fields carry per-turn state, and resetAI clears
/// most of it between shots.
/// </summary>
[Serializable]
public class aiStrokeControl : MonoBehaviour
{
	/// <summary>
	/// Assigned only in registerAI. Update's reaction and stroke branches, and every Animator call
	/// below, assume it is already set.
	/// </summary>
	private Animator anim;
	public GameObject aiObject;
	private Transform aiTransform;
	public GameObject playerObject;
	private Transform playerTransform;
	/// <summary>
	/// A tagged object whose position and forward axis give the reference direction for the
	/// dropshotDirection blend in checkDropshotGet.
	/// </summary>
	private Transform aiForwardTransform;
	private Transform rightWristTransform;
	private Transform leftWristTransform;
	private Transform aiRacquetTransform;
	private Transform runTargetTransform;
	public GameObject tennisBall;
	private Transform tennisBallTransform;
	/// <summary>
	/// Moved every FixedUpdate to sit half its height above the AI's feet and 0.1 further from the
	/// net. Start reads its localScale x and y as the size of the contact box for the strokeTimer
	/// hit test.
	/// </summary>
	public Transform aiHitColliderTransform;
	/// <summary>
	/// The point the incoming shot is aimed at. setRunTarget, selectSide, getImpactDistance and
	/// getImpactHeight treat it as where the ball first meets the AI's half, and netCord overwrites
	/// it.
	/// </summary>
	private Transform playerHitTargetTransform;
	private GameObject ballMarkerGO;
	/// <summary>
	/// Ball position when the AI's turn began, captured by getInitialBallPosition. setRunTarget
	/// draws the incoming ball's line from here to playerHitTargetTransform, and getImpactHeight
	/// replays the flight from it.
	/// </summary>
	public Vector3 initialBallPosition;
	/// <summary>
	/// Seconds until the ball reaches the AI's z plane, computed in FixedUpdate. The value 100
	/// means the ball is not travelling toward the AI. Stroke choice in Update is keyed on the
	/// thresholds shortStrokeTime, longStrokeTime and 1.5.
	/// </summary>
	public float timeToImpact;
	private float ballVelocityZ;
	private float ballVelocityX;
	private float ballVelocityY;
	/// <summary>
	/// Signed lateral gap, in metres, between the ball's crossing point and the ideal contact point
	/// one wingSpan to the stroke side; it comes from getImpactDistance. It is also sent to the
	/// Animator, and it drives stroke choice, speed cuts, IK holds and aim noise.
	/// </summary>
	public float impactDistance;
	private float impactHeight;
	private float timeSinceHit;
	/// <summary>
	/// Public vertical launch speed of the incoming shot; this class never assigns it.
	/// getImpactHeight uses it to replay the ball's flight from initialBallPosition.
	/// </summary>
	public float initBallVelocityY;
	/// <summary>
	/// Accumulates seconds while |impactDistance| is under 0.5. Once it passes 0.7 s, a forehand in
	/// the groundstroke window becomes the put-away stroke 105.
	/// </summary>
	private float putAwayTimer;
	private float distanceToBall;
	private float directionToDropshot;
	private int aiLastStroke;
	/// <summary>
	/// Lateral distance from the body to the racquet contact point. Run targets and impactDistance
	/// are offset by this amount so the ball passes at arm's length.
	/// </summary>
	public float wingSpan = 0.8f;
	private float hitColliderHeight;
	private float hitColliderWidth;
	private Vector3 startedAnimPosition;
	/// <summary>
	/// Contact height above which the high strokes 106/406 and 104/404 are chosen.
	/// optimalLobGetPosition also uses it as the height at which to meet a lob.
	/// </summary>
	public float optimalHighBallHeight = 2.1f;
	public RuntimeAnimatorController resetController;
	public RuntimeAnimatorController aiController;
	/// <summary>
	/// Upper limit, in metres, of the vertical lift added during overheads. It also raises the
	/// height limit of the strokeTimer contact box.
	/// </summary>
	public float maxJumpBoost = 0.3f;
	public float overheadPowerBoost = 1.25f;
	/// <summary>
	/// Depth the AI moves back to between shots. Its sign follows the court half: about ±14 near
	/// the baseline, or 3 plus or minus netHitCount when playing the net. setRunTarget reads it
	/// when no lob or overhead is expected.
	/// </summary>
	public float baselineBackoffZ = 15;
	public float returnOfServeOffsetX = 2;
	public float returnOfServeCoverageMult = -1.5f;
	/// <summary>
	/// Shot code: 1 topspin, 2 slice, 3 dropshot, 4 lob, as mapped to the hit flags at the end of
	/// nextStrategy. It is passed as IntData with the strategy events.
	/// </summary>
	public int shotTypeIndex;
	private Vector3 lastBallPos;
	private float timeToPlayerImpact;
	private float playerPowerTimer;
	private float wagTimeThreshold;
	public float wagPosX;
	private float strokeTimer;
	private Vector3 runTargetPosition;
	/// <summary>
	/// Ring buffer of recent raw run targets. setRunTarget averages every slot, so the inspector
	/// length sets how strongly the target is smoothed. The array must not be empty, because slot 0
	/// is written unconditionally.
	/// </summary>
	public Vector3[] runTargetArray;
	private int runTargetArrayLength;
	/// <summary>
	/// Next runTargetArray slot to overwrite; it wraps back to 0 at runTargetArrayLength.
	/// </summary>
	private int runTargetArrayCount;
	/// <summary>
	/// Unsmoothed run target from the latest setRunTarget call. The MatchTarget calls in Update
	/// pull the root's x toward it rather than toward the averaged transform.
	/// </summary>
	private Vector3 runTargetMatchPosition;
	/// <summary>
	/// Read by returnCoverage to place the serve-return stance. These are public and not assigned
	/// in this class.
	/// </summary>
	public int courtSideIndex;
	public int serveBoxIndex;
	public int serveIndex;
	/// <summary>
	/// Last usable slopes for the three line solutions. Each is substituted when a new slope is
	/// approximately 0, because solving the line for x divides by the slope.
	/// </summary>
	private float lastSlope = 1;
	private float lastSlope_side = 1;
	private float lastSlope_impact = 1;
	/// <summary>
	/// Ball x where it crossed the net. When gotBallCrossingX is set on a dropshot, selectSide and
	/// getImpactDistance draw the ball's line from (ballCrossingX, z 0) instead of from the live
	/// ball.
	/// </summary>
	private float ballCrossingX;
	private bool gotBallCrossingX;
	/// <summary>
	/// Seconds-to-impact thresholds. Under shortStrokeTime the compact strokes are picked, and the
	/// groundstroke window is the 0.04 s band just below longStrokeTime. The same values gate the
	/// strokeTimer contact test.
	/// </summary>
	private float shortStrokeTime = 0.32f;
	private float longStrokeTime = 0.5f;
	/// <summary>
	/// Reaction delay in seconds, set from difficultyIndex and reactTimeSkill in resetAI and
	/// registerAI.
	/// </summary>
	public float reactTime = 0.3f;
	public float reactionWaitTime;
	/// <summary>
	/// Half-widths of the random aim error in getAccuracy. Start sets z to twice x: 1.3/2.6, or
	/// 0.9/1.8 when matchIndex is 1000 or more. accuracyGain scales both for skilled strokes.
	/// </summary>
	private float baseXaccuracy;
	private float baseZaccuracy;
	private float accuracyGain = 0.5f;
	private bool passingShot;
	public bool isServing;
	/// <summary>
	/// Set by hitBall to 1, 0 or -1, opposite in sign to the AI's x when that is beyond ±2, just
	/// before the courtCoverage event fires.
	/// </summary>
	public float courtCoverageX = 1;
	/// <summary>
	/// Target ball speed for the next shot. getPower builds it and hitBall scales it before turning
	/// it into a flight time. It carries over between shots.
	/// </summary>
	public float ballSpeedGoal = 10;
	private float zDistanceToTravel;
	private float xDistanceToTravel;
	private float yDistanceToTravel;
	private Transform aiHitTargetTransform;
	private float initBallXvelocity;
	private float initBallYvelocity;
	private float initBallZvelocity;
	/// <summary>
	/// Flight time the launch velocity is solved for: distance to the target divided by
	/// ballSpeedGoal, then possibly stretched by the net-clearance check.
	/// </summary>
	private float ballTimeInAirGoal;
	public int bounceCount;
	/// <summary>
	/// Spin amounts chosen in hitBall, each roughly in -1..1. They are turned into accelerations,
	/// then written to the ball's ConstantForce multiplied by 0.06.
	/// </summary>
	private float topspin;
	private float slice;
	private float sidespin;
	/// <summary>
	/// nextStrategy sets exactly one of topspinHit, sliceHit, dropshotHit or lobHit. flatHit is
	/// only ever cleared there, and resetAI clears all of them. Start defaults to topspin for the
	/// first ball.
	/// </summary>
	private bool flatHit;
	private bool topspinHit;
	private bool sliceHit;
	private float courtFriction = 0.5f;
	/// <summary>
	/// Set by checkDropshotGet when the predicted second bounce is near or the ball is low and
	/// falling. Together with getDropshot it enables the lunge strokes 107/407.
	/// </summary>
	public bool useDropshotGet;
	private int numBounces;
	/// <summary>
	/// Second bounce predicted once after the first bounce by checkDropshotGet; secondBounceCalced
	/// guards the calculation.
	/// </summary>
	private Vector3 secondBouncePosition;
	private bool secondBounceCalced;
	/// <summary>
	/// The z at which a lob comes down to optimalHighBallHeight, from optimalLobGetPosition.
	/// </summary>
	private float lobGetInAirZpos;
	private float lobGetAfterBounceZpos;
	/// <summary>
	/// Player position stored when the current strategy was chosen. Update aborts the strategy when
	/// the player crosses |z| = 6 relative to this position.
	/// </summary>
	private Vector3 playerLastPosition;
	private AnimatorTransitionInfo baseLayerCurrentTransition;
	/// <summary>
	/// The Animator parameter, transition and state hashes below are filled by registerAI from
	/// fixed names. Until then they are 0, and the nameHash comparisons against them mean nothing.
	/// </summary>
	private int prepIndexParameter;
	private int forehandTransition;
	private int forehandSliceTransition;
	private int forehandPutAwayTransition;
	private int forehandVolleyTransition;
	private int forehandHighGetTransition;
	private int forehandDropshotGetTransition;
	private int forehandOverheadTransition;
	private int backhandTransition;
	private int backhandSliceTransition;
	private int backhandTwoHandTransition;
	private int backhandVolleyTransition;
	private int backhandHighGetTransition;
	private int backhandDropshotGetTransition;
	private int forehandEndTransition;
	private int forehandPutAwayEndTransition;
	private int backhandEndTransition;
	private int backhandTwoHandEndTransition;
	private int forehandSliceEndTransition;
	private int backhandSliceEndTransition;
	private int forehandVolleyEndTransition;
	private int backhandVolleyEndTransition;
	private int forehandHighGetEndTransition;
	private int backhandHighGetEndTransition;
	private int forehandDropshotGetEndTransition;
	private int backhandDropshotGetEndTransition;
	private int forehandOverheadEndTransition;
	private int backhandOverheadEndTransition;
	private int forehandStretchEndTransition;
	private int backhandStretchEndTransition;
	private int forehandStretchVolleyEndTransition;
	private int backhandStretchVolleyEndTransition;
	private int backhandOverheadTransition;
	private int aiStrokeIndexParameter;
	private int impactDistanceParameter;
	private int impactHeightParameter;
	private int dropshotDirectionParameter;
	private AnimatorStateInfo baseLayerState;
	private int forehandState;
	private int backhandState;
	private int forehandPutAwayState;
	private int twoHandBackhandState;
	private int forehandSliceState;
	private int backhandSliceState;
	private int forehandStretchState;
	private int backhandStretchState;
	private int forehandVolleyState;
	private int backhandVolleyState;
	private int forehandHighGetState;
	private int backhandHighGetState;
	private int forehandOverheadState;
	private int backhandOverheadState;
	private int forehandStretchVolleyState;
	private int backhandStretchVolleyState;
	private int jumpCurveParameter;
	private int aiWrongFootRightParameter;
	private int aiWrongFootLeftParameter;
	private int aiWagMissParameter;
	private int aiWagParameter;
	private int aiSpeedParameter;
	private int wrongFootRightInTransition;
	private int wrongFootRightOutTransition;
	private int wrongFootLeftInTransition;
	private int wrongFootLeftOutTransition;
	private int wagMissInTransition1;
	private int wagMissInTransition2;
	private int wagMissOutTransition;
	private int forceIdleParameter;
	private int reactionIndexParameter;
	private int reactionTransition101;
	private int reactionTransition102;
	private int reactionTransition103;
	private int reactionTransition104;
	private int reactionTransition105;
	private int reactionTransition106;
	private int reactionTransition107;
	private int reactionTransition201;
	private int reactionTransition202;
	private int reactionTransition203;
	private int reactionTransition204;
	private int reactionTransition205;
	private int reactionTransition301;
	private int reactionTransition302;
	private int reactionTransition303;
	private int reactionTransition304;
	private int idleState;
	/// <summary>
	/// Reaction animation chosen by pointEndReaction. It is sent to the Animator only after Base
	/// Layer.idle has been reached.
	/// </summary>
	private int reactionIndex;
	private int runBackState;
	public GameObject debugOnScreen;
	public GameObject debugOnScreen2;
	public GameObject debugOnScreen3;
	public bool isAIturn;
	private bool isForehand;
	private bool enabledPrepAnim;
	/// <summary>
	/// Starts true, so Update neither calls nextStrategy nor selects a stroke until resetAI (run
	/// through assignBall) clears it for a turn.
	/// </summary>
	private bool startedStrokeAnim = true;
	private bool strokeSet;
	/// <summary>
	/// volleyCheck makes the volley-only decision once per turn; volleyOnly then bars the
	/// groundstroke window.
	/// </summary>
	private bool volleyCheck;
	private bool volleyOnly;
	public bool twoHandBackhand;
	private bool chooseShot;
	private bool dropshotHit;
	private bool lobHit;
	/// <summary>
	/// When set, switches run targeting, side choice and stroke choice to the dropshot logic.
	/// netCord sets it and resetAI clears it.
	/// </summary>
	public bool getDropshot;
	public bool isRightHanded = true;
	/// <summary>
	/// Racquet-prep layer fade. While disableRacquetPrep is set, Update lowers layer 1's weight by
	/// 1/prepCountMax per frame until prepDisableCount passes prepCountMax.
	/// </summary>
	private bool disableRacquetPrep;
	private int prepDisableCount;
	private float prepCountMax;
	/// <summary>
	/// Marks the one-off IKwithTimer call, so the stretch-state check later in Update does not also
	/// turn on the medium hold IK.
	/// </summary>
	private bool calledMediumIK;
	/// <summary>
	/// isLob and overheadOnAlert come from FixedUpdate's check of the incoming ball's vertical
	/// speed. They switch setRunTarget's choice of depth.
	/// </summary>
	private bool isLob;
	private bool overheadOnAlert;
	private bool lobGetPositionDone;
	public bool inStrategy;
	/// <summary>
	/// WAG sequence flags: wagCritMet comes from checkForWAG; wagCheckDone is set once the
	/// probability roll is done; needToCallWag stays set until wagCoverage starts; iDidWAG stays
	/// set while Update plays the wrong-foot or miss animation.
	/// </summary>
	private bool wagCritMet;
	private bool wagCheckDone;
	private bool needToCallWag;
	private bool iDidWAG;
	/// <summary>
	/// checkWrongFootTransitions and waitForEnd track the wrong-foot and wag-miss Animator
	/// transitions in and then out.
	/// </summary>
	private bool checkWrongFootTransitions;
	private bool waitForEnd;
	public bool pointOn;
	/// <summary>
	/// Latched by preventStrokeCheck. It blocks stroke selection and hitBall until resetAI clears
	/// it.
	/// </summary>
	private bool preventStrokeCall;
	private bool strokeTimerEnabled;
	public bool isReturning;
	/// <summary>
	/// Blocks stroke selection and hitBall while true. resetAI clears it; this class never sets it.
	/// </summary>
	public bool waitForReactTime;
	private bool needReaction;
	public bool aiRegistered;
	/// <summary>
	/// needIdle and needReaction form the post-point reaction handshake that pointEndReaction
	/// starts and Update steps through.
	/// </summary>
	private bool needIdle;
	public bool aiReacting;
	/// <summary>
	/// Set after the first selectSide/getImpactDistance pass of a turn. Stroke selection waits for
	/// it, and netCord and allowSelectSideCalc clear it to force a new pass.
	/// </summary>
	private bool gotOneCalc;
	/// <summary>
	/// Latch when the AI's |x| passes 3 and 4. Each aborts the strategy once per turn and steers
	/// nextStrategy's shot choice.
	/// </summary>
	private bool outOfPosition;
	private bool outOfPosition2;
	/// <summary>
	/// Set by getAccuracy when the contact was stretched (|impactDistance| above 1.6) or was a
	/// lunge stroke.
	/// </summary>
	public bool outOfPositionAI;
	/// <summary>
	/// Skill levels are small integers compared against 0..3 in the methods below. A value not
	/// tested there leaves that method's defaults in place.
	/// </summary>
	public int netAwarenessSkill;
	public int wagSkill;
	public float wagProbability = 0.5f;
	public int serveReturnSkill;
	public int speedSkill;
	public int topspinSkill;
	public int overheadSkill;
	public int lobSkill;
	public int dropshotSkill;
	public int powerSkill;
	public int powerSkill_fh;
	public int powerSkill_bh;
	public int returnPowerSkill;
	public int passingShotSkill;
	public int accuracySkill_fh;
	public int accuracySkill_bh;
	public int accuracySkill_overhead;
	public int accuracySkill_volley;
	public int accuracySkill_lunge;
	public int accuracySkill_dropshot;
	public int accuracySkill_lob;
	public int accuracySkill_defense;
	public int accuracySkill_passingShot;
	public int powerHandlingSkill;
	public int reactTimeSkill;
	private int difficultyIndex;
	/// <summary>
	/// Probabilities in 0..1, compared with UnityEngine.Random.value in nextStrategy. Start
	/// overrides obviousFactor by difficulty and player level.
	/// </summary>
	public float aimAwayFactor = 0.05f;
	public float topspinOrSlice = 0.4f;
	public float dropshotFactor = 0.015f;
	public float lobFactor = 0.015f;
	public float obviousFactor = 0.5f;
	public float passOrLob = 0.5f;
	public float serveVolleyFactor = 0.025f;
	public float chipOrTopspinApproach = 0.66f;
	public float dropshotChargeFactor = 0.05f;
	public float dropVolleyFactor = 0.1f;
	public float stayAtNetFactor = 0.1f;
	public float playNetFactor = 0.02f;
	public float crossCourtFactor = 0.5f;
	/// <summary>
	/// netPlay and netHitCount drive the baselineBackoffZ update after each hit.
	/// </summary>
	public bool netPlay;
	public int netHitCount;
	private int player1gameLevel;
	/// <summary>
	/// PlayMaker FSMs that receive the string events cached in Awake.
	/// </summary>
	private PlayMakerFSM audioFSM;
	public PlayMakerFSM courtCoverageFSM;
	public PlayMakerFSM aiStrategyFSM;
	public PlayMakerFSM reactTimerFSM;
	private PlayMakerFSM assetControlFSM;
	public strokeControl playerStrokeScript;
	public aiLocomotionControl aiLocomotionScript;
	private AnimatorIKControl IKscript;
	private matchControlScript matchController;
	/// <summary>
	/// Event names cached once in Awake and reused by the Fsm.Event and SendEvent calls.
	/// </summary>
	private string malePowerHits1;
	private string malePowerHits2;
	private string audioReset;
	private string hitBallString;
	private string checkStrategy;
	private string footScreech;
	private string stopCoverage;
	private string resetReactTimer;
	private string startReactTimer;
	private string courtCoverage;
	private string abortStrategy;
	private string returnCoverageString;
	private string simpleHit;
	private string serveVolley;
	private string wagCoverageString;

	/// <summary>
	/// Caches the tagged scene objects and event names before Start. FindWithTag returns null for a
	/// tag with no active object, so the .transform or GetComponent access on that line would
	/// throw.
	/// </summary>
	public virtual void Awake()
	{
		aiHitTargetTransform = GameObject.FindWithTag("aiHitTarget").transform;
		audioFSM = (PlayMakerFSM)GameObject.FindWithTag("audioHits").GetComponent(typeof(PlayMakerFSM));
		runTargetTransform = GameObject.FindWithTag("aiRunTarget").transform;
		playerHitTargetTransform = GameObject.FindWithTag("playerHitTarget").transform;
		aiForwardTransform = GameObject.FindWithTag("aiForward").transform;
		malePowerHits1 = "malePowerHits1".ToString();
		malePowerHits2 = "malePowerHits2".ToString();
		audioReset = "audioReset".ToString();
		hitBallString = "hitBall".ToString();
		checkStrategy = "checkStrategy".ToString();
		footScreech = "footScreech".ToString();
		stopCoverage = "stopCoverage".ToString();
		resetReactTimer = "resetReactTimer".ToString();
		startReactTimer = "startReactTimer".ToString();
		courtCoverage = "courtCoverage".ToString();
		abortStrategy = "abortStrategy".ToString();
		returnCoverageString = "returnCoverage".ToString();
		simpleHit = "simpleHit".ToString();
		serveVolley = "serveVolley".ToString();
		wagCoverageString = "wagCoverage".ToString();
		assetControlFSM = (PlayMakerFSM)GameObject.FindWithTag("assetControl").GetComponent(typeof(PlayMakerFSM));
	}

	/// <summary>
	/// Finds the sibling scripts and reads the difficulty settings from PlayerPrefs. Example:
	/// difficultyIndex 1 with player1gameLevel 22 gives wagProbability 0.75 and obviousFactor 0.75.
	/// A difficultyIndex outside 0..2 leaves both base accuracies at 0 unless the matchIndex
	/// override applies.
	/// </summary>
	public virtual void Start()
	{
		aiLocomotionScript = (aiLocomotionControl)GameObject.FindWithTag("aiLocomotion").GetComponent(typeof(aiLocomotionControl));
		playerStrokeScript = (strokeControl)GameObject.FindWithTag("playerStrokes").GetComponent(typeof(strokeControl));
		aiHitColliderTransform = GameObject.FindWithTag("aiHitCollider").transform;
		matchController = (matchControlScript)GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript));
		debugOnScreen = GameObject.FindWithTag("debug1");
		debugOnScreen2 = GameObject.FindWithTag("debug2");
		debugOnScreen3 = GameObject.FindWithTag("debug3");
		topspinHit = true;
		// The collider's scale doubles as the contact box size for the strokeTimer hit test in
		// Update.
		hitColliderHeight = aiHitColliderTransform.localScale.y;
		hitColliderWidth = aiHitColliderTransform.localScale.x;
		// The length is fixed here; setRunTarget averages over exactly this many slots.
		runTargetArrayLength = runTargetArray.Length;
		player1gameLevel = PlayerPrefs.GetInt("player1gameLevel");
		difficultyIndex = PlayerPrefs.GetInt("difficultyIndex");
		if (difficultyIndex == 0)
		{
			baseXaccuracy = 1.3f;
			baseZaccuracy = 2 * baseXaccuracy;
			wagProbability = 1;
			obviousFactor = 0.25f;
			if (player1gameLevel >= 24)
			{
				obviousFactor = 0.75f;
			}
			else if (player1gameLevel >= 21)
			{
				obviousFactor = 0.5f;
			}
		}
		else if (difficultyIndex == 1)
		{
			baseXaccuracy = 1.3f;
			baseZaccuracy = 2 * baseXaccuracy;
			wagProbability = 0.75f;
			obviousFactor = 0.5f;
			if (player1gameLevel >= 24)
			{
				obviousFactor = 1;
			}
			else if (player1gameLevel >= 21)
			{
				obviousFactor = 0.75f;
			}
		}
		else if (difficultyIndex == 2)
		{
			baseXaccuracy = 1.3f;
			baseZaccuracy = 2 * baseXaccuracy;
			wagProbability = 0.5f;
			obviousFactor = 1;
		}
		// Match indices of 1000 and above override any difficulty with a tighter aim and
		// obviousFactor 0. Random.value is never below 0, so nextStrategy's situational rules then
		// never fire.
		if (PlayerPrefs.GetInt("matchIndex") >= 1000)
		{
			baseXaccuracy = 0.9f;
			baseZaccuracy = 2 * baseXaccuracy;
			obviousFactor = 0;
		}
	}

	/// <summary>
	/// Per-frame driver. In order it runs: the post-point reaction handshake, the prep-layer fade,
	/// the IK blend-out once the ball passes, and then either the AI's turn (stroke detection,
	/// selection, target matching, timed contact, prediction refresh) or, in the player's turn, the
	/// WAG decision. It finishes with the end-of-stroke reset.
	/// </summary>
	public virtual void Update()
	{
		// Handshake step 1: keep locomotion in its reaction idle until the Animator reaches Base
		// Layer.idle, then hand over reactionIndex and release forceIdle.
		if (needIdle)
		{
			aiLocomotionScript.needReactionIdle = true;
			baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
			if (baseLayerState.nameHash == idleState)
			{
				needIdle = false;
				needReaction = true;
				anim.SetInteger(reactionIndexParameter, reactionIndex);
				aiLocomotionScript.needReactionIdle = false;
				anim.SetBool(forceIdleParameter, false);
			}
		}
		else if (needReaction)
		{
			// Step 2: once any of the sixteen reaction transitions starts, the Animator has taken
			// the index. It is reset to 0 so the reaction does not fire again, and the AI leaves
			// the reacting state.
			baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
			if (baseLayerCurrentTransition.nameHash == reactionTransition101 || baseLayerCurrentTransition.nameHash == reactionTransition102 || baseLayerCurrentTransition.nameHash == reactionTransition103 || baseLayerCurrentTransition.nameHash == reactionTransition104 || baseLayerCurrentTransition.nameHash == reactionTransition105 || baseLayerCurrentTransition.nameHash == reactionTransition106 || baseLayerCurrentTransition.nameHash == reactionTransition107 || baseLayerCurrentTransition.nameHash == reactionTransition201 || baseLayerCurrentTransition.nameHash == reactionTransition202 || baseLayerCurrentTransition.nameHash == reactionTransition203 || baseLayerCurrentTransition.nameHash == reactionTransition204 || baseLayerCurrentTransition.nameHash == reactionTransition205 || baseLayerCurrentTransition.nameHash == reactionTransition301 || baseLayerCurrentTransition.nameHash == reactionTransition302 || baseLayerCurrentTransition.nameHash == reactionTransition303 || baseLayerCurrentTransition.nameHash == reactionTransition304)
			{
				if (anim.isMatchingTarget)
				{
					anim.InterruptMatchTarget(false);
				}
				aiLocomotionScript.updateDirectionParameter();
				anim.SetInteger(reactionIndexParameter, 0);
				needIdle = false;
				needReaction = false;
				aiReacting = false;
			}
		}
		// Linear fade of layer 1. Example with prepCountMax 10: the weight is 0.9 on the first
		// frame and 0 on the tenth, and on the eleventh the weight is pinned at 0 and the fade
		// stops.
		if (disableRacquetPrep)
		{
			prepDisableCount++;
			if (!(prepDisableCount > prepCountMax))
			{
				anim.SetLayerWeight(1, 1 - prepDisableCount / prepCountMax);
			}
			else
			{
				anim.SetLayerWeight(1, 0);
				disableRacquetPrep = false;
			}
		}
		// Blend the arm IK out once the ball is further from the net than the AI, that is, once it
		// has passed the AI along z. The AI's z sign tells which half it stands on.
		if (tennisBallTransform != null)
		{
			if (IKscript.enableIK || IKscript.mediumHoldIK || IKscript.holdIK)
			{
				if (!(aiTransform.position.z >= 0))
				{
					if (!(tennisBallTransform.position.z >= aiTransform.position.z))
					{
						IKscript.blendOutIK();
					}
				}
				else if (!(tennisBallTransform.position.z <= aiTransform.position.z))
				{
					IKscript.blendOutIK();
				}
			}
		}
		if (isAIturn)
		{
			// Checks each frame whether the stroke should be abandoned. Once preventStrokeCall
			// latches, the check is not repeated this turn.
			if (!preventStrokeCall && tennisBallTransform != null)
			{
				preventStrokeCheck();
			}
			// After a WAG coverage move, decide whether the AI was caught running the wrong way
			// and play a stumble. Reactions and a pending transition check take priority.
			if (iDidWAG && !aiReacting)
			{
				if (!checkWrongFootTransitions)
				{
					// The x velocity of the AI object's Rigidbody. Its sign picks which side's
					// animations are tested; exactly 0 tests neither, and iDidWAG stays set.
					float ballVelX = aiObject.GetComponent<Rigidbody>().velocity.x;
					float aiSpeed = Mathf.Abs(anim.GetFloat(aiSpeedParameter));
					if (!(ballVelX >= 0))
					{
						// The AI's x offset from the player's hit target picks the animation.
						// Below -5 with speed above 0.5 plays the wag-miss blend; from -5 to -2
						// with speed above 0.3 plays the right wrong-foot; -2 or more ends the
						// WAG. If the speed test fails, nothing happens and the test repeats next
						// frame.
						if (!(aiTransform.position.x - playerHitTargetTransform.position.x >= -5))
						{
							if (!(aiSpeed <= 0.5f))
							{
								float wagRandom = 0;
								// Two separate draws: 0.1 with probability 0.33, 0.3 with about
								// 0.335 (0.67 × 0.5), and 0.5 otherwise.
								if (!(UnityEngine.Random.value >= 0.33f))
								{
									wagRandom = 0.1f;
								}
								else if (!(UnityEngine.Random.value >= 0.5f))
								{
									wagRandom = 0.3f;
								}
								else
								{
									wagRandom = 0.5f;
								}
								anim.SetFloat(aiWagParameter, wagRandom);
								anim.SetBool(aiWagMissParameter, true);
								StartCoroutine(resetWagMiss());
								checkWrongFootTransitions = true;
							}
						}
						else if (!(aiTransform.position.x - playerHitTargetTransform.position.x >= -2))
						{
							if (!(aiSpeed <= 0.3f))
							{
								anim.SetBool(aiWrongFootRightParameter, true);
								StartCoroutine(resetWrongFootAI());
								checkWrongFootTransitions = true;
							}
						}
						else
						{
							iDidWAG = false;
						}
					}
					else if (!(ballVelX <= 0))
					{
						// Mirror of the branch above for positive velocity. It uses offsets of +5
						// and +2, blend values 0.2/0.4/0.6, and the left wrong-foot parameter.
						if (!(aiTransform.position.x - playerHitTargetTransform.position.x <= 5))
						{
							if (!(aiSpeed <= 0.5f))
							{
								float wagRandom = 0;
								if (!(UnityEngine.Random.value >= 0.33f))
								{
									wagRandom = 0.2f;
								}
								else if (!(UnityEngine.Random.value >= 0.5f))
								{
									wagRandom = 0.4f;
								}
								else
								{
									wagRandom = 0.6f;
								}
								anim.SetFloat(aiWagParameter, wagRandom);
								anim.SetBool(aiWagMissParameter, true);
								StartCoroutine(resetWagMiss());
								checkWrongFootTransitions = true;
							}
						}
						else if (!(aiTransform.position.x - playerHitTargetTransform.position.x <= 2))
						{
							if (!(aiSpeed <= 0.3f))
							{
								anim.SetBool(aiWrongFootLeftParameter, true);
								StartCoroutine(resetWrongFootAI());
								checkWrongFootTransitions = true;
							}
						}
						else
						{
							iDidWAG = false;
						}
					}
				}
				else if (checkWrongFootTransitions)
				{
					baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
					if (!waitForEnd)
					{
						if (baseLayerCurrentTransition.nameHash == wrongFootRightInTransition || baseLayerCurrentTransition.nameHash == wrongFootLeftInTransition || baseLayerCurrentTransition.nameHash == wagMissInTransition1 || baseLayerCurrentTransition.nameHash == wagMissInTransition2)
						{
							waitForEnd = true;
							audioFSM.Fsm.Event(footScreech);
						}
						else if (!anim.GetBool(aiWrongFootRightParameter) && !anim.GetBool(aiWrongFootLeftParameter) && !anim.GetBool(aiWagMissParameter))
						{
							iDidWAG = false;
						}
					}
					else if (waitForEnd)
					{
						if (baseLayerCurrentTransition.nameHash == wrongFootRightOutTransition || baseLayerCurrentTransition.nameHash == wrongFootLeftOutTransition || baseLayerCurrentTransition.nameHash == wagMissOutTransition)
						{
							iDidWAG = false;
						}
					}
				}
			}
			// Build a shot plan whenever none is active and no stroke has begun. resetStrategy
			// clears inStrategy to force a new plan on the next frame.
			if (!inStrategy && !aiReacting && !startedStrokeAnim)
			{
				nextStrategy();
			}
			// The player moved from beyond |z| 6 to inside it since nextStrategy stored
			// playerLastPosition, so the plan is aborted and rebuilt. Example: a player moving
			// from z -8 to -5.
			if (!(Mathf.Abs(playerLastPosition.z) < 6))
			{
				if (!(Mathf.Abs(playerTransform.position.z) >= 6))
				{
					if (!startedStrokeAnim)
					{
						resetStrategy();
					}
				}
			}
			// The reverse crossing, from inside |z| 6 to beyond it, also aborts the plan.
			if (!(Mathf.Abs(playerLastPosition.z) >= 6))
			{
				if (!(Mathf.Abs(playerTransform.position.z) < 6))
				{
					if (!startedStrokeAnim)
					{
						resetStrategy();
					}
				}
			}
			// Each latch fires once per turn, at |x| above 3 and above 4. It aborts the plan, and
			// nextStrategy then reads the latch to prefer a topspin or slice reply.
			if (!outOfPosition)
			{
				if (!(Mathf.Abs(aiTransform.position.x) <= 3))
				{
					if (!startedStrokeAnim)
					{
						resetStrategy();
					}
					outOfPosition = true;
				}
			}
			if (!outOfPosition2)
			{
				if (!(Mathf.Abs(aiTransform.position.x) <= 4))
				{
					if (!startedStrokeAnim)
					{
						resetStrategy();
					}
					outOfPosition2 = true;
				}
			}
			// Stroke start detection. strokeIndex only requests a stroke, so the stroke counts as
			// begun when the Animator is seen in one of the AnyState transitions into it.
			if (!startedStrokeAnim && !iDidWAG && !preventStrokeCall && !waitForReactTime && !aiReacting)
			{
				baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
				if (baseLayerCurrentTransition.nameHash == forehandTransition || baseLayerCurrentTransition.nameHash == forehandSliceTransition || baseLayerCurrentTransition.nameHash == forehandPutAwayTransition || baseLayerCurrentTransition.nameHash == forehandVolleyTransition || baseLayerCurrentTransition.nameHash == forehandHighGetTransition || baseLayerCurrentTransition.nameHash == forehandDropshotGetTransition || baseLayerCurrentTransition.nameHash == forehandOverheadTransition)
				{
					isForehand = true;
					startedAnimPosition = aiTransform.position;
					enabledPrepAnim = false;
					prepDisableCount = 0;
					// Fade the prep layer over 10 frames when there is time left, or over 2 when
					// the ball is within shortStrokeTime.
					if (!(timeToImpact <= shortStrokeTime))
					{
						prepCountMax = 10;
					}
					else
					{
						prepCountMax = 2;
					}
					disableRacquetPrep = true;
					// Snapshot the run target and impact distance at swing start. resetStroke then
					// records the chosen stroke code one frame later.
					setRunTarget();
					getImpactDistance();
					anim.SetFloat(impactDistanceParameter, impactDistance);
					StartCoroutine(resetStroke());
					startedStrokeAnim = true;
					// Only dropshot gets start the strokeTimer that the timed contact test further
					// down depends on.
					if (getDropshot)
					{
						strokeTimerEnabled = true;
						strokeTimer = 0;
					}
					// Cancel any earlier target match so the per-state MatchTarget calls below
					// start fresh.
					if (anim.isMatchingTarget)
					{
						anim.InterruptMatchTarget(false);
					}
					debug();
				}
				else if (baseLayerCurrentTransition.nameHash == backhandTransition || baseLayerCurrentTransition.nameHash == backhandSliceTransition || baseLayerCurrentTransition.nameHash == backhandTwoHandTransition || baseLayerCurrentTransition.nameHash == backhandVolleyTransition || baseLayerCurrentTransition.nameHash == backhandHighGetTransition || baseLayerCurrentTransition.nameHash == backhandDropshotGetTransition || baseLayerCurrentTransition.nameHash == backhandOverheadTransition)
				{
					isForehand = false;
					startedAnimPosition = aiTransform.position;
					enabledPrepAnim = false;
					prepDisableCount = 0;
					if (!(timeToImpact <= shortStrokeTime))
					{
						prepCountMax = 10;
					}
					else
					{
						prepCountMax = 2;
					}
					disableRacquetPrep = true;
					setRunTarget();
					getImpactDistance();
					anim.SetFloat(impactDistanceParameter, impactDistance);
					StartCoroutine(resetStroke());
					startedStrokeAnim = true;
					if (getDropshot)
					{
						strokeTimerEnabled = true;
						strokeTimer = 0;
					}
					if (anim.isMatchingTarget)
					{
						anim.InterruptMatchTarget(false);
					}
					debug();
				}
				else if (!startedStrokeAnim && !preventStrokeCall && gotOneCalc)
				{
					// Decided once per turn: within 1.5 s of impact and nearer than 7 m to the
					// net, the groundstroke window below is disabled.
					if (!volleyCheck)
					{
						if (!(timeToImpact >= 1.5f))
						{
							if (!(Mathf.Abs(aiTransform.position.z) >= 7))
							{
								volleyOnly = true;
							}
						}
						volleyCheck = true;
					}
					if (!strokeSet)
					{
						// Under shortStrokeTime the compact strokes 103/403 are used. A ball above
						// optimalHighBallHeight + 0.3 (2.4 m by default) on the stroke side takes
						// the high variant 104/404 with held IK. Example: a forehand with
						// impactHeight 2.5 and impactDistance 0.4 gets 104.
						if (!(timeToImpact >= shortStrokeTime))
						{
							getImpactHeight(timeToImpact);
							if (isForehand)
							{
								if (!(impactHeight <= optimalHighBallHeight + 0.3f) && !(impactDistance >= 1))
								{
									anim.SetInteger(aiStrokeIndexParameter, 104);
									IKscript.ikBlendCount = 0;
									IKscript.holdIK = true;
									audioFSM.Fsm.Event(malePowerHits2);
								}
								else
								{
									anim.SetInteger(aiStrokeIndexParameter, 103);
								}
							}
							else if (!(impactHeight <= optimalHighBallHeight + 0.3f) && !(impactDistance <= -1))
							{
								anim.SetInteger(aiStrokeIndexParameter, 404);
								IKscript.ikBlendCount = 0;
								IKscript.holdIK = true;
								audioFSM.Fsm.Event(malePowerHits2);
							}
							else
							{
								anim.SetInteger(aiStrokeIndexParameter, 403);
							}
							// A wide contact beyond 1.2 m also holds the arm IK at medium strength
							// and plays the grunt.
							if (!(Mathf.Abs(impactDistance) <= 1.2f))
							{
								IKscript.mediumHoldIK = true;
								audioFSM.Fsm.Event(malePowerHits2);
							}
							anim.SetFloat(impactDistanceParameter, impactDistance);
							anim.SetFloat(impactHeightParameter, impactHeight);
							stopLocomotion();
							strokeSet = true;
						}
						else if (!(timeToImpact >= longStrokeTime) && getDropshot && useDropshotGet)
						{
							getImpactHeight(timeToImpact);
							if (isForehand)
							{
								anim.SetInteger(aiStrokeIndexParameter, 107);
								IKscript.ikBlendCount = 0;
								IKscript.holdIK = true;
								audioFSM.Fsm.Event(malePowerHits2);
							}
							else
							{
								anim.SetInteger(aiStrokeIndexParameter, 407);
								IKscript.ikBlendCount = 0;
								IKscript.holdIK = true;
								audioFSM.Fsm.Event(malePowerHits2);
							}
							anim.SetFloat(impactDistanceParameter, impactDistance);
							anim.SetFloat(impactHeightParameter, impactHeight);
							stopLocomotion();
							strokeSet = true;
						}
						else if (!(timeToImpact >= longStrokeTime) && !(timeToImpact <= longStrokeTime - 0.04f) && !volleyOnly)
						{
							getImpactHeight(timeToImpact);
							if (isForehand)
							{
								// Forehand codes: 106 for high balls, 102 for a planned slice or
								// dropshot, 105 for a put-away, and 101 otherwise.
								if (!(impactHeight <= optimalHighBallHeight))
								{
									anim.SetInteger(aiStrokeIndexParameter, 106);
									if (!(impactHeight <= 2.6f))
									{
										IKscript.mediumHoldIK = true;
									}
								}
								else if (sliceHit || dropshotHit)
								{
									anim.SetInteger(aiStrokeIndexParameter, 102);
								}
								else if (!(impactDistance >= 0.6f) && !(putAwayTimer <= 0.7f) && !lobHit)
								{
									anim.SetInteger(aiStrokeIndexParameter, 105);
								}
								else
								{
									anim.SetInteger(aiStrokeIndexParameter, 101);
								}
							}
							else if (!(impactHeight <= optimalHighBallHeight))
							{
								anim.SetInteger(aiStrokeIndexParameter, 406);
								if (!(impactHeight <= 2.6f))
								{
									IKscript.mediumHoldIK = true;
								}
							}
							else if (sliceHit || dropshotHit)
							{
								anim.SetInteger(aiStrokeIndexParameter, 402);
							}
							else if (!twoHandBackhand)
							{
								anim.SetInteger(aiStrokeIndexParameter, 401);
							}
							else
							{
								anim.SetInteger(aiStrokeIndexParameter, 501);
							}
							// A ball passing between 2.1 (the optimalHighBallHeight value) and 3 m
							// to the side gets timed IK. calledMediumIK then blocks the
							// stretch-state IK request later.
							if (!(Mathf.Abs(impactDistance) <= optimalHighBallHeight) && !(Mathf.Abs(impactDistance) > 3))
							{
								IKscript.IKwithTimer();
								calledMediumIK = true;
							}
							anim.SetFloat(impactDistanceParameter, impactDistance);
							anim.SetFloat(impactHeightParameter, impactHeight);
							// Locomotion stops updating so the stroke animation moves the body.
							// strokeSet prevents re-selection until resetStroke clears it.
							stopLocomotion();
							strokeSet = true;
						}
					}
				}
			}
			// Pull the root's x toward the unsmoothed run target during the stroke. The mask
			// weights x only, and the end time is in normalized clip time. Matching is never
			// started during a transition.
			if (startedStrokeAnim && pointOn && !anim.IsInTransition(0))
			{
				// Skipped for very wide balls (2.4 m or more) and for dropshot gets.
				if (!(Mathf.Abs(impactDistance) >= 2.4f) && !getDropshot)
				{
					baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
					// Groundstroke and put-away states match over the first 0.52 of the clip.
					if (baseLayerState.nameHash == forehandState || baseLayerState.nameHash == backhandState || baseLayerState.nameHash == forehandPutAwayState)
					{
						if (isForehand)
						{
							anim.MatchTarget(runTargetMatchPosition, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
						}
						else if (!isForehand)
						{
							anim.MatchTarget(runTargetMatchPosition, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
						}
					}
					else if (baseLayerState.nameHash == twoHandBackhandState || baseLayerState.nameHash == forehandSliceState || baseLayerState.nameHash == backhandSliceState)
					{
						if (isForehand)
						{
							anim.MatchTarget(runTargetMatchPosition, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
						}
						else if (!isForehand)
						{
							anim.MatchTarget(runTargetMatchPosition, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
						}
					}
					else if (baseLayerState.nameHash == forehandVolleyState || baseLayerState.nameHash == backhandVolleyState)
					{
						if (!(Mathf.Abs(impactDistance) >= 1.4f))
						{
							if (isForehand)
							{
								anim.MatchTarget(runTargetMatchPosition, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
							}
							else if (!isForehand)
							{
								anim.MatchTarget(runTargetMatchPosition, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
							}
						}
					}
					else if (baseLayerState.nameHash == forehandHighGetState || baseLayerState.nameHash == backhandHighGetState)
					{
						if (!(Mathf.Abs(impactDistance) >= 2))
						{
							if (isForehand)
							{
								if (!(aiTransform.position.z >= 0))
								{
									if (isRightHanded)
									{
										anim.MatchTarget(runTargetMatchPosition + new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									}
									else
									{
										anim.MatchTarget(runTargetMatchPosition - new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									}
								}
								else if (isRightHanded)
								{
									anim.MatchTarget(runTargetMatchPosition - new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
								else
								{
									anim.MatchTarget(runTargetMatchPosition + new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
							}
							else if (!isForehand)
							{
								if (!(aiTransform.position.z >= 0))
								{
									if (isRightHanded)
									{
										anim.MatchTarget(runTargetMatchPosition - new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									}
									else
									{
										anim.MatchTarget(runTargetMatchPosition + new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									}
								}
								else if (isRightHanded)
								{
									anim.MatchTarget(runTargetMatchPosition + new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
								else
								{
									anim.MatchTarget(runTargetMatchPosition - new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
							}
						}
					}
					else if (baseLayerState.nameHash == forehandOverheadState || baseLayerState.nameHash == backhandOverheadState)
					{
						// Overhead lift: jumpCurve (an animation-driven parameter) times the
						// ball's excess over the optimal height, clamped to 0..maxJumpBoost.
						// Example forehand: impactHeight 3.0 gives ballDiff 0.4; with jumpCurve
						// 0.5 the lift is 0.2. The forehand subtracts an extra 0.5 from the
						// height.
						float jumpCurve = anim.GetFloat(jumpCurveParameter);
						float ballDiff = 0;
						float heightOffset = 0;
						if (isForehand)
						{
							ballDiff = impactHeight - 0.5f - optimalHighBallHeight;
							heightOffset = Mathf.Clamp(jumpCurve * ballDiff, 0, maxJumpBoost);
							// When the curve reads 0 the AI is put back on the ground, so no lift
							// is left over after the jump.
							if (jumpCurve != 0)
							{
								aiTransform.position = new Vector3(aiTransform.position.x, heightOffset, aiTransform.position.z);
							}
							else
							{
								aiTransform.position = new Vector3(aiTransform.position.x, 0, aiTransform.position.z);
							}
							if (!(aiTransform.position.z >= 0))
							{
								if (isRightHanded)
								{
									anim.MatchTarget(runTargetMatchPosition + new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
								}
								else
								{
									anim.MatchTarget(runTargetMatchPosition - new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
								}
							}
							else if (isRightHanded)
							{
								anim.MatchTarget(runTargetMatchPosition - new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
							}
							else
							{
								anim.MatchTarget(runTargetMatchPosition + new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
							}
						}
						else if (!isForehand)
						{
							ballDiff = impactHeight - optimalHighBallHeight;
							heightOffset = Mathf.Clamp(jumpCurve * ballDiff, 0, maxJumpBoost);
							if (jumpCurve != 0)
							{
								aiTransform.position = new Vector3(aiTransform.position.x, heightOffset, aiTransform.position.z);
							}
							else
							{
								aiTransform.position = new Vector3(aiTransform.position.x, 0, aiTransform.position.z);
							}
							if (!(aiTransform.position.z >= 0))
							{
								if (isRightHanded)
								{
									anim.MatchTarget(runTargetMatchPosition - new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
								}
								else
								{
									anim.MatchTarget(runTargetMatchPosition + new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
								}
							}
							else if (isRightHanded)
							{
								anim.MatchTarget(runTargetMatchPosition + new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
							}
							else
							{
								anim.MatchTarget(runTargetMatchPosition - new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
							}
						}
					}
					else if (baseLayerState.nameHash == forehandStretchVolleyState || baseLayerState.nameHash == backhandStretchVolleyState)
					{
						if (!(Mathf.Abs(impactDistance) >= 1.7f))
						{
							if (isForehand)
							{
								if (!(aiTransform.position.z >= 0))
								{
									if (isRightHanded)
									{
										anim.MatchTarget(runTargetMatchPosition + new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									}
									else
									{
										anim.MatchTarget(runTargetMatchPosition - new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									}
								}
								else if (isRightHanded)
								{
									anim.MatchTarget(runTargetMatchPosition - new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
								else
								{
									anim.MatchTarget(runTargetMatchPosition + new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
							}
							else if (!isForehand)
							{
								if (!(aiTransform.position.z >= 0))
								{
									if (isRightHanded)
									{
										anim.MatchTarget(runTargetMatchPosition - new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									}
									else
									{
										anim.MatchTarget(runTargetMatchPosition + new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									}
								}
								else if (isRightHanded)
								{
									anim.MatchTarget(runTargetMatchPosition + new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
								else
								{
									anim.MatchTarget(runTargetMatchPosition - new Vector3(0.5f * wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
							}
						}
					}
				}
				else if (!IKscript.mediumHoldIK && !calledMediumIK && !(Mathf.Abs(impactDistance) <= 3))
				{
					baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
					if (baseLayerState.nameHash == forehandStretchState || baseLayerState.nameHash == backhandStretchState)
					{
						IKscript.mediumHoldIK = true;
					}
				}
			}
			// Inside 1.5 s, set the prep pose for the expected side. The prep layer gets full
			// weight only before a stroke fade has started, that is, while prepDisableCount is 0.
			if (!(timeToImpact >= 1.5f))
			{
				if (isForehand)
				{
					anim.SetInteger(prepIndexParameter, 110);
				}
				else
				{
					anim.SetInteger(prepIndexParameter, 410);
				}
				if (prepDisableCount == 0 && isAIturn)
				{
					anim.SetLayerWeight(1, 1);
				}
			}
			// Keep the run target fresh every frame except while a WAG move is running.
			if (!iDidWAG)
			{
				setRunTarget();
			}
			// Counts how long the ball has stayed close to the body, for the put-away test.
			if (!(Mathf.Abs(impactDistance) >= 0.5f))
			{
				putAwayTimer += Time.deltaTime;
			}
			// Timed contact for dropshot gets. Once the lunge or compact stroke has run past its
			// stroke time, and the ball is inside the contact box (|dz| under 1.5, |dx| under half
			// the collider width, y under the collider height plus maxJumpBoost), the ball is hit
			// directly.
			if (strokeTimerEnabled)
			{
				strokeTimer += Time.deltaTime;
				if (aiLastStroke == 103 || aiLastStroke == 104 || aiLastStroke == 403 || aiLastStroke == 404)
				{
					if (tennisBallTransform != null && !(strokeTimer <= shortStrokeTime))
					{
						if (!(Mathf.Abs(aiTransform.position.z - tennisBallTransform.position.z) >= 1.5f))
						{
							if (!(Mathf.Abs(aiTransform.position.x - tennisBallTransform.position.x) >= 0.5f * hitColliderWidth))
							{
								if (!(tennisBallTransform.position.y >= hitColliderHeight + maxJumpBoost))
								{
									hitBall();
									disablePrepBlend();
								}
							}
						}
					}
				}
				else if (aiLastStroke == 101 || aiLastStroke == 102 || aiLastStroke == 105 || aiLastStroke == 106 || aiLastStroke == 401 || aiLastStroke == 501 || aiLastStroke == 402 || aiLastStroke == 406)
				{
					if (tennisBallTransform != null && !(strokeTimer <= longStrokeTime))
					{
						if (!(Mathf.Abs(aiTransform.position.z - tennisBallTransform.position.z) >= 1.5f))
						{
							if (!(Mathf.Abs(aiTransform.position.x - tennisBallTransform.position.x) >= 0.5f * hitColliderWidth))
							{
								if (!(tennisBallTransform.position.y >= hitColliderHeight + maxJumpBoost))
								{
									hitBall();
									disablePrepBlend();
								}
							}
						}
					}
				}
			}
			// Until a stroke starts, or before the first pass, keep re-predicting the side and
			// impact distance. checkDropshotGet runs first so useDropshotGet and the dropshot
			// direction are current.
			if (!startedStrokeAnim || !gotOneCalc)
			{
				if (getDropshot)
				{
					checkDropshotGet();
				}
				if (tennisBallTransform != null)
				{
					selectSide();
					getImpactDistance();
					gotOneCalc = true;
				}
			}
		}
		else if (pointOn)
		{
			// Player's turn: decide once whether to make a WAG move.
			if (!wagCheckDone)
			{
				if (!wagCritMet)
				{
					// checkForWAG is started again every frame until its criteria pass. Only then
					// is wagProbability rolled, and only once.
					StartCoroutine(checkForWAG());
				}
				else
				{
					if (!(UnityEngine.Random.value >= wagProbability))
					{
						needToCallWag = true;
						// The threshold is the player's remaining time to impact at which the move
						// starts. wagSkill 1 uses fixed values of 1.3, 1 and 0.6 s for
						// difficulties 0, 1 and 2; wagSkill 0 uses the Random.Range calls.
						float wagThresholdRand = 0;
						if (difficultyIndex == 0)
						{
							if (wagSkill == 0)
							{
								wagThresholdRand = UnityEngine.Random.Range(2, 3);
								wagTimeThreshold = wagThresholdRand;
							}
							else if (wagSkill == 1)
							{
								wagTimeThreshold = 1.3f;
							}
						}
						else if (difficultyIndex == 1)
						{
							if (wagSkill == 0)
							{
								wagThresholdRand = UnityEngine.Random.Range(1, 2);
								wagTimeThreshold = wagThresholdRand;
							}
							else if (wagSkill == 1)
							{
								wagTimeThreshold = 1;
							}
						}
						else if (difficultyIndex == 2)
						{
							if (wagSkill == 0)
							{
								wagThresholdRand = UnityEngine.Random.Range(1, 2);
								wagTimeThreshold = wagThresholdRand;
							}
							else if (wagSkill == 1)
							{
								wagTimeThreshold = 0.6f;
							}
						}
					}
					wagCheckDone = true;
				}
			}
			else if (needToCallWag)
			{
				timeToPlayerImpact = playerStrokeScript.timeToImpact;
				if (!(timeToPlayerImpact >= wagTimeThreshold))
				{
					StartCoroutine(wagCoverage());
					needToCallWag = false;
				}
			}
		}
		// End of a stroke, detected by any stroke-to-idle transition.
		if (aiRegistered)
		{
			baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
			if (baseLayerCurrentTransition.nameHash == forehandEndTransition || baseLayerCurrentTransition.nameHash == forehandVolleyEndTransition || baseLayerCurrentTransition.nameHash == forehandHighGetEndTransition || baseLayerCurrentTransition.nameHash == forehandDropshotGetEndTransition || baseLayerCurrentTransition.nameHash == forehandOverheadEndTransition || baseLayerCurrentTransition.nameHash == forehandPutAwayEndTransition || baseLayerCurrentTransition.nameHash == forehandStretchEndTransition || baseLayerCurrentTransition.nameHash == forehandStretchVolleyEndTransition || baseLayerCurrentTransition.nameHash == forehandSliceEndTransition || baseLayerCurrentTransition.nameHash == backhandEndTransition || baseLayerCurrentTransition.nameHash == backhandTwoHandEndTransition || baseLayerCurrentTransition.nameHash == backhandSliceEndTransition || baseLayerCurrentTransition.nameHash == backhandVolleyEndTransition || baseLayerCurrentTransition.nameHash == backhandHighGetEndTransition || baseLayerCurrentTransition.nameHash == backhandDropshotGetEndTransition || baseLayerCurrentTransition.nameHash == backhandOverheadEndTransition || baseLayerCurrentTransition.nameHash == backhandStretchEndTransition || baseLayerCurrentTransition.nameHash == backhandStretchVolleyEndTransition)
			{
				// Not the AI's turn: drop the prep layer and the IK holds. enabledPrepAnim keeps
				// this from repeating on later frames of the same transition.
				if (!enabledPrepAnim && !isAIturn)
				{
					anim.SetLayerWeight(1, 0);
					IKscript.holdIK = false;
					IKscript.mediumHoldIK = false;
					enabledPrepAnim = true;
				}
				// The AI's turn has already come round while its follow-through is blending out.
				// Rebuild the incoming-ball prediction from the ball's current position, in the
				// same sequence netCord runs.
				if (isAIturn)
				{
					getInitialBallPosition();
					ballCrossingX = initialBallPosition.x;
					setRunTarget();
					selectSide();
					getImpactDistance();
					strokeSet = false;
					anim.SetInteger(aiStrokeIndexParameter, 0);
					if (startedStrokeAnim)
					{
						quitStrokeAnim();
					}
					secondBounceCalced = false;
					disableRacquetPrep = false;
					anim.SetLayerWeight(1, 0);
					IKscript.holdIK = false;
					IKscript.mediumHoldIK = false;
					timeToImpact = 100;
					isAIturn = true;
				}
			}
		}
	}

	/// <summary>
	/// Physics-rate tracking: places the hit collider, counts time since the ball was hit, and
	/// while it is the AI's turn refreshes ball velocity, lob detection, timeToImpact and the
	/// dropshot net crossing.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (aiRegistered)
		{
			// At exactly z 0 neither branch runs and the collider is left where it was.
			if (!(aiTransform.position.z >= 0))
			{
				aiHitColliderTransform.position = aiTransform.position + new Vector3(0, hitColliderHeight * 0.5f, -0.1f);
			}
			else if (!(aiTransform.position.z <= 0))
			{
				aiHitColliderTransform.position = aiTransform.position + new Vector3(0, hitColliderHeight * 0.5f, 0.1f);
			}
			// Runs in FixedUpdate, so each step adds the fixed timestep. getImpactHeight uses this
			// as the elapsed flight time.
			timeSinceHit += Time.deltaTime;
			if (isAIturn)
			{
				// On a return, the match controller's bounce count lets hitBall strike only after
				// exactly one bounce.
				if (isReturning)
				{
					numBounces = matchController.bounceCount;
				}
				if (tennisBall != null)
				{
					if (tennisBallTransform != null)
					{
						ballVelocityX = tennisBall.GetComponent<Rigidbody>().velocity.x;
						ballVelocityY = tennisBall.GetComponent<Rigidbody>().velocity.y;
						ballVelocityZ = tennisBall.GetComponent<Rigidbody>().velocity.z;
						// An upward speed above 7 raises the overhead alert. If the AI is then
						// more than 1 m nearer the net than the ball's aim point, the ball is
						// treated as a lob.
						if (!isLob)
						{
							if (!overheadOnAlert)
							{
								if (!(ballVelocityY <= 7))
								{
									overheadOnAlert = true;
								}
							}
							else if (!(Mathf.Abs(aiTransform.position.z) >= Mathf.Abs(playerHitTargetTransform.position.z) - 1))
							{
								isLob = true;
							}
						}
						// The z gap divided by the z velocity, only while the ball moves toward
						// the AI's half; otherwise 100. Example: AI at z -11, ball at z 5 moving
						// at -20 gives 0.8 s.
						if (!(aiTransform.position.z >= 0))
						{
							if (!(ballVelocityZ >= 0))
							{
								timeToImpact = Mathf.Clamp((aiTransform.position.z - tennisBallTransform.position.z) / ballVelocityZ, 0, 1000);
							}
							else
							{
								timeToImpact = 100;
							}
						}
						else if (!(aiTransform.position.z <= 0))
						{
							if (!(ballVelocityZ <= 0))
							{
								timeToImpact = Mathf.Clamp((aiTransform.position.z - tennisBallTransform.position.z) / ballVelocityZ, 0, 1000);
							}
							else
							{
								timeToImpact = 100;
							}
						}
						// On a dropshot, record the ball's x on the first step it is on the AI's
						// half. selectSide and getImpactDistance then pivot on that point.
						if (getDropshot && !gotBallCrossingX)
						{
							if (!(aiTransform.position.z >= 0))
							{
								if (!(tennisBallTransform.position.z >= 0))
								{
									ballCrossingX = tennisBallTransform.position.x;
									gotBallCrossingX = true;
								}
							}
							else if (!(aiTransform.position.z <= 0))
							{
								if (!(tennisBallTransform.position.z <= 0))
								{
									ballCrossingX = tennisBallTransform.position.x;
									gotBallCrossingX = true;
								}
							}
						}
					}
				}
			}
		}
	}

	public virtual void disablePrepBlend()
	{
		anim.SetLayerWeight(1, 0);
	}

	/// <summary>
	/// Decides whether a dropshot needs the lunge stroke and sets the dropshotDirection blend. It
	/// predicts the second bounce once, after the first bounce.
	/// </summary>
	public virtual void checkDropshotGet()
	{
		// Aim point that leads the ball by 0.2 s in x and 0.15 s in z, used for the direction
		// blend.
		Vector3 ballTargetPosition = new Vector3(tennisBallTransform.position.x, 0, tennisBallTransform.position.z) + new Vector3(0.2f * ballVelocityX, 0, 0.15f * ballVelocityZ);
		numBounces = matchController.bounceCount;
		if (numBounces > 0 && !secondBounceCalced)
		{
			// The ConstantForce y divided by 0.06 gives the spin's vertical acceleration, since
			// hitBall writes accelerations times 0.06. The x and z components are zeroed here, so
			// the ball flies on without sidespin or dropshot braking.
			float gravityForceY = tennisBall.GetComponent<ConstantForce>().force.y;
			float gravityAcceleration = gravityForceY / 0.06f;
			Vector3 clearedForce = tennisBall.GetComponent<ConstantForce>().force;
			clearedForce.x = 0;
			clearedForce.z = 0;
			tennisBall.GetComponent<ConstantForce>().force = clearedForce;
			float velocityX = tennisBall.GetComponent<Rigidbody>().velocity.x;
			float velocityY = ballVelocityY;
			float velocityZ = tennisBall.GetComponent<Rigidbody>().velocity.z;
			float upTime = 0;
			float maxHeight = 0;
			float timeDown = 0;
			float timeTotal = 0;
			// Rising ball: time to the apex, then a free fall from the apex height. The net
			// acceleration a is -9.81 plus the spin term.
			if (!(velocityY <= 0))
			{
				upTime = -velocityY / (-9.81f + gravityAcceleration);
				maxHeight = tennisBallTransform.position.y + velocityY * upTime + 0.5f * (-9.81f + gravityAcceleration) * upTime * upTime;
				timeDown = Mathf.Sqrt(Mathf.Abs(2 * maxHeight / (-9.81f + gravityAcceleration)));
				timeTotal = upTime + timeDown;
			}
			else
			{
				float a = -9.81f + gravityAcceleration;
				float b = velocityY;
				float c = tennisBallTransform.position.y;
				timeDown = (-b - Mathf.Sqrt(b * b - 2 * a * c)) / a;
				timeTotal = timeDown;
			}
			float ballPosX = tennisBallTransform.position.x + velocityX * timeTotal;
			float ballPosZ = tennisBallTransform.position.z + velocityZ * timeTotal;
			secondBouncePosition = new Vector3(ballPosX, 0, ballPosZ);
			secondBounceCalced = true;
		}
		// Use the lunge when the ball is within 2.5 m of its predicted second bounce.
		float dist1 = Vector3.Distance(new Vector3(tennisBallTransform.position.x, 0, tennisBallTransform.position.z), secondBouncePosition);
		if (!(dist1 >= 2.5f))
		{
			useDropshotGet = true;
		}
		// Also lunge for a ball below 1 m that is falling after its bounce.
		if (numBounces > 0 && tennisBallTransform != null)
		{
			if (!(tennisBallTransform.position.y >= 1) && !(ballVelocityY >= 0))
			{
				useDropshotGet = true;
			}
		}
		// Angle from the AI's forward axis to the aim point, scaled so 90° gives 1. It is negative
		// when the point lies at smaller x. Beyond 90° the previous value is kept. Example: 45° to
		// the right gives 0.5.
		Vector3 dif = ballTargetPosition - aiForwardTransform.position;
		float angle = Vector3.Angle(aiForwardTransform.forward, dif);
		if (!(ballTargetPosition.x < aiForwardTransform.position.x))
		{
			if (!(angle > 90))
			{
				directionToDropshot = Mathf.Clamp(angle / 90, 0, 90);
			}
		}
		else if (!(angle > 90))
		{
			directionToDropshot = Mathf.Clamp(-(angle / 90), -90, 0);
		}
		// Mirrored on the positive half, where the AI faces the other way.
		if (!(aiTransform.position.z <= 0))
		{
			directionToDropshot = -directionToDropshot;
		}
		anim.SetFloat(dropshotDirectionParameter, directionToDropshot);
	}

	/// <summary>
	/// Binds a newly spawned ball's transform and clears per-turn state. Most of the ball tracking
	/// in Update and FixedUpdate is skipped while tennisBallTransform is null.
	/// </summary>
	public virtual void assignBall()
	{
		tennisBallTransform = tennisBall.transform;
		resetAI();
	}

	/// <summary>
	/// Starts a new AI turn from the ball's current position. It resets the bounce and timing
	/// counters, stops court coverage, and sets the locomotion runThreshold to 0.75.
	/// </summary>
	public virtual void getInitialBallPosition()
	{
		initialBallPosition = tennisBallTransform.position;
		bounceCount = 0;
		timeSinceHit = 0;
		timeToImpact = 100;
		StartCoroutine(aiLocomotionScript.resetMetTarget());
		courtCoverageFSM.Fsm.Event(stopCoverage);
		aiLocomotionScript.runThreshold = 0.75f;
		wagCritMet = false;
		gotBallCrossingX = false;
		// Only serve returns by AIs with reactTimeSkill below 2 start the reaction timer.
		if (isReturning && reactTimeSkill < 2)
		{
			needReactTime();
		}
	}

	/// <summary>
	/// Reset is sent before start so the timer runs from zero each time.
	/// </summary>
	public virtual void needReactTime()
	{
		reactTimerFSM.Fsm.Event(resetReactTimer);
		reactTimerFSM.Fsm.Event(startReactTimer);
	}

	/// <summary>
	/// Builds ballSpeedGoal from base speed limits that depend on difficulty and the forehand or
	/// backhand power skill. The incoming ball's speed shapes it on returns, with random jitter on
	/// fast balls, and a final clamp applies. On other shots, ballSpeedGoal enters with whatever
	/// the previous shot left, so the clamps set the result.
	/// </summary>
	public virtual void getPower()
	{
		float minSpeed = 15;
		float maxSpeed = 23;
		float extraSpeed = 21;
		float extraPowerProb = 0.2f;
		// Defaults (15 to 23, with a 0.2 roll) apply to difficulty 2 and to any value not listed.
		if (difficultyIndex == 0)
		{
			extraPowerProb = 0.8f;
			extraSpeed = 19;
			maxSpeed = 21;
		}
		else if (difficultyIndex == 1)
		{
			extraPowerProb = 0.5f;
			maxSpeed = 22;
		}
		if (sliceHit)
		{
			maxSpeed = 19;
		}
		// A power skill from 1 to 3 raises the minimum and maximum and lowers the roll
		// probability. Skill 0 keeps the base values, and a slice always uses a lower maximum.
		if (isForehand)
		{
			if (powerSkill_fh == 1)
			{
				if (difficultyIndex == 0)
				{
					extraPowerProb = 0.5f;
				}
				else if (difficultyIndex == 1)
				{
					extraPowerProb = 0.3f;
				}
				else
				{
					extraPowerProb = 0.1f;
				}
				minSpeed = 23;
				maxSpeed = 26;
				extraSpeed = 23;
				if (sliceHit)
				{
					maxSpeed = 21;
				}
			}
			else if (powerSkill_fh == 2)
			{
				if (difficultyIndex == 0)
				{
					extraPowerProb = 0.5f;
				}
				else if (difficultyIndex == 1)
				{
					extraPowerProb = 0.3f;
				}
				else
				{
					extraPowerProb = 0.1f;
				}
				minSpeed = 24;
				maxSpeed = 30;
				extraSpeed = 24;
				if (sliceHit)
				{
					maxSpeed = 23;
				}
			}
			else if (powerSkill_fh == 3)
			{
				if (difficultyIndex == 0)
				{
					extraPowerProb = 0.2f;
				}
				else if (difficultyIndex == 1)
				{
					extraPowerProb = 0.1f;
				}
				else
				{
					extraPowerProb = 0.03f;
				}
				minSpeed = 32;
				maxSpeed = 34;
				extraSpeed = 30;
				if (sliceHit)
				{
					maxSpeed = 27;
				}
			}
		}
		else if (powerSkill_bh == 1)
		{
			if (difficultyIndex == 0)
			{
				extraPowerProb = 0.5f;
			}
			else if (difficultyIndex == 1)
			{
				extraPowerProb = 0.3f;
			}
			else
			{
				extraPowerProb = 0.1f;
			}
			minSpeed = 17;
			maxSpeed = 26;
			extraSpeed = 23;
			if (sliceHit)
			{
				maxSpeed = 21;
			}
		}
		else if (powerSkill_bh == 2)
		{
			if (difficultyIndex == 0)
			{
				extraPowerProb = 0.5f;
			}
			else if (difficultyIndex == 1)
			{
				extraPowerProb = 0.3f;
			}
			else
			{
				extraPowerProb = 0.1f;
			}
			minSpeed = 19;
			maxSpeed = 30;
			extraSpeed = 25;
			if (sliceHit)
			{
				maxSpeed = 23;
			}
		}
		else if (powerSkill_bh == 3)
		{
			if (difficultyIndex == 0)
			{
				extraPowerProb = 0.2f;
			}
			else if (difficultyIndex == 1)
			{
				extraPowerProb = 0.1f;
			}
			else
			{
				extraPowerProb = 0.03f;
			}
			minSpeed = 32;
			maxSpeed = 34;
			extraSpeed = 30;
			if (sliceHit)
			{
				maxSpeed = 27;
			}
		}
		// On the roll, and not for a slice, the cap becomes extraSpeed. In every case listed above
		// extraSpeed is below maxSpeed, so the roll lowers the top of the range.
		if (!(UnityEngine.Random.value >= extraPowerProb))
		{
			if (!sliceHit)
			{
				maxSpeed = extraSpeed;
			}
		}
		// Returns are scaled to the incoming |vz|. returnPowerSkill 1 gives 70–100 % of it; skill
		// 2 gives 100–150 % and raises the cap to 34 (27 for a slice). Example: an incoming 25
		// with skill 2 draws 25–37.5, which the clamp then caps at 34.
		if (isReturning)
		{
			float lastBallVelocity = Mathf.Abs(ballVelocityZ);
			if (!(lastBallVelocity <= maxSpeed))
			{
				ballSpeedGoal = UnityEngine.Random.Range(0.2f * lastBallVelocity, lastBallVelocity);
			}
			else
			{
				ballSpeedGoal = UnityEngine.Random.Range(0.2f * lastBallVelocity, maxSpeed);
			}
			if (returnPowerSkill == 1)
			{
				ballSpeedGoal = UnityEngine.Random.Range(0.7f * lastBallVelocity, lastBallVelocity);
			}
			else if (returnPowerSkill == 2)
			{
				ballSpeedGoal = UnityEngine.Random.Range(lastBallVelocity, 1.5f * lastBallVelocity);
				maxSpeed = 34;
				if (sliceHit)
				{
					maxSpeed = 27;
				}
			}
		}
		// Passing shots are multiplied by 2.5 before the clamp, so they usually end at maxSpeed.
		if (passingShot)
		{
			ballSpeedGoal = 2.5f * ballSpeedGoal;
		}
		// Balls arriving faster than 20 add jitter of ±speed/10 at powerHandlingSkill 0, or
		// ±speed/30 at skill 1. Slices skip it.
		float speedRand = Mathf.Abs(ballVelocityZ);
		if (!(speedRand <= 20))
		{
			if (!sliceHit)
			{
				if (powerHandlingSkill == 0)
				{
					ballSpeedGoal += UnityEngine.Random.Range(-speedRand / 10, speedRand / 10);
				}
				else if (powerHandlingSkill == 1)
				{
					ballSpeedGoal += UnityEngine.Random.Range(-speedRand / 30, speedRand / 30);
				}
			}
		}
		// A slice is clamped to the top 20 % of its range. Example: maxSpeed 19 gives 15.2–19.
		if (!sliceHit)
		{
			ballSpeedGoal = Mathf.Clamp(ballSpeedGoal, minSpeed, maxSpeed);
		}
		else
		{
			ballSpeedGoal = Mathf.Clamp(ballSpeedGoal, 0.8f * maxSpeed, maxSpeed);
		}
	}

	/// <summary>
	/// Strikes the ball. It picks speed and spin for the planned shot type, nudges the target
	/// through getAccuracy, solves the launch velocity that reaches the target under gravity plus
	/// spin, then plays audio, sets the next court position, and hands the turn to the player.
	/// </summary>
	public virtual void hitBall()
	{
		if (isAIturn && !preventStrokeCall && !waitForReactTime)
		{
			// A return is hit only after exactly one bounce; other shots, such as volleys, are hit
			// whenever called.
			if (isReturning && numBounces == 1 || !isReturning)
			{
				// Clear the previous shot's spin forces before the new ones are written.
				Vector3 clearedForce = tennisBall.GetComponent<ConstantForce>().force;
				clearedForce.y = 0;
				clearedForce.x = 0;
				clearedForce.z = 0;
				tennisBall.GetComponent<ConstantForce>().force = clearedForce;
				// Contact height limited to 0.3–1 m, used below as a scale that slows low
				// contacts.
				float ballHitY = Mathf.Clamp(tennisBallTransform.position.y, 0.3f, 1);
				float ballDistance = Mathf.Abs(tennisBallTransform.position.z);
				float lowSpeedCap = 20;
				float bestSpeedCap = 22;
				getPower();
				float flatSpinForce = 0;
				float topspinForce = 0;
				float sliceForce = 0;
				float dropshotAmount = 0;
				float lobForce = 0;
				if (flatHit)
				{
					// Depth factor (90 + |ball z|)/100, limited to 0.9–1. Example: a ball at z 5
					// gives 0.95.
					ballSpeedGoal = Mathf.Clamp((90 + ballDistance) / 100, 0.9f, 1) * ballSpeedGoal;
					// Per-stroke speed changes (except on returns): compact strokes slow down when
					// low or far from the net; the overhead gets overheadPowerBoost at
					// overheadSkill 1; balls 2.5 m or more wide drop to 70 %; lunges are clamped.
					if (!isReturning)
					{
						if (aiLastStroke == 103 || aiLastStroke == 403)
						{
							if (!(impactHeight >= 1.8f))
							{
								ballSpeedGoal = 0.85f * ballSpeedGoal;
							}
							if (!(Mathf.Abs(aiTransform.position.z) <= 6))
							{
								ballSpeedGoal = 0.8f * ballSpeedGoal;
							}
						}
						else if (aiLastStroke == 106)
						{
							if (overheadSkill == 1)
							{
								ballSpeedGoal = overheadPowerBoost * ballSpeedGoal;
							}
						}
						else if (!(Mathf.Abs(impactDistance) < 2.5f))
						{
							ballSpeedGoal = 0.7f * ballSpeedGoal;
						}
						else if (aiLastStroke == 107 || aiLastStroke == 407)
						{
							ballSpeedGoal = Mathf.Clamp(0.7f * ballSpeedGoal, lowSpeedCap, 22 * ballHitY);
						}
					}
					// Near the net (|z| under 3), a contact below 1 m is capped at 22 × ballHitY,
					// with a floor of 20.
					if (!(Mathf.Abs(aiTransform.position.z) >= 3))
					{
						if (!(ballHitY >= 1))
						{
							ballSpeedGoal = Mathf.Clamp(0.8f * ballSpeedGoal, lowSpeedCap, bestSpeedCap * ballHitY);
						}
					}
					else
					{
						// Mid-court low contacts (ballHitY under 0.7) are capped according to
						// netAwarenessSkill. Skill 1 applies out to 8 m with a lower floor.
						if (netAwarenessSkill == 0)
						{
							if (!(Mathf.Abs(aiTransform.position.z) >= 6))
							{
								if (!(ballSpeedGoal <= 24))
								{
									if (!(ballHitY >= 0.7f))
									{
										ballSpeedGoal = Mathf.Clamp(ballHitY * ballSpeedGoal, 20, 22);
									}
								}
							}
						}
						if (netAwarenessSkill == 1)
						{
							if (!(Mathf.Abs(aiTransform.position.z) >= 8))
							{
								if (!(ballSpeedGoal <= 22))
								{
									if (!(ballHitY >= 0.7f))
									{
										ballSpeedGoal = Mathf.Clamp(ballHitY * ballSpeedGoal, 17.5f, 22);
									}
								}
							}
						}
					}
					// A flat shot uses a fixed 0.33 topspin. The force is 6.5 times it, 10 times
					// at topspinSkill 1, and 30 % of that for stroke 406.
					topspin = 0.33f;
					flatSpinForce = topspin * 6.5f;
					if (topspinSkill == 1)
					{
						flatSpinForce = topspin * 10;
					}
					if (aiLastStroke == 406)
					{
						flatSpinForce = 0.3f * flatSpinForce;
					}
					// Downward spin acceleration, stored as a force times 0.06.
					Vector3 spinForce = tennisBall.GetComponent<ConstantForce>().force;
					spinForce.y = -flatSpinForce * 0.06f;
					tennisBall.GetComponent<ConstantForce>().force = spinForce;
					slice = 0;
					// Sidespin sign: positive for a close, higher contact, negative otherwise. It
					// is then flipped once each for a backhand, an overhead, the positive half and
					// a left-hander. Example: a right-handed forehand on the negative half with
					// impactDistance 0.5 and impactHeight 1 keeps +0.33.
					if (isForehand)
					{
						if (!(impactDistance >= 0.9f))
						{
							if (!(impactHeight <= 0.5f))
							{
								sidespin = topspin;
							}
							else
							{
								sidespin = -topspin;
							}
						}
						else
						{
							sidespin = -topspin;
						}
					}
					else if (!(impactDistance <= -0.9f))
					{
						if (!(impactHeight <= 0.5f))
						{
							sidespin = topspin;
						}
						else
						{
							sidespin = -topspin;
						}
					}
					else
					{
						sidespin = -topspin;
					}
					if (!isForehand)
					{
						sidespin = -sidespin;
					}
					if (aiLastStroke == 106 || aiLastStroke == 406)
					{
						sidespin = -sidespin;
					}
					if (!(aiTransform.position.z <= 0))
					{
						sidespin = -sidespin;
					}
					if (!isRightHanded)
					{
						sidespin = -sidespin;
					}
				}
				else if (topspinHit)
				{
					// Same speed shaping as the flat branch, except that 106 gets the boost at any
					// overheadSkill and the net-awareness caps are 26 and 23.
					ballSpeedGoal = Mathf.Clamp((90 + ballDistance) / 100, 0.9f, 1) * ballSpeedGoal;
					if (!isReturning)
					{
						if (aiLastStroke == 103 || aiLastStroke == 403)
						{
							if (!(impactHeight >= 1.8f))
							{
								ballSpeedGoal = 0.85f * ballSpeedGoal;
							}
							if (!(Mathf.Abs(aiTransform.position.z) <= 6))
							{
								ballSpeedGoal = 0.8f * ballSpeedGoal;
							}
						}
						else if (aiLastStroke == 106)
						{
							ballSpeedGoal = overheadPowerBoost * ballSpeedGoal;
						}
						else if (!(Mathf.Abs(impactDistance) < 2.5f))
						{
							ballSpeedGoal = 0.7f * ballSpeedGoal;
						}
						else if (aiLastStroke == 107 || aiLastStroke == 407)
						{
							ballSpeedGoal = Mathf.Clamp(0.7f * ballSpeedGoal, lowSpeedCap, 22 * ballHitY);
						}
					}
					if (!(Mathf.Abs(aiTransform.position.z) >= 3))
					{
						if (!(ballHitY >= 1))
						{
							ballSpeedGoal = Mathf.Clamp(0.8f * ballSpeedGoal, lowSpeedCap, bestSpeedCap * ballHitY);
						}
					}
					else
					{
						if (netAwarenessSkill == 0)
						{
							if (!(Mathf.Abs(aiTransform.position.z) >= 6))
							{
								if (!(ballSpeedGoal <= 24))
								{
									if (!(ballHitY >= 0.7f))
									{
										ballSpeedGoal = Mathf.Clamp(ballHitY * ballSpeedGoal, 20, 26);
									}
								}
							}
						}
						if (netAwarenessSkill == 1)
						{
							if (!(Mathf.Abs(aiTransform.position.z) >= 8))
							{
								if (!(ballSpeedGoal <= 22))
								{
									if (!(ballHitY >= 0.7f))
									{
										ballSpeedGoal = Mathf.Clamp(ballHitY * ballSpeedGoal, 17.5f, 23);
									}
								}
							}
						}
					}
					// Topspin grows with speed. Example: 21 gives (21 - 15)/9 ≈ 0.67, a force of
					// about 4.33, and ConstantForce y of about -0.26.
					topspin = Mathf.Clamp((ballSpeedGoal - 15) / 9, 0, 1);
					// Compact strokes, lunges and stretched contacts keep only 10 % of the
					// topspin.
					if (aiLastStroke == 107 || aiLastStroke == 407 || aiLastStroke == 103 || aiLastStroke == 403 || aiLastStroke == 104 || aiLastStroke == 404 || !(Mathf.Abs(impactDistance) < 2.5f))
					{
						topspin = 0.1f * topspin;
					}
					topspinForce = topspin * 6.5f;
					if (topspinSkill == 1)
					{
						topspinForce = topspin * 10;
					}
					if (aiLastStroke == 406)
					{
						topspinForce = 0.3f * topspinForce;
					}
					Vector3 spinForce = tennisBall.GetComponent<ConstantForce>().force;
					spinForce.y = -topspinForce * 0.06f;
					tennisBall.GetComponent<ConstantForce>().force = spinForce;
					slice = 0;
					if (isForehand)
					{
						if (!(impactDistance >= 0.9f))
						{
							if (!(impactHeight <= 0.35f))
							{
								sidespin = topspin;
							}
							else
							{
								sidespin = -topspin;
							}
						}
						else
						{
							sidespin = -topspin;
						}
					}
					else if (!(impactDistance <= -0.9f))
					{
						if (!(impactHeight <= 0.35f))
						{
							sidespin = topspin;
						}
						else
						{
							sidespin = -topspin;
						}
					}
					else
					{
						sidespin = -topspin;
					}
					if (!isForehand)
					{
						sidespin = -sidespin;
					}
					if (aiLastStroke == 106 || aiLastStroke == 406)
					{
						sidespin = -sidespin;
					}
					if (!(aiTransform.position.z <= 0))
					{
						sidespin = -sidespin;
					}
					if (!isRightHanded)
					{
						sidespin = -sidespin;
					}
				}
				else if (sliceHit)
				{
					// Slices use lower caps near and around the net, with floors of 16 and 14.
					ballSpeedGoal = Mathf.Clamp((90 + ballDistance) / 100, 0.9f, 1) * ballSpeedGoal;
					if (!isReturning)
					{
						if (aiLastStroke == 103 || aiLastStroke == 403)
						{
							if (!(impactHeight >= 1.8f))
							{
								ballSpeedGoal = 0.85f * ballSpeedGoal;
							}
							if (!(Mathf.Abs(aiTransform.position.z) <= 6))
							{
								ballSpeedGoal = 0.8f * ballSpeedGoal;
							}
						}
						else if (aiLastStroke == 106)
						{
							ballSpeedGoal = overheadPowerBoost * ballSpeedGoal;
						}
						else if (!(Mathf.Abs(impactDistance) < 2.5f))
						{
							ballSpeedGoal = 0.7f * ballSpeedGoal;
						}
						else if (aiLastStroke == 107 || aiLastStroke == 407)
						{
							ballSpeedGoal = Mathf.Clamp(0.7f * ballSpeedGoal, lowSpeedCap, 22 * ballHitY);
						}
					}
					if (!(Mathf.Abs(aiTransform.position.z) >= 3))
					{
						if (!(ballHitY >= 1))
						{
							ballSpeedGoal = Mathf.Clamp(0.8f * ballSpeedGoal, 16, 20 * ballHitY);
						}
					}
					else
					{
						if (netAwarenessSkill == 0)
						{
							if (!(Mathf.Abs(aiTransform.position.z) >= 6))
							{
								if (!(ballSpeedGoal <= 20))
								{
									if (!(ballHitY >= 0.7f))
									{
										ballSpeedGoal = Mathf.Clamp(ballHitY * ballSpeedGoal, 14, 20);
									}
								}
							}
						}
						if (netAwarenessSkill == 1)
						{
							if (!(Mathf.Abs(aiTransform.position.z) >= 8))
							{
								if (!(ballSpeedGoal <= 18))
								{
									if (!(ballHitY >= 0.7f))
									{
										ballSpeedGoal = Mathf.Clamp(0.8f * ballHitY * ballSpeedGoal, 14, 20);
									}
								}
							}
						}
					}
					// slice -1 gives a force of -1.875, so ConstantForce y becomes +0.1125: an
					// upward force instead of the downward topspin force.
					topspin = 0;
					slice = -1;
					sliceForce = slice * 1.875f;
					Vector3 spinForce = tennisBall.GetComponent<ConstantForce>().force;
					spinForce.y = -sliceForce * 0.06f;
					tennisBall.GetComponent<ConstantForce>().force = spinForce;
					// Slice sidespin is 0.6 × slice, signed by how far the ball is from the body,
					// then flipped for a backhand, the positive half and a left-hander.
					if (isForehand)
					{
						if (!(impactDistance >= 0.9f))
						{
							sidespin = -0.6f * slice;
						}
						else
						{
							sidespin = 0.6f * slice;
						}
					}
					else if (!(impactDistance <= -0.9f))
					{
						sidespin = -0.6f * slice;
					}
					else
					{
						sidespin = 0.6f * slice;
					}
					if (!isForehand)
					{
						sidespin = -sidespin;
					}
					if (!(aiTransform.position.z <= 0))
					{
						sidespin = -sidespin;
					}
					if (!isRightHanded)
					{
						sidespin = -sidespin;
					}
				}
				else if (dropshotHit)
				{
					// Dropshot braking grows with the ball's distance from the net (0.7 × |z|,
					// limited to 0.5–8), is scaled down for contacts below 1 m, and is signed to
					// oppose the ball's travel along z.
					dropshotAmount = Mathf.Clamp(Mathf.Abs(tennisBallTransform.position.z * 0.7f), 0.5f, 8);
					if (!(tennisBallTransform.position.y >= 1))
					{
						dropshotAmount = Mathf.Clamp(tennisBallTransform.position.y * dropshotAmount, 0.5f, 8);
					}
					if (!(aiTransform.position.z <= 0))
					{
						dropshotAmount = -dropshotAmount;
					}
					Vector3 spinForce = tennisBall.GetComponent<ConstantForce>().force;
					spinForce.z = -dropshotAmount * 0.06f;
					tennisBall.GetComponent<ConstantForce>().force = spinForce;
					// Dropshot speed: 0.8 × (distance to target - 0.4 × lateral gap), limited to
					// 3–12. Example: a 10 m distance with a 2 m lateral gap gives 0.8 × 9.2 =
					// 7.36.
					float targetDistance = Vector3.Distance(aiHitTargetTransform.position, tennisBallTransform.position);
					ballSpeedGoal = Mathf.Clamp(0.8f * (targetDistance - Mathf.Abs(aiHitTargetTransform.position.x - tennisBallTransform.position.x) * 0.4f), 3, 12);
					sidespin = 0;
				}
				else if (lobHit)
				{
					// Lob speed grows with the AI's distance from the net: 12 - 7 × (1 - d/11),
					// limited to 7–12. Example: d 11 gives 12, while d 0 would give 5 and is
					// raised to 7.
					float cospinHeight = 1;
					float distance = Mathf.Clamp(Mathf.Abs(aiTransform.position.z), 0, 11);
					ballSpeedGoal = Mathf.Clamp(cospinHeight * (12 - 7 * (1 - distance / 11)), 7, 12);
					lobForce = 0.2f;
					if (lobSkill == 1)
					{
						lobForce = 0.6f;
					}
					Vector3 spinForce = tennisBall.GetComponent<ConstantForce>().force;
					spinForce.y = -lobForce * 0.06f;
					tennisBall.GetComponent<ConstantForce>().force = spinForce;
					slice = 0;
					// Lob sidespin is 0.3 × topspin, signed by contact closeness and height and
					// flipped like the other shots.
					if (!(Mathf.Abs(impactDistance) >= 0.9f))
					{
						if (!(impactHeight <= 0.5f))
						{
							sidespin = 0.3f * topspin;
						}
						else
						{
							sidespin = -0.3f * topspin;
						}
					}
					else
					{
						sidespin = -0.3f * topspin;
					}
					if (!isForehand)
					{
						sidespin = -sidespin;
					}
					if (aiLastStroke == 106 || aiLastStroke == 406)
					{
						sidespin = -sidespin;
					}
					if (!(aiTransform.position.z <= 0))
					{
						sidespin = -sidespin;
					}
					if (!isRightHanded)
					{
						sidespin = -sidespin;
					}
				}
				// Sideways acceleration is 1.9 × sidespin, or 0.9 × for slices slower than 18,
				// stored times 0.06.
				float sidespinForce = sidespin * 1.9f;
				if (sliceHit)
				{
					if (!(ballSpeedGoal >= 18))
					{
						sidespinForce = sidespin * 0.9f;
					}
				}
				Vector3 sideForce = tennisBall.GetComponent<ConstantForce>().force;
				sideForce.x = sidespinForce * 0.06f;
				tennisBall.GetComponent<ConstantForce>().force = sideForce;
				// The target is nudged here, before the travel distances below are measured from
				// it.
				getAccuracy();
				float totalDistanceToTravel = Vector3.Distance(aiHitTargetTransform.position, tennisBallTransform.position);
				zDistanceToTravel = aiHitTargetTransform.position.z - tennisBallTransform.position.z;
				xDistanceToTravel = aiHitTargetTransform.position.x - tennisBallTransform.position.x;
				yDistanceToTravel = tennisBallTransform.position.y - aiHitTargetTransform.position.y;
				// Flight time is straight-line distance over speed. A dropshot uses only the z
				// distance, because its z motion is braked.
				ballTimeInAirGoal = Mathf.Abs(totalDistanceToTravel / ballSpeedGoal);
				if (dropshotHit)
				{
					ballTimeInAirGoal = Mathf.Abs(zDistanceToTravel / ballSpeedGoal);
				}
				// Vertical launch speed from target height = y0 + vy·t - (9.81 + spin)·t²/2,
				// treating the spin force value as extra downward acceleration. Example: a 1 m
				// drop, t 1.2 and spin 4.33 give (−1 + 14.14 × 0.72)/1.2 ≈ 7.65.
				if (flatHit)
				{
					initBallYvelocity = (-yDistanceToTravel - -(9.81f + flatSpinForce) * (ballTimeInAirGoal * ballTimeInAirGoal) / 2) / ballTimeInAirGoal;
				}
				else if (topspinHit)
				{
					initBallYvelocity = (-yDistanceToTravel - -(9.81f + topspinForce) * (ballTimeInAirGoal * ballTimeInAirGoal) / 2) / ballTimeInAirGoal;
				}
				else if (sliceHit)
				{
					initBallYvelocity = (-yDistanceToTravel - -(9.81f + sliceForce) * (ballTimeInAirGoal * ballTimeInAirGoal) / 2) / ballTimeInAirGoal;
				}
				else if (dropshotHit)
				{
					initBallYvelocity = (-yDistanceToTravel - -9.81f * (ballTimeInAirGoal * ballTimeInAirGoal) / 2) / ballTimeInAirGoal;
				}
				else if (lobHit)
				{
					initBallYvelocity = (-yDistanceToTravel - -(9.81f + 0.2f) * (ballTimeInAirGoal * ballTimeInAirGoal) / 2) / ballTimeInAirGoal;
				}
				// Net clearance at netAwarenessSkill 1. If the computed heightAbove is under 2.4,
				// the flight time is stretched by 2.4/heightAbove (the clamp never shortens it)
				// and vy is solved again, giving a higher arc. Example: heightAbove 2.0 gives 1.2
				// × the time.
				if (netAwarenessSkill == 1)
				{
					if (sliceHit || topspinHit)
					{
						float tempTime = 0;
						float heightAbove = 10;
						float tempBallTimeInAir = 10;
						if (sliceHit)
						{
							tempTime = initBallYvelocity / (9.81f + sliceForce);
							heightAbove = tennisBallTransform.position.y + initBallYvelocity * tempTime + (9.81f + sliceForce) * tempTime * tempTime / 2;
						}
						else if (topspinHit)
						{
							tempTime = initBallYvelocity / (9.81f + topspinForce);
							heightAbove = tennisBallTransform.position.y + initBallYvelocity * tempTime + (9.81f + topspinForce) * tempTime * tempTime / 2;
						}
						if (aiLastStroke == 103 || aiLastStroke == 104 || aiLastStroke == 403 || aiLastStroke == 404 || aiLastStroke == 101 || aiLastStroke == 102 || aiLastStroke == 105 || aiLastStroke == 106 || aiLastStroke == 401 || aiLastStroke == 501 || aiLastStroke == 402 || aiLastStroke == 406)
						{
							if (!(heightAbove >= 2.4f))
							{
								tempBallTimeInAir = ballTimeInAirGoal;
								ballTimeInAirGoal = Mathf.Clamp(ballTimeInAirGoal * 2.4f / heightAbove, tempBallTimeInAir, 1000);
								if (topspinHit)
								{
									initBallYvelocity = (-yDistanceToTravel - -(9.81f + topspinForce) * (ballTimeInAirGoal * ballTimeInAirGoal) / 2) / ballTimeInAirGoal;
								}
								else if (sliceHit)
								{
									initBallYvelocity = (-yDistanceToTravel - -(9.81f + sliceForce) * (ballTimeInAirGoal * ballTimeInAirGoal) / 2) / ballTimeInAirGoal;
								}
							}
						}
					}
				}
				// Horizontal launch speed (Δx - F·t²/2)/t cancels the sidespin drift so the ball
				// still lands on target. Example: Δx 2, F 0.57 and t 1 give 1.715.
				initBallXvelocity = -(-xDistanceToTravel - -sidespinForce * (ballTimeInAirGoal * ballTimeInAirGoal) / 2) / ballTimeInAirGoal;
				// The dropshot's z speed is raised the same way to make up for its braking force.
				// Other shots travel at constant z speed.
				if (dropshotHit)
				{
					initBallZvelocity = -(-zDistanceToTravel - dropshotAmount * (ballTimeInAirGoal * ballTimeInAirGoal) / 2) / ballTimeInAirGoal;
				}
				else
				{
					initBallZvelocity = zDistanceToTravel / ballTimeInAirGoal;
				}
				// The velocity is replaced outright, so the incoming ball's motion does not carry
				// over.
				tennisBall.GetComponent<Rigidbody>().velocity = new Vector3(initBallXvelocity, initBallYvelocity, initBallZvelocity);
				// Hit volume is speed/30, limited to 0.4–1. Shots faster than 20 also play a
				// grunt.
				matchController.ballHitVolume = Mathf.Clamp(ballSpeedGoal / 30, 0.4f, 1);
				audioFSM.Fsm.Event(audioReset);
				audioFSM.Fsm.Event(hitBallString);
				if (!(ballSpeedGoal <= 20))
				{
					audioFSM.Fsm.Event(malePowerHits2);
				}
				matchController.aiHitBall();
				// Follow-through IK is enabled unless a hold is already active. At exactly z 0 it
				// stays off.
				if (!IKscript.holdIK && !IKscript.mediumHoldIK)
				{
					if (!(aiTransform.position.z >= 0))
					{
						IKscript.enableIK = true;
					}
					else if (!(aiTransform.position.z <= 0))
					{
						IKscript.enableIK = true;
					}
				}
				StartCoroutine(createBallMarker());
				// Overheads and lunges raise the match excitement level, which pointEndReaction
				// later reads.
				if (aiLastStroke == 106 || aiLastStroke == 406 || aiLastStroke == 107 || aiLastStroke == 407)
				{
					matchController.exciteLevel = matchController.exciteLevel + 1;
				}
				// IntData must be set before SendEvent, because the FSM reads the shot type from
				// the event data.
				HutongGames.PlayMaker.Fsm.EventData.IntData = shotTypeIndex;
				aiStrategyFSM.SendEvent(checkStrategy);
				// Net play: hits from inside 6 m build netHitCount. With stayAtNetFactor the AI
				// moves a metre closer per count, otherwise a metre back. Example: positive half,
				// count 2, stay gives 3 - 2 = 1. Without net play it returns to ±14.
				if (!(aiTransform.position.z <= 0))
				{
					if (netPlay)
					{
						if (!(aiTransform.position.z >= 6))
						{
							netHitCount++;
						}
						else
						{
							netHitCount = 0;
						}
						if (!(UnityEngine.Random.value >= stayAtNetFactor))
						{
							baselineBackoffZ = 3 - netHitCount;
						}
						else
						{
							baselineBackoffZ = 3 + netHitCount;
						}
					}
					else
					{
						baselineBackoffZ = 14;
						netHitCount = 0;
					}
				}
				else if (netPlay)
				{
					if (!(aiTransform.position.z >= 6))
					{
						netHitCount++;
					}
					else
					{
						netHitCount = 0;
					}
					if (!(UnityEngine.Random.value >= stayAtNetFactor))
					{
						baselineBackoffZ = -3 + netHitCount;
					}
					else
					{
						baselineBackoffZ = -3 - netHitCount;
					}
				}
				else
				{
					baselineBackoffZ = -14;
				}
				// Coverage leans back toward the middle from whichever side the AI hit from.
				if (!(aiTransform.position.x >= -2))
				{
					courtCoverageX = 1;
				}
				else if (!(aiTransform.position.x <= 2))
				{
					courtCoverageX = -1;
				}
				else
				{
					courtCoverageX = 0;
				}
				courtCoverageFSM.Fsm.Event(courtCoverage);
				// The handover order matters: resetAI clears the AI's state before the player's
				// script gets the start position and launch speed and its turn flag.
				if (dropshotHit)
				{
					playerStrokeScript.getDropshot = true;
				}
				resetAI();
				playerStrokeScript.getInitialBallPosition();
				playerStrokeScript.initBallVelocityY = initBallYvelocity;
				playerStrokeScript.isPlayerTurn = true;
				playerStrokeScript.outOfPosition = false;
				isAIturn = false;
				isReturning = false;
			}
		}
	}

	/// <summary>
	/// Adds random aim error to aiHitTargetTransform and keeps the result on the opponent's half.
	/// Example with base 1.3: a skill-0 forehand draws ±1.3 in x and ±2.6 in z, while skill 1 draws
	/// ±0.52 and ±1.04.
	/// </summary>
	public virtual void getAccuracy()
	{
		float xOffset = 0;
		float zOffset = 0;
		bool isLungeStroke = false;
		// The error range is picked by the first match in this order: overhead, compact stroke,
		// lunge, dropshot, lob, forehand, backhand. Dropshots use only a fifth of the z range.
		if (aiLastStroke == 106 || aiLastStroke == 406)
		{
			if (accuracySkill_overhead == 0)
			{
				xOffset = UnityEngine.Random.Range(-baseXaccuracy, baseXaccuracy);
				zOffset = UnityEngine.Random.Range(-baseZaccuracy, baseZaccuracy);
			}
			else if (accuracySkill_overhead == 1)
			{
				xOffset = UnityEngine.Random.Range(-accuracyGain * baseXaccuracy, accuracyGain * baseXaccuracy);
				zOffset = UnityEngine.Random.Range(-accuracyGain * baseZaccuracy, accuracyGain * baseZaccuracy);
			}
		}
		else if (aiLastStroke == 103 || aiLastStroke == 403)
		{
			if (accuracySkill_volley == 0)
			{
				xOffset = UnityEngine.Random.Range(-baseXaccuracy, baseXaccuracy);
				zOffset = UnityEngine.Random.Range(-baseZaccuracy, baseZaccuracy);
			}
			else if (accuracySkill_volley == 1)
			{
				xOffset = UnityEngine.Random.Range(-accuracyGain * baseXaccuracy, accuracyGain * baseXaccuracy);
				zOffset = UnityEngine.Random.Range(-accuracyGain * baseZaccuracy, accuracyGain * baseZaccuracy);
			}
		}
		else if (aiLastStroke == 107 || aiLastStroke == 407)
		{
			if (accuracySkill_lunge == 0)
			{
				xOffset = UnityEngine.Random.Range(-baseXaccuracy, baseXaccuracy);
				zOffset = UnityEngine.Random.Range(-baseZaccuracy, baseZaccuracy);
			}
			else if (accuracySkill_lunge == 1)
			{
				xOffset = UnityEngine.Random.Range(-accuracyGain * baseXaccuracy, accuracyGain * baseXaccuracy);
				zOffset = UnityEngine.Random.Range(-accuracyGain * baseZaccuracy, accuracyGain * baseZaccuracy);
			}
			isLungeStroke = true;
		}
		else if (dropshotHit)
		{
			if (accuracySkill_dropshot == 0)
			{
				xOffset = UnityEngine.Random.Range(-baseXaccuracy, baseXaccuracy);
				zOffset = UnityEngine.Random.Range(-0.2f * baseZaccuracy, 0.2f * baseZaccuracy);
			}
			else if (accuracySkill_dropshot == 1)
			{
				xOffset = UnityEngine.Random.Range(-accuracyGain * baseXaccuracy, accuracyGain * baseXaccuracy);
				zOffset = UnityEngine.Random.Range(-accuracyGain * 0.2f * baseZaccuracy, accuracyGain * 0.2f * baseZaccuracy);
			}
		}
		else if (lobHit)
		{
			if (accuracySkill_lob == 0)
			{
				xOffset = UnityEngine.Random.Range(-1.33f * baseXaccuracy, 1.33f * baseXaccuracy);
				zOffset = UnityEngine.Random.Range(-baseZaccuracy, baseZaccuracy);
			}
			else if (accuracySkill_lob == 1)
			{
				xOffset = UnityEngine.Random.Range(-accuracyGain * baseXaccuracy, accuracyGain * baseXaccuracy);
				zOffset = UnityEngine.Random.Range(-accuracyGain * baseZaccuracy, accuracyGain * baseZaccuracy);
			}
		}
		else if (isForehand)
		{
			if (accuracySkill_fh == 0)
			{
				xOffset = UnityEngine.Random.Range(-baseXaccuracy, baseXaccuracy);
				zOffset = UnityEngine.Random.Range(-baseZaccuracy, baseZaccuracy);
			}
			else if (accuracySkill_fh == 1)
			{
				xOffset = UnityEngine.Random.Range(-accuracyGain * 0.8f * baseXaccuracy, accuracyGain * 0.8f * baseXaccuracy);
				zOffset = UnityEngine.Random.Range(-accuracyGain * 0.8f * baseZaccuracy, accuracyGain * 0.8f * baseZaccuracy);
			}
		}
		else if (accuracySkill_bh == 0)
		{
			xOffset = UnityEngine.Random.Range(-baseXaccuracy, baseXaccuracy);
			zOffset = UnityEngine.Random.Range(-baseZaccuracy, baseZaccuracy);
		}
		else if (accuracySkill_bh == 1)
		{
			xOffset = UnityEngine.Random.Range(-accuracyGain * 0.8f * baseXaccuracy, accuracyGain * 0.8f * baseXaccuracy);
			zOffset = UnityEngine.Random.Range(-accuracyGain * 0.8f * baseZaccuracy, accuracyGain * 0.8f * baseZaccuracy);
		}
		// Contacts more than 2.5 m wide add noise proportional to the width when
		// accuracySkill_defense is 0.
		float xNoiseAmt = Mathf.Abs(impactDistance);
		if (!(xNoiseAmt <= 2.5f))
		{
			if (accuracySkill_defense == 0)
			{
				xOffset = xOffset + UnityEngine.Random.Range(-0.5f * xNoiseAmt, 0.5f * xNoiseAmt);
				zOffset = zOffset + UnityEngine.Random.Range(-xNoiseAmt, xNoiseAmt);
			}
		}
		// Also sets outOfPositionAI from the same width, or from a lunge stroke.
		if (xNoiseAmt > 1.6f || isLungeStroke)
		{
			outOfPositionAI = true;
		}
		else
		{
			outOfPositionAI = false;
		}
		// Balls arriving faster than 20 add more noise, halved again at powerHandlingSkill 1.
		// Dropshots skip it.
		if (!dropshotHit)
		{
			float speedRand = Mathf.Abs(ballVelocityZ);
			if (!(speedRand <= 20))
			{
				if (powerHandlingSkill == 0)
				{
					xOffset = xOffset + UnityEngine.Random.Range(-speedRand / 40, speedRand / 40);
					zOffset = zOffset + UnityEngine.Random.Range(-speedRand / 20, speedRand / 20);
				}
				else if (powerHandlingSkill == 1)
				{
					xOffset = xOffset + UnityEngine.Random.Range(-speedRand / 80, speedRand / 80);
					zOffset = zOffset + UnityEngine.Random.Range(-speedRand / 40, speedRand / 40);
				}
			}
		}
		// The offsets are added to the target that nextStrategy set.
		aiHitTargetTransform.position = aiHitTargetTransform.position + new Vector3(xOffset, 0, zOffset);
		// AI on the negative half: the target is kept at least 7 m past the net, or 0.2 m for a
		// dropshot or passing shot, and at most 50.
		if (!(aiTransform.position.z >= 0))
		{
			if (!dropshotHit && !passingShot)
			{
				float zAdjustment = Mathf.Clamp(aiHitTargetTransform.position.z, 7, 50);
				aiHitTargetTransform.position = new Vector3(aiHitTargetTransform.position.x, aiHitTargetTransform.position.y, zAdjustment);
			}
			else
			{
				float zAdjustment = Mathf.Clamp(aiHitTargetTransform.position.z, 0.2f, 50);
				aiHitTargetTransform.position = new Vector3(aiHitTargetTransform.position.x, aiHitTargetTransform.position.y, zAdjustment);
			}
		}
		else
		{
			if (!dropshotHit && !passingShot)
			{
				float zAdjustment = Mathf.Clamp(aiHitTargetTransform.position.z, -50, -7);
				aiHitTargetTransform.position = new Vector3(aiHitTargetTransform.position.x, aiHitTargetTransform.position.y, zAdjustment);
			}
			float zAdjustment2 = Mathf.Clamp(aiHitTargetTransform.position.z, -50, -0.2f);
			aiHitTargetTransform.position = new Vector3(aiHitTargetTransform.position.x, aiHitTargetTransform.position.y, zAdjustment2);
		}
	}

	/// <summary>
	/// Waits one frame, then spawns the landing marker 5 cm above the target as it stands then.
	/// ballMarkerGO keeps the latest marker for the other two coroutines.
	/// </summary>
	public virtual IEnumerator createBallMarker()
	{
		yield return null;
		ballMarkerGO = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("ballMarkerPS"), aiHitTargetTransform.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(0, 0, 0));
	}

	/// <summary>
	/// Replaces the current marker with one at a new position, destroying the previous marker first
	/// if there is one.
	/// </summary>
	public virtual IEnumerator createBallMarkerNetCord(Vector3 newPositionMarker)
	{
		yield return null;
		if (ballMarkerGO != null)
		{
			UnityEngine.Object.Destroy(ballMarkerGO);
		}
		ballMarkerGO = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("ballMarkerPS"), newPositionMarker + new Vector3(0, 0.05f, 0), Quaternion.Euler(0, 0, 0));
	}

	/// <summary>
	/// Removes the latest marker after two frames.
	/// </summary>
	public virtual IEnumerator destroyBallMarker()
	{
		yield return null;
		yield return null;
		UnityEngine.Object.Destroy(ballMarkerGO);
	}

	/// <summary>
	/// Computes where the AI should run. It solves the incoming ball's straight line in the xz
	/// plane for the AI's z, chooses a depth by shot situation, offsets by wingSpan to the stroke
	/// side, limits to the AI's half, and averages the result through runTargetArray.
	/// </summary>
	public virtual void setRunTarget()
	{
		if (isAIturn)
		{
			// Slope of the line from initialBallPosition to the aim point, limited to ±1000 so a
			// line straight down the court stays finite. Example: from (0, z 10) to (2, z -8) the
			// slope is -9; the intercept is 10; at AI z -11 the line gives x = 2.33.
			float slope = Mathf.Clamp((playerHitTargetTransform.position.z - initialBallPosition.z) / (playerHitTargetTransform.position.x - initialBallPosition.x), -1000, 1000);
			if (Mathf.Approximately(slope, 0))
			{
				slope = lastSlope;
			}
			float yIntercept = initialBallPosition.z - slope * initialBallPosition.x;
			float xPositionForAI = Mathf.Clamp((aiTransform.position.z - yIntercept) / slope, -100, 100);
			float shiftValue = 0.45f;
			float closeOffset = 0.25f;
			float closeMultiplier = 0.6f;
			float ballZvelocity = Mathf.Abs(ballVelocityZ);
			float coverForwardThreshold = 2.5f;
			float doLobCoverBackDistance = 9.5f;
			// AI on the negative half. The positive branch below mirrors it with the signs
			// swapped.
			if (!(aiTransform.position.z >= 0))
			{
				// Dropshot: until the second bounce is known, or while the ball moves slower than
				// 2.5 along z, follow the line from the current ball to a point 1 m behind the aim
				// point.
				if (getDropshot)
				{
					if (!secondBounceCalced || !(ballZvelocity >= coverForwardThreshold))
					{
						slope = (playerHitTargetTransform.position.z - tennisBallTransform.position.z) / (playerHitTargetTransform.position.x - tennisBallTransform.position.x);
						if (Mathf.Approximately(slope, 0))
						{
							slope = lastSlope;
						}
						xPositionForAI = (playerHitTargetTransform.position.z - 1 - yIntercept) / slope;
						// Division gives NaN when the line cannot be solved, so the current
						// averaged target's x is kept.
						if (float.IsNaN(xPositionForAI))
						{
							xPositionForAI = runTargetTransform.position.x;
						}
						// More than 3 m behind the aim point: run to it plus a quarter second of
						// ball travel, leading x by 0.45 s and staying within 2 m of its x.
						if (!(aiTransform.position.z >= playerHitTargetTransform.position.z - 3))
						{
							runTargetPosition.z = playerHitTargetTransform.position.z + ballVelocityZ * closeOffset;
							runTargetPosition.x = Mathf.Clamp(xPositionForAI + shiftValue * ballVelocityX, playerHitTargetTransform.position.x - 2, playerHitTargetTransform.position.x + 2);
						}
						else
						{
							// Otherwise, stop 0.3 m from the net when already within 3 m of it,
							// and track the line with a 0.1 s x lead.
							if (!(aiTransform.position.z <= -3))
							{
								runTargetPosition.z = -0.3f;
							}
							runTargetPosition.x = xPositionForAI + 0.1f * ballVelocityX;
						}
					}
					else
					{
						runTargetPosition = new Vector3(playerHitTargetTransform.position.x + closeMultiplier * (secondBouncePosition.x - playerHitTargetTransform.position.x), 0, playerHitTargetTransform.position.z + closeMultiplier * (secondBouncePosition.z - playerHitTargetTransform.position.z));
					}
					// Stand one wingSpan from the ball on the stroke side; the direction flips
					// with handedness.
					if (!isForehand)
					{
						if (isRightHanded)
						{
							runTargetPosition.x = runTargetPosition.x + wingSpan;
						}
						else
						{
							runTargetPosition.x = runTargetPosition.x - wingSpan;
						}
					}
					else if (isRightHanded)
					{
						runTargetPosition.x = runTargetPosition.x - wingSpan;
					}
					else
					{
						runTargetPosition.x = runTargetPosition.x + wingSpan;
					}
				}
				else
				{
					// Depth choice: a lob's landing point, an overhead spot a quarter second of
					// travel behind the aim point, or the baseline depth.
					if (isLob && !preventStrokeCall)
					{
						netPlay = false;
						if (!lobGetPositionDone)
						{
							optimalLobGetPosition();
						}
						runTargetPosition.z = lobGetInAirZpos;
					}
					else if (overheadOnAlert)
					{
						runTargetPosition.z = playerHitTargetTransform.position.z - 0.25f * ballZvelocity;
					}
					else
					{
						runTargetPosition.z = baselineBackoffZ;
					}
					// Balls slower than 9.5 m/s along z override the depth: move to the aim point
					// minus 0.15 s of travel. Example: speed 8 at an aim point of z -8 gives -9.2.
					if (!(ballZvelocity >= doLobCoverBackDistance))
					{
						runTargetPosition.z = playerHitTargetTransform.position.z - 0.15f * ballZvelocity;
					}
					if (!isForehand)
					{
						if (isRightHanded)
						{
							runTargetPosition.x = xPositionForAI + wingSpan;
						}
						else
						{
							runTargetPosition.x = xPositionForAI - wingSpan;
						}
					}
					else if (isRightHanded)
					{
						runTargetPosition.x = xPositionForAI - wingSpan;
					}
					else
					{
						runTargetPosition.x = xPositionForAI + wingSpan;
					}
				}
				// Keep the target inside x ±11 and on the AI's own half, within 23 m of the net.
				runTargetPosition.x = Mathf.Clamp(runTargetPosition.x, -11, 11);
				runTargetPosition.z = Mathf.Clamp(runTargetPosition.z, -23, 0);
			}
			else if (!(aiTransform.position.z <= 0))
			{
				if (getDropshot)
				{
					if (!secondBounceCalced || !(ballZvelocity >= coverForwardThreshold))
					{
						slope = (playerHitTargetTransform.position.z - tennisBallTransform.position.z) / (playerHitTargetTransform.position.x - tennisBallTransform.position.x);
						if (Mathf.Approximately(slope, 0))
						{
							slope = lastSlope;
						}
						xPositionForAI = (playerHitTargetTransform.position.z + 1 - yIntercept) / slope;
						if (float.IsNaN(xPositionForAI))
						{
							xPositionForAI = runTargetTransform.position.x;
						}
						if (!(aiTransform.position.z <= playerHitTargetTransform.position.z + 3))
						{
							runTargetPosition.z = playerHitTargetTransform.position.z + ballVelocityZ * closeOffset;
							runTargetPosition.x = Mathf.Clamp(xPositionForAI + shiftValue * ballVelocityX, playerHitTargetTransform.position.x - 2, playerHitTargetTransform.position.x + 2);
						}
						else
						{
							if (!(aiTransform.position.z >= 3))
							{
								runTargetPosition.z = 0.3f;
							}
							runTargetPosition.x = xPositionForAI + 0.1f * ballVelocityX;
						}
					}
					else
					{
						runTargetPosition = new Vector3(playerHitTargetTransform.position.x + closeMultiplier * (secondBouncePosition.x - playerHitTargetTransform.position.x), 0, playerHitTargetTransform.position.z + closeMultiplier * (secondBouncePosition.z - playerHitTargetTransform.position.z));
					}
					if (!isForehand)
					{
						if (isRightHanded)
						{
							runTargetPosition.x = runTargetPosition.x - wingSpan;
						}
						else
						{
							runTargetPosition.x = runTargetPosition.x + wingSpan;
						}
					}
					else if (isRightHanded)
					{
						runTargetPosition.x = runTargetPosition.x + wingSpan;
					}
					else
					{
						runTargetPosition.x = runTargetPosition.x - wingSpan;
					}
				}
				else
				{
					if (isLob && !preventStrokeCall)
					{
						netPlay = false;
						if (!lobGetPositionDone)
						{
							optimalLobGetPosition();
						}
						runTargetPosition.z = lobGetInAirZpos;
					}
					else if (overheadOnAlert)
					{
						runTargetPosition.z = playerHitTargetTransform.position.z + 0.25f * ballZvelocity;
					}
					else
					{
						runTargetPosition.z = baselineBackoffZ;
					}
					if (!(ballZvelocity >= doLobCoverBackDistance))
					{
						runTargetPosition.z = playerHitTargetTransform.position.z + 0.15f * ballZvelocity;
					}
					if (!isForehand)
					{
						if (isRightHanded)
						{
							runTargetPosition.x = xPositionForAI - wingSpan;
						}
						else
						{
							runTargetPosition.x = xPositionForAI + wingSpan;
						}
					}
					else if (isRightHanded)
					{
						runTargetPosition.x = xPositionForAI + wingSpan;
					}
					else
					{
						runTargetPosition.x = xPositionForAI - wingSpan;
					}
				}
				runTargetPosition.x = Mathf.Clamp(runTargetPosition.x, -11, 11);
				runTargetPosition.z = Mathf.Clamp(runTargetPosition.z, 0, 23);
			}
			// MatchTarget uses the raw target, while locomotion follows the average. Example with
			// five slots holding x 1, 1, 1, 1 and 3: the averaged x is 1.4, so sudden changes come
			// through gradually.
			runTargetMatchPosition = runTargetPosition;
			runTargetArray[runTargetArrayCount] = runTargetPosition;
			runTargetArrayCount++;
			if (runTargetArrayCount >= runTargetArrayLength)
			{
				runTargetArrayCount = 0;
			}
			int i = 0;
			Vector3 sumPosition = default(Vector3);
			for (i = 0; i < runTargetArrayLength; i++)
			{
				sumPosition = runTargetArray[i] + sumPosition;
			}
			runTargetTransform.position = sumPosition / runTargetArrayLength;
			runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, runTargetTransform.position.z);
			// The slope is saved even when the dropshot branch replaced it.
			lastSlope = slope;
		}
	}

	/// <summary>
	/// Decides forehand or backhand by comparing the AI's x with the x where the ball's line
	/// reaches the AI's z. A dead band keeps the current side when the ball passes close to the
	/// body.
	/// </summary>
	public virtual void selectSide()
	{
		float slopeSide = 0;
		float yIntSide = 0;
		float sideChange = 0;
		float beBisde = 0.25f;
		bool lastBallSide = isForehand;
		// The line runs from the current ball to the aim point; for a dropshot whose crossing is
		// recorded, it runs from the net crossing point instead.
		if (!getDropshot || !gotBallCrossingX)
		{
			slopeSide = (playerHitTargetTransform.position.z - tennisBallTransform.position.z) / (playerHitTargetTransform.position.x - tennisBallTransform.position.x);
		}
		else
		{
			slopeSide = playerHitTargetTransform.position.z / (playerHitTargetTransform.position.x - ballCrossingX);
		}
		if (Mathf.Approximately(slopeSide, 0))
		{
			slopeSide = lastSlope_side;
		}
		if (!getDropshot || !gotBallCrossingX)
		{
			yIntSide = tennisBallTransform.position.z - slopeSide * tennisBallTransform.position.x;
		}
		else
		{
			yIntSide = -(slopeSide * ballCrossingX);
		}
		// The x of the ball's line at the AI's z.
		sideChange = (aiTransform.position.z - yIntSide) / slopeSide;
		lastBallPos = tennisBallTransform.position;
		lastSlope_side = slopeSide;
		// On the negative half, a ball passing at larger x is a forehand for a right-hander; the
		// positive half is mirrored, and left-handers invert the result.
		if (!(aiTransform.position.z >= 0))
		{
			if (!(sideChange >= aiTransform.position.x))
			{
				isForehand = false;
			}
			else
			{
				isForehand = true;
			}
			if (!isRightHanded)
			{
				isForehand = !isForehand;
			}
		}
		else if (!(aiTransform.position.z <= 0))
		{
			if (!(sideChange >= aiTransform.position.x))
			{
				isForehand = true;
			}
			else
			{
				isForehand = false;
			}
			if (!isRightHanded)
			{
				isForehand = !isForehand;
			}
		}
		// Within 0.25 m of the body, or when the line gives NaN, the previous side is kept, so the
		// choice does not flicker between strokes.
		if (!(Mathf.Abs(aiTransform.position.x - sideChange) >= beBisde))
		{
			isForehand = lastBallSide;
		}
		if (float.IsNaN(sideChange))
		{
			isForehand = lastBallSide;
		}
	}

	/// <summary>
	/// Uses the same line as selectSide to measure how far the ball passes from the contact point
	/// one wingSpan to the stroke side. The result is zero at the ideal reach. Example: negative
	/// half, right-handed forehand, AI at x 0 and crossing x 1.2 give 1.2 - 0.8 - 0 = 0.4.
	/// </summary>
	public virtual void getImpactDistance()
	{
		float slopeSide = 0;
		float yIntSide = 0;
		float sideChange = 0;
		if (!getDropshot || !gotBallCrossingX)
		{
			slopeSide = (playerHitTargetTransform.position.z - tennisBallTransform.position.z) / (playerHitTargetTransform.position.x - tennisBallTransform.position.x);
		}
		else
		{
			slopeSide = playerHitTargetTransform.position.z / (playerHitTargetTransform.position.x - ballCrossingX);
		}
		if (Mathf.Approximately(slopeSide, 0))
		{
			slopeSide = lastSlope_impact;
		}
		if (!getDropshot || !gotBallCrossingX)
		{
			yIntSide = tennisBallTransform.position.z - slopeSide * tennisBallTransform.position.x;
		}
		else
		{
			yIntSide = -(slopeSide * ballCrossingX);
		}
		sideChange = (aiTransform.position.z - yIntSide) / slopeSide;
		lastBallPos = tennisBallTransform.position;
		lastSlope_impact = slopeSide;
		if (!(aiTransform.position.z >= 0))
		{
			if (isForehand)
			{
				if (isRightHanded)
				{
					impactDistance = sideChange - wingSpan - aiTransform.position.x;
				}
				else
				{
					impactDistance = aiTransform.position.x - (sideChange + wingSpan);
				}
			}
			else if (isRightHanded)
			{
				impactDistance = sideChange + wingSpan - aiTransform.position.x;
			}
			else
			{
				impactDistance = aiTransform.position.x - (sideChange - wingSpan);
			}
		}
		else if (!(aiTransform.position.z <= 0))
		{
			if (isForehand)
			{
				if (isRightHanded)
				{
					impactDistance = aiTransform.position.x - (sideChange + wingSpan);
				}
				else
				{
					impactDistance = sideChange - wingSpan - aiTransform.position.x;
				}
			}
			else if (isRightHanded)
			{
				impactDistance = aiTransform.position.x - (sideChange - wingSpan);
			}
			else
			{
				impactDistance = sideChange + wingSpan - aiTransform.position.x;
			}
		}
	}

	/// <summary>
	/// Predicts where a rising lob comes down to optimalHighBallHeight: time up to the apex plus
	/// the fall from the apex to that height, applied to the z velocity. A ball not rising leaves
	/// the previous value in place but still marks the work done. Example: y 1, vy 10, a ≈ -10.01
	/// gives an apex near 6 m and a total of about 1.88 s.
	/// </summary>
	public virtual void optimalLobGetPosition()
	{
		float gravityForceY = tennisBall.GetComponent<ConstantForce>().force.y;
		float velocityY = ballVelocityY;
		float gravityAcceleration = gravityForceY / 0.06f;
		float upTime = 0;
		float maxHeight = 0;
		float timeDown = 0;
		float timeTotal = 0;
		if (!(velocityY <= 0))
		{
			upTime = -velocityY / (-9.81f + gravityAcceleration);
			maxHeight = tennisBallTransform.position.y + velocityY * upTime + 0.5f * (-9.81f + gravityAcceleration) * upTime * upTime;
			timeDown = Mathf.Sqrt(Mathf.Abs(2 * (maxHeight - optimalHighBallHeight) / (-9.81f + gravityAcceleration)));
			timeTotal = upTime + timeDown;
			lobGetInAirZpos = tennisBallTransform.position.z + ballVelocityZ * timeTotal;
		}
		lobGetPositionDone = true;
	}

	/// <summary>
	/// Waits a frame so the Animator has consumed strokeIndex, then records it in aiLastStroke and
	/// clears the request. hitBall, getAccuracy and getImpactHeight key on aiLastStroke.
	/// </summary>
	public virtual IEnumerator resetStroke()
	{
		yield return null;
		aiLastStroke = anim.GetInteger(aiStrokeIndexParameter);
		anim.SetInteger(aiStrokeIndexParameter, 0);
		strokeSet = false;
	}

	/// <summary>
	/// Clears every per-turn flag so a new turn starts clean, re-enables locomotion updates, and
	/// refreshes reactTime.
	/// </summary>
	public virtual void resetAI()
	{
		bounceCount = 0;
		anim.SetInteger(aiStrokeIndexParameter, 0);
		strokeSet = false;
		startedStrokeAnim = false;
		volleyCheck = false;
		volleyOnly = false;
		flatHit = false;
		topspinHit = false;
		sliceHit = false;
		chooseShot = false;
		putAwayTimer = 0;
		dropshotHit = false;
		lobHit = false;
		getDropshot = false;
		useDropshotGet = false;
		aiLastStroke = 0;
		disableRacquetPrep = false;
		prepDisableCount = 0;
		anim.SetInteger(prepIndexParameter, 0);
		aiLocomotionScript.stopUpdating = false;
		calledMediumIK = false;
		secondBounceCalced = false;
		isLob = false;
		overheadOnAlert = false;
		lobGetPositionDone = false;
		wagCheckDone = false;
		needToCallWag = false;
		iDidWAG = false;
		checkWrongFootTransitions = false;
		waitForEnd = false;
		preventStrokeCall = false;
		strokeTimerEnabled = false;
		strokeTimer = 0;
		gotBallCrossingX = false;
		waitForReactTime = false;
		passingShot = false;
		isServing = false;
		gotOneCalc = false;
		outOfPosition = false;
		outOfPosition2 = false;
		// reactTime table by difficulty and reactTimeSkill. Example: difficulty 1 with skill 1
		// gives 0.25 s. Skill 3 keeps the 0 set in registerAI.
		if (reactTimeSkill != 3)
		{
			if (difficultyIndex == 0)
			{
				if (reactTimeSkill == 0)
				{
					reactTime = 0.45f;
				}
				else if (reactTimeSkill == 1)
				{
					reactTime = 0.35f;
				}
				else if (reactTimeSkill == 2)
				{
					reactTime = 0.25f;
				}
			}
			else if (difficultyIndex == 1)
			{
				if (reactTimeSkill == 0)
				{
					reactTime = 0.4f;
				}
				else if (reactTimeSkill == 1)
				{
					reactTime = 0.25f;
				}
				else if (reactTimeSkill == 2)
				{
					reactTime = 0.1f;
				}
			}
			else if (difficultyIndex == 2)
			{
				if (reactTimeSkill == 0)
				{
					reactTime = 0.35f;
				}
				else if (reactTimeSkill == 1)
				{
					reactTime = 0.15f;
				}
				else if (reactTimeSkill == 2)
				{
					reactTime = 0;
				}
			}
		}
		// Any target match still running would keep pulling the root, so it is interrupted.
		anim.InterruptMatchTarget(false);
	}

	/// <summary>
	/// Stops the AI where it stands, with the run target at its own position, and ends its turn.
	/// </summary>
	public virtual void idleAI()
	{
		aiLocomotionScript.idleAI();
		runTargetTransform.position = new Vector3(aiTransform.position.x, 0, aiTransform.position.z);
		resetAI();
		isAIturn = false;
	}

	public virtual void ballBounce()
	{
	}

	/// <summary>
	/// Predicts the ball's height when it reaches the AI, for the high-stroke choices. There are
	/// three cases: the AI takes the ball in the air before the aim point; the ball is already past
	/// the aim point; or the ball will bounce first.
	/// </summary>
	public virtual void getImpactHeight(float timeTilHit)
	{
		// Elapsed flight plus the remaining time, used to replay the whole flight from the launch
		// point.
		float timeTotalAfterFlight = timeTilHit + timeSinceHit;
		// Time for the ball to reach the aim point along z; the rest of timeTilHit is spent after
		// the bounce.
		float timeLimit = Mathf.Abs((playerHitTargetTransform.position.z - tennisBallTransform.position.z) / ballVelocityZ);
		float ballDownTime = timeTilHit - timeLimit;
		float airBallVelocityY = 0;
		// Spin acceleration recovered from the force (force/0.06), positive when the force points
		// down.
		float gravityForceY = -tennisBall.GetComponent<ConstantForce>().force.y / 0.06f;
		if (!(aiTransform.position.z >= 0))
		{
			// The AI stands between the net and the aim point: replay the flight from
			// initialBallPosition with initBallVelocityY. Example: y 1, vy 5, total 0.8 s and spin
			// 2 give 1 + 4 - 0.5 × 11.8 × 0.64 ≈ 1.22 m.
			if (!(aiTransform.position.z <= playerHitTargetTransform.position.z))
			{
				impactHeight = initialBallPosition.y + initBallVelocityY * timeTotalAfterFlight - 0.5f * (9.8f + gravityForceY) * timeTotalAfterFlight * timeTotalAfterFlight;
			}
			else if (!(tennisBallTransform.position.z >= playerHitTargetTransform.position.z))
			{
				impactHeight = tennisBallTransform.position.y + ballVelocityY * timeTilHit - 0.5f * (9.8f + 0.5f * gravityForceY) * timeTilHit * timeTilHit;
			}
			else
			{
				airBallVelocityY = -(9.8f + gravityForceY) * timeLimit + ballVelocityY;
				impactHeight = 0.84f * Mathf.Abs(airBallVelocityY) * ballDownTime - 0.5f * (9.8f + 0.5f * gravityForceY) * ballDownTime * ballDownTime;
			}
			// For the lunges 107/407, twice the current height is used instead.
			if (getDropshot)
			{
				if (aiLastStroke == 107 || aiLastStroke == 407)
				{
					impactHeight = tennisBallTransform.position.y * 2;
				}
			}
		}
		else if (!(aiTransform.position.z <= 0))
		{
			if (!(aiTransform.position.z >= playerHitTargetTransform.position.z))
			{
				impactHeight = initialBallPosition.y + initBallVelocityY * timeTotalAfterFlight - 0.5f * (9.8f + gravityForceY) * timeTotalAfterFlight * timeTotalAfterFlight;
			}
			else if (!(tennisBallTransform.position.z <= playerHitTargetTransform.position.z))
			{
				impactHeight = tennisBallTransform.position.y + ballVelocityY * timeTilHit - 0.5f * (9.8f + 0.5f * gravityForceY) * timeTilHit * timeTilHit;
			}
			else
			{
				airBallVelocityY = -(9.8f + gravityForceY) * timeLimit + ballVelocityY;
				impactHeight = 0.84f * Mathf.Abs(airBallVelocityY) * ballDownTime - 0.5f * (9.8f + 0.5f * gravityForceY) * ballDownTime * ballDownTime;
			}
			if (getDropshot)
			{
				if (aiLastStroke == 107 || aiLastStroke == 407)
				{
					impactHeight = tennisBallTransform.position.y * 2;
				}
			}
		}
	}

	/// <summary>
	/// Stops the locomotion script's updates once a stroke is chosen; resetAI re-enables them.
	/// </summary>
	public virtual void stopLocomotion()
	{
		aiLocomotionScript.stopUpdating = true;
	}

	/// <summary>
	/// Handles a ball deflected by the net cord. It moves the aim point to the new landing spot,
	/// treats the ball as a dropshot, and rebuilds the whole prediction, cancelling any stroke in
	/// progress.
	/// </summary>
	public virtual void netCord(Vector3 newPosition)
	{
		gotOneCalc = false;
		playerHitTargetTransform.position = newPosition;
		getDropshot = true;
		getInitialBallPosition();
		ballCrossingX = initialBallPosition.x;
		setRunTarget();
		selectSide();
		getImpactDistance();
		strokeSet = false;
		anim.SetInteger(aiStrokeIndexParameter, 0);
		if (startedStrokeAnim)
		{
			quitStrokeAnim();
		}
		secondBounceCalced = false;
		enabledPrepAnim = true;
		disableRacquetPrep = false;
		anim.SetLayerWeight(1, 0);
		IKscript.holdIK = false;
		IKscript.mediumHoldIK = false;
		timeToImpact = 100;
		isAIturn = true;
	}

	/// <summary>
	/// Waits two frames, then sets Time.timeScale to 0, stopping physics and scaled time until
	/// something else restores it.
	/// </summary>
	public virtual IEnumerator pauseStuff()
	{
		yield return null;
		yield return null;
		Time.timeScale = 0;
	}

	/// <summary>
	/// Clearing gotOneCalc lets Update's pre-stroke block run a new prediction pass.
	/// </summary>
	public virtual void allowSelectSideCalc()
	{
		gotOneCalc = false;
	}

	/// <summary>
	/// Moves the AI off court with animator updates suspended, then swaps in resetController and
	/// back to aiController one frame apart. allowLocomotionControl resumes the updates.
	/// </summary>
	public virtual IEnumerator resetAnimator()
	{
		aiLocomotionScript.disableAnimatorUpdates = true;
		dontRenderAI();
		yield return null;
		anim.runtimeAnimatorController = resetController;
		yield return null;
		anim.runtimeAnimatorController = aiController;
		yield return null;
	}

	public virtual void allowLocomotionControl()
	{
		aiLocomotionScript.disableAnimatorUpdates = false;
	}

	/// <summary>
	/// Places the AI at z 100 and cancels any pending reaction and target match. It resets
	/// baselineBackoffZ and netHitCount for the next point.
	/// </summary>
	public virtual void dontRenderAI()
	{
		int zStartPos = 100;
		aiTransform.position = new Vector3(aiTransform.position.x, aiTransform.position.y, zStartPos);
		needIdle = false;
		needReaction = false;
		aiLocomotionScript.needReactionIdle = false;
		anim.SetInteger(reactionIndexParameter, 0);
		if (anim.isMatchingTarget)
		{
			anim.InterruptMatchTarget(false);
		}
		if (!(aiTransform.position.z <= 0))
		{
			baselineBackoffZ = 14;
		}
		else
		{
			baselineBackoffZ = -14;
		}
		netHitCount = 0;
	}

	/// <summary>
	/// Sets the serve-return stance: x offset toward the serve box, the coverage multiplier, and
	/// the baseline depth. Skill 1 adds randomness and lowers runThreshold to 0.2. It stops
	/// coverage and the strategy, then waits a frame before starting return coverage, so the stop
	/// and start are sent on separate frames.
	/// </summary>
	public virtual IEnumerator returnCoverage()
	{
		float returnOffset = 2.5f;
		float returnMultiplier = 1;
		if (courtSideIndex == 0)
		{
			if (serveReturnSkill == 0)
			{
				if (serveBoxIndex == 0)
				{
					returnOfServeOffsetX = -(returnOffset + 0.9f);
				}
				else if (serveBoxIndex == 1)
				{
					returnOfServeOffsetX = returnOffset + 0.9f;
				}
				returnOfServeCoverageMult = 0;
				baselineBackoffZ = 14;
			}
			else if (serveReturnSkill == 1)
			{
				aiLocomotionScript.runThreshold = 0.2f;
				if (serveBoxIndex == 0)
				{
					returnOfServeOffsetX = -(returnOffset + UnityEngine.Random.Range(-0.9f, 0.9f));
				}
				else if (serveBoxIndex == 1)
				{
					returnOfServeOffsetX = returnOffset + UnityEngine.Random.Range(-0.9f, 0.9f);
				}
				returnOfServeCoverageMult = -returnMultiplier;
				baselineBackoffZ = 14 + UnityEngine.Random.Range(-0.5f, 0.5f);
			}
		}
		else if (courtSideIndex == 1)
		{
			if (serveReturnSkill == 0)
			{
				if (serveBoxIndex == 0)
				{
					returnOfServeOffsetX = returnOffset + 0.9f;
				}
				else if (serveBoxIndex == 1)
				{
					returnOfServeOffsetX = -(returnOffset + 0.9f);
				}
				returnOfServeCoverageMult = 0;
				baselineBackoffZ = -14;
			}
			else if (serveReturnSkill == 1)
			{
				aiLocomotionScript.runThreshold = 0.2f;
				if (serveBoxIndex == 0)
				{
					returnOfServeOffsetX = returnOffset;
				}
				else if (serveBoxIndex == 1)
				{
					returnOfServeOffsetX = -(returnOffset + UnityEngine.Random.Range(-0.9f, 0.9f));
				}
				returnOfServeCoverageMult = -returnMultiplier;
				baselineBackoffZ = -14 + UnityEngine.Random.Range(-0.5f, 0.5f);
			}
		}
		courtCoverageFSM.Fsm.Event(stopCoverage);
		aiStrategyFSM.Fsm.Event(abortStrategy);
		yield return null;
		courtCoverageFSM.Fsm.Event(returnCoverageString);
	}

	/// <summary>
	/// Aborts the strategy FSM and clears inStrategy, so Update calls nextStrategy on the next
	/// frame it can.
	/// </summary>
	public virtual void resetStrategy()
	{
		aiStrategyFSM.Fsm.Event(abortStrategy);
		inStrategy = false;
	}

	/// <summary>
	/// Sets the WAG move position 4 m to the side: a random side when the AI is near the centre,
	/// otherwise the side opposite its x. It restarts coverage with the wag event a frame later and
	/// sets iDidWAG for Update's stumble check.
	/// </summary>
	public virtual IEnumerator wagCoverage()
	{
		if (!(Mathf.Abs(aiTransform.position.x) >= 2.5f))
		{
			if (!(UnityEngine.Random.value >= 0.5f))
			{
				wagPosX = 4;
			}
			else
			{
				wagPosX = -4;
			}
		}
		else if (!(aiTransform.position.x >= 0))
		{
			wagPosX = 4;
		}
		else
		{
			wagPosX = -4;
		}
		courtCoverageFSM.Fsm.Event(stopCoverage);
		yield return null;
		courtCoverageFSM.Fsm.Event(wagCoverageString);
		iDidWAG = true;
	}

	/// <summary>
	/// After one frame, checks the WAG criteria: ball slower than 15 along z, player within 11 m of
	/// the net, the player's stroke meter above 0.85, the player's turn, and the player not
	/// lunging.
	/// </summary>
	public virtual IEnumerator checkForWAG()
	{
		yield return null;
		float ballSpeed = 0;
		float ballSpeedThreshold = 15;
		float playerPosThreshold = 11;
		float playerPowerThreshold = 0.85f;
		playerPowerTimer = playerStrokeScript.strokeMeterTimer;
		bool isDropshotLunge = playerStrokeScript.useDropshotGet;
		if (tennisBall != null)
		{
			ballSpeed = Mathf.Abs(tennisBall.GetComponent<Rigidbody>().velocity.z);
			if (!(ballSpeed >= ballSpeedThreshold))
			{
				if (!(Mathf.Abs(playerTransform.position.z) >= playerPosThreshold) && !(playerPowerTimer <= playerPowerThreshold) && !isAIturn && !isDropshotLunge)
				{
					wagCritMet = true;
				}
			}
		}
	}

	/// <summary>
	/// Pulses the wrong-foot bools for two frames so the Animator can read them, and drops the prep
	/// layer.
	/// </summary>
	public virtual IEnumerator resetWrongFootAI()
	{
		yield return null;
		yield return null;
		anim.SetBool(aiWrongFootRightParameter, false);
		anim.SetBool(aiWrongFootLeftParameter, false);
		anim.SetLayerWeight(1, 0);
	}

	/// <summary>
	/// Two-frame pulse of the wag-miss bool.
	/// </summary>
	public virtual IEnumerator resetWagMiss()
	{
		yield return null;
		yield return null;
		anim.SetBool(aiWagMissParameter, false);
	}

	/// <summary>
	/// Abandons the stroke when the ball has passed more than 1 m behind the AI on its half while
	/// more than 4 m wide, or when the aim point lies beyond |z| 12.3 or |x| 4.4. The ball and the
	/// AI must be on the same half for the first test.
	/// </summary>
	public virtual void preventStrokeCheck()
	{
		float lastBallDistance = tennisBallTransform.position.z;
		float aiTransformDistance = aiTransform.position.z;
		if (!(lastBallDistance >= 0) && !(aiTransformDistance >= 0))
		{
			if (!(aiTransformDistance - lastBallDistance <= 0))
			{
				if (!(Mathf.Abs(impactDistance) <= 4))
				{
					if (!(aiTransformDistance - 1 - lastBallDistance <= 0))
					{
						preventStrokeCall = true;
						anim.SetInteger(aiStrokeIndexParameter, 0);
						if (startedStrokeAnim)
						{
							quitStrokeAnim();
						}
					}
				}
			}
		}
		else if (!(lastBallDistance <= 0))
		{
			if (!(aiTransformDistance <= 0))
			{
				if (!(lastBallDistance - aiTransformDistance <= 0))
				{
					if (!(Mathf.Abs(impactDistance) <= 4))
					{
						if (!(lastBallDistance - (aiTransformDistance + 1) <= 0))
						{
							preventStrokeCall = true;
							anim.SetInteger(aiStrokeIndexParameter, 0);
							if (startedStrokeAnim)
							{
								quitStrokeAnim();
							}
						}
					}
				}
			}
		}
		if (!(Mathf.Abs(playerHitTargetTransform.position.z) <= 12.3f))
		{
			preventStrokeCall = true;
			anim.SetInteger(aiStrokeIndexParameter, 0);
			if (startedStrokeAnim)
			{
				quitStrokeAnim();
			}
		}
		else if (!(Mathf.Abs(playerHitTargetTransform.position.x) <= 4.4f))
		{
			preventStrokeCall = true;
			anim.SetInteger(aiStrokeIndexParameter, 0);
			if (startedStrokeAnim)
			{
				quitStrokeAnim();
			}
		}
	}

	/// <summary>
	/// Releases the forced idle through resetForceIdle.
	/// </summary>
	public virtual void quitStrokeAnim()
	{
		StartCoroutine(resetForceIdle());
	}

	/// <summary>
	/// Clears forceIdle one frame later.
	/// </summary>
	public virtual IEnumerator resetForceIdle()
	{
		yield return null;
		anim.SetBool(forceIdleParameter, false);
	}

	/// <summary>
	/// Finds the player by tag and tells the coverage and asset FSMs it is registered.
	/// </summary>
	public virtual void registerPlayer()
	{
		playerObject = GameObject.FindWithTag("Player");
		playerTransform = playerObject.transform;
		courtCoverageFSM.Fsm.Event("registerPlayer");
		assetControlFSM.Fsm.Event("aiStrokesRegisteredPlayer");
	}

	/// <summary>
	/// Binds the AI character. It caches its transforms and Animator, hashes every transition,
	/// state and parameter name this class compares against, places the racquet in the playing
	/// hand, sets up IK and reactTime, and finally sets aiRegistered, which FixedUpdate and the
	/// end-of-stroke logic in Update wait on.
	/// </summary>
	public virtual void registerAI()
	{
		int currentAI = PlayerPrefs.GetInt("currentAIcharacter");
		aiObject = GameObject.FindWithTag("AI");
		aiTransform = aiObject.transform;
		anim = (Animator) aiObject.GetComponent(typeof(Animator));
		rightWristTransform = GameObject.FindWithTag("rightWristAI").transform;
		aiRacquetTransform = GameObject.FindWithTag("aiRacquet").transform;
		// Transition hashes use "Source -> Destination" names; the state hashes below use
		// layer-qualified names such as "Strokes.forehand".
		forehandTransition = Animator.StringToHash("AnyState -> forehand");
		forehandSliceTransition = Animator.StringToHash("AnyState -> forehand_slice");
		forehandVolleyTransition = Animator.StringToHash("AnyState -> foreHandVolley");
		forehandHighGetTransition = Animator.StringToHash("AnyState -> highGetForehand");
		forehandDropshotGetTransition = Animator.StringToHash("AnyState -> dropshotGetFH");
		forehandPutAwayTransition = Animator.StringToHash("AnyState -> putAway");
		forehandOverheadTransition = Animator.StringToHash("AnyState -> overhead");
		backhandTransition = Animator.StringToHash("AnyState -> backhand");
		backhandSliceTransition = Animator.StringToHash("AnyState -> backhand_slice");
		backhandTwoHandTransition = Animator.StringToHash("AnyState -> backhand_twoHand");
		backhandVolleyTransition = Animator.StringToHash("AnyState -> backHandVolley");
		backhandHighGetTransition = Animator.StringToHash("AnyState -> highGetBackhand");
		backhandDropshotGetTransition = Animator.StringToHash("AnyState -> dropshotGetBH");
		backhandOverheadTransition = Animator.StringToHash("AnyState -> overheadBH");
		forehandEndTransition = Animator.StringToHash("forehand -> idle");
		forehandPutAwayEndTransition = Animator.StringToHash("putAway -> idle");
		forehandVolleyEndTransition = Animator.StringToHash("foreHandVolley -> idle");
		forehandHighGetEndTransition = Animator.StringToHash("highGetForehand -> idle");
		forehandDropshotGetEndTransition = Animator.StringToHash("dropshotGetFH -> idle");
		forehandOverheadEndTransition = Animator.StringToHash("overhead -> idle");
		forehandStretchEndTransition = Animator.StringToHash("forehandStretch2 -> idle");
		forehandStretchVolleyEndTransition = Animator.StringToHash("forehandStretchVolley -> idle");
		backhandEndTransition = Animator.StringToHash("backhand -> idle");
		backhandTwoHandEndTransition = Animator.StringToHash("backhand_twoHand -> idle");
		forehandSliceEndTransition = Animator.StringToHash("forehand_slice -> idle");
		backhandSliceEndTransition = Animator.StringToHash("backhand_slice -> idle");
		backhandVolleyEndTransition = Animator.StringToHash("backHandVolley -> idle");
		backhandHighGetEndTransition = Animator.StringToHash("highGetBackhand -> idle");
		backhandDropshotGetEndTransition = Animator.StringToHash("dropshotGetBH -> idle");
		backhandOverheadEndTransition = Animator.StringToHash("overheadBH -> idle");
		backhandStretchEndTransition = Animator.StringToHash("backhandStretch -> idle");
		backhandStretchVolleyEndTransition = Animator.StringToHash("backhandStretchVolley -> idle");
		aiStrokeIndexParameter = Animator.StringToHash("strokeIndex");
		impactDistanceParameter = Animator.StringToHash("impactDistance");
		impactHeightParameter = Animator.StringToHash("impactHeight");
		dropshotDirectionParameter = Animator.StringToHash("dropshotDirection");
		prepIndexParameter = Animator.StringToHash("prepIndex");
		forehandState = Animator.StringToHash("Strokes.forehand");
		backhandState = Animator.StringToHash("Strokes.backhand");
		forehandPutAwayState = Animator.StringToHash("Strokes.putAway");
		twoHandBackhandState = Animator.StringToHash("Strokes.backhand_twoHand");
		forehandSliceState = Animator.StringToHash("Strokes.forehand_slice");
		backhandSliceState = Animator.StringToHash("Strokes.backhand_slice");
		forehandStretchState = Animator.StringToHash("Strokes.forehandStretch2");
		backhandStretchState = Animator.StringToHash("Strokes.backhandStretch");
		forehandVolleyState = Animator.StringToHash("Strokes.foreHandVolley");
		backhandVolleyState = Animator.StringToHash("Strokes.backHandVolley");
		forehandHighGetState = Animator.StringToHash("Strokes.highGetForehand");
		backhandHighGetState = Animator.StringToHash("Strokes.highGetBackhand");
		forehandOverheadState = Animator.StringToHash("Strokes.overhead");
		backhandOverheadState = Animator.StringToHash("Strokes.overheadBH");
		forehandStretchVolleyState = Animator.StringToHash("Strokes.forehandStretchVolley");
		backhandStretchVolleyState = Animator.StringToHash("Strokes.backhandStretchVolley");
		jumpCurveParameter = Animator.StringToHash("jumpCurve");
		aiWrongFootRightParameter = Animator.StringToHash("aiWrongFootRight");
		aiWrongFootLeftParameter = Animator.StringToHash("aiWrongFootLeft");
		aiSpeedParameter = Animator.StringToHash("speed");
		wrongFootRightInTransition = Animator.StringToHash("LocomotionRight -> wrongFootAI_right");
		wrongFootRightOutTransition = Animator.StringToHash("wrongFootAI_right -> LocomotionRight");
		wrongFootLeftInTransition = Animator.StringToHash("LocomotionLeft -> wrongFootAI_left");
		wrongFootLeftOutTransition = Animator.StringToHash("wrongFootAI_left -> LocomotionLeft");
		aiWagMissParameter = Animator.StringToHash("aiWagMiss");
		aiWagParameter = Animator.StringToHash("aiWagParam");
		wagMissInTransition1 = Animator.StringToHash("LocomotionRight -> wagMiss");
		wagMissInTransition2 = Animator.StringToHash("LocomotionLeft -> wagMiss");
		wagMissOutTransition = Animator.StringToHash("wagMiss -> idle");
		forceIdleParameter = Animator.StringToHash("forceIdle");
		reactionIndexParameter = Animator.StringToHash("reactionIndex");
		reactionTransition101 = Animator.StringToHash("AnyState -> almostThrowRacquet");
		reactionTransition102 = Animator.StringToHash("AnyState -> stareFrustrated");
		reactionTransition103 = Animator.StringToHash("AnyState -> dropHeadAndTurn");
		reactionTransition104 = Animator.StringToHash("AnyState -> sadTurnAround");
		reactionTransition105 = Animator.StringToHash("AnyState -> scratchHeadAndTurn");
		reactionTransition106 = Animator.StringToHash("AnyState -> giveUpAndTurn");
		reactionTransition107 = Animator.StringToHash("AnyState -> angrySwingAndTurn");
		reactionTransition201 = Animator.StringToHash("AnyState -> apology1");
		reactionTransition202 = Animator.StringToHash("AnyState -> apology2");
		reactionTransition203 = Animator.StringToHash("AnyState -> lookTurnAround");
		reactionTransition204 = Animator.StringToHash("AnyState -> quickHopBack");
		reactionTransition205 = Animator.StringToHash("AnyState -> lookTurnTowel");
		reactionTransition301 = Animator.StringToHash("AnyState -> bigFistPump");
		reactionTransition302 = Animator.StringToHash("AnyState -> doublePumpsAndTurn");
		reactionTransition303 = Animator.StringToHash("AnyState -> jumpAndCheer");
		reactionTransition304 = Animator.StringToHash("AnyState -> simpleFistPumpAndTurn");
		idleState = Animator.StringToHash("Base Layer.idle");
		runBackState = Animator.StringToHash("Base Layer.runBack");
		// Per-character racquet placement stored as string arrays; currentAIcharacter indexes all
		// six.
		string[] aiRacquetPosXarr = PlayerPrefsX.GetStringArray("aiRacquetPosX", "empty", 41);
		string[] aiRacquetPosYarr = PlayerPrefsX.GetStringArray("aiRacquetPosY", "empty", 41);
		string[] aiRacquetPosZarr = PlayerPrefsX.GetStringArray("aiRacquetPosZ", "empty", 41);
		string[] aiRacquetAngXarr = PlayerPrefsX.GetStringArray("aiRacquetAngleX", "empty", 41);
		string[] aiRacquetAngYarr = PlayerPrefsX.GetStringArray("aiRacquetAngleY", "empty", 41);
		string[] aiRacquetAngZarr = PlayerPrefsX.GetStringArray("aiRacquetAngleZ", "empty", 41);
		rightWristTransform = GameObject.FindWithTag("rightWristAI").transform;
		leftWristTransform = GameObject.FindWithTag("leftWristAI").transform;
		float scaleFacPos = 1000;
		// Positions are stored in thousandths (for example "85" becomes 0.085) and angles in whole
		// degrees. int.Parse throws if an entry holds the "empty" default or any non-integer text.
		int racquetPosXint = int.Parse(aiRacquetPosXarr[currentAI]);
		float rpx = racquetPosXint;
		rpx /= scaleFacPos;
		int racquetPosYint = int.Parse(aiRacquetPosYarr[currentAI]);
		float rpy = racquetPosYint;
		rpy /= scaleFacPos;
		int racquetPosZint = int.Parse(aiRacquetPosZarr[currentAI]);
		float rpz = racquetPosZint;
		rpz /= scaleFacPos;
		int racquetAngXint = int.Parse(aiRacquetAngXarr[currentAI]);
		float rax = racquetAngXint;
		int racquetAngYint = int.Parse(aiRacquetAngYarr[currentAI]);
		float ray = racquetAngYint;
		int racquetAngZint = int.Parse(aiRacquetAngZarr[currentAI]);
		float raz = racquetAngZint;
		// The racquet is parented to the playing wrist, so the local offsets are relative to that
		// hand.
		if (isRightHanded)
		{
			aiRacquetTransform.parent = rightWristTransform;
			aiRacquetTransform.localPosition = new Vector3(rpx, rpy, rpz);
			aiRacquetTransform.localEulerAngles = new Vector3(rax, ray, raz);
		}
		else
		{
			aiRacquetTransform.parent = leftWristTransform;
			aiRacquetTransform.localPosition = new Vector3(rpx, rpy, rpz);
			aiRacquetTransform.localEulerAngles = new Vector3(rax, ray, raz);
		}
		// IK starts disabled, and the prep layer starts at half weight until the first fade.
		IKscript = (AnimatorIKControl) aiObject.GetComponent(typeof(AnimatorIKControl));
		anim.SetLayerWeight(1, 0.5f);
		enabledPrepAnim = true;
		IKscript.enableIK = false;
		if (twoHandBackhand)
		{
			IKscript.twoHandBackhand = true;
		}
		IKscript.isRightHanded = isRightHanded;
		// Starting reactTime. resetAI replaces it each turn unless reactTimeSkill is 3.
		if (reactTimeSkill == 0)
		{
			reactTime = 0.35f;
		}
		else if (reactTimeSkill == 1)
		{
			reactTime = 0.15f;
		}
		else if (reactTimeSkill == 2)
		{
			reactTime = 0;
		}
		else if (reactTimeSkill == 3)
		{
			reactTime = 0;
		}
		courtCoverageFSM.Fsm.Event("registerAI");
		aiRegistered = true;
		assetControlFSM.Fsm.Event("aiStrokesRegisteredAI");
	}

	/// <summary>
	/// Sets the casual idle through a bool parameter looked up by name.
	/// </summary>
	public virtual void forceCasualIdle()
	{
		anim.SetBool("forceCasual", true);
	}

	public virtual void disableCasualIdle()
	{
		anim.SetBool("forceCasual", false);
	}

	/// <summary>
	/// Two-frame pulse of forceIdle so the Animator leaves any stroke for idle.
	/// </summary>
	public virtual IEnumerator forceNormalIdle()
	{
		anim.SetBool(forceIdleParameter, true);
		yield return null;
		yield return null;
		anim.SetBool(forceIdleParameter, false);
	}

	/// <summary>
	/// Starts a practice rally with the AI's own ball. It plays the serve-like stroke 1001, spawns
	/// a ball beside the off-hand wrist, tosses it, and 0.4 s later launches it with the same
	/// ballistics as a topspin hit toward a random target.
	/// </summary>
	public virtual IEnumerator beginPracticeRally()
	{
		disableRacquetPrep = true;
		prepDisableCount = 0;
		prepCountMax = 10;
		anim.SetInteger(aiStrokeIndexParameter, 1001);
		StartCoroutine(resetPracticeStroke());
		yield return new WaitForSeconds(0.3f);
		Vector3 startPos;
		startPos = default(Vector3);
		if (isRightHanded)
		{
			startPos = leftWristTransform.position - new Vector3(0.15f, 0, 0);
		}
		else
		{
			startPos = rightWristTransform.position + new Vector3(0.15f, 0, 0);
		}
		if (matchController.ballSizeIndex == 0)
		{
			tennisBall = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Tennis_Ball"), startPos, Quaternion.Euler(0, 0, 0));
		}
		else if (matchController.ballSizeIndex == 1)
		{
			tennisBall = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Tennis_Ball_Bigger"), startPos, Quaternion.Euler(0, 0, 0));
		}
		tennisBallTransform = tennisBall.transform;
		// AddForce in its default mode acts for one physics step. Scaling by 0.01/fixedDeltaTime
		// keeps the impulse at 0.1 up and 0.025 sideways whatever the step length.
		float ballTossYforce = 10 * (0.01f / Time.fixedDeltaTime);
		float ballTossXforce = 2.5f * (0.01f / Time.fixedDeltaTime);
		tennisBall.GetComponent<Rigidbody>().AddForce(-ballTossXforce, ballTossYforce, 0);
		yield return new WaitForSeconds(0.4f);
		// The integer Range excludes its upper bound, so the target z is one of -11 to -7 and the
		// speed is one of 15 to 20.
		float aiTargetX = UnityEngine.Random.Range(-3.1f, 3.1f);
		aiHitTargetTransform.position = new Vector3(aiTargetX, aiHitTargetTransform.position.y, aiHitTargetTransform.position.z);
		int aiTargetZ = UnityEngine.Random.Range(-11, -6);
		aiHitTargetTransform.position = new Vector3(aiHitTargetTransform.position.x, aiHitTargetTransform.position.y, aiTargetZ);
		ballSpeedGoal = UnityEngine.Random.Range(15, 21);
		matchController.tennisBall = tennisBall;
		matchController.assignBall();
		// Same topspin and launch solution as hitBall. Sidespin is whatever the last shot left.
		topspin = Mathf.Clamp((ballSpeedGoal - 15) / 9, 0, 1);
		float topspinForce = topspin * 6.5f;
		Vector3 spinForce = tennisBall.GetComponent<ConstantForce>().force;
		spinForce.y = -topspinForce * 0.06f;
		tennisBall.GetComponent<ConstantForce>().force = spinForce;
		float sidespinForce = sidespin * 1.9f;
		Vector3 sideForce = tennisBall.GetComponent<ConstantForce>().force;
		sideForce.x = sidespinForce * 0.06f;
		tennisBall.GetComponent<ConstantForce>().force = sideForce;
		float totalDistanceToTravel = Vector3.Distance(aiHitTargetTransform.position, tennisBallTransform.position);
		zDistanceToTravel = aiHitTargetTransform.position.z - tennisBallTransform.position.z;
		xDistanceToTravel = aiHitTargetTransform.position.x - tennisBallTransform.position.x;
		yDistanceToTravel = tennisBallTransform.position.y - aiHitTargetTransform.position.y;
		ballTimeInAirGoal = Mathf.Abs(totalDistanceToTravel / ballSpeedGoal);
		initBallXvelocity = -(-xDistanceToTravel - -sidespinForce * (ballTimeInAirGoal * ballTimeInAirGoal) / 2) / ballTimeInAirGoal;
		initBallZvelocity = zDistanceToTravel / ballTimeInAirGoal;
		initBallYvelocity = (-yDistanceToTravel - -(9.81f + topspinForce) * (ballTimeInAirGoal * ballTimeInAirGoal) / 2) / ballTimeInAirGoal;
		tennisBall.GetComponent<Rigidbody>().velocity = new Vector3(initBallXvelocity, initBallYvelocity, initBallZvelocity);
		matchController.ballHitVolume = Mathf.Clamp(ballSpeedGoal / 30, 0.4f, 1);
		audioFSM.Fsm.Event(audioReset);
		audioFSM.Fsm.Event(hitBallString);
		matchController.aiHitBall();
		StartCoroutine(createBallMarker());
		HutongGames.PlayMaker.Fsm.EventData.IntData = shotTypeIndex;
		aiStrategyFSM.SendEvent(checkStrategy);
		if (!(aiTransform.position.z <= 0))
		{
			baselineBackoffZ = 14;
		}
		else
		{
			baselineBackoffZ = -14;
		}
		courtCoverageFSM.Fsm.Event(courtCoverage);
		if (dropshotHit)
		{
			playerStrokeScript.getDropshot = true;
		}
		// Same handover order as hitBall: reset first, then give the player the ball and the turn.
		resetAI();
		playerStrokeScript.getInitialBallPosition();
		playerStrokeScript.initBallVelocityY = initBallYvelocity;
		playerStrokeScript.isPlayerTurn = true;
		isAIturn = false;
		isReturning = false;
	}

	/// <summary>
	/// Two-frame pulse of the practice stroke index.
	/// </summary>
	public virtual IEnumerator resetPracticeStroke()
	{
		yield return null;
		yield return null;
		anim.SetInteger(aiStrokeIndexParameter, 0);
	}

	/// <summary>
	/// Picks an end-of-point reaction animation from the excitement level and who won, sets
	/// reactionWaitTime, and starts the idle handshake in Update. It freezes locomotion animator
	/// updates and fades the prep layer.
	/// </summary>
	public virtual void pointEndReaction()
	{
		aiReacting = true;
		reactionWaitTime = 2;
		disableRacquetPrep = true;
		prepDisableCount = 0;
		prepCountMax = 10;
		aiLocomotionScript.disableAnimatorUpdates = true;
		// Excitement of 2 or less gives no emotional reaction; 3–4 gives one half the time; 5
		// always gives one, half the time treated as 4; higher always gives one.
		bool consider = false;
		int exciteLvl = matchController.exciteLevel;
		if (!(exciteLvl > 2))
		{
			consider = false;
		}
		else if (!(exciteLvl > 4))
		{
			if (!(UnityEngine.Random.value >= 0.5f))
			{
				consider = true;
			}
		}
		else if (exciteLvl == 5)
		{
			if (!(UnityEngine.Random.value >= 0.5f))
			{
				exciteLvl = 4;
			}
			consider = true;
		}
		else
		{
			consider = true;
		}
		if (matchController.nobodyWonPoint)
		{
			consider = false;
		}
		int considerResult = 0;
		// Won: apologies 201/202 after a let-cord winner, 304 for ordinary excitement, and 301–303
		// above 4.
		if (consider)
		{
			if (matchController.aiWonPoint)
			{
				if (matchController.aiHitLetCord)
				{
					considerResult = UnityEngine.Random.Range(0, 2);
				}
				else if (exciteLvl <= 4)
				{
					considerResult = 304;
				}
				else
				{
					considerResult = UnityEngine.Random.Range(301, 304);
				}
				if (considerResult == 301)
				{
					reactionWaitTime = 2.6f;
					reactionIndex = 301;
				}
				else if (considerResult == 302)
				{
					reactionWaitTime = 3;
					reactionIndex = 302;
				}
				else if (considerResult == 303)
				{
					reactionWaitTime = 3;
					reactionIndex = 303;
				}
				else if (considerResult == 304)
				{
					reactionWaitTime = 3;
					reactionIndex = 304;
				}
				else if (considerResult == 0)
				{
					reactionWaitTime = 3;
					reactionIndex = 201;
				}
				else if (considerResult == 1)
				{
					reactionWaitTime = 3;
					reactionIndex = 202;
				}
			}
			else
			{
				if (exciteLvl <= 4)
				{
					considerResult = UnityEngine.Random.Range(101, 105);
				}
				else
				{
					considerResult = UnityEngine.Random.Range(105, 107);
				}
				if (considerResult == 101)
				{
					reactionWaitTime = 2.6f;
					reactionIndex = 105;
				}
				else if (considerResult == 102)
				{
					reactionWaitTime = 3;
					reactionIndex = 102;
				}
				else if (considerResult == 103)
				{
					reactionWaitTime = 3;
					reactionIndex = 103;
				}
				else if (considerResult == 104)
				{
					reactionWaitTime = 3;
					reactionIndex = 104;
				}
				else if (considerResult == 105)
				{
					reactionWaitTime = 2.6f;
					reactionIndex = 101;
				}
				else if (considerResult == 106)
				{
					reactionWaitTime = 3;
					reactionIndex = 106;
				}
			}
		}
		else
		{
			if (matchController.aiHitLetCord && matchController.aiWonPoint)
			{
				considerResult = UnityEngine.Random.Range(0, 2);
			}
			else
			{
				considerResult = UnityEngine.Random.Range(203, 207);
				for (; considerResult == playerStrokeScript.reactionIndex; considerResult = UnityEngine.Random.Range(203, 207), considerResult++)
				{
				}
			}
			if (considerResult == 203)
			{
				reactionWaitTime = 3;
				reactionIndex = 203;
			}
			else if (considerResult == 204)
			{
				reactionWaitTime = 3;
				reactionIndex = 204;
			}
			else if (considerResult == 205)
			{
				reactionWaitTime = 3;
				reactionIndex = 205;
			}
			else if (considerResult == 206)
			{
				reactionWaitTime = 3;
				reactionIndex = 206;
			}
			else if (considerResult == 0)
			{
				reactionWaitTime = 3;
				reactionIndex = 201;
			}
			else if (considerResult == 1)
			{
				reactionWaitTime = 3;
				reactionIndex = 202;
			}
		}
		// Force idle if the AI is still in a stroke or running back, so the handshake can reach
		// Base Layer.idle.
		needIdle = true;
		aiLocomotionScript.needReactionIdle = true;
		baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
		if (baseLayerState.nameHash == forehandState || baseLayerState.nameHash == backhandState || baseLayerState.nameHash == forehandPutAwayState || baseLayerState.nameHash == twoHandBackhandState || baseLayerState.nameHash == forehandSliceState || baseLayerState.nameHash == backhandSliceState || baseLayerState.nameHash == forehandVolleyState || baseLayerState.nameHash == backhandVolleyState || baseLayerState.nameHash == forehandOverheadState || baseLayerState.nameHash == backhandOverheadState || baseLayerState.nameHash == runBackState)
		{
			anim.SetBool(forceIdleParameter, true);
		}
	}

	/// <summary>
	/// Chooses the next shot type and target point. Each rule may overwrite the one before: the
	/// topspin/slice split, the dropshot/lob chance, the drop volley near the net, the approach
	/// chance, the situational rules gated by obviousFactor, and serve-and-volley. The target x
	/// range and the depth range come next, and finally the hit flags and the strategy event.
	/// </summary>
	public virtual void nextStrategy()
	{
		inStrategy = true;
		bool isPowerShot = false;
		bool isClose = false;
		playerLastPosition = playerTransform.position;
		// Each rule makes its own Random.value draw, so the factors are independent chances.
		if (!(UnityEngine.Random.value >= topspinOrSlice))
		{
			shotTypeIndex = 1;
		}
		else
		{
			shotTypeIndex = 2;
		}
		if (!(UnityEngine.Random.value >= dropshotFactor))
		{
			shotTypeIndex = 3;
		}
		else if (!(UnityEngine.Random.value >= lobFactor))
		{
			shotTypeIndex = 4;
		}
		// Within 6 m of the net, a drop volley with probability dropVolleyFactor.
		if (!(Mathf.Abs(aiTransform.position.z) >= 6))
		{
			if (!(UnityEngine.Random.value >= dropVolleyFactor))
			{
				shotTypeIndex = 3;
			}
		}
		// Approach to the net: mostly a topspin or slice approach per chipOrTopspinApproach,
		// occasionally a dropshot. Each is a power shot and turns on netPlay.
		if (!(UnityEngine.Random.value >= playNetFactor))
		{
			if (!(UnityEngine.Random.value >= dropshotChargeFactor))
			{
				shotTypeIndex = 3;
				isPowerShot = true;
				netPlay = true;
			}
			else if (!(UnityEngine.Random.value >= chipOrTopspinApproach))
			{
				shotTypeIndex = 2;
				isPowerShot = true;
				netPlay = true;
			}
			else
			{
				shotTypeIndex = 1;
				isPowerShot = true;
				netPlay = true;
			}
		}
		// Situational rules: a player at the net is lobbed, a player far back gets a dropshot, a
		// wide player gets topspin, a player within 6.5 m gets a passing shot or lob, and an AI
		// near the net hits harder.
		if (!(UnityEngine.Random.value >= obviousFactor))
		{
			float checkClose = Mathf.Abs(playerTransform.position.z);
			float checkXpos = Mathf.Abs(playerTransform.position.x);
			if (!(checkClose >= 1.5f))
			{
				shotTypeIndex = 4;
			}
			if (!(checkClose <= 16.5f))
			{
				shotTypeIndex = 3;
			}
			if (!(checkXpos <= 3.2f))
			{
				shotTypeIndex = 1;
				isPowerShot = true;
			}
			if (!(checkClose >= 6.5f))
			{
				passingShot = true;
				if (!(UnityEngine.Random.value >= passOrLob))
				{
					shotTypeIndex = 1;
				}
				else
				{
					shotTypeIndex = 4;
				}
			}
			if (!(Mathf.Abs(aiTransform.position.z) >= 6.5f))
			{
				isPowerShot = true;
				if (shotTypeIndex == 2)
				{
					shotTypeIndex = 1;
				}
				if (!(checkClose <= 12))
				{
					shotTypeIndex = 3;
				}
			}
			if (outOfPosition && !startedStrokeAnim)
			{
				if (!(checkXpos <= 3))
				{
					shotTypeIndex = 1;
					isPowerShot = true;
				}
			}
			if (outOfPosition2 && !startedStrokeAnim)
			{
				if (!(checkXpos <= 3))
				{
					shotTypeIndex = 1;
					isPowerShot = true;
				}
				else
				{
					shotTypeIndex = 2;
				}
			}
		}
		// When serving, serve-and-volley with probability serveVolleyFactor, setting the depth to
		// 3 m from the net.
		if (isServing)
		{
			if (!(UnityEngine.Random.value >= serveVolleyFactor))
			{
				isClose = true;
				netPlay = true;
				if (!(aiTransform.position.z <= 0))
				{
					baselineBackoffZ = 3;
				}
				else
				{
					baselineBackoffZ = -3;
				}
			}
		}
		// Chance to stay at the net when already within 6 m.
		if (!netPlay)
		{
			if (!(UnityEngine.Random.value >= stayAtNetFactor))
			{
				if (!(Mathf.Abs(aiTransform.position.z) >= 6))
				{
					netPlay = true;
				}
			}
		}
		// Target depth on the player's half. Slices aim deeper than other shots, and passing shots
		// may land as short as 7 m.
		float passThreshPos = 2.7f;
		float passThreshNeg = -2.7f;
		float targetBack = -10.6f;
		float targetFront = -6;
		if (!(playerTransform.position.z >= 0))
		{
			if (shotTypeIndex == 2)
			{
				targetBack = -10.8f;
				targetFront = -9;
				if (passingShot)
				{
					targetFront = -7;
				}
			}
			else
			{
				targetBack = -10.8f;
				targetFront = -8;
				if (passingShot)
				{
					targetFront = -7;
				}
			}
		}
		else if (shotTypeIndex == 2)
		{
			targetBack = 9;
			targetFront = 10.8f;
			if (passingShot)
			{
				targetBack = 7;
			}
		}
		else
		{
			targetBack = 8;
			targetFront = 10.8f;
			if (passingShot)
			{
				targetBack = 7;
			}
		}
		// Passing shots aim at the side opposite the player's x. The two ends feed Random.Range
		// below.
		if (passingShot)
		{
			if (!(playerTransform.position.x >= 0))
			{
				passThreshPos = 3.5f;
				passThreshNeg = 4.1f;
			}
			else
			{
				passThreshPos = -3.5f;
				passThreshNeg = -2.1f;
			}
		}
		else if (!(UnityEngine.Random.value >= aimAwayFactor) && (!(Mathf.Abs(playerTransform.position.x) <= 2) && Mathf.Abs(aiTransform.position.x) < 2.5f) || isPowerShot)
		{
			if (!(playerTransform.position.x >= 0))
			{
				passThreshPos = 2.1f;
				passThreshNeg = 3.8f;
			}
			else
			{
				passThreshPos = -3.8f;
				passThreshNeg = -2.1f;
			}
		}
		else if (!(UnityEngine.Random.value >= crossCourtFactor))
		{
			if (!(aiTransform.position.x >= 0))
			{
				passThreshPos = 2.8f;
				passThreshNeg = 3.8f;
			}
			else
			{
				passThreshPos = -3.8f;
				passThreshNeg = -2.8f;
			}
		}
		else
		{
			passThreshPos = 1;
			passThreshNeg = -1;
		}
		// A dropshot target sits 1–3.5 m past the net on the side the target point is currently
		// on; dropshotSkill 1 uses the integer Range.
		if (shotTypeIndex == 3)
		{
			float nextX = UnityEngine.Random.Range(passThreshPos, passThreshNeg);
			aiHitTargetTransform.position = new Vector3(nextX, aiHitTargetTransform.position.y, aiHitTargetTransform.position.z);
			if (!(aiHitTargetTransform.position.z <= 0))
			{
				if (dropshotSkill == 0)
				{
					float nextZ = UnityEngine.Random.Range(1, 3.5f);
					aiHitTargetTransform.position = new Vector3(aiHitTargetTransform.position.x, aiHitTargetTransform.position.y, nextZ);
				}
				else if (dropshotSkill == 1)
				{
					int nextZ = UnityEngine.Random.Range(1, 2);
					aiHitTargetTransform.position = new Vector3(aiHitTargetTransform.position.x, aiHitTargetTransform.position.y, nextZ);
				}
			}
			else if (dropshotSkill == 0)
			{
				float nextZ = UnityEngine.Random.Range(-3.5f, -1);
				aiHitTargetTransform.position = new Vector3(aiHitTargetTransform.position.x, aiHitTargetTransform.position.y, nextZ);
			}
			else if (dropshotSkill == 1)
			{
				int nextZ = UnityEngine.Random.Range(-2, -1);
				aiHitTargetTransform.position = new Vector3(aiHitTargetTransform.position.x, aiHitTargetTransform.position.y, nextZ);
			}
		}
		else
		{
			float nextX = UnityEngine.Random.Range(passThreshPos, passThreshNeg);
			aiHitTargetTransform.position = new Vector3(nextX, aiHitTargetTransform.position.y, aiHitTargetTransform.position.z);
			float nextZ = UnityEngine.Random.Range(targetBack, targetFront);
			aiHitTargetTransform.position = new Vector3(aiHitTargetTransform.position.x, aiHitTargetTransform.position.y, nextZ);
		}
		// Exactly one hit flag follows shotTypeIndex. hitBall and getAccuracy branch on these
		// flags.
		flatHit = false;
		if (shotTypeIndex == 1)
		{
			topspinHit = true;
			sliceHit = false;
			dropshotHit = false;
			lobHit = false;
		}
		else if (shotTypeIndex == 2)
		{
			topspinHit = false;
			sliceHit = true;
			dropshotHit = false;
			lobHit = false;
		}
		else if (shotTypeIndex == 3)
		{
			topspinHit = false;
			sliceHit = false;
			dropshotHit = true;
			lobHit = false;
		}
		else if (shotTypeIndex == 4)
		{
			topspinHit = false;
			sliceHit = false;
			lobHit = true;
			dropshotHit = false;
		}
		// The shot type travels as event IntData, so it is set just before the event is sent.
		HutongGames.PlayMaker.Fsm.EventData.IntData = shotTypeIndex;
		aiStrategyFSM.SendEvent(simpleHit);
	}

	public virtual void debug()
	{
	}

	public virtual void Main()
	{
	}
}
