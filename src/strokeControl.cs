/*
 * Drives the human player's strokes in a tennis match, from reading the incoming ball to launching
 * the return and handing play to the AI stroke script. Awake and Start cache scene objects and
 * difficulty settings, and registerPlayer must run before the animator-driven logic, since it
 * binds the Animator and hashes every parameter, state and transition name. Each frame, Update
 * watches the animator to detect when a stroke begins and chooses a stroke index from the time to
 * impact. It turns button presses into a hit type, keeps the run and aim targets updated, and
 * resets state when a stroke ends. FixedUpdate computes timeToImpact from the ball's rigidbody
 * velocity. hitBall then combines getPower and getAccuracy with spin forces to solve the ball's
 * launch velocity and passes the turn to aiStrokeControl.
 */
using UnityEngine;
using System.Collections;

public class strokeControl : MonoBehaviour
{

	/// <summary>
	/// Sets default tuning values. Unity writes serialized inspector values into public fields
	/// after construction, so public fields such as wingSpan or the skills can end up different
	/// from these numbers, while private fields keep them.
	/// </summary>
	public strokeControl ()
	{
		// Margins kept inside the back line and side lines when aimTarget clamps the aim point.
		// offsetToSideLine is changed to 0.25 in aimTarget for passing shots.
		offsetToBackLine = 1;
		offsetToSideLine = 1;
		// Lateral distance from the ball's path to the player's body at which the racquet meets
		// the ball. setRunTarget and getImpactDistance offset the player by it, and the high-get
		// and overhead match targets use half of it.
		wingSpan = 0.8f;

		// Impact height that splits normal strokes from high strokes. Balls predicted above it get
		// the 106/406 stroke index, and the lob-get position is solved for the moment the ball
		// falls back to it.
		optimalHighBallHeight = 2.1f;

		maxJumpBoost = 0.3f;

		overheadPowerBoost = 1.25f;

		// Fallback slopes used when the ball-to-target line is horizontal or NaN. Each of
		// setRunTarget, selectSide and getImpactDistance keeps its own copy, and starting at 1
		// gives a usable value before any valid slope has been seen.
		lastSlope = 1;
		lastSlope_side = 1;
		lastSlope_impact = 1;

		// Thresholds in seconds on timeToImpact. Below 0.32 s Update picks a short stroke index
		// (103/104/403/404). The 0.46 to 0.5 s window picks a full groundstroke, and strokeTimer
		// uses the same values to decide when a stroke may connect.
		Short_Stroke = 0.32f;
		Long_Stroke = 0.5f;

		// Multiplier on the random scatter range for accuracy skill level 1. With baseXaccuracy
		// 1.05, for example, the x scatter narrows from ±1.05 to ±0.84.
		accuracyGain = 0.8f;
		// Target ball speed. getPower overwrites it before every hit, and hitBall then scales it
		// by stroke type and position and uses it to derive the flight time.
		ballSpeedGoal = 10;

		twoHandBackhand = true;
		isRightHanded = true;

		// Skill flags compared against 0, 1 or 2 in hitBall, getAccuracy and getPower. A value
		// that matches no branch leaves the unskilled defaults, or zero scatter in getAccuracy.
		netAwarenessSkill = 1;
		topspinSkill_fh = 1;
		topspinSkill_bh = 1;
		overheadSkill = 1;
		lobSkill = 1;
		dropshotSkill = 1;
		returnSkill = 1;
		
	}

	/// <summary>
	/// Animator of the player object, assigned only in registerPlayer. Most of Update dereferences
	/// it, so the class must not update before registration when a reaction or turn flag is set.
	/// </summary>
	private Animator anim;

	private GameObject playerObject;
	private Transform playerTransform;
	private Transform aiTransform;
	private Transform rightWristTransform;
	private Transform leftWristTransform;
	private Transform playerRacquetTransform;
	private Transform playerForwardTransform;

	private Transform runTargetTransform;
	public GameObject tennisBall;
	private Transform tennisBallTransform;
	private Transform aiHitTargetTransform;

	/// <summary>
	/// Collider that FixedUpdate keeps centred on the player. Its local scale gives the hit
	/// window's height and width used by the strokeTimer proximity check.
	/// </summary>
	public Transform playerHitColliderTransform;

	private GameObject powerMeterGO;
	private ParticleSystem strokePowerMeter;
	private string powerMeter;
	/// <summary>
	/// Seconds since the first frame after a stroke button press, counted in Update while allowHit
	/// is set. getPower multiplies it into ball speed, and the timing feedback in hitBall grades
	/// it.
	/// </summary>
	public float strokeMeterTimer;

	public Transform lookAtMe;

	private PlayMakerFSM audioFSM;

	public PlayMakerFSM resetFSM;
	private PlayMakerFSM pressTimingFSM;
	private PlayMakerFSM assetControlFSM;

	private locomotionControlTwo locomotionScript;
	private aiStrokeControl aiStrokeScript;
	private AnimatorIKControl IKscript;

	private matchControlScript matchController;

	private smoothCameraFollow cameraController;

	/// <summary>
	/// Seconds until the ball reaches the player's z, recomputed every physics step. The value 100
	/// is the "not approaching" value, written whenever the ball moves away or tracking restarts.
	/// </summary>
	public float timeToImpact;

	private float ballVelocityZ;
	private float ballVelocityX;
	private float ballVelocityY;
	
	public float analogX;
	public float analogY;

	/// <summary>
	/// Ball position recorded by getInitialBallPosition at the start of the incoming flight.
	/// getImpactHeight projects its pre-bounce trajectory from this point.
	/// </summary>
	public Vector3 initialBallPosition;
	private float offsetToBackLine;
	private float offsetToSideLine;

	/// <summary>
	/// Ring buffer of recent aim samples that aimTarget averages to smooth the stick. It must have
	/// at least one element, because aimTarget writes into index aimArrayCount.
	/// </summary>
	public Vector2[] aimArray;
	private int aimArrayLength;
	private int aimArrayCount;
	private Vector2 aimAverage;




	/// <summary>
	/// Signed lateral error between the player's x and the ideal hitting x, set by
	/// getImpactDistance. It selects stroke variants, IK holds, root matching and speed and
	/// accuracy penalties through thresholds such as 0.6, 0.9, 1.2, 2.4, 2.5 and 3.
	/// </summary>
	private float impactDistance;
	private float impactHeight;
	/// <summary>
	/// Vertical launch speed of the incoming ball, written by the AI side when it hits.
	/// getImpactHeight uses it to project the ball's arc before the bounce.
	/// </summary>
	public float initBallVelocityY;

	private float timeSinceHit;
	private float doubleTapTimer;

	private float distanceToBall;
	
	private string malePowerHits1;
	private string audioReset;
	private string hitBallString;

	private string latePress;
	private string goodPress;
	private string perfectPress;

	private string lobPress;
	private string dropshotPress;

	private float directionToDropshot;

	private float hitColliderHeight;
	private float hitColliderWidth;

	public float wingSpan;
	/// <summary>
	/// Player position when a stroke transition was detected. It is stored on each stroke start.
	/// </summary>
	private Vector3 startedAnimPosition;

	public float optimalHighBallHeight;

	public RuntimeAnimatorController resetController;
	public RuntimeAnimatorController playerController;

	public float maxJumpBoost;
	public float overheadPowerBoost;


	private Vector3 lastBallPos;

	private float strokeTimer;


	private Vector3 runTargetPosition;
	/// <summary>
	/// Ring buffer of raw run targets. setRunTarget averages it into runTargetTransform, so a
	/// single noisy frame moves the target by only one slot's share.
	/// </summary>
	public Vector3[] runTargetArray;
	private int runTargetArrayLength;
	private int runTargetArrayCount;
	/// <summary>
	/// Latest unsmoothed run target. Animator.MatchTarget pulls the root's x toward it during
	/// strokes, and a reaction sets it to the player's current x.
	/// </summary>
	private Vector3 runTargetMatchPosition;

	private float lastSlope;
	private float lastSlope_side;
	private float lastSlope_impact;

	/// <summary>
	/// X coordinate where the incoming ball entered the player's half. During dropshot and net-cord
	/// gets, selectSide and getImpactDistance draw the ball's line from (ballCrossingX, 0) at the
	/// net instead of from the ball's current position.
	/// </summary>
	private float ballCrossingX;
	private bool gotBallCrossingX;

	/// <summary>
	/// See the constructor. Both are compared with timeToImpact in Update and with strokeTimer in
	/// the proximity hit check.
	/// </summary>
	private float Short_Stroke;
	private float Long_Stroke;

	public float reactionWaitTime;
	public int reactionIndex;

	
	/// <summary>
	/// Half-ranges of the random landing-point scatter, set from difficulty in Start. Z is always
	/// twice X.
	/// </summary>
	private float baseXaccuracy;
	private float baseZaccuracy;
	private float accuracyGain;
	
	private int matchIndex;

	public float ballSpeedGoal;


	/// <summary>
	/// Offsets from the ball to the aim point along each axis, filled in hitBall just before the
	/// launch velocity is solved. The y offset is ball minus target, the reverse of x and z.
	/// </summary>
	private float zDistanceToTravel;
	private float xDistanceToTravel;
	private float yDistanceToTravel;
	private Transform ballTargetTransform;


	
	private float initBallXvelocity;
	private float initBallYvelocity;
	private float initBallZvelocity;

	/// <summary>
	/// Flight time the launch velocity is solved for, equal to distance divided by ballSpeedGoal.
	/// Net awareness may lengthen it.
	/// </summary>
	private float ballTimeInAirGoal;

	/// <summary>
	/// Spin amounts chosen per hit. topspin and slice become vertical constant forces, and sidespin
	/// becomes the lateral force after scaling in hitBall.
	/// </summary>
	private float topspin;
	private float slice;
	private float sidespin;

	private bool flatHit;
	private bool topspinHit;
	private bool sliceHit;
	private bool dropshotHit;

	/// <summary>
	/// Double-tap detectors. After a slice (or topspin) press, Update counts time while the button
	/// is up, and a second press within 0.35 s converts the hit to a dropshot (or lob).
	/// </summary>
	private int dropshotTapCount;
	private float dropshotTapTimer;

	private bool lobHit;
	private int lobTapCount;
	private float lobTapTimer;

	/// <summary>
	/// Bounce count copied from the match controller. On returns, hitBall requires exactly one
	/// bounce.
	/// </summary>
	private int numBounces;
	private Vector3 secondBouncePosition;
	private bool secondBounceCalced;

	/// <summary>
	/// Z position where the player should meet a lob at optimalHighBallHeight, computed once per
	/// ball by optimalLobGetPosition.
	/// </summary>
	private float lobGetInAirZpos;
	private float lobGetAfterBounceZpos;




	/// <summary>
	/// Holds the Animator hash of "strokeIndex" once registerPlayer runs. The stroke, practice and
	/// reset code writes stroke numbers such as 101 or 404 through it.
	/// </summary>
	public int playerStrokeIndexParameter;
	/// <summary>
	/// Stroke number the animator actually received, captured by resetStroke one frame after a
	/// stroke starts. It selects the speed, spin, accuracy and timing-feedback branches in hitBall.
	/// resetPlayer clears it to 0.
	/// </summary>
	private int playerLastStroke;
	private int prepIndexParameter;
	private int impactDistanceParameter;
	private int impactHeightParameter;
	private int dropshotDirectionParameter;



	/// <summary>
	/// Hashes of the AnyState entry transitions into each stroke. Seeing any of them in Update is
	/// how a stroke start is detected.
	/// </summary>
	private int forehandTransition;
	private int forehandSliceTransition;
	private int forehandPutAwayTransition;
	private int forehandVolleyTransition;
	private int forehandHighGetTransition;
	private int forehandDropshotGetTransition;
	private int forehandOverheadTransition;

	private int backhandTransition;
	private int backhandVolleyTransition;
	private int backhandHighGetTransition;
	private int backhandDropshotGetTransition;
	private int backhandOverheadTransition;
	private int backhandTwoHandTransition;

	private int backhandSliceTransition;


	/// <summary>
	/// Hashes of each stroke's transition back to idle. Update uses them to clear prep and IK and
	/// to re-arm tracking if it is still the player's turn.
	/// </summary>
	private int forehandEndTransition;
	private int forehandPutAwayEndTransition;
	private int backhandEndTransition;
	private int forehandVolleyEndTransition;
	private int backhandVolleyEndTransition;
	private int forehandHighGetEndTransition;
	private int backhandHighGetEndTransition;
	private int forehandDropshotGetEndTransition;
	private int backhandDropshotGetEndTransition;
	private int forehandOverheadEndTransition;
	private int backhandOverheadEndTransition;
	private int backhandTwoHandEndTransition;
	private int forehandSliceEndTransition;
	private int backhandSliceEndTransition;

	private int forehandStretchEndTransition;
	private int backhandStretchEndTransition;

	private int forehandStretchVolleyEndTransition;
	private int backhandStretchVolleyEndTransition;

	private AnimatorTransitionInfo baseLayerCurrentTransition;
	private AnimatorStateInfo baseLayerState;


	/// <summary>
	/// Full-path state hashes, matched in Update to pick the root-matching rule per stroke family
	/// and in the reaction methods to force idle.
	/// </summary>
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


	private int forceIdleParameter;
	private int wrongFootLeftState;
	private int wrongFootRightState;
	private int wrongFootLeftStartTransition;
	private int wrongFootRightStartTransition;




	private int reactionIndexParameter;

	/// <summary>
	/// Hashes of the reaction entry transitions. Seeing any of them tells Update that the requested
	/// reaction has begun, so reactionIndex can be cleared.
	/// </summary>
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
	private int reactionTransition310;

	private int idleState;
	private int runBackState;


	public GameObject debugOnScreen;
	public GameObject debugOnScreen2;
	public GameObject debugOnScreen3;





	/// <summary>
	/// True while the incoming ball is the player's to play. hitBall and idlePlayer set it false,
	/// and the end-of-stroke handling and netCord set it true.
	/// </summary>
	public bool isPlayerTurn;
	private bool isForehand;

	public bool flatButtonPressed;
	public bool topspinButtonPressed;
	public bool sliceButtonPressed;


	/// <summary>
	/// Set once a stroke entry transition is seen and cleared by quitStrokeAnim, assignBall and
	/// hitBall. While set, Update stops picking stroke indices and starts root matching.
	/// </summary>
	private bool startedStrokeAnim;
	/// <summary>
	/// Set on the first frame with allowHit, after locomotion's strokeOverride is turned on.
	/// Afterwards the run target only updates during dropshot gets or before the stroke animation.
	/// </summary>
	private bool lockedIn;
	private bool enabledPrepAnim;
	private bool allowHit;
	/// <summary>
	/// Stops the stroke index from being chosen more than once per approach. resetStroke,
	/// resetPlayer and the end-of-stroke handling clear it.
	/// </summary>
	private bool strokeSet;
	/// <summary>
	/// Volley_Check makes the volley-only decision happen once. Volley_Only then suppresses the
	/// full groundstroke window.
	/// </summary>
	private bool Volley_Check;
	private bool Volley_Only;
	private bool createdStrokeMeter;


	public bool twoHandBackhand;

	/// <summary>
	/// Requests a per-frame fade of animator layer 1 to zero over prepCountMax frames.
	/// </summary>
	private bool disableRacquetPrep;
	private int prepDisableCount;
	private float prepCountMax;


	/// <summary>
	/// Marks the incoming ball as a dropshot or net-cord situation that needs a special get. Other
	/// code sets it, and netCord does too. useDropshotGet becomes true once checkDropshotGet sees
	/// the ball near its second bounce or low and falling.
	/// </summary>
	public bool getDropshot;
	public bool useDropshotGet;

	public bool isRightHanded;

	private bool calledMediumIK;

	private bool isLob;
	private bool overheadOnAlert;


	private bool lobGetPositionDone;

	/// <summary>
	/// Set by preventStrokeCheck when the ball can no longer be played or is going out. It blocks
	/// stroke selection and hitBall until resetPlayer.
	/// </summary>
	private bool preventStrokeCall;

	private bool strokeTimerEnabled;



	/// <summary>
	/// Whether a point is in play. Root matching only runs during a point, and practice swings only
	/// run outside one.
	/// </summary>
	public bool pointOn;

	/// <summary>
	/// True for the return of serve. It unlocks the practice swings and gives the return its bounce
	/// rule and pace-based power limits.
	/// </summary>
	public bool isReturning;
	private bool needReaction;
	private bool needIdle;
	private bool playerRegistered;

	private bool lookRight;
	private bool lookAtAI;

	/// <summary>
	/// Set after selectSide and getImpactDistance have run at least once for this ball. The
	/// stroke-selection branch waits for it.
	/// </summary>
	private bool gotOneCalc;

	/// <summary>
	/// Makes accuracy and power use passing-shot rules and narrows aim to the side lines. aimTarget
	/// sets it when the AI is within 6 units of the net, and it stays set until resetPlayer.
	/// </summary>
	public bool needPassingShot;

	public bool outOfPosition;


	//SKILLS

	public int netAwarenessSkill;
	public int topspinSkill_fh;
	public int topspinSkill_bh;
	public int overheadSkill;
	public int lobSkill;
	public int dropshotSkill;
	public int returnSkill;
	public int accuracySkill_fh;
	public int accuracySkill_bh;
	public int accuracySkill_overhead;
	public int accuracySkill_volley;
	public int accuracySkill_lunge;
	public int accuracySkill_dropshot;
	public int accuracySkill_lob;
	public int accuracySkill_defense;
	public int powerHandlingSkill;
	public int powerSkill_fh;
	public int powerSkill_bh;
	public int passingShotSkill;
	public int powerSkill_volley;

	private int difficultyIndex;
	private int gameLevelIndex;
	private int tournamentRoundIndex;


	
/// <summary>
/// Looks up scene objects by tag. FindWithTag returns null when no object carries the tag, so any
/// missing tag here throws when .transform or GetComponent is used. ToString on the literals
/// returns the same text, and these fields only cache FSM event names.
/// </summary>
void Awake ()
	{
		audioFSM = GameObject.FindWithTag("audioHits").GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;

		malePowerHits1 = "malePowerHits1".ToString ();
		audioReset = "audioReset".ToString ();
		hitBallString = "hitBall".ToString ();

		latePress = "latePress".ToString ();
		goodPress = "goodPress".ToString ();
		perfectPress = "perfectPress".ToString ();

		lobPress = "lobPress".ToString ();
		dropshotPress = "dropshotPress".ToString ();

		powerMeter = "powerMeterPS".ToString ();

		runTargetTransform = GameObject.FindWithTag("runTarget").transform;
		aiHitTargetTransform = GameObject.FindWithTag("aiHitTarget").transform;
		ballTargetTransform = GameObject.FindWithTag("playerHitTarget").transform;
		playerForwardTransform = GameObject.FindWithTag("playerForward").transform;

		lookAtMe = GameObject.FindWithTag("lookAtMe").transform;


		assetControlFSM = GameObject.FindWithTag("assetControl").GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;

		locomotionScript = GameObject.FindWithTag("playerLocomotion").GetComponent(typeof(locomotionControlTwo)) as locomotionControlTwo;

		aiStrokeScript = GameObject.FindWithTag("aiStrokes").GetComponent(typeof(aiStrokeControl)) as aiStrokeControl;

		matchController = GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript)) as matchControlScript;

		cameraController = GameObject.FindWithTag("MainCamera").GetComponent(typeof(smoothCameraFollow)) as smoothCameraFollow;

		
	}

	// Use this for initialization
	void Start ()
	{
		// The debug objects and the hit collider are found here rather than in Awake. The
		// collider's scale is sampled once, so resizing it later does not change the hit window.
		debugOnScreen = GameObject.FindWithTag("debug1");
		debugOnScreen2 = GameObject.FindWithTag("debug2");
		debugOnScreen3 = GameObject.FindWithTag("debug3");



	playerHitColliderTransform = GameObject.FindWithTag("playerHitCollider").transform;
	hitColliderHeight = playerHitColliderTransform.localScale.y;
	hitColliderWidth = playerHitColliderTransform.localScale.x;


	// Lengths are cached from the inspector arrays. Both arrays must be non-empty for the ring
	// buffers in setRunTarget and aimTarget.
	aimArrayLength = aimArray.Length;

	runTargetArrayLength = runTargetArray.Length;

		difficultyIndex = PlayerPrefs.GetInt("difficultyIndex");

		// Difficulty index from player prefs sets the landing scatter. For example, index 1 gives
		// ±1.05 in x and ±2.1 in z. Any other index leaves both at 0, so shots land without
		// scatter unless the matchIndex rule below applies.
		if (difficultyIndex == 0)
		{
			baseXaccuracy = 0.9f;
			baseZaccuracy = 2*baseXaccuracy;
		}

		if (difficultyIndex == 1)
		{
			baseXaccuracy = 1.05f;
			baseZaccuracy = 2*baseXaccuracy;
		}

		if (difficultyIndex == 2)
		{
			baseXaccuracy = 1.2f;
			baseZaccuracy = 2*baseXaccuracy;
		}

		// A matchIndex of 1000 or more overrides difficulty with the narrowest scatter.
		if (PlayerPrefs.GetInt("matchIndex") >= 1000 )
		{
			baseXaccuracy = 0.9f;
			baseZaccuracy = 2*baseXaccuracy;
		}

		gameLevelIndex = PlayerPrefs.GetInt("player1gameLevel");

		matchIndex = PlayerPrefs.GetInt("matchIndex");

		tournamentRoundIndex = PlayerPrefs.GetInt("player1currentRound");

		// A matchIndex of 10 or below forces gameLevelIndex to 3, which unlocks both the lob
		// double-tap (level 1 or more) and the dropshot double-tap (level 3 or more).
		if (matchIndex <= 10) gameLevelIndex = 3;
	}

	/// <summary>
	/// Runs in this order each frame: the reaction sequence, the prep-layer fade, the IK blend-out,
	/// practice swings, then for the player's turn stroke detection, stroke selection, root
	/// matching, button handling, run and aim updates, and the timed proximity hit. End-of-stroke
	/// handling runs last.
	/// </summary>
	void Update ()
	{

		// A reaction is requested in two stages. First the player is held until the animator
		// reaches idle. The look target is then placed to one side or toward the AI, mirrored for
		// the player's half, and reactionIndex is set on the animator.
		if (needIdle)
		{
			locomotionScript.needReactionIdle = true;
			baseLayerState = anim.GetCurrentAnimatorStateInfo(0);

			if(baseLayerState.nameHash == idleState)
			{

				needIdle = false;
				needReaction = true;
				runTargetMatchPosition.x = playerTransform.position.x;

				// The look positions are mirrored between halves, so "right" stays relative to the
				// player's facing on either side of the net.
				if (playerTransform.position.z < 0)
				{
					if (!lookAtAI)
					{
						if (lookRight)
						{
							lookAtMe.position = new Vector3(30,5,0);
						}
						else
						{
							lookAtMe.position = new Vector3(-30,5,0);
						}
					}
					else
					{
						lookAtMe.position = new Vector3(10,0,0);
					}
				}

				
				if (playerTransform.position.z > 0)
				{
					if (!lookAtAI)
					{
						if (lookRight)
						{
							lookAtMe.position = new Vector3(-30,5,0);
						}
						else
						{
							lookAtMe.position = new Vector3(30,5,0);
						}
					}
					else
					{
						lookAtMe.position = new Vector3(-10,0,0);
					}
				}
	
				IKscript.setLookPosition(lookAtMe);
				anim.SetInteger(reactionIndexParameter, reactionIndex);

				locomotionScript.needReactionIdle = false;
				anim.SetBool(forceIdleParameter, false);
			}

		}

		else if (needReaction)
		{

			// Once any reaction transition is active, the index is zeroed so the animator does not
			// start the reaction again, and locomotion's direction parameter is refreshed.
			baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

			if (baseLayerCurrentTransition.nameHash == reactionTransition101 || baseLayerCurrentTransition.nameHash == reactionTransition102 || baseLayerCurrentTransition.nameHash == reactionTransition103 || baseLayerCurrentTransition.nameHash == reactionTransition104 || baseLayerCurrentTransition.nameHash == reactionTransition105 || baseLayerCurrentTransition.nameHash == reactionTransition106 || baseLayerCurrentTransition.nameHash == reactionTransition107 || baseLayerCurrentTransition.nameHash == reactionTransition201 || baseLayerCurrentTransition.nameHash == reactionTransition202 || baseLayerCurrentTransition.nameHash == reactionTransition203 || baseLayerCurrentTransition.nameHash == reactionTransition204 || baseLayerCurrentTransition.nameHash == reactionTransition205 ||baseLayerCurrentTransition.nameHash == reactionTransition301 || baseLayerCurrentTransition.nameHash == reactionTransition302 || baseLayerCurrentTransition.nameHash == reactionTransition303 || baseLayerCurrentTransition.nameHash == reactionTransition304 || baseLayerCurrentTransition.nameHash == reactionTransition310)
			{
				if(anim.isMatchingTarget) anim.InterruptMatchTarget(false);
				locomotionScript.updateDirectionParameter();
				anim.SetInteger(reactionIndexParameter, 0);
				needIdle = false;
				needReaction = false;


			}
		}

		// Fades layer 1 linearly by frame count, not time. With prepCountMax 10, the weight goes
		// 0.9, 0.8, and so on down to 0 by the tenth frame, and the eleventh frame ends the fade.
		if (disableRacquetPrep)
		{
			prepDisableCount++;

			if (prepDisableCount <= prepCountMax)
			{
				anim.SetLayerWeight(1, 1 - ((float)prepDisableCount/prepCountMax));
			}

			else
			{
				anim.SetLayerWeight(1, 0);
				disableRacquetPrep = false;
				
			}
		}

		// Any active IK is blended out once the ball has travelled past the player, that is,
		// further from the net than the player's z on the player's half.
		if (tennisBallTransform != null)
		{
			if (IKscript.enableIK || IKscript.mediumHoldIK || IKscript.holdIK)
			{
				if (playerTransform.position.z < 0)
				{
					if (tennisBallTransform.position.z < playerTransform.position.z)
					{
						IKscript.blendOutIK();
					}
				}

				else
				{
					if (tennisBallTransform.position.z > playerTransform.position.z)
					{
						IKscript.blendOutIK();
					}
				}
			}
		}

		// Outside a point, before a return, stroke buttons play practice swings: 1001 for topspin,
		// and 1002 or 1003 for slice depending on twoHandBackhand. The index is cleared a frame
		// later so each press triggers one swing.
		if(!pointOn && !isPlayerTurn && isReturning)
		{
			if (topspinButtonPressed)
			{
				if (isRightHanded)
				{
					anim.SetInteger(playerStrokeIndexParameter, 1001);
					StartCoroutine(resetPracticeStroke());
				}
				else
				{
					anim.SetInteger(playerStrokeIndexParameter, 1001);
					
					StartCoroutine(resetPracticeStroke());
				}
			}

			else if (sliceButtonPressed)
			{
				if (isRightHanded)
				{
					if (!twoHandBackhand) anim.SetInteger(playerStrokeIndexParameter, 1002);
					else anim.SetInteger(playerStrokeIndexParameter, 1003);
					StartCoroutine(resetPracticeStroke());
				}
				else
				{
					if (!twoHandBackhand) anim.SetInteger(playerStrokeIndexParameter, 1002);
					else anim.SetInteger(playerStrokeIndexParameter, 1003);
					
					StartCoroutine(resetPracticeStroke());
				}
			}
		}

		if (isPlayerTurn)
		{

			if(!preventStrokeCall)
			{
				if(tennisBallTransform != null) preventStrokeCheck();
			}

			// In matchIndex 1009 and 1010, locomotion control returns to the player once the
			// ball's z is more than 3 below the player's z.
			if (matchIndex == 1009 || matchIndex == 1010)
			{
				if (tennisBallTransform != null)
				{
					if (tennisBallTransform.position.z < playerTransform.position.z - 3) locomotionScript.strokeOverride = false;
				}
			}

			if(!startedStrokeAnim && allowHit && !preventStrokeCall)
			{
				// Stroke starts are only detected after a button press has set allowHit and while
				// the stroke is still allowed.
				baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);

				//FH CHECK
				if (baseLayerCurrentTransition.nameHash == forehandTransition || baseLayerCurrentTransition.nameHash == forehandPutAwayTransition || baseLayerCurrentTransition.nameHash == forehandSliceTransition || baseLayerCurrentTransition.nameHash == forehandVolleyTransition || baseLayerCurrentTransition.nameHash == forehandHighGetTransition || baseLayerCurrentTransition.nameHash == forehandDropshotGetTransition || baseLayerCurrentTransition.nameHash == forehandOverheadTransition)
				{
					// Entering a forehand stroke fixes the side, starts the prep-layer fade (10
					// frames if impact is still more than 0.32 s away, else 2), and freezes
					// locomotion. resetStroke then latches the chosen index.
					isForehand = true;
					startedAnimPosition = playerTransform.position;
					
					disableRacquetPrep = true;
					prepDisableCount = 0;
					if (timeToImpact > Short_Stroke) prepCountMax = 10;
					else prepCountMax = 2;


					enabledPrepAnim = false;
					startedStrokeAnim = true;

					anim.SetFloat(impactDistanceParameter, impactDistance);
					StartCoroutine(resetStroke());

					stopLocomotion();
					
					debug();
					

					// During a dropshot get, strokeTimer starts so hitBall can be triggered by the
					// proximity check further down.
					if (getDropshot)
					{
						strokeTimerEnabled = true;
						strokeTimer = 0;
					}

					// Any match target left over from a reaction or the previous stroke is
					// cancelled, so it cannot fight the new stroke's root motion.
					if(anim.isMatchingTarget) anim.InterruptMatchTarget(false);
				}

				//BH CHECK
				else if (baseLayerCurrentTransition.nameHash == backhandTransition || baseLayerCurrentTransition.nameHash == backhandVolleyTransition || baseLayerCurrentTransition.nameHash == backhandHighGetTransition || baseLayerCurrentTransition.nameHash == backhandDropshotGetTransition || baseLayerCurrentTransition.nameHash == backhandOverheadTransition || baseLayerCurrentTransition.nameHash == backhandTwoHandTransition || baseLayerCurrentTransition.nameHash == backhandSliceTransition)
				{
					// Same bookkeeping as the forehand branch, with the side marked as backhand.
					isForehand = false;
					startedAnimPosition = playerTransform.position;

					disableRacquetPrep = true;
					prepDisableCount = 0;
					if (timeToImpact > Short_Stroke) prepCountMax = 10;
					else prepCountMax = 2;

					enabledPrepAnim = false;
					startedStrokeAnim = true;
					
					anim.SetFloat(impactDistanceParameter, impactDistance);
					StartCoroutine(resetStroke());
					
					
					stopLocomotion();
					debug();
					
					if (getDropshot)
					{
						strokeTimerEnabled = true;
						strokeTimer = 0;
					}

					if(anim.isMatchingTarget) anim.InterruptMatchTarget(false);
				}

				
				else if(!startedStrokeAnim && gotOneCalc) 
				{
					
					// No entry transition has been seen yet, so the stroke index is chosen here,
					// at most once while strokeSet is false. Which branch is used depends on how
					// close impact is.
					baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
					
					bool isWrongFooting = false;
					// Wrong-footing is detected from either the wrong-foot states or the
					// transitions into them. It blocks the full groundstroke window.
					if(baseLayerState.nameHash == wrongFootLeftState || baseLayerState.nameHash == wrongFootRightState || baseLayerCurrentTransition.nameHash == wrongFootLeftStartTransition || baseLayerCurrentTransition.nameHash == wrongFootRightStartTransition) isWrongFooting = true;

					// The volley-only decision is made on the first check for this ball. If impact
					// is under 1 s away and the player is within 7 units of the net, the full
					// groundstroke window is skipped for the rest of the approach.
					if(!Volley_Check)
					{
						if(timeToImpact < 1)
						{
							if(Mathf.Abs(playerTransform.position.z) < 7)
							{
								Volley_Only = true;
							}
						}
						
						Volley_Check = true;
					}
					
					if(!strokeSet)
					{
						// Short strokes happen inside 0.32 s. A forehand with the ball predicted
						// above 2.4 (optimalHighBallHeight + 0.3) and impactDistance under 1 gets
						// 104 with held IK and a power grunt, and otherwise 103. The backhand
						// mirrors this with impactDistance over -1, giving 404 or 403.
						if(timeToImpact < Short_Stroke)
						{
							bool playedPowerHit = false;

							getImpactHeight(timeToImpact);
							
							if(isForehand)
							{
								if(impactHeight > optimalHighBallHeight + 0.3f && impactDistance < 1)
								{
									anim.SetInteger(playerStrokeIndexParameter, 104);
									IKscript.ikBlendCount = 0;
									IKscript.holdIK = true;
									
									audioFSM.Fsm.Event (malePowerHits1);
									playedPowerHit = true;
									
								}
								else
								{
									anim.SetInteger(playerStrokeIndexParameter, 103);
								}
							}
							
							else
							{
								if(impactHeight > optimalHighBallHeight + 0.3f && impactDistance > -1)
								{
									anim.SetInteger(playerStrokeIndexParameter, 404);
									IKscript.ikBlendCount = 0;
									IKscript.holdIK = true;
									
									audioFSM.Fsm.Event (malePowerHits1);
									playedPowerHit = true;
									
								}
								else
								{
									anim.SetInteger(playerStrokeIndexParameter, 403);
								}
							}
							
							// Reaches wider than 1.2 hold medium IK. The grunt is played here only
							// if the high-ball branch has not already played it.
							if(Mathf.Abs(impactDistance) > 1.2f)
							{
								IKscript.mediumHoldIK = true;
								if (!playedPowerHit) audioFSM.Fsm.Event (malePowerHits1);
								
							}
							
							anim.SetFloat(impactDistanceParameter, impactDistance);
							
							anim.SetFloat(impactHeightParameter, impactHeight);
							
							
							stopLocomotion();
							
							strokeSet = true;
						}
						
						else if(timeToImpact < Long_Stroke && getDropshot && useDropshotGet)
						{
							// Dropshot gets are chosen anywhere below 0.5 s once useDropshotGet is
							// set, giving 107 or 407. The inner checks repeat the outer condition.
							getImpactHeight(timeToImpact);
							
							if(isForehand)
							{
								if( getDropshot && useDropshotGet)
								{
									anim.SetInteger(playerStrokeIndexParameter, 107);
									
									IKscript.ikBlendCount = 0;
									IKscript.holdIK = true;
									audioFSM.Fsm.Event (malePowerHits1);
								}
							}
							
							else
							{
								if( getDropshot && useDropshotGet)
								{
									anim.SetInteger(playerStrokeIndexParameter, 407);
									
									IKscript.ikBlendCount = 0;
									IKscript.holdIK = true;
									audioFSM.Fsm.Event (malePowerHits1);
								}
							}
							

							anim.SetFloat(impactDistanceParameter, impactDistance);
							
							anim.SetFloat(impactHeightParameter, impactHeight);
							
							
							stopLocomotion();
							
							strokeSet = true;
						}

						else if(timeToImpact < Long_Stroke && timeToImpact > Long_Stroke - 0.04f && !Volley_Only && !isWrongFooting)
						{
							// Full groundstrokes are chosen only in the 0.46 to 0.5 s window. If a
							// frame skips the whole window, nothing is chosen here, and the
							// short-stroke branch takes over below 0.32 s.
							getImpactHeight(timeToImpact);
							
							if(isForehand)
							{
								

								// Forehand priority: a high ball gets 106, slice or dropshot gets
								// 102, and a ball within 0.6 after a long charge (meter over 0.6)
								// that is not a lob gets 105. Everything else gets 101. The
								// backhand uses 406 and 402, then 401 one-handed or 501
								// two-handed.
								if (impactHeight > optimalHighBallHeight) anim.SetInteger(playerStrokeIndexParameter, 106);
								else if (sliceHit || dropshotHit ) anim.SetInteger(playerStrokeIndexParameter, 102);
								else if (impactDistance < 0.6f && strokeMeterTimer > 0.6f && !lobHit) anim.SetInteger(playerStrokeIndexParameter, 105);
								else anim.SetInteger(playerStrokeIndexParameter, 101);

							}
							
							else 
							{
								

								if (impactHeight > optimalHighBallHeight) anim.SetInteger(playerStrokeIndexParameter, 406);
								else if (sliceHit || dropshotHit) anim.SetInteger(playerStrokeIndexParameter, 402);
								else if (!twoHandBackhand) anim.SetInteger(playerStrokeIndexParameter, 401);
								else anim.SetInteger(playerStrokeIndexParameter, 501);
							}
							
							// The threshold here is optimalHighBallHeight (2.1). Reaches between
							// 2.1 and 3 start timed IK, and calledMediumIK stops the stretch check
							// below from also holding medium IK.
							if(Mathf.Abs(impactDistance) > optimalHighBallHeight && Mathf.Abs(impactDistance) <= 3)
							{
								IKscript.IKwithTimer();
								calledMediumIK = true;
							}
							
							anim.SetFloat(impactDistanceParameter, impactDistance);
							
							anim.SetFloat(impactHeightParameter, impactHeight);
							

							
							stopLocomotion();
							
							
							
							strokeSet = true;
						}
					}
					
					
					
				}
			}
			
			
			
			// Once a stroke plays past its transition, MatchTarget slides only the root's x
			// (weight mask x = 1) toward the run target over the normalized clip time 0 to 0.52,
			// or 0 to 0.34 for volleys and gets. Large reaches and dropshot gets skip this.
			if(startedStrokeAnim && pointOn && !anim.IsInTransition(0) )
			{
				if(Mathf.Abs(impactDistance) < 2.4f && !getDropshot)
				{
					
					baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
					
					if(baseLayerState.nameHash == forehandState || baseLayerState.nameHash == backhandState || baseLayerState.nameHash == forehandPutAwayState)
					{
						if(isForehand)
						{
							anim.MatchTarget (runTargetMatchPosition, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
						}
						
						else if(!isForehand)
						{
							anim.MatchTarget (runTargetMatchPosition, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
							
						}
						
					}
					
					
					else if(baseLayerState.nameHash == twoHandBackhandState || baseLayerState.nameHash == forehandSliceState || baseLayerState.nameHash == backhandSliceState)
					{
						if(isForehand)
						{
							anim.MatchTarget (runTargetMatchPosition, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
						}
						
						else if(!isForehand)
						{
							anim.MatchTarget (runTargetMatchPosition, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
							
						}
						
					}
					
					
					else if(baseLayerState.nameHash == forehandVolleyState || baseLayerState.nameHash == backhandVolleyState)
					{
						if(Mathf.Abs(impactDistance) < 1.4f)
						{
							if(isForehand)
							{
								anim.MatchTarget (runTargetMatchPosition, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
							}
							
							else if(!isForehand)
							{
								anim.MatchTarget (runTargetMatchPosition, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								
							}
						}
						
					}
					
					
					else if(baseLayerState.nameHash == forehandHighGetState || baseLayerState.nameHash == backhandHighGetState)
					{
						if(Mathf.Abs(impactDistance) < 2)
						{
							if(isForehand)
							{
								if(playerTransform.position.z < 0)
								{
									if(isRightHanded)anim.MatchTarget (runTargetMatchPosition + new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									else anim.MatchTarget (runTargetMatchPosition - new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
								else
								{
									if(isRightHanded)anim.MatchTarget (runTargetMatchPosition - new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									else anim.MatchTarget (runTargetMatchPosition + new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
								
							}
							
							else if(!isForehand)
							{
								if(playerTransform.position.z < 0)
								{
									if(isRightHanded)anim.MatchTarget (runTargetMatchPosition - new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									else anim.MatchTarget (runTargetMatchPosition + new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
								else
								{
									if(isRightHanded)anim.MatchTarget (runTargetMatchPosition + new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									else anim.MatchTarget (runTargetMatchPosition - new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
							}
						}
						
					}
					
					
					
					else if(baseLayerState.nameHash == forehandOverheadState || baseLayerState.nameHash == backhandOverheadState )
					{
						// The overhead jump lifts the player by jumpCurve × (impactHeight −
						// optimal), clamped to 0 to 0.3. The forehand subtracts an extra 0.5
						// first. For example, a forehand at impactHeight 3.1 with curve 0.5 gives
						// 0.5 × 0.5 = 0.25. A zero curve puts the player back on the ground.
						float overheadJumpCurveValue = anim.GetFloat(jumpCurveParameter);
						float heightDifference1 = 0;
						float jumpBoost1 = 0;
						
						if(isForehand)
						{
							heightDifference1 = impactHeight - 0.5f - optimalHighBallHeight;
							jumpBoost1 = Mathf.Clamp(overheadJumpCurveValue*heightDifference1, 0, maxJumpBoost);
							
							if(overheadJumpCurveValue != 0) playerTransform.position = new Vector3(playerTransform.position.x, jumpBoost1, playerTransform.position.z);
							else playerTransform.position = new Vector3(playerTransform.position.x, 0, playerTransform.position.z);
							
							
							if(playerTransform.position.z < 0)
							{
								if(isRightHanded)anim.MatchTarget (runTargetMatchPosition + new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
								else anim.MatchTarget (runTargetMatchPosition - new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
							}
							
							else
							{
								if(isRightHanded) anim.MatchTarget (runTargetMatchPosition - new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
								else anim.MatchTarget (runTargetMatchPosition + new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
							}
							
						}
						
						else if(!isForehand)
						{
							heightDifference1 = impactHeight - optimalHighBallHeight;
							
							jumpBoost1 = Mathf.Clamp(overheadJumpCurveValue*heightDifference1, 0, maxJumpBoost);
							
							if(overheadJumpCurveValue != 0) playerTransform.position = new Vector3(playerTransform.position.x, jumpBoost1, playerTransform.position.z);
							else playerTransform.position = new Vector3(playerTransform.position.x, 0, playerTransform.position.z);
							
							
							if(playerTransform.position.z < 0)
							{
								if(isRightHanded) anim.MatchTarget (runTargetMatchPosition - new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
								else anim.MatchTarget (runTargetMatchPosition + new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
							}
							
							else
							{
								if(isRightHanded) anim.MatchTarget (runTargetMatchPosition + new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
								else anim.MatchTarget (runTargetMatchPosition - new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.52f);
							}
						}
						
					}
					
					
					else if(baseLayerState.nameHash == forehandStretchVolleyState || baseLayerState.nameHash == backhandStretchVolleyState)
					{
						if(Mathf.Abs(impactDistance) < 1.7f)
						{
							if(isForehand)
							{
								if(playerTransform.position.z < 0)
								{
									if(isRightHanded) anim.MatchTarget (runTargetMatchPosition + new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									else anim.MatchTarget (runTargetMatchPosition - new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
								else
								{
									if(isRightHanded) anim.MatchTarget (runTargetMatchPosition - new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									else anim.MatchTarget (runTargetMatchPosition + new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
								
							}
							
							else if(!isForehand)
							{
								if(playerTransform.position.z < 0)
								{
									if(isRightHanded) anim.MatchTarget (runTargetMatchPosition - new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									else anim.MatchTarget (runTargetMatchPosition + new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
								else
								{
									if(isRightHanded) anim.MatchTarget (runTargetMatchPosition + new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
									else anim.MatchTarget (runTargetMatchPosition - new Vector3(0.5f*wingSpan, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(1, 0, 0), 0), 0, 0.34f);
								}
							}
						}
						
					}
				}
				
				else if(!IKscript.mediumHoldIK)
				{
					// Stretch strokes reaching beyond 3 units hold medium IK, unless the timed IK
					// was already started for this stroke.
					if(!calledMediumIK)
					{
						if(Mathf.Abs(impactDistance) > 3)
						{
							baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
							
							if(baseLayerState.nameHash == forehandStretchState || baseLayerState.nameHash == backhandStretchState)
							{
								IKscript.mediumHoldIK = true;
							}
						}
					}
				}
				
			}
			
			
			
			// Within 1.5 s of impact the racquet prep pose is requested (110 or 410). Layer 1 is
			// raised to full weight only while no fade has begun, because prepDisableCount is 0.
			if(timeToImpact < 1.5f)
			{
				if(isForehand) anim.SetInteger(prepIndexParameter, 110);
				else anim.SetInteger(prepIndexParameter, 410);
				
				
				if(prepDisableCount == 0)
				{
					if(isPlayerTurn)
					{
						anim.SetLayerWeight(1, 1);
					}
				}
				
			}
			
			
			
			
			// Before the stroke starts, a button press picks the hit type and arms allowHit.
			// Because the checks run flat, topspin, slice in order, slice wins if several are
			// pressed in one frame.
			if(!startedStrokeAnim)
			{
				if(!startedStrokeAnim && flatButtonPressed)
				{
					allowHit = true;
					
					topspin = 0.33f;
					
					flatHit = true;
					topspinHit = false;
					sliceHit = false;
					dropshotHit = false;
					lobHit = false;
					
				}
				
				if(topspinButtonPressed)
				{
					allowHit = true;
					
					topspin = 1;
					
					topspinHit = true;
					flatHit = false;
					sliceHit = false;
					dropshotHit = false;
					lobHit = false;
					
				}
				
				if(sliceButtonPressed)
				{
					allowHit = true;
					
					slice = 1;
					
					sliceHit = true;
					flatHit = false;
					topspinHit = false;
					dropshotHit =false;
					lobHit = false;
					
				}
			}

			// Lob double-tap: while topspinHit is held released, the timer runs and the count is
			// set to 1. A second press within 0.35 s turns the hit into a lob at game level 1 or
			// more. A later press resets the count and timer, starting a new window.
			if(topspinButtonPressed)
			{
				if(lobTapTimer < 0.35f && lobTapCount == 1)
				{
					if (gameLevelIndex >= 1)
					{
						flatHit = false;
						sliceHit = false;
						topspinHit = false;
						dropshotHit = false;
						lobHit = true;
					}
				}

				else
				{
					if (lobTapCount == 1) lobTapCount = 0;
				}

				lobTapTimer = 0;
			}

			else if (topspinHit)
			{
				lobTapTimer += Time.deltaTime;
				lobTapCount = 1;
			}

			// Dropshot double-tap mirrors the lob logic for slice presses, but needs game level 3
			// or more.
			if(sliceButtonPressed)
			{
				if(dropshotTapTimer < 0.35f && dropshotTapCount == 1)
				{
					if (gameLevelIndex >= 3)
					{
						flatHit = false;
						topspinHit = false;
						sliceHit = false;
						lobHit = false;

						dropshotHit = true;
					}
				}

				else
				{
					if (dropshotTapCount == 1) dropshotTapCount = 0;
				}

				dropshotTapTimer = 0;
			}

			else if (sliceHit) 
			{
				dropshotTapTimer += Time.deltaTime;
				dropshotTapCount = 1;
			}

			// The run target stops updating once locomotion is locked and the stroke has started,
			// except during a dropshot get, where the ball keeps moving after its bounce.
			if(!lockedIn || getDropshot || !startedStrokeAnim) setRunTarget ();
			
			if(allowHit)
			{
				// aimTarget is started every armed frame and runs one frame later. Aim therefore
				// keeps following the stick until hitBall.
				StartCoroutine(aimTarget());
				
				if(!lockedIn)
				{
					locomotionScript.strokeOverride = true;
					lockedIn = true;
				}

				// The power meter is spawned on the first armed frame. strokeMeterTimer starts
				// counting on the frame after that.
				if(!createdStrokeMeter)
				{
					createStrokeMeter();
					createdStrokeMeter = true;
				}

				else
				{
					strokeMeterTimer += Time.deltaTime;
				}

			}

			// Proximity hit for dropshot-get strokes: after the stroke's time threshold has passed
			// since the stroke started, hitBall fires when the ball is within 1.5 in z, within
			// half the collider width in x, and below collider height plus the maximum jump.
			if(strokeTimerEnabled)
			{
				strokeTimer += Time.deltaTime;

				if (playerLastStroke == 103 || playerLastStroke == 104 || playerLastStroke == 403 || playerLastStroke == 404)
				{
					if(strokeTimer > Short_Stroke)
					{
						if(Mathf.Abs(playerTransform.position.z - tennisBallTransform.position.z) < 1.5f)
						{
							if(Mathf.Abs(playerTransform.position.x - tennisBallTransform.position.x) < 0.5f*hitColliderWidth)
							{
								if(tennisBallTransform.position.y < (hitColliderHeight + maxJumpBoost))
								{
									hitBall();
								}
							}
						}
					}
				}

				else if (playerLastStroke == 101 || playerLastStroke == 102 || playerLastStroke == 105 || playerLastStroke == 106 || playerLastStroke == 401 || playerLastStroke == 501 || playerLastStroke == 402 || playerLastStroke == 406)
				{
					if(strokeTimer > Long_Stroke)
					{
						if(Mathf.Abs(playerTransform.position.z - tennisBallTransform.position.z) < 1.5f)
						{
							if(Mathf.Abs(playerTransform.position.x - tennisBallTransform.position.x) < 0.5f*hitColliderWidth)
							{
								if(tennisBallTransform.position.y < (hitColliderHeight + maxJumpBoost))
								{
									hitBall();
								}
							}
						}
					}
				}

				


			}
			
			// Side and impact distance are recomputed every frame until the stroke starts.
			// allowSelectSideCalc can clear gotOneCalc to force one more recalculation after that.
			if(!startedStrokeAnim || !gotOneCalc)
			{
				if(getDropshot) checkDropshotGet();
				
				if(tennisBallTransform != null)
				{
					selectSide();
					getImpactDistance();
					gotOneCalc = true;
				}
			}
			
			
			
		}
		

		// A stroke's return to idle clears the prep layer and IK once per stroke when the turn has
		// passed. If it is the player's turn again, tracking is re-armed for the new ball and the
		// stroke index is cleared.
		if(playerRegistered)
		{
			

			baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
			if (baseLayerCurrentTransition.nameHash == forehandEndTransition || baseLayerCurrentTransition.nameHash == forehandVolleyEndTransition || baseLayerCurrentTransition.nameHash == forehandHighGetEndTransition || baseLayerCurrentTransition.nameHash == forehandDropshotGetEndTransition || baseLayerCurrentTransition.nameHash == forehandOverheadEndTransition || baseLayerCurrentTransition.nameHash == forehandPutAwayEndTransition || baseLayerCurrentTransition.nameHash == forehandSliceEndTransition || baseLayerCurrentTransition.nameHash == forehandStretchEndTransition || baseLayerCurrentTransition.nameHash == forehandStretchVolleyEndTransition || baseLayerCurrentTransition.nameHash == backhandEndTransition || baseLayerCurrentTransition.nameHash == backhandVolleyEndTransition || baseLayerCurrentTransition.nameHash == backhandHighGetEndTransition || baseLayerCurrentTransition.nameHash == backhandDropshotGetEndTransition || baseLayerCurrentTransition.nameHash == backhandOverheadEndTransition || baseLayerCurrentTransition.nameHash == backhandTwoHandEndTransition || baseLayerCurrentTransition.nameHash == backhandSliceEndTransition || baseLayerCurrentTransition.nameHash == backhandStretchEndTransition || baseLayerCurrentTransition.nameHash == backhandStretchVolleyEndTransition)
			{
				if(!enabledPrepAnim)
				{
					if(!isPlayerTurn)
					{
						anim.SetLayerWeight(1, 0);
						IKscript.holdIK = false;
						IKscript.mediumHoldIK = false;
						enabledPrepAnim = true;
					}
				}
				
				if(isPlayerTurn)
				{
					getInitialBallPosition();
					ballCrossingX = initialBallPosition.x;
					setRunTarget ();
					selectSide();
					anim.SetInteger(playerStrokeIndexParameter, 0);
					if(startedStrokeAnim) quitStrokeAnim ();
					strokeSet = false;
					secondBounceCalced = false;
					
					disableRacquetPrep = false;
					
					anim.SetLayerWeight(1, 0);
					IKscript.holdIK = false;
					IKscript.mediumHoldIK = false;
					
					// Set to the "not approaching" value until the next physics step computes it
					// from the ball's velocity.
					timeToImpact = 100;
					isPlayerTurn = true;
				}
				
				
				
			}
			
			
			
			
			
		}
		
			
	}

	/// <summary>
	/// Keeps the hit collider centred on the player, half its height up and 0.1 toward the player's
	/// own back line. A player at exactly z = 0 leaves it where it was.
	/// </summary>
	void FixedUpdate()
	{
		if (playerRegistered){

			
			if (playerTransform.position.z < 0) playerHitColliderTransform.position = playerTransform.position + new Vector3(0, hitColliderHeight*0.5f, -0.1f);
			else if (playerTransform.position.z > 0) playerHitColliderTransform.position = playerTransform.position + new Vector3(0, hitColliderHeight*0.5f, 0.1f);

			// Counts up from the last getInitialBallPosition call. getImpactHeight adds it to the
			// time left to get the ball's total flight time.
			timeSinceHit += Time.deltaTime;
			if(isPlayerTurn)
			{
				
				if(isReturning) numBounces = matchController.bounceCount;
				
				
				
				if(tennisBall != null)
				{
					if(tennisBallTransform != null)
					{
						ballVelocityX = tennisBall.GetComponent<Rigidbody>().velocity.x;
						ballVelocityY = tennisBall.GetComponent<Rigidbody>().velocity.y;
						ballVelocityZ = tennisBall.GetComponent<Rigidbody>().velocity.z;

						// Lob detection: an upward ball speed above 7 raises an alert. If the
						// player is then more than 1 unit nearer the net than the target's z, the
						// ball is treated as a lob until resetPlayer.
						if(!isLob) 
						{
							if(!overheadOnAlert)
							{
								if(ballVelocityY > 7) overheadOnAlert = true;
							}
							else
							{
								if(Mathf.Abs (playerTransform.position.z) < Mathf.Abs(aiHitTargetTransform.position.z) - 1) isLob = true;
							}
						}

						// Time to reach the player's z is the z gap divided by z speed. For
						// example, player at −10, ball at −2 and vz −16 give 0.5 s. Once the ball
						// is past the player the value goes negative and is clamped to 0.
						if(playerTransform.position.z < 0)
						{
							if(ballVelocityZ < 0) timeToImpact = Mathf.Clamp((playerTransform.position.z - tennisBallTransform.position.z)/ballVelocityZ, 0, 1000);
							else timeToImpact = 100;
						}
						
						else if(playerTransform.position.z > 0)
						{
							if(ballVelocityZ > 0) timeToImpact = Mathf.Clamp((playerTransform.position.z - tennisBallTransform.position.z)/ballVelocityZ, 0, 1000);
							else timeToImpact = 100;
						}
						
						// The ball's x is captured once, on the first physics step it is over the
						// player's half. This is the crossing point used by the dropshot path
						// geometry.
						if(getDropshot && !gotBallCrossingX)
						{
							if(playerTransform.position.z < 0)
							{
								if(tennisBallTransform.position.z < 0)
								{
									ballCrossingX = tennisBallTransform.position.x;
									gotBallCrossingX = true;
								}
							}
							else if(playerTransform.position.z > 0)
							{
								if(tennisBallTransform.position.z > 0)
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

	/// <summary>
	/// Sets layer 1 to zero weight at once, without the frame-by-frame fade Update uses.
	/// </summary>
	public void disablePrepBlend()
	{
		anim.SetLayerWeight(1, 0);
	}

	/// <summary>
	/// Decides when a dropshot get may be played and tells the animator which way to lunge. It
	/// predicts the ball slightly ahead (0.2 s of x motion and 0.15 s of z motion). After the first
	/// bounce it predicts the second bounce once. A get is allowed when the ball is within 2.5 of
	/// that bounce, or below 1 and falling after a bounce.
	/// </summary>
	public void checkDropshotGet ()
	{
		Vector3 ballPositionGoal = new Vector3(tennisBallTransform.position.x, 0, tennisBallTransform.position.z) + new Vector3(0.2f*ballVelocityX, 0, 0.15f*ballVelocityZ);

		numBounces = matchController.bounceCount;
		
		if (numBounces > 0)
		{
			if (!secondBounceCalced)
			{

				/****CALCULATE WHERE THE BALL WILL BOUNCE THE SECOND TIME****/

				ConstantForce ballForce = (ConstantForce)tennisBall.GetComponent(typeof(ConstantForce));

				// The vertical force is read before the x and z force components are zeroed. That
				// vertical force divided by 0.06 is added to −9.81 to give the vertical
				// acceleration. For example, a force y of −0.06 gives −10.81.
				float dragForce1 = ballForce.force.y;

				ballForce.force = new Vector3(0, ballForce.force.y, ballForce.force.z);
				
				ballForce.force = new Vector3(ballForce.force.x, ballForce.force.y, 0);
				
				float velocityX2 = tennisBall.GetComponent<Rigidbody>().velocity.x;
				float velocityY2 = ballVelocityY;
				float velocityZ2 = tennisBall.GetComponent<Rigidbody>().velocity.z;

				float dragRatio = dragForce1/0.06f;

				float dragComponent = -9.81f + dragRatio;

				float apexTime1 = 0;
				float apexHeight1 = 0;

				float apexTime2 = 0;

				float apexTime = 0;

				float timeToImpact = 0;

				// A rising ball's time to the second bounce is the time up to its apex plus the
				// fall time from apex height. For example, vy 4 at height 0.5 with acceleration
				// −10.81 gives 0.37 s up, an apex at 1.24 and 0.48 s down, about 0.85 s in total.
				if (velocityY2 > 0)
				{
					apexTime1 = -velocityY2/dragComponent;
					
					apexHeight1 = tennisBallTransform.position.y + (velocityY2*apexTime1) + (0.5f*dragComponent*apexTime1*apexTime1);
					
					apexTime2 = Mathf.Sqrt( Mathf.Abs(2*apexHeight1/dragComponent) );
					
					apexTime = apexTime1 + apexTime2;
				}

				else
				{

					// A falling ball uses the positive root of a·t²/2 + vy·t + y = 0 with a = dragComponent.
					float quadraticA = dragComponent;

					float quadraticB = velocityY2;

					float quadraticC = tennisBallTransform.position.y;
					
					// With a negative acceleration, the minus sign picks the positive root. For
					// example, vy −2 at height 1 with acceleration −10.81 gives (2 − 5.06)/−10.81
					// ≈ 0.28 s. This local timeToImpact shadows the field.
					timeToImpact = ( -quadraticB - Mathf.Sqrt(quadraticB*quadraticB - 2*quadraticA*quadraticC) )/quadraticA;

					apexTime = timeToImpact;

				}

				
				// The bounce point is extrapolated at constant horizontal velocity, matching the x
				// and z force components zeroed above.
				float ballBounceX = tennisBallTransform.position.x + (velocityX2*apexTime);
				
				float ballBounceZ = tennisBallTransform.position.z + (velocityZ2*apexTime);
				

				secondBouncePosition = new Vector3(ballBounceX, 0, ballBounceZ);
				secondBounceCalced = true;
			}
		}

		Vector3 ballBouncePosition = new Vector3(tennisBallTransform.position.x, 0, tennisBallTransform.position.z);

		// Before the first bounce, secondBouncePosition still holds its previous value, the zero
		// vector until a second bounce has been computed.
		float distanceToBounce = Vector3.Distance(ballBouncePosition, secondBouncePosition);
		if (distanceToBounce < 2.5f) useDropshotGet = true;

		if (numBounces > 0 && tennisBallTransform != null)
		{
			if(tennisBallTransform.position.y < 1 && ballVelocityY < 0) useDropshotGet = true;
		}

		Vector3 dropshotPosition = ballPositionGoal - playerForwardTransform.position;

		// Vector3.Angle returns 0 to 180 degrees. Angles up to 90 are mapped to 0 to 1 by dividing
		// by 90 and signed by which side of the forward marker the ball is on. For example, 45° to
		// the +x side gives 0.5. Angles above 90 keep the previous value, and the sign is flipped
		// on the positive-z half.
		float dotProduct = Vector3.Angle(playerForwardTransform.forward, dropshotPosition);

		if (ballPositionGoal.x >= playerForwardTransform.position.x)
		{
			if (dotProduct <= 90) directionToDropshot = Mathf.Clamp(dotProduct/90, 0.0f, 90.0f);
		}

		else
		{
			if (dotProduct <= 90) directionToDropshot = Mathf.Clamp(-(dotProduct/90), -90.0f, 0.0f);
		}


		if(playerTransform.position.z > 0) directionToDropshot = -directionToDropshot;

		anim.SetFloat (dropshotDirectionParameter, directionToDropshot);
		
	}

/// <summary>
/// Binds the current ball and clears all per-rally stroke state through resetPlayer. It must run
/// before Update's tracking can use the ball transform.
/// </summary>
public void assignBall()
{
	tennisBallTransform = tennisBall.transform;
	startedStrokeAnim = false;
	resetPlayer();
}

/// <summary>
/// Starts a new incoming flight: records where the ball was hit from, zeroes the flight clock, and
/// marks the ball as not yet approaching and not yet over the player's half.
/// </summary>
public void getInitialBallPosition()
{
	initialBallPosition = tennisBallTransform.position;
	timeSinceHit = 0;

	timeToImpact = 100;
	gotBallCrossingX = false;
}

/// <summary>
/// Launches the player's shot. It gets a speed from getPower and adjusts it per hit type and
/// position, then sets spin as constant forces, jitters the target with getAccuracy, and solves the
/// launch velocity for that speed and spin. It then plays feedback and hands the turn to the AI.
/// </summary>
public void hitBall()
{
	if(isPlayerTurn && !preventStrokeCall)
	{

		// Returns of serve may only be struck after exactly one bounce. Other shots have no bounce
		// rule here.
		if((isReturning && numBounces == 1) || !isReturning)
		{

		/****HIT BALL****/

		ConstantForce ballForce = (ConstantForce)tennisBall.GetComponent(typeof(ConstantForce));
		
		// The three writes zero y, then x, then z, clearing the previous flight's spin forces
		// before the new spin is applied.
		ballForce.force = new Vector3(ballForce.force.x, 0, ballForce.force.z);
		
		ballForce.force = new Vector3(0, ballForce.force.y, ballForce.force.z);
		
		ballForce.force = new Vector3(ballForce.force.x, ballForce.force.y, 0);


		// heightClamped is the ball height limited to 0.3 to 1 and scales pace for low balls.
		// widthClamped is the ball's unclamped distance from the net in z.
		float heightClamped = Mathf.Clamp(tennisBallTransform.position.y, 0.3f, 1);
		float widthClamped = Mathf.Abs(tennisBallTransform.position.z);
		float minClamp = 18;
		float maxClamp = 24;

		float topspin1 = 0;
		float slice1 = 0;


			// getPower must run first, because every branch below scales the ballSpeedGoal it
			// produces.
			getPower();


		


		if(flatHit)
		{
			// Shots struck near the net lose up to 10% speed: (90 + |z|)/100 is clamped to 0.9 to
			// 1. For example, |z| 5 gives 0.95, and 10 or more gives full speed.
			ballSpeedGoal = Mathf.Clamp((90 + widthClamped)/100, 0.9f, 1)*ballSpeedGoal;

			// Volleys below 1.8 lose 20%, and another 20% if struck more than 6 from the net. A
			// flat overhead (106) gains overheadPowerBoost only with overheadSkill 1. Reaches of
			// 2.5 or more lose 25%, and dropshot gets take 60% clamped from 18 to 20 ×
			// heightClamped.
			if (playerLastStroke == 103 || playerLastStroke == 403)
			{
				if(impactHeight < 1.8f) ballSpeedGoal = 0.8f*ballSpeedGoal;
				if(Mathf.Abs(playerTransform.position.z) > 6) ballSpeedGoal = 0.8f*ballSpeedGoal; 
			}
			else if (playerLastStroke == 106)
			{
				if (overheadSkill == 1)	ballSpeedGoal = overheadPowerBoost*ballSpeedGoal; 
			}

			else {if(Mathf.Abs(impactDistance) >= 2.5f) ballSpeedGoal = 0.75f*ballSpeedGoal;
				else if (playerLastStroke == 107 || playerLastStroke == 407) ballSpeedGoal = Mathf.Clamp(0.6f*ballSpeedGoal, minClamp, 20*heightClamped);}

			// Close to the net, low balls are slowed. For example, a goal of 26 at height 0.8
			// halves to 13 and is raised to the minimum 18.
			if(Mathf.Abs(playerTransform.position.z) < 3)
			{
				if(heightClamped < 1) ballSpeedGoal = Mathf.Clamp(0.5f*ballSpeedGoal, minClamp, maxClamp*heightClamped);
			}
			

			else
			{
				// Without net awareness, fast low balls within 6 of the net are scaled by ball
				// height into 20 to 22. With it, the zone widens to 8 and the speed threshold
				// drops to 22.
				if(netAwarenessSkill == 0)
				{
					if( Mathf.Abs(playerTransform.position.z) < 6 && ballSpeedGoal > 24)
					{
						if(heightClamped < 0.7f) ballSpeedGoal = Mathf.Clamp(heightClamped*ballSpeedGoal, 20, 22);
					}
				}

				else if (netAwarenessSkill == 1)
				{
					if( Mathf.Abs(playerTransform.position.z) < 8 && ballSpeedGoal > 22 && heightClamped < 0.7f)
					{
						ballSpeedGoal = Mathf.Clamp(heightClamped*ballSpeedGoal, 17.5f, 22);
					}
				}
			}



			// Flat shots use a fixed light topspin: 0.33 × 6.5 ≈ 2.1, or 3.3 with the side's
			// topspin skill. It is cut to 30% on the backhand overhead 406. The downward force is
			// this value times 0.06, and the trajectory solve below adds the same value to
			// gravity.
			topspin = 0.33f;

			topspin1 = topspin*6.5f;

			if (isForehand)
			{
				if (topspinSkill_fh == 1) topspin1 = topspin*10;
			}
			else
			{
				if (topspinSkill_bh == 1) topspin1 = topspin*10;
			}

			if (playerLastStroke == 406) topspin1 = 0.3f*topspin1;
			
			
			ballForce.force = new Vector3(ballForce.force.x, -topspin1*0.06f, ballForce.force.z);
			
			slice = 0;

			// Sidespin sign for a close ball struck above 0.5 is positive, and negative otherwise.
			// It is then flipped for backhands, overheads, the positive-z half and left-handers.
			// For example, a right-handed forehand at distance 0.2 and height 1 on the negative
			// half gives +0.33, and −0.33 on the other half.
			if(isForehand)
			{
				if(impactDistance < 0.9f)
				{
					if(impactHeight > 0.5f) sidespin = topspin;
					else sidespin = -topspin;

				}

				else sidespin = -topspin;
			}

			else
			{
				if(impactDistance > -0.9f)
				{
					if(impactHeight > 0.5f) sidespin = topspin;
					else sidespin = -topspin;

				}

				else sidespin = -topspin;
			}

			if (!isForehand) sidespin = -sidespin;
			if(playerLastStroke == 106 || playerLastStroke == 406) sidespin = -sidespin;
			if(playerTransform.position.z > 0) sidespin = -sidespin;
			if(!isRightHanded) sidespin = -sidespin;

		}



		else if(topspinHit)
		{
			// Topspin shots use the same depth factor and volley, overhead and stretch adjustments
			// as flat shots. The volley penalty is 15% instead of 20%, and the overhead boost does
			// not depend on skill.
			ballSpeedGoal = Mathf.Clamp((90 + widthClamped)/100, 0.9f, 1)*ballSpeedGoal;

			if (playerLastStroke == 103 || playerLastStroke == 403)
			{
				if(impactHeight < 1.8f) ballSpeedGoal = 0.85f*ballSpeedGoal;
				if(Mathf.Abs(playerTransform.position.z) > 6) ballSpeedGoal = 0.8f*ballSpeedGoal; 
			}
			else if (playerLastStroke == 106)
			{
				ballSpeedGoal = overheadPowerBoost*ballSpeedGoal;
			}

			else {if(Mathf.Abs(impactDistance) >= 2.5f) ballSpeedGoal = 0.75f*ballSpeedGoal;
				else if (playerLastStroke == 107 || playerLastStroke == 407) ballSpeedGoal = Mathf.Clamp(0.6f*ballSpeedGoal, minClamp, 20*heightClamped);}

			if(Mathf.Abs(playerTransform.position.z) < 3)
			{
				if(heightClamped < 1) ballSpeedGoal = Mathf.Clamp(0.5f*ballSpeedGoal, minClamp, maxClamp*heightClamped);
			}
			


			else
			{
				if(netAwarenessSkill == 0)
				{
					if( Mathf.Abs(playerTransform.position.z) < 6 && ballSpeedGoal > 24)
					{
						if(heightClamped < 0.7f) ballSpeedGoal = Mathf.Clamp(heightClamped*ballSpeedGoal, 20, 26);
					}
				}

				else if (netAwarenessSkill == 1)
				{
					if( Mathf.Abs(playerTransform.position.z) < 8 && ballSpeedGoal > 22 && heightClamped < 0.7f)
					{
						ballSpeedGoal = Mathf.Clamp(heightClamped*ballSpeedGoal, 17.5f, 23);
					}
				}
			}


			// Topspin grows with pace: (speed − 15)/9 clamped to 0 to 1. For example, 21 gives
			// 0.67. Volleys, high gets, dropshot gets and wide reaches keep only 10% of it before
			// it is scaled by 8, or 10 with skill.
			topspin = Mathf.Clamp( (ballSpeedGoal - 15)/9, 0.0f, 1.0f);

			if (playerLastStroke == 107 || playerLastStroke == 407 || playerLastStroke == 103 || playerLastStroke == 403 || playerLastStroke == 104 || playerLastStroke == 404 || Mathf.Abs(impactDistance) >= 2.5f) topspin = 0.1f*topspin;


			topspin1 = topspin*8;

			if (isForehand)
			{
				if (topspinSkill_fh == 1) topspin1 = topspin*10;
			}
			else
			{
				if (topspinSkill_bh == 1) topspin1 = topspin*10;
			}

			if (playerLastStroke == 406) topspin1 = 0.3f*topspin1;

			ballForce.force = new Vector3(ballForce.force.x, -topspin1*0.06f, ballForce.force.z);
			
			slice = 0;

			if(isForehand)
			{
				if(impactDistance < 0.9f)
				{
					if(impactHeight > 0.35f) sidespin = topspin;
					else sidespin = -topspin;

				}

				else sidespin = -topspin;
			}

			else
			{
				if(impactDistance > -0.9f)
				{
					if(impactHeight > 0.35f) sidespin = topspin;
					else sidespin = -topspin;

				}

				else sidespin = -topspin;
			}

			if (!isForehand) sidespin = -sidespin;
			if(playerLastStroke == 106 || playerLastStroke == 406) sidespin = -sidespin;
			if(playerTransform.position.z > 0) sidespin = -sidespin;
			if(!isRightHanded) sidespin = -sidespin;
		}

		else if(sliceHit)
		{

			// Slice shots share the same depth and stroke adjustments. Their near-net and
			// net-awareness limits are lower, at 16 to 20 and 14 to 20.
			ballSpeedGoal = Mathf.Clamp((90 + widthClamped)/100, 0.9f, 1)*ballSpeedGoal;

			if (playerLastStroke == 103 || playerLastStroke == 403)
			{
				if(impactHeight < 1.8f) ballSpeedGoal = 0.85f*ballSpeedGoal;
				if(Mathf.Abs(playerTransform.position.z) > 6) ballSpeedGoal = 0.8f*ballSpeedGoal; 
			}
			else if (playerLastStroke == 106)
			{
				ballSpeedGoal = overheadPowerBoost*ballSpeedGoal;
			}

			else {if(Mathf.Abs(impactDistance) >= 2.5f) ballSpeedGoal = 0.75f*ballSpeedGoal;
				else if (playerLastStroke == 107 || playerLastStroke == 407) ballSpeedGoal = Mathf.Clamp(0.6f*ballSpeedGoal, minClamp, 20*heightClamped);}

			if(Mathf.Abs(playerTransform.position.z) < 3)
			{
				if(heightClamped < 1) ballSpeedGoal = Mathf.Clamp(0.5f*ballSpeedGoal, 16, 20*heightClamped);
			}
			

			else
			{
				if(netAwarenessSkill == 0)
				{
					if( Mathf.Abs(playerTransform.position.z) < 6 && ballSpeedGoal > 20)
					{
						if(heightClamped < 0.7f) ballSpeedGoal = Mathf.Clamp(heightClamped*ballSpeedGoal, 14, 20);
					}
				}

				else if (netAwarenessSkill == 1)
				{
					if( Mathf.Abs(playerTransform.position.z) < 8 && ballSpeedGoal > 18 && heightClamped < 0.7f)
					{
						ballSpeedGoal = Mathf.Clamp(0.8f*heightClamped*ballSpeedGoal, 14, 20);
					}
				}
			}
			


			// Slice sets slice1 to −1.875, so the vertical force points upward (0.1125). The
			// trajectory solve then uses a reduced gravity of 9.81 − 1.875, giving a flatter,
			// floating ball.
			topspin = 0;
			
			slice = -1;

			slice1 = slice*1.875f;

			
			ballForce.force = new Vector3(ballForce.force.x, -slice1*0.06f, ballForce.force.z);
			
			
			if(isForehand)
			{
				if(impactDistance < 0.9f) sidespin = -0.6f*slice;
				else sidespin = 0.6f*slice;
			}

			else
			{
				if(impactDistance > -0.9f) sidespin = -0.6f*slice;
				else sidespin = 0.6f*slice;
			}

			if (!isForehand) sidespin = -sidespin;
			if(playerTransform.position.z > 0) sidespin = -sidespin;
			if(!isRightHanded) sidespin = -sidespin;
		}

		else if (dropshotHit)
		{

			// Dropshot backspin acts along z against the direction of travel. Its strength is 0.7
			// × |ball z| clamped to 0.5 to 8, scaled down further when the ball is taken below
			// height 1.
			topspin1 = Mathf.Clamp(Mathf.Abs(tennisBallTransform.position.z *0.7f), 0.5f, 8);


			if(tennisBallTransform.position.y < 1) topspin1 = Mathf.Clamp(tennisBallTransform.position.y*topspin1, 0.5f, 8);
			if(playerTransform.position.z > 0) topspin1 = -topspin1;

			
			ballForce.force = new Vector3(ballForce.force.x, ballForce.force.y, -topspin1*0.06f);

			
			float distanceToTarget = Vector3.Distance(ballTargetTransform.position, tennisBallTransform.position);

			// Dropshot speed comes from the distance to the target, less 40% of the sideways
			// offset, times 0.8, clamped to 3 to 12. For example, a distance of 8 with an x offset
			// of 2 gives 0.8 × 7.2 = 5.76.
			ballSpeedGoal = Mathf.Clamp(0.8f*( distanceToTarget - Mathf.Abs(ballTargetTransform.position.x - tennisBallTransform.position.x)*0.4f ), 3, 12);

			sidespin = 0;
			
		}

		else if (lobHit)
		{
			// Lob speed grows with distance from the net: 12 − 7 × (1 − |z|/11), clamped to 7 to
			// 12. For example, |z| 11 gives 12 and |z| 5.5 gives 8.5. Sidespin reuses the topspin
			// value left from earlier at 30%.
			float lobHeightClamped = 1;

			float lobWidthClamped = Mathf.Clamp(Mathf.Abs(playerTransform.position.z), 0, 11);

			ballSpeedGoal = Mathf.Clamp(lobHeightClamped*(12 - 7*(1 - lobWidthClamped/11)), 7, 12);

			topspin1 = 0.2f;

			if (lobSkill == 1) topspin1 = 0.6f;

			ballForce.force = new Vector3(ballForce.force.x, -topspin1*0.06f, ballForce.force.z);
			
			slice = 0;

			if(Mathf.Abs(impactDistance) < 0.9f)
			{
				if(impactHeight > 0.5f) sidespin = 0.3f*topspin;
				else sidespin = -0.3f*topspin;

			}

			else sidespin = -0.3f*topspin;

			if (!isForehand) sidespin = -sidespin;
			if(playerLastStroke == 106 || playerLastStroke == 406) sidespin = -sidespin;
			if(playerTransform.position.z > 0) sidespin = -sidespin;
			if(!isRightHanded) sidespin = -sidespin;

		}


		
		// The lateral force and the x launch solve both use sidespin × 1.9. Slices slower than 18
		// use × 0.9 instead, giving less curl.
		float sideSpinClamp = sidespin*1.9f;
		if(sliceHit && ballSpeedGoal < 18) sideSpinClamp = sidespin*0.9f;
		ballForce.force = new Vector3(sideSpinClamp*0.06f, ballForce.force.y, ballForce.force.z);
		

		/*****CALC BALL TARGET******/
		
		if(allowHit)if(startedStrokeAnim)
		{
			
			// getAccuracy moves the aim point before the distances are measured, so the scatter is
			// built into the solved trajectory.
			getAccuracy ();


			float distanceToTarget = Vector3.Distance(ballTargetTransform.position, tennisBallTransform.position);
			zDistanceToTravel = ballTargetTransform.position.z - tennisBallTransform.position.z;
			xDistanceToTravel = ballTargetTransform.position.x - tennisBallTransform.position.x;
			yDistanceToTravel = tennisBallTransform.position.y - ballTargetTransform.position.y;
			
			// Flight time is the straight-line distance divided by the target speed. Dropshots use
			// only the z distance, giving a shorter, slower arc.
			ballTimeInAirGoal = Mathf.Abs(distanceToTarget/ballSpeedGoal);
			
			if(dropshotHit) ballTimeInAirGoal = Mathf.Abs(zDistanceToTravel/ballSpeedGoal);
			

			// Each vertical launch speed solves target = y0 + vy·t − (g + spin)·t²/2. For example,
			// from height 1 to 0 over 1 s with spin 3.3: vy = −1 + 13.11/2 ≈ 5.56.
			if(flatHit) initBallYvelocity = ( (-yDistanceToTravel) - (-(9.81f + topspin1)*(ballTimeInAirGoal*ballTimeInAirGoal)/2) )/ballTimeInAirGoal;
			else if(topspinHit) initBallYvelocity = ( (-yDistanceToTravel) - (-(9.81f + topspin1)*(ballTimeInAirGoal*ballTimeInAirGoal)/2) )/ballTimeInAirGoal;
			else if(sliceHit) initBallYvelocity = ( (-yDistanceToTravel) - (-(9.81f + slice1)*(ballTimeInAirGoal*ballTimeInAirGoal)/2) )/ballTimeInAirGoal;
			else if(dropshotHit) initBallYvelocity = ( (-yDistanceToTravel) - (-9.81f*(ballTimeInAirGoal*ballTimeInAirGoal)/2) )/ballTimeInAirGoal;
			else if(lobHit) initBallYvelocity = ( (-yDistanceToTravel) - (-(9.81f + topspin1)*(ballTimeInAirGoal*ballTimeInAirGoal)/2) )/ballTimeInAirGoal;
			
			
			
			
			// With net awareness, topspin and slice shots peaking below 1.9 are given a longer
			// flight time, scaled by 1.9/peak. For example, a 1.5 peak turns 0.8 s into about 1.01
			// s, and vy is then solved again. The clamp means the time is never shortened.
			if(netAwarenessSkill == 1)
			{
				if(sliceHit || topspinHit)
				{
					
					float timeToPeak = 0;
					float ballPeakHeight = 10;
					float oldTimeInAirGoal = 0;
					
					
					if(sliceHit)
					{
						timeToPeak = initBallYvelocity/(9.81f + slice1);
						
						ballPeakHeight = tennisBallTransform.position.y + ( initBallYvelocity*timeToPeak - (9.81f + slice1)*timeToPeak*timeToPeak/2 );
					}
					
					else if(topspinHit)
					{
						timeToPeak = initBallYvelocity/(9.81f + topspin1);
						
						ballPeakHeight = tennisBallTransform.position.y + ( initBallYvelocity*timeToPeak - (9.81f + topspin1)*timeToPeak*timeToPeak/2 );
					}


					
					
					if(playerLastStroke == 103 || playerLastStroke == 104 || playerLastStroke == 403 || playerLastStroke == 404 ||playerLastStroke == 101 || playerLastStroke == 102 || playerLastStroke == 105 || playerLastStroke == 106 || playerLastStroke == 401 || playerLastStroke == 501 || playerLastStroke == 402 ||playerLastStroke == 406)
					{
						if(ballPeakHeight < 1.9f)
						{
							oldTimeInAirGoal = ballTimeInAirGoal;
							
							ballTimeInAirGoal = Mathf.Clamp( ballTimeInAirGoal*(1.9f/ballPeakHeight), oldTimeInAirGoal, 1000);
							
							if(topspinHit) initBallYvelocity = ( (-yDistanceToTravel) - (-(9.81f + topspin1)*(ballTimeInAirGoal*ballTimeInAirGoal)/2) )/ballTimeInAirGoal;
							else if(sliceHit) initBallYvelocity = ( (-yDistanceToTravel) - (-(9.81f + slice1)*(ballTimeInAirGoal*ballTimeInAirGoal)/2) )/ballTimeInAirGoal;
						}
					}
				}
			}
			
			
			// The x launch speed solves Δx = vx·t + side·t²/2, so the curl from the lateral force
			// lands the ball back on the target x.
			initBallXvelocity = -( (-xDistanceToTravel) - (-sideSpinClamp*(ballTimeInAirGoal*ballTimeInAirGoal)/2) )/ballTimeInAirGoal;
			
			// Dropshot z speed compensates for the backspin deceleration: Δz = vz·t − spin·t²/2.
			// Other shots have no z force, so z speed is constant.
			if(dropshotHit) initBallZvelocity = -( (-zDistanceToTravel) - (topspin1*(ballTimeInAirGoal*ballTimeInAirGoal)/2) )/ballTimeInAirGoal;
			else initBallZvelocity = zDistanceToTravel/ballTimeInAirGoal;
			
			
			tennisBall.GetComponent<Rigidbody>().velocity = new Vector3(initBallXvelocity, initBallYvelocity, initBallZvelocity );
			
			// Hit volume scales with pace: speed/30 clamped to 0.4 to 1. For example, 21 gives
			// 0.7.
			matchController.ballHitVolume = Mathf.Clamp(ballSpeedGoal/30, 0.4f, 1);
			
			
			
			/***HIT SOUND***/
			audioFSM.Fsm.Event(audioReset);
			audioFSM.Fsm.Event(hitBallString);

			if (ballSpeedGoal > 28)	audioFSM.Fsm.Event(malePowerHits1);

			matchController.playerHitBall();
		}

		Destroy(powerMeterGO);
		
		// Timing feedback for short strokes reports a late press when the meter was under 0.4
		// within 6 of the net, or under 0.7 further back. Long strokes grade above 0.95 as
		// perfect, above 0.5 as good and the rest as late. Dropshots and lobs get their own event.
		if(!dropshotHit && !lobHit)
		{
			if (playerLastStroke == 103 || playerLastStroke == 104 || playerLastStroke == 403 || playerLastStroke == 404)
			{
				if(widthClamped < 6)
				{
					if(strokeMeterTimer < 0.4f)
					{
						pressTimingFSM.Fsm.Event(latePress);

						if (matchIndex == 1000) matchController.lateHit();
					}
				}
				else
				{
					if(strokeMeterTimer < 0.7f)
					{
						pressTimingFSM.Fsm.Event(latePress);
						
						if (matchIndex == 1000) matchController.lateHit();
					}
				}
			}

			else if (playerLastStroke == 101 || playerLastStroke == 102 || playerLastStroke == 105 || playerLastStroke == 106 || playerLastStroke == 401 || playerLastStroke == 501 || playerLastStroke == 402 || playerLastStroke == 406)
			{
				if(strokeMeterTimer > 0.95f)
				{
					pressTimingFSM.Fsm.Event(perfectPress);
				}

				else if(strokeMeterTimer > 0.5f)
				{
					pressTimingFSM.Fsm.Event(goodPress);
				}

				else
				{
					pressTimingFSM.Fsm.Event(latePress);
				
					if (matchIndex == 1000) matchController.lateHit();
				}
			}

			
			
		}
		
		else
		{
		
			if(dropshotHit)pressTimingFSM.Fsm.Event(dropshotPress);
			else if(lobHit) pressTimingFSM.Fsm.Event(lobPress);
		}

		

		// Follow-through IK is enabled unless a hold IK is active. Both branches set the same
		// flag, so only a player at exactly z = 0 misses it.
		if(!IKscript.holdIK && !IKscript.mediumHoldIK)
		{
			if (playerTransform.position.z < 0) IKscript.enableIK = true;
			else if (playerTransform.position.z > 0) IKscript.enableIK = true;
		}
		
		// Overheads and dropshot gets raise the match excitement that pointEndReaction later uses
		// to choose a reaction.
		if (playerLastStroke == 106 || playerLastStroke == 406 || playerLastStroke == 107 || playerLastStroke == 407) matchController.exciteLevel = matchController.exciteLevel + 1;
			
		if(dropshotHit) aiStrokeScript.getDropshot = true;
		StartCoroutine(aiStrokeScript.destroyBallMarker());

		aiStrokeScript.disablePrepBlend();

		
		// resetPlayer runs before the turn passes, so the player's flags are clear when the AI
		// takes control.
		resetPlayer();
		



		/*******GIVE CONTROL TO AI********/
		aiStrokeScript.getInitialBallPosition();
		aiStrokeScript.outOfPositionAI = false;
		aiStrokeScript.isAIturn = true;

		// The AI receives the solved vertical launch speed, which it can use to predict the ball's
		// arc.
		aiStrokeScript.initBallVelocityY = initBallYvelocity;
		
		isPlayerTurn = false;
		
		startedStrokeAnim = false;
		isReturning = false;
		
		}

	}

}

/// <summary>
/// Adds random error to the aim point. The first matching category sets the scatter range, checked
/// in order: overhead, volley, lunge get, dropshot, lob, passing shot, then forehand or backhand.
/// Skill 0 uses the full base range and skill 1 uses accuracyGain of it. Wide reaches and heavy
/// incoming pace add more error, and the result is clamped to the opponent's half.
/// </summary>
public void getAccuracy()
{



	float randomnessX = 0;
	float randomnessZ = 0;


	
			bool isRunning = false;

	if(playerLastStroke == 106 || playerLastStroke == 406)
	{
		if (accuracySkill_overhead == 0)
		{
			
			randomnessX = Random.Range (-baseXaccuracy, baseXaccuracy);
			
			randomnessZ = Random.Range (-baseZaccuracy, baseZaccuracy);
			
			
		}

		else if (accuracySkill_overhead == 1)
		{
			randomnessX = Random.Range (-accuracyGain*baseXaccuracy, accuracyGain*baseXaccuracy);
			
			randomnessZ = Random.Range (-accuracyGain*baseZaccuracy, accuracyGain*baseZaccuracy);
			
			
		}
	}

	else if (playerLastStroke == 103 || playerLastStroke == 403)
	{
		if(accuracySkill_volley == 0)
		{

			randomnessX = Random.Range (-baseXaccuracy, baseXaccuracy);
			
			randomnessZ = Random.Range (-baseZaccuracy, baseZaccuracy);
		}

		else if (accuracySkill_volley == 1)
		{

			randomnessX = Random.Range (-accuracyGain*baseXaccuracy, accuracyGain*baseXaccuracy);
			
			randomnessZ = Random.Range (-accuracyGain*baseZaccuracy, accuracyGain*baseZaccuracy);
		}
		
		
	}

	else if (playerLastStroke == 107 || playerLastStroke == 407)
	{
		if (accuracySkill_lunge == 0)
		{
			
			randomnessX = Random.Range (-baseXaccuracy, baseXaccuracy);
			
			randomnessZ = Random.Range (-baseZaccuracy, baseZaccuracy);
			
			
		}

		else if (accuracySkill_lunge == 1)
		{
			
			randomnessX = Random.Range (-accuracyGain*baseXaccuracy, accuracyGain*baseXaccuracy);
			
			randomnessZ = Random.Range (-accuracyGain*baseZaccuracy, accuracyGain*baseZaccuracy);
			
			
		}

		// Dropshot-get lunges always count as out of position, whatever the impact distance.
		isRunning = true;

	}

	else if(dropshotHit)
	{
		if(accuracySkill_dropshot == 0)
		{
			randomnessX = Random.Range(-baseXaccuracy, baseXaccuracy);
			// Dropshots scatter only 20% in depth, keeping them short. Unskilled lobs scatter 1.33
			// times wider across.
			randomnessZ = Random.Range(-0.2f*baseZaccuracy, 0.2f*baseZaccuracy);
		}

		else if(accuracySkill_dropshot == 1)
		{
			randomnessX = Random.Range(-accuracyGain*baseXaccuracy, accuracyGain*baseXaccuracy);
			randomnessZ = Random.Range(-accuracyGain*0.2f*baseZaccuracy, accuracyGain*0.2f*baseZaccuracy);
		}
	}

	else if(lobHit)
	{
		if(accuracySkill_lob == 0)
		{
			randomnessX = Random.Range(-1.33f*baseXaccuracy, 1.33f*baseXaccuracy);
			randomnessZ = Random.Range(-baseZaccuracy, baseZaccuracy);
		}

		else if(accuracySkill_lob == 1)
		{
			randomnessX = Random.Range(-accuracyGain*baseXaccuracy, accuracyGain*baseXaccuracy);
			randomnessZ = Random.Range(-accuracyGain*baseZaccuracy, accuracyGain*baseZaccuracy);
		}
	}

	else if(needPassingShot)
	{
		if(passingShotSkill == 0)
		{
			randomnessX = Random.Range(-baseXaccuracy, baseXaccuracy);
			randomnessZ = Random.Range(-baseZaccuracy, baseZaccuracy);
		}

		else if(passingShotSkill == 1)
		{
			randomnessX = Random.Range(-accuracyGain*baseXaccuracy, accuracyGain*baseXaccuracy);
			randomnessZ = Random.Range(-accuracyGain*baseZaccuracy, accuracyGain*baseZaccuracy);
		}
	}



			else if (isForehand)
			{
				if (accuracySkill_fh == 0)
				{
					
					randomnessX = Random.Range (-baseXaccuracy, baseXaccuracy);
					
					randomnessZ = Random.Range (-baseZaccuracy, baseZaccuracy);
					
					
				}

				else if (accuracySkill_fh == 1)
				{
					randomnessX = Random.Range (-accuracyGain*baseXaccuracy, accuracyGain*baseXaccuracy);
					
					randomnessZ = Random.Range (-accuracyGain*baseZaccuracy, accuracyGain*baseZaccuracy);
					
				}

			}
			
			else
			{
				if (accuracySkill_bh == 0)
				{
					
					randomnessX = Random.Range (-baseXaccuracy, baseXaccuracy);
					
					randomnessZ = Random.Range (-baseZaccuracy, baseZaccuracy);
					
					
				}

				else if (accuracySkill_bh == 1)
				{
					randomnessX = Random.Range (-accuracyGain*baseXaccuracy, accuracyGain*baseXaccuracy);
					
					randomnessZ = Random.Range (-accuracyGain*baseZaccuracy, accuracyGain*baseZaccuracy);
					
				}

			}

		// Reaches over 2.5 without defense skill add scatter proportional to the reach. For
		// example, |impactDistance| 3 adds ±1.5 in x and ±3 in z.
		float absoluteImpact = Mathf.Abs(impactDistance);

		if (absoluteImpact > 2.5f && accuracySkill_defense == 0)
		{
			randomnessX = randomnessX + Random.Range(-0.5f*absoluteImpact, 0.5f*absoluteImpact); 
			randomnessZ = randomnessZ + Random.Range(-absoluteImpact, absoluteImpact); 
		}

		// Published for other scripts: set when the reach exceeds 1.6 or the stroke was a lunge
		// get.
		if (absoluteImpact > 1.6f || isRunning) outOfPosition = true; 
		else outOfPosition = false;

		

		
			float zVelocityImpact;
			if(!dropshotHit)
			{
			// Incoming balls faster than 20 in z add error. For example, at 30 with power-handling
			// skill 0 this is ±0.75 in x and ±1.5 in z, and skill 1 halves both.
			zVelocityImpact = Mathf.Abs(ballVelocityZ);
			
				if (zVelocityImpact > 20)
				{
					if(powerHandlingSkill == 0)
					{
					randomnessX = randomnessX + Random.Range (-zVelocityImpact/40, zVelocityImpact/40);
					
					randomnessZ = randomnessZ + Random.Range (-zVelocityImpact/20, zVelocityImpact/20);
					}

					else if (powerHandlingSkill == 1)
					{
						randomnessX = randomnessX + Random.Range (-zVelocityImpact/80, zVelocityImpact/80);
					
						randomnessZ = randomnessZ + Random.Range (-zVelocityImpact/40, zVelocityImpact/40);
					}
				}
			}
			
		
		ballTargetTransform.position = ballTargetTransform.position + new Vector3(randomnessX, 0, randomnessZ);
		
		/*******PREVENT VALUES*********/
		
		if(playerTransform.position.z < 0)
		{
			// The target is kept on the opponent's half, at least 0.2 beyond the net line.
			ballTargetTransform.position = new Vector3(ballTargetTransform.position.x, ballTargetTransform.position.y, Mathf.Clamp(ballTargetTransform.position.z, 0.2f, 50f));
		}
		
		else
		{
			ballTargetTransform.position = new Vector3(ballTargetTransform.position.x, ballTargetTransform.position.y, Mathf.Clamp(ballTargetTransform.position.z, -50f, -0.2f));
			
		}


		// Passing shots are kept within ±4.35 in x.
		if (needPassingShot)
		{
			ballTargetTransform.position = new Vector3(Mathf.Clamp(ballTargetTransform.position.x, -4.35f, 4.35f), ballTargetTransform.position.y, ballTargetTransform.position.z);
		}
		
	}



	/// <summary>
	/// Converts the meter charge into ball speed: strokeMeterTimer × 34.8 (1.2 × 29), clamped to
	/// limits set by skill. The defaults are 17 to 23, and slice is fixed at 18. For example, a 0.6
	/// s charge gives 20.88, inside 17 to 23.
	/// </summary>
	public void getPower()
	{


		bool volleyStroke = false;


			if (playerLastStroke == 103 || playerLastStroke == 104 || playerLastStroke == 403 || playerLastStroke == 404) volleyStroke = true;


		float minClamp = 17;
		float maxClamp = 23;		

			if(sliceHit) 
			{
				minClamp = 18;
				maxClamp = 18;
			}



			// Volleys use the volley power skill, and otherwise the forehand or backhand power
			// skill applies. Skill 1 widens the limits to 18 to 26 and skill 2 to 19 to 28.5, or
			// 30 for volleys. Slices with a power skill get their own narrower upper limit.
			if(volleyStroke)
			{

				
				if (powerSkill_volley == 1)
				{
					minClamp = 18;
					maxClamp = 26;

				}

				else if (powerSkill_volley == 2)
				{
					
					minClamp = 19;
					maxClamp = 30;
					
				}

			}

			else if(isForehand)
			{
				if (powerSkill_fh == 1)
				{
					minClamp = 18;
					maxClamp = 26;

					if(sliceHit)
					{
						minClamp = 18;
						maxClamp = 20;
					}
				}

				else if (powerSkill_fh == 2)
				{
					minClamp = 19;
					maxClamp = 28.5f;

					if(sliceHit)
					{
						minClamp = 19;
						maxClamp = 22;
					}

				}

			}

			else 
			{
			if (powerSkill_bh == 1)
			{
				minClamp = 18;
				maxClamp = 26;

				if(sliceHit)
				{
					minClamp = 18;
					maxClamp = 20;
				}

			}

			else if (powerSkill_bh == 2)
			{
				minClamp = 19;
				maxClamp = 28.5f;

				if(sliceHit)
				{
					minClamp = 19;
					maxClamp = 22;
				}
				
			}

			}

			// Returns scale with the serve's pace. The minimum becomes 55% of incoming z speed, or
			// 70% with return skill, and the maximum rises to the incoming speed if that is
			// higher. For example, a 30 serve gives limits 16.5 to 30.
			if(isReturning)
			{
				float incomingBallVelocity = Mathf.Abs(ballVelocityZ);
				minClamp = 0.55f*incomingBallVelocity;
				if(incomingBallVelocity > maxClamp) maxClamp = incomingBallVelocity;

				if(returnSkill == 1)
				{
					minClamp = 0.7f*incomingBallVelocity;
					ballSpeedGoal = Mathf.Clamp(strokeMeterTimer*3*29, minClamp, maxClamp);
				}
			}



			// Passing shots are pinned near the top of the range: 0.9 to 1.05 times the maximum,
			// or 1.1 times with skill.
			if(needPassingShot)
			{
				if (passingShotSkill != 1) ballSpeedGoal = Mathf.Clamp(strokeMeterTimer*1.2f*29, 0.9f*maxClamp, 1.05f*maxClamp); 
				else ballSpeedGoal = Mathf.Clamp(strokeMeterTimer*1.2f*29, 0.9f*maxClamp, 1.1f*maxClamp);
			}

			else ballSpeedGoal = Mathf.Clamp(strokeMeterTimer*1.2f*29, minClamp, maxClamp);

			// Heavy incoming pace randomizes speed by ±|vz|/10, or ±|vz|/30 with power-handling
			// skill. The final clamp then lowers the floor for passing shots to minClamp.
			float zVelocityImpact = Mathf.Abs(ballVelocityZ);

			if (zVelocityImpact > 20)
			{
				if(powerHandlingSkill == 0) ballSpeedGoal = ballSpeedGoal + Random.Range (-zVelocityImpact/10, zVelocityImpact/10);
				else if(powerHandlingSkill == 1) ballSpeedGoal = ballSpeedGoal + Random.Range (-zVelocityImpact/30, zVelocityImpact/30);
			}
			
			if(needPassingShot)
			{
				if (passingShotSkill != 1) ballSpeedGoal = Mathf.Clamp(ballSpeedGoal, minClamp, 1.05f*maxClamp); 
				else ballSpeedGoal = Mathf.Clamp(ballSpeedGoal, minClamp, 1.1f*maxClamp);
			}

			else ballSpeedGoal = Mathf.Clamp(ballSpeedGoal, minClamp, maxClamp);
		
	}

	/// <summary>
	/// Computes where the player should run. It extends the line from the ball to
	/// aiHitTargetTransform and takes its x at the player's z, then offsets by wingSpan, stick
	/// input or the lob and dropshot geometry. The result is clamped to the player's half and
	/// smoothed through runTargetArray into runTargetTransform.
	/// </summary>
	public void setRunTarget()
	{
		if(isPlayerTurn)
		{
			
			bool gotSlope = false;
			
			// Example: ball at (1, −2) and target at (3, −8) give slope −3 and constant 1. A
			// player at z −10 then gets xIntercept = (−10 − 1)/−3 ≈ 3.67. A near-zero or NaN slope
			// reuses lastSlope and skips the update.
			float slope = (aiHitTargetTransform.position.z - tennisBallTransform.position.z)/(aiHitTargetTransform.position.x - tennisBallTransform.position.x);
			
			if (Mathf.Approximately(slope, 0) || float.IsNaN(slope))
			{
				slope = lastSlope;
				gotSlope = true;
			}
			
			float constant = tennisBallTransform.position.z - (slope)*(tennisBallTransform.position.x);
			
			float xIntercept = (playerTransform.position.z - constant)/slope;
			
			float xInterceptAffect = 0.45f;
			
			float velocityAffect1 = 0.35f;
			
			float aiBounceClamp = 0.5f;
			
			
			// The stick's sideways push, scaled by 1.75 and limited to ±wingSpan. For example,
			// analogX 0.3 gives 0.525.
			float boundedClamp = Mathf.Clamp(1.75f*analogX, -1*wingSpan, wingSpan);
			
			bool calcHitPosition = false;
			
			
			if(gotSlope == false)
			{
				
				if(playerTransform.position.z < 0)
				{

					// Dropshot gets on the negative half run toward the ball's line one unit short
					// of the target while the second bounce is unknown. If the player is more than
					// 2 behind the target, they run to its z plus 0.35 s of ball travel, with x
					// kept within ±2 of the target. Once the bounce is known they aim midway
					// between target and bounce.
					if(getDropshot)
					{
						if(!secondBounceCalced)
						{
							slope = (aiHitTargetTransform.position.z - tennisBallTransform.position.z)/(aiHitTargetTransform.position.x - tennisBallTransform.position.x);
							
							if (Mathf.Approximately(slope, 0) || float.IsNaN(slope))
							{
								slope = lastSlope;
								gotSlope = true;
							}
							
							if(gotSlope == false)
							{

								xIntercept = (aiHitTargetTransform.position.z - 1 - constant)/slope;
								
								if (float.IsNaN(xIntercept))
								{
									xIntercept = runTargetTransform.position.x;
									gotSlope = true;
								}
								
								if(gotSlope == false)
								{
									if(playerTransform.position.z < aiHitTargetTransform.position.z - 2)
									{
										runTargetPosition.z = aiHitTargetTransform.position.z + ballVelocityZ*velocityAffect1 + 3*analogY;
										runTargetPosition.x = Mathf.Clamp(xIntercept + xInterceptAffect*ballVelocityX, aiHitTargetTransform.position.x - 2, aiHitTargetTransform.position.x + 2);
									}
									
									else
									{
										if(playerTransform.position.z > -3) runTargetPosition.z = -0.3f +  3*analogY;
										runTargetPosition.x = xIntercept + 0.1f*ballVelocityX;
									}
								}
							}
						}
						else
						{
							runTargetPosition = new Vector3(aiHitTargetTransform.position.x + aiBounceClamp*(secondBouncePosition.x - aiHitTargetTransform.position.x), 0, aiHitTargetTransform.position.z + aiBounceClamp*(secondBouncePosition.z - aiHitTargetTransform.position.z) + 3*analogY);
						}
					}
					
					
					
					else
					{
						
						
						// With the stick centred, the player keeps their z, or takes the lob
						// intercept z or the target z for a lob that can't be played. Their x is
						// set a wingSpan off the ball line on the hitting side.
						if(analogX == 0 && analogY == 0)
						{
							
							calcHitPosition = true;
							
							if(isLob && !preventStrokeCall)
							{
								if(!lobGetPositionDone) optimalLobGetPosition();

								runTargetPosition.z = lobGetInAirZpos;
							}

							else if (isLob && preventStrokeCall) runTargetPosition.z = aiHitTargetTransform.position.z;

							else runTargetPosition.z = playerTransform.position.z;
							
							if(!isForehand)
							{
								if(isRightHanded) runTargetPosition.x = xIntercept + wingSpan;
								else runTargetPosition.x = xIntercept - wingSpan;
								
							}
							
							else
							{
								if(isRightHanded) runTargetPosition.x = xIntercept - wingSpan;
								else runTargetPosition.x = xIntercept + wingSpan;
								
							}
							
							
							
						}
						
						else
						{
							// With the stick moved, z shifts by 3 × analogY. For lobs it shifts by
							// 30% of that from the lob intercept.
							float playerTarget1 = 3*analogY;
							float playerTarget2 = 3*analogY;
							
							float zPosGoal = 0;
							
							if(analogY > 0)
							{
								if(isLob && !preventStrokeCall)
								{
									if(!lobGetPositionDone) optimalLobGetPosition();

									if(playerTransform.position.z > aiHitTargetTransform.position.x) runTargetPosition.z = lobGetInAirZpos;

									else runTargetPosition.z = lobGetInAirZpos + 0.3f*playerTarget1;


								}

								else if (isLob && preventStrokeCall) runTargetPosition.z = aiHitTargetTransform.position.z;
								
								else zPosGoal = playerTransform.position.z + playerTarget1;
							}
							
							else
							{
								
								if(isLob && !preventStrokeCall)
								{
									if(!lobGetPositionDone) optimalLobGetPosition();

									runTargetPosition.z = lobGetInAirZpos + 0.3f*playerTarget2;
								}

								else if (isLob && preventStrokeCall) runTargetPosition.z = aiHitTargetTransform.position.z;
								
								else zPosGoal = playerTransform.position.z + playerTarget2;
								
							}
							
							
							if(!isLob) runTargetPosition.z = zPosGoal;
							
						}
					}
						
						
					// Before the stroke index is chosen, a moved stick offsets x from the
					// intercept by boundedClamp. Otherwise the player is placed a wingSpan off the
					// line on the hitting side.
					if(!strokeSet && calcHitPosition == false)
					{
						
						float calcedPos = xIntercept + boundedClamp;
						runTargetPosition.x = calcedPos;
					}
					
					else
					{
						if(!isForehand)
						{
							if(isRightHanded) runTargetPosition.x = xIntercept + wingSpan;
							else runTargetPosition.x = xIntercept - wingSpan;
							
						}
						
						else
						{
							if(isRightHanded) runTargetPosition.x = xIntercept - wingSpan;
							else runTargetPosition.x = xIntercept + wingSpan;
							
							
						}
					}
					
					runTargetPosition.x = Mathf.Clamp(runTargetPosition.x, -11, 11);
					
					runTargetPosition.z = Mathf.Clamp(runTargetPosition.z, -23, 0);
					
				}
				
				
				
				else if(playerTransform.position.z > 0)
				{

					// Mirror of the negative-half logic for the positive half, with z offsets and
					// the one-unit margin reversed. The z clamp becomes 0 to 23.
					if(getDropshot)
					{
						if(!secondBounceCalced)
						{
							
							slope = (aiHitTargetTransform.position.z - tennisBallTransform.position.z)/(aiHitTargetTransform.position.x - tennisBallTransform.position.x);
							
							if (Mathf.Approximately(slope, 0) || float.IsNaN(slope))
							{
								slope = lastSlope;
								gotSlope = true;
							}
							
							if(gotSlope == false)
							{

								 xIntercept = (aiHitTargetTransform.position.z + 1 - constant)/slope;
							
								if (float.IsNaN(xIntercept))
								{
									xIntercept = runTargetTransform.position.x;
									gotSlope = true;
								}
								
								if(gotSlope == false)
								{
									if(playerTransform.position.z > aiHitTargetTransform.position.z + 2)
									{
										runTargetPosition.z = aiHitTargetTransform.position.z + ballVelocityZ*velocityAffect1;
										runTargetPosition.x = Mathf.Clamp(xIntercept + xInterceptAffect*ballVelocityX, aiHitTargetTransform.position.x - 2, aiHitTargetTransform.position.x + 2);
									}

									else
									{
										if(playerTransform.position.z < 3) runTargetPosition.z = 0.3f;

										runTargetPosition.x = xIntercept + 0.1f*ballVelocityX;
									}

									anim.SetFloat (dropshotDirectionParameter, directionToDropshot);
								}

							}

						}


						else
						{
							runTargetPosition = new Vector3(aiHitTargetTransform.position.x + aiBounceClamp*(secondBouncePosition.x - aiHitTargetTransform.position.x), 0, aiHitTargetTransform.position.z + aiBounceClamp*(secondBouncePosition.z - aiHitTargetTransform.position.z));

						}

						
					}
					
					else
					{
						
						if(analogX == 0 && analogY == 0)
						{
							calcHitPosition = true;
							
							if(isLob && !preventStrokeCall)
							{
								if(!lobGetPositionDone) optimalLobGetPosition();

								runTargetPosition.z = lobGetInAirZpos;
							}

							else if (isLob && preventStrokeCall) runTargetPosition.z = aiHitTargetTransform.position.z;

							else runTargetPosition.z = playerTransform.position.z;
						}
						
						else
						{
							float playerTarget1 = 3*analogY;
							float playerTarget2 = 3*analogY;
							
							float zPosGoal = 0;
							
							if(analogY > 0)
							{
								if(isLob && !preventStrokeCall)
								{
									if(!lobGetPositionDone) optimalLobGetPosition();

									if(playerTransform.position.z < aiHitTargetTransform.position.x) runTargetPosition.z = lobGetInAirZpos;

									else runTargetPosition.z = lobGetInAirZpos - 0.3f*playerTarget1;
								}

								else if (isLob && preventStrokeCall) runTargetPosition.z = aiHitTargetTransform.position.z;
								
								else zPosGoal = playerTransform.position.z - playerTarget1;
							}
							
							else
							{
								
								if(isLob && !preventStrokeCall)
								{
									if(!lobGetPositionDone) optimalLobGetPosition();

									runTargetPosition.z = lobGetInAirZpos - 0.3f*playerTarget2;
								}

								else if (isLob && preventStrokeCall) runTargetPosition.z = aiHitTargetTransform.position.z;
								
								else zPosGoal = playerTransform.position.z - playerTarget2;
								
							}
							
							
							if(!isLob) runTargetPosition.z = zPosGoal;
							
						}
					}
						
					if(!strokeSet && calcHitPosition == false)
					{
						
						float calcedPos = xIntercept + boundedClamp;
						runTargetPosition.x = calcedPos;
					}
					
					else
					{
						if(!isForehand) runTargetPosition.x = isRightHanded ? xIntercept - wingSpan : xIntercept + wingSpan;
						else runTargetPosition.x = isRightHanded ? xIntercept + wingSpan : xIntercept - wingSpan;
					}
					
					runTargetPosition.x = Mathf.Clamp(runTargetPosition.x, -11, 11);
					
					runTargetPosition.z = Mathf.Clamp(runTargetPosition.z, 0, 23);
					
				}

				// The unsmoothed target drives MatchTarget directly. Only runTargetTransform is
				// averaged, so a new value takes full effect after as many calls as the buffer has
				// slots.
				runTargetMatchPosition = runTargetPosition;
				
				
				//Calculate average
				
				runTargetArray[runTargetArrayCount] = runTargetPosition;
				runTargetArrayCount = runTargetArrayCount + 1;
				
				if (runTargetArrayCount >= runTargetArrayLength) runTargetArrayCount = 0;
				
				
				int i = 0;
				Vector3 sum = new Vector3();
				
				for (i = 0; i < runTargetArrayLength; i++) 
				{
					sum = runTargetArray[i] + sum;
				}
				
				runTargetTransform.position = sum / runTargetArrayLength;
				
				// The target is flattened to the ground plane.
				int valueY = 0;
				runTargetTransform.position = new Vector3(runTargetTransform.position.x, valueY, runTargetTransform.position.z);

				lastSlope = slope;
			}

			
		}
	}

	/// <summary>
	/// Picks forehand or backhand by which side of the player the ball's line crosses at the
	/// player's z. On the negative half, a right-hander takes crossings at greater x on the
	/// forehand. The choice flips for the other half and for left-handers. Crossings within 0.25 of
	/// the player, or NaN, keep the previous side.
	/// </summary>
	public void selectSide()
	{
		float slope = 0;

		float constant = 0;

		float xIntercept = 0;

		float clampXintercept = 0.25f;

		bool isTempForehand = isForehand;

		bool gotSlope = false;

		if(!getDropshot || !gotBallCrossingX) 
		{
			slope = (aiHitTargetTransform.position.z - tennisBallTransform.position.z)/(aiHitTargetTransform.position.x - tennisBallTransform.position.x);
		}

		else 
		{
			// For dropshot gets, the line runs from the net crossing point (ballCrossingX, 0) to
			// the target instead of through the moving ball.
			slope = (aiHitTargetTransform.position.z)/(aiHitTargetTransform.position.x - ballCrossingX);
		}
		
		
		if (Mathf.Approximately(slope, 0) || float.IsNaN(slope))
		{
			slope = lastSlope_side;
			gotSlope = true;
		}
		
		if(gotSlope == false)
		{
			if(!getDropshot || !gotBallCrossingX) constant = tennisBallTransform.position.z - (slope)*(tennisBallTransform.position.x);
			else constant = -(slope)*(ballCrossingX);

			xIntercept = (playerTransform.position.z - constant)/slope;

			lastBallPos = tennisBallTransform.position;
			
			lastSlope_side = slope;

		if(playerTransform.position.z < 0)
		{
			if(xIntercept < playerTransform.position.x) isForehand = false;
			else isForehand = true;
			
			if(!isRightHanded) isForehand = !isForehand;
		}
		
		else if(playerTransform.position.z > 0)
		{
			if(xIntercept < playerTransform.position.x) isForehand = true;
			else isForehand = false;
			
			if(!isRightHanded) isForehand = !isForehand;

		}

		if(Mathf.Abs(playerTransform.position.x - xIntercept) < clampXintercept) isForehand = isTempForehand;

		if(float.IsNaN(xIntercept)) isForehand = isTempForehand;
			
		}
	}

	/// <summary>
	/// Sets impactDistance to the signed distance from the player's x to the ideal hitting x, the
	/// intercept offset by wingSpan, oriented per half, side and hand. For example, a right-handed
	/// forehand on the negative half with intercept 2, wingSpan 0.8 and player x 0.5 gives 0.7. A
	/// degenerate slope leaves the old value.
	/// </summary>
	public void getImpactDistance()
	{
		/*** CALCULATE SLOPE ***/
		
		float slope = 0;
		
		float constant = 0;
		
		float xIntercept = 0;
		
		bool gotSlope = false;


		if(!getDropshot || !gotBallCrossingX) 
		{
			slope = (aiHitTargetTransform.position.z - tennisBallTransform.position.z)/(aiHitTargetTransform.position.x - tennisBallTransform.position.x);
		}

		else 
		{
			slope = (aiHitTargetTransform.position.z)/(aiHitTargetTransform.position.x - ballCrossingX);
		}

		
		if (Mathf.Approximately(slope, 0) || float.IsNaN(slope))
		{
			slope = lastSlope_impact;
			gotSlope = true;
		}
		
		if(gotSlope == false)
		{
			
			
			/*** SELECT SIDE AND CALCULATE IMPACT DISTANCE ***/

			if(!getDropshot || !gotBallCrossingX) constant = tennisBallTransform.position.z - (slope)*(tennisBallTransform.position.x);
			else constant = -(slope)*(ballCrossingX);

			
			xIntercept = (playerTransform.position.z - constant)/slope;
			
			lastSlope_impact = slope;
			
			
			if(playerTransform.position.z < 0)
			{
				if(isForehand)
				{
					if(isRightHanded) impactDistance = xIntercept - wingSpan - playerTransform.position.x;
					else impactDistance = playerTransform.position.x - (xIntercept + wingSpan);
				}
				
				else
				{
					if(isRightHanded) impactDistance = xIntercept + wingSpan - playerTransform.position.x;
					else impactDistance = playerTransform.position.x - (xIntercept - wingSpan);
				}
			}
			
			
			else if(playerTransform.position.z > 0)
			{
				if(isForehand)
				{
					if(isRightHanded) impactDistance = playerTransform.position.x - (xIntercept + wingSpan);
					else impactDistance = xIntercept - wingSpan - playerTransform.position.x;
				}
				
				else
				{
					if(isRightHanded) impactDistance = playerTransform.position.x - (xIntercept - wingSpan);
					else impactDistance = xIntercept + wingSpan - playerTransform.position.x;
				}
			}
		}
		
	}

/// <summary>
/// Finds where a rising lob will come back down to optimalHighBallHeight: time to apex plus fall
/// time to that height, times z speed. For example, vy 8 from height 1 with no extra force peaks at
/// 4.26 after 0.82 s and falls to 2.1 in 0.66 s, a total of 1.48 s. A falling ball only marks the
/// calculation done.
/// </summary>
public void optimalLobGetPosition()
{

	float dragForce1 = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force.y;
	
				float velocityY2 = ballVelocityY;
			
			float dragRatio = dragForce1/0.06f;
			
			float apexTime1 = 0;
			float apexHeight1 = 0;
			
			float apexTime2 = 0;
			
			float apexTime = 0;
			
			
			
			if (velocityY2 > 0)
			{
				apexTime1 = -velocityY2/(-9.81f + dragRatio);
				
				apexHeight1 = tennisBallTransform.position.y + (velocityY2*apexTime1) + (0.5f*(-9.81f + dragRatio)*apexTime1*apexTime1);
				
				apexTime2 = Mathf.Sqrt( Mathf.Abs(2*(apexHeight1 - optimalHighBallHeight)/(-9.81f + dragRatio)) );
				
				apexTime = apexTime1 + apexTime2;
				
				lobGetInAirZpos = tennisBallTransform.position.z + ballVelocityZ*apexTime;
				
			}

			lobGetPositionDone = true;
}

	/// <summary>
	/// Waits a frame so the animator consumes the stroke index, then latches it in playerLastStroke
	/// and clears it. Clearing strokeSet lets Update choose again.
	/// </summary>
	public IEnumerator resetStroke()
	{
		yield return null;


		playerLastStroke = anim.GetInteger(playerStrokeIndexParameter);

		anim.SetInteger(playerStrokeIndexParameter, 0);
		strokeSet = false;
	}

	public IEnumerator resetPracticeStroke()
	{
		yield return null;

		anim.SetInteger(playerStrokeIndexParameter, 0);
	}

	/// <summary>
	/// Turns the stick into an aim point one frame later. The base is an opposite-court centre
	/// chosen by shot type, shifted by the stick. For example, analogX 0.5 with side margin 1 gives
	/// (4.1148 − 1) × 0.5 × 1.414 ≈ 2.2. A diagonal full stick (0.707 per axis) reaches the margin
	/// edge.
	/// </summary>
	public IEnumerator aimTarget()
	{
		yield return null;

		if(isPlayerTurn)
		{
			float halfLength = 2.9718f;
			float halfWidth = 4.1148f;
			
			Vector3 oppositeCourtCenter = new Vector3();
			
			if(playerTransform.position.z < 0)
			{
				if (dropshotHit) oppositeCourtCenter = new Vector3(0, 0, 2.08026f);

				else if (lobHit) oppositeCourtCenter = new Vector3(0, 0, 9.747504f);

				else oppositeCourtCenter = new Vector3(0, 0, 8.32104f);
				
			}
			
			else if (playerTransform.position.z > 0)
			{
				if (dropshotHit) oppositeCourtCenter = new Vector3(0, 0, -2.088581f);

				else if (lobHit) oppositeCourtCenter = new Vector3(0, 0, -9.747504f);

				else oppositeCourtCenter = new Vector3(0, 0, -8.32104f);
				
			}

			// An AI within 6 of the net triggers passing-shot aiming, with only 0.25 kept from the
			// side lines. needPassingShot stays set until resetPlayer.
			if (Mathf.Abs(aiTransform.position.z) < 6 || needPassingShot)
			{
				offsetToSideLine = 0.25f;
				needPassingShot = true;
			}

			else offsetToSideLine = 1;
			
			float xPosition = 0;
			
			if (dropshotHit) xPosition = Mathf.Clamp((halfWidth - offsetToSideLine)*analogX*1.414f, -halfWidth + 1.65f, halfWidth - 1.65f);

			else xPosition = Mathf.Clamp((halfWidth - offsetToSideLine)*analogX*1.414f, -halfWidth + offsetToSideLine, halfWidth - offsetToSideLine);
			
			float yPosition = 0;

			if (lobHit) yPosition = Mathf.Clamp((halfLength - offsetToBackLine)*analogY*1.414f, -halfLength + offsetToBackLine, halfLength - offsetToBackLine);

			else yPosition = Mathf.Clamp((halfLength - offsetToBackLine)*analogY*1.414f, -halfLength + offsetToBackLine, halfLength - offsetToBackLine);
			
			// Same ring-buffer averaging as the run target, so aim settles over aimArrayLength
			// frames.
			aimArray[aimArrayCount] = new Vector2(xPosition, yPosition);
			aimArrayCount = aimArrayCount + 1;
			
			if (aimArrayCount >= aimArrayLength) aimArrayCount = 0;
			
			int i = 0;
			Vector2 sum = new Vector2();
			
			for (i = 0; i < aimArrayLength; i++) 
			{
				sum = aimArray[i] + sum;
			}
			
			aimAverage.x = sum.x / aimArrayLength;
			aimAverage.y = sum.y / aimArrayLength;

			ballTargetTransform.position = oppositeCourtCenter + new Vector3(aimAverage.x, 0, aimAverage.y);
		}
	}
	
	public void ballBounce()
	{

	
	}
	
	/// <summary>
	/// Clears every per-ball flag, timer and tap counter, hands locomotion back, and stops root
	/// matching. matchIndex 1015 keeps passing-shot mode permanently on.
	/// </summary>
	public void resetPlayer()
	{

		allowHit = false;

		anim.SetInteger(playerStrokeIndexParameter, 0);
		strokeSet = false;
		lockedIn = false;
		
		locomotionScript.strokeOverride = false;
		locomotionScript.resetArrays();
		locomotionScript.calcedYet = false;
		locomotionScript.stopUpdating = false;
		
		Volley_Check = false;
		Volley_Only = false;
		
		
		createdStrokeMeter = false;
		strokeMeterTimer = 0;
		

		flatHit = false;
		topspinHit = false;
		sliceHit = false;
		dropshotHit = false;

		dropshotTapCount = 0;
		dropshotTapTimer = 0;

		lobHit = false;
		lobTapCount = 0;
		lobTapTimer = 0;
		

		anim.SetInteger(prepIndexParameter, 0);
		disableRacquetPrep = false;
		prepDisableCount = 0;
		

		
		getDropshot = false;
		useDropshotGet = false;

		playerLastStroke = 0;

		calledMediumIK = false;

		secondBounceCalced = false;

		isLob = false;
		overheadOnAlert = false;

		lobGetPositionDone = false;

		preventStrokeCall = false;

		strokeTimerEnabled = false;
		strokeTimer = 0;

		gotBallCrossingX = false;

		gotOneCalc = false;

		if (matchIndex == 1015) needPassingShot = true;
		else needPassingShot = false;

		anim.InterruptMatchTarget(false);
	}
	
	/// <summary>
	/// Stops the player in place: the run target is pinned to the current position, and the turn is
	/// given up after the reset.
	/// </summary>
	public void idlePlayer()
	{
		
		locomotionScript.idlePlayer();
		
		runTargetTransform.position = new Vector3(playerTransform.position.x, 0, playerTransform.position.z);
		
		resetPlayer();
		
		isPlayerTurn = false;
		
	}

	/// <summary>
	/// Predicts the ball's height at impact. If the player stands nearer the net than the target z,
	/// it uses the pre-bounce arc from the hit point over the total flight time. If the ball has
	/// already passed the target, it uses the current state with a lighter gravity term. Otherwise
	/// it models a bounce that keeps 84% of the vertical speed, then rises for the time left.
	/// </summary>
	public void getImpactHeight(float timeTilHit)
	{
		float timeSince = timeTilHit + timeSinceHit;
		

		float timeToCalcImpact = Mathf.Abs((aiHitTargetTransform.position.z - tennisBallTransform.position.z)/(ballVelocityZ));

		float timeTillCross = timeTilHit - timeToCalcImpact;

		float ballVelocityY4 = 0;

		float dragForceComponent = -((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force.y/0.06f;



		if(playerTransform.position.z < 0)
		{
			if(playerTransform.position.z > aiHitTargetTransform.position.z) impactHeight = initialBallPosition.y + (initBallVelocityY*timeSince) - 0.5f*(9.8f + dragForceComponent)*(timeSince)*(timeSince);

			else
			{
				if(tennisBallTransform.position.z < aiHitTargetTransform.position.z) impactHeight = tennisBallTransform.position.y + (ballVelocityY)*timeTilHit - 0.5f*(9.8f- (-0.5f*dragForceComponent))*(timeTilHit)*(timeTilHit);

				else
				{
					// Example for the bounce case: vy −2 reaching the bounce in 0.3 s with no
					// extra force gives −4.94. Rising for 0.4 s after the bounce then gives 0.84 ×
					// 4.94 × 0.4 − 4.9 × 0.16 ≈ 0.88.
					ballVelocityY4 = (-9.8f - dragForceComponent)*timeToCalcImpact + ballVelocityY;

					impactHeight = 0.84f*Mathf.Abs(ballVelocityY4)*(timeTillCross) - 0.5f*(9.8f - (-0.5f*dragForceComponent))*(timeTillCross)*(timeTillCross);
				}


			}
		}
		
		else if(playerTransform.position.z > 0)
		{
			if(playerTransform.position.z < aiHitTargetTransform.position.z) impactHeight = initialBallPosition.y + (initBallVelocityY*timeSince) - 0.5f*(9.8f + dragForceComponent)*(timeSince)*(timeSince);

			else
			{
				if(tennisBallTransform.position.z > aiHitTargetTransform.position.z) impactHeight = tennisBallTransform.position.y + (ballVelocityY)*timeTilHit - 0.5f*(9.8f - (-0.5f*dragForceComponent))*(timeTilHit)*(timeTilHit);

				else
				{
					ballVelocityY4 = (-9.8f - dragForceComponent)*timeToCalcImpact + ballVelocityY;
					
					impactHeight = 0.84f*Mathf.Abs(ballVelocityY4)*(timeTillCross) - 0.5f*(9.8f - (-0.5f*dragForceComponent))*(timeTillCross)*(timeTillCross);
				}
			}

		}

	}
	
	/// <summary>
	/// Spawns the power-meter prefab from Resources, 1.4 to the side and 1 up, and parents it to
	/// the player so it follows them. hitBall destroys it.
	/// </summary>
	public void createStrokeMeter()
	{
		if(playerTransform.position.z < 0) powerMeterGO = Instantiate(Resources.Load(powerMeter), playerTransform.position + new Vector3(-1.4f, 1, 0), Quaternion.Euler (0, 0, 0)) as GameObject;
		else powerMeterGO = Instantiate(Resources.Load(powerMeter), playerTransform.position + new Vector3(1.4f, 1, 0), Quaternion.Euler (0, 0, 0)) as GameObject;
		
		powerMeterGO.transform.parent = playerTransform;
		
		strokePowerMeter = powerMeterGO.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
	}
	
	public void stopLocomotion()
	{
		locomotionScript.stopUpdating = true;
	}
	
	/// <summary>
	/// Restarts tracking after the ball changes course at the net: new target, new initial
	/// position, and the dropshot-get path. The stroke is cancelled and the prep layer and IK
	/// cleared so the player can react to the new flight.
	/// </summary>
	public void netCord (Vector3 newPosition)
	{
		gotOneCalc = false;

		aiHitTargetTransform.position = newPosition;

		getInitialBallPosition();
		ballCrossingX = initialBallPosition.x;
		getDropshot = true;
		selectSide();

		setRunTarget ();
		anim.SetInteger(playerStrokeIndexParameter, 0);
		if(startedStrokeAnim) quitStrokeAnim ();
		strokeSet = false;
		secondBounceCalced = false;
		
		disableRacquetPrep = false;
		
		anim.SetLayerWeight(1, 0);
		IKscript.holdIK = false;
		IKscript.mediumHoldIK = false;
		enabledPrepAnim = true;
		
		timeToImpact = 100;
		isPlayerTurn = true;
		
		StartCoroutine(aiStrokeScript.destroyBallMarker());
		StartCoroutine(aiStrokeScript.createBallMarker());
	}

	/// <summary>
	/// Hides the player, then swaps to the reset controller and back on successive frames to return
	/// the animator to its initial state. allowLocomotionControl must be called later to re-enable
	/// animator updates.
	/// </summary>
	public IEnumerator resetAnimator()
	{
		locomotionScript.disableAnimatorUpdates = true;
		dontRenderPlayer();
		yield return null;

		anim.runtimeAnimatorController = resetController;

		yield return null;
		anim.runtimeAnimatorController = playerController;

		yield return null;
	}

	/// <summary>
	/// Moves the player far off court at z −100, stops camera follow, and cancels any pending
	/// reaction or match target.
	/// </summary>
	public void dontRenderPlayer()
	{
		cameraController.followEnabled = false;
		playerTransform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, -100);
		needIdle = false;
		needReaction = false;
		locomotionScript.needReactionIdle = false;
		anim.SetInteger(reactionIndexParameter, 0);
		if(anim.isMatchingTarget) anim.InterruptMatchTarget(false);
	}

	public void renderPlayer()
	{
		cameraController.followEnabled = true;
		cameraController.zoomWalkInDisabled();
	}

	public void allowLocomotionControl()
	{
		locomotionScript.disableAnimatorUpdates = false;
	}

	/// <summary>
	/// Gives up on the ball once it is on the player's half and behind them. This happens when the
	/// reach exceeds 4 or the ball is more than 1 past the player's z. For example, player at −10
	/// and ball at −11.2 qualifies. A target beyond |z| 12.3 or |x| 4.4 also stops the swing.
	/// </summary>
	public void preventStrokeCheck()
	{
		float ballZpos =  tennisBallTransform.position.z;
		float playerZpos = playerTransform.position.z;
		
		if(ballZpos < 0 && playerZpos < 0)
		{
			if (playerZpos - ballZpos > 0)
			{
				if ( ( Mathf.Abs(impactDistance) > 4 ) || ( playerZpos - 1 - ballZpos > 0 ) ) 
				{
					preventStrokeCall = true;
					anim.SetInteger(playerStrokeIndexParameter, 0);
					if(startedStrokeAnim) quitStrokeAnim ();
				}
			}
		}
		
		else if(ballZpos > 0 && playerZpos > 0)
		{
			if (ballZpos - playerZpos > 0)
			{
				if ( ( Mathf.Abs(impactDistance) > 4 ) || ( ballZpos - (playerZpos + 1) > 0 ) )
				{
					preventStrokeCall = true;
					anim.SetInteger(playerStrokeIndexParameter, 0);
					if(startedStrokeAnim) quitStrokeAnim ();
				}
			}
		}

		if(Mathf.Abs(aiHitTargetTransform.position.z) > 12.3f)
		{
			preventStrokeCall = true;
			anim.SetInteger(playerStrokeIndexParameter, 0);
			if(startedStrokeAnim) quitStrokeAnim ();
		}

		else if(Mathf.Abs(aiHitTargetTransform.position.x) > 4.4f)
		{
			preventStrokeCall = true;
			anim.SetInteger(playerStrokeIndexParameter, 0);
			if(startedStrokeAnim) quitStrokeAnim ();
		}


	}


	/// <summary>
	/// Clears the stroke-started flag and, one frame later, the forceIdle parameter.
	/// </summary>
	public void quitStrokeAnim()
	{
		StartCoroutine(resetForceIdle());
		startedStrokeAnim = false;
	}

	public IEnumerator resetForceIdle()
	{
		yield return null;

		anim.SetBool(forceIdleParameter, false);
	}

	/// <summary>
	/// Binds the player and must run before the animator logic. It finds the player objects, hashes
	/// every animator name used in comparisons, attaches the racquet to the hitting wrist, and
	/// copies hand settings to the IK script. Only after that does playerRegistered enable the
	/// per-frame work.
	/// </summary>
	public void registerPlayer()
	{
		
		
		playerObject = GameObject.FindWithTag("Player");
		playerTransform = playerObject.transform;
		anim = playerObject.GetComponent(typeof(Animator)) as Animator;
		
		
		
		playerRacquetTransform = GameObject.FindWithTag ("playerRacquet").transform;
		pressTimingFSM = GameObject.FindWithTag("pressTiming").GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		
		IKscript = playerObject.GetComponent(typeof(AnimatorIKControl)) as AnimatorIKControl;


		// Parameter names must match the controller exactly. State hashes include their layer
		// path, and transition hashes use the "Source -> Destination" form.
		playerStrokeIndexParameter = Animator.StringToHash("strokeIndex");
		reactionIndexParameter = Animator.StringToHash("reactionIndex");
		prepIndexParameter = Animator.StringToHash("prepIndex");
		impactDistanceParameter = Animator.StringToHash("impactDistance");
		dropshotDirectionParameter = Animator.StringToHash("dropshotDirection");
		impactHeightParameter = Animator.StringToHash("impactHeight");

		forehandTransition = Animator.StringToHash("AnyState -> forehand");
		forehandSliceTransition = Animator.StringToHash("AnyState -> forehand_slice");
		forehandPutAwayTransition = Animator.StringToHash("AnyState -> putAway");
		forehandVolleyTransition = Animator.StringToHash("AnyState -> foreHandVolley");
		forehandHighGetTransition = Animator.StringToHash("AnyState -> highGetForehand");
		forehandDropshotGetTransition = Animator.StringToHash("AnyState -> dropshotGetFH");
		forehandOverheadTransition = Animator.StringToHash("AnyState -> overhead");

		backhandTransition = Animator.StringToHash("AnyState -> backhand");
		backhandTwoHandTransition = Animator.StringToHash("AnyState -> backhand_twoHand");
		backhandSliceTransition = Animator.StringToHash("AnyState -> backhand_slice");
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
		backhandVolleyEndTransition = Animator.StringToHash("backHandVolley -> idle");
		backhandHighGetEndTransition = Animator.StringToHash("highGetBackhand -> idle");
		backhandDropshotGetEndTransition = Animator.StringToHash("dropshotGetBH -> idle");
		backhandOverheadEndTransition = Animator.StringToHash("overheadBH -> idle");
		backhandTwoHandEndTransition = Animator.StringToHash("backhand_twoHand -> idle");
		forehandSliceEndTransition = Animator.StringToHash("forehand_slice -> idle");
		backhandSliceEndTransition = Animator.StringToHash("backhand_slice -> idle");
		backhandStretchEndTransition = Animator.StringToHash("backhandStretch -> idle");
		backhandStretchVolleyEndTransition = Animator.StringToHash("backhandStretchVolley -> idle");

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

		forceIdleParameter = Animator.StringToHash("forceIdle");
		wrongFootLeftState = Animator.StringToHash("Base Layer.wrongFootLeft");
		wrongFootRightState = Animator.StringToHash("Base Layer.wrongFootRight");
		wrongFootLeftStartTransition = Animator.StringToHash("LocomotionLeft -> wrongFootRight");
		wrongFootRightStartTransition = Animator.StringToHash("LocomotionRight -> wrongFootLeft");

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
		reactionTransition310 = Animator.StringToHash("AnyState -> proWin");

		idleState = Animator.StringToHash("Base Layer.idle");
		runBackState = Animator.StringToHash("Base Layer.runBack");

		
		rightWristTransform = GameObject.FindWithTag("rightWrist").transform;
		leftWristTransform = GameObject.FindWithTag("leftWrist").transform;

		if(isRightHanded) 
		{
			// Fixed local offsets and angles seat the racquet in the chosen hand.
			playerRacquetTransform.parent = rightWristTransform;
			playerRacquetTransform.localPosition = new Vector3(0.0037f, -0.0372f, -0.0235f);
			playerRacquetTransform.localEulerAngles = new Vector3(74.3447f, 267.7811f, 108.7473f);
		}

		
		else
		{
			playerRacquetTransform.parent = leftWristTransform;
			playerRacquetTransform.localPosition = new Vector3(0.001027023f, -0.04031473f, 0.02359429f);
			
			playerRacquetTransform.localEulerAngles = new Vector3(75.755f, 61.92f, 221.32f);
		}

		enabledPrepAnim = true;

		IKscript.enableIK = false;

		if (twoHandBackhand) IKscript.twoHandBackhand = true;

		IKscript.isRightHanded = isRightHanded;

		playerRegistered = true;
		
		assetControlFSM.Fsm.Event ("strokeControlRegisteredPlayer");
		
	}

	/// <summary>
	/// Toggles the animator's casual idle by name rather than by a cached hash.
	/// </summary>
	public void forceCasualIdle()
	{
		anim.SetBool("forceCasual", true);
	}

	public void disableCasualIdle()
	{
		anim.SetBool("forceCasual", false);
	}

	/// <summary>
	/// Holds forceIdle true for two frames, then releases it.
	/// </summary>
	public IEnumerator forceNormalIdle()
	{
		anim.SetBool(forceIdleParameter, true);

		yield return null;
		yield return null;

		anim.SetBool(forceIdleParameter, false);
	}

	/// <summary>
	/// Caches the AI's transform. aimTarget reads it, so this must run before the player's first
	/// shot.
	/// </summary>
	public void registerAI()
	{
		
		
		aiTransform = GameObject.FindWithTag("AI").transform;
		
	}

	/// <summary>
	/// Chooses the end-of-point reaction. Excitement 2 or lower gives a calm reaction, 3 or 4 gives
	/// a half chance of an excited one, 5 always gives one but half the time at level 4, and above
	/// 5 always gives one. Winning reactions are 301 to 304, apologies after a let-cord win are 201
	/// or 202, losses are 101 to 106, and calm ones are 203 to 206. Random.Range with integers
	/// excludes its upper bound.
	/// </summary>
	public void pointEndReaction()
	{
		disableRacquetPrep = true;
		prepDisableCount = 0;
		prepCountMax = 10;

		lookAtAI = false;
		reactionWaitTime = 2;

		locomotionScript.disableAnimatorUpdates = true;


		bool reactionTime = false;
		int exciteLevel = matchController.exciteLevel;
		bool playerIsWinner = matchController.playerWins;

		if(exciteLevel <= 2)reactionTime = false;
		else if(exciteLevel <= 4) 
		{
			if(Random.value < 0.5f) reactionTime = true;
		}
		else if(exciteLevel == 5) 
		{ 
			if(Random.value < 0.5f) exciteLevel = 4;
			reactionTime = true;
		}
		else reactionTime = true;


		if(matchController.nobodyWonPoint) reactionTime = false;

		int randomIndex = 0;

		if(reactionTime)
		{
			if(matchController.playerWonPoint)
			{
				if (matchController.playerHitLetCord) randomIndex = Random.Range(4, 6);
				
				else if(exciteLevel <= 4) randomIndex = 3;
				
				else randomIndex = Random.Range(0, 3);

				if(randomIndex == 0) 
				{
					reactionWaitTime = 2.6f;
					lookRight = true;
					reactionIndex = 301;
				}
				
				else if(randomIndex == 1)
				{
					reactionWaitTime = 3;
					lookRight = true;
					reactionIndex = 302;
				}
				
				else if(randomIndex == 2)
				{
					reactionWaitTime = 3;
					lookRight = false;
					reactionIndex = 303;
				}
				
				else if(randomIndex == 3)
				{
					reactionWaitTime = 3;
					lookRight = true;
					reactionIndex = 304;
				}

				else if(randomIndex == 4)
				{
					reactionWaitTime = 3;
					lookAtAI = true;
					lookRight = false;
					reactionIndex = 201;
				}

				else if(randomIndex == 5)
				{
					reactionWaitTime = 3;
					lookAtAI = true;
					lookRight = false;
					reactionIndex = 202;
				}
			}
			
			else
			{
				if(exciteLevel <= 4) randomIndex = Random.Range(0, 4);
				else randomIndex = Random.Range(4,6);
				
				if(randomIndex == 0) 
				{
					reactionWaitTime = 3;
					lookRight = true;
					reactionIndex = 105;
				}
				
				else if(randomIndex == 1)
				{
					reactionWaitTime = 3;
					lookRight = true;
					reactionIndex = 102;
				}
				
				else if(randomIndex == 2)
				{
					reactionWaitTime = 2.7f;
					lookRight = false;
					reactionIndex = 103;
				}
				
				else if(randomIndex == 3)
				{
					reactionWaitTime = 3;
					lookRight = true;
					reactionIndex = 104;
				}

				else if(randomIndex == 4)
				{
					reactionWaitTime = 2.6f;
					lookRight = false;
					reactionIndex = 101;
				}

				else if(randomIndex == 5)
				{
					reactionWaitTime = 3;
					lookRight = true;
					reactionIndex = 106;
				}
				

			}

		}

		else
		{

			if(matchController.playerHitLetCord && matchController.playerWonPoint) randomIndex = Random.Range(4,6);
			
			else randomIndex = Random.Range(0, 4);
			
			if(randomIndex == 0) 
			{
				reactionWaitTime = 3;
				lookRight = true;
				reactionIndex = 203;
			}
			
			else if(randomIndex == 1)
			{
				reactionWaitTime = 3;
				lookRight = false;
				reactionIndex = 204;
			}
			
			else if(randomIndex == 2)
			{
				reactionWaitTime = 3;
				lookRight = false;
				reactionIndex = 205;
			}
			
			else if(randomIndex == 3)
			{
				reactionWaitTime = 3;
				lookRight = false;
				reactionIndex = 206;
			}
			
			else if(randomIndex == 4)
			{
				reactionWaitTime = 3;
				lookAtAI = true;
				lookRight = false;
				reactionIndex = 201;
			}
			
			else if(randomIndex == 5)
			{
				reactionWaitTime = 3;
				lookAtAI = true;
				lookRight = false;
				reactionIndex = 202;
			}

		}

		// Set championship conditions replace the reaction with 310: matchIndex 100 in round 3 at
		// game level 9 or higher, or matchIndex 5.
		if(playerIsWinner)
		{
			if(matchIndex == 100)
			{
				if(tournamentRoundIndex == 3 && gameLevelIndex >= 9)
				{
					reactionWaitTime = 5;
					lookRight = false;
					reactionIndex = 310;
				}
			}

			else if(matchIndex == 5)
			{
				reactionWaitTime = 5;
				lookRight = false;
				reactionIndex = 310;
			}
		}

		needIdle = true;
		locomotionScript.needReactionIdle = true;

		baseLayerState = anim.GetCurrentAnimatorStateInfo(0);



		// If the player is mid-stroke or running back, idle is forced so the reaction can begin.
		// Update waits for the idle state before sending reactionIndex.
		if(baseLayerState.nameHash == forehandState || baseLayerState.nameHash == backhandState || baseLayerState.nameHash == forehandPutAwayState || baseLayerState.nameHash == twoHandBackhandState || baseLayerState.nameHash == forehandSliceState || baseLayerState.nameHash == backhandSliceState || baseLayerState.nameHash == forehandVolleyState || baseLayerState.nameHash == backhandVolleyState || baseLayerState.nameHash == forehandOverheadState || baseLayerState.nameHash == backhandOverheadState || baseLayerState.nameHash == runBackState)
		{
			anim.SetBool(forceIdleParameter, true);
		}

		
	}

	/// <summary>
	/// Plays the fixed 304 reaction. It follows the same idle-then-react sequence as
	/// pointEndReaction.
	/// </summary>
	public void trainingPassedReaction()
	{
		cameraController.followEnabled = false;

		disableRacquetPrep = true;
		prepDisableCount = 0;
		prepCountMax = 10;

		lookAtAI = false;
		reactionWaitTime = 2;

		locomotionScript.disableAnimatorUpdates = true;

		reactionWaitTime = 3;
		lookRight = true;
		reactionIndex = 304;


		needIdle = true;
		locomotionScript.needReactionIdle = true;

		baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
		
		
		
		if(baseLayerState.nameHash == forehandState || baseLayerState.nameHash == backhandState || baseLayerState.nameHash == forehandPutAwayState || baseLayerState.nameHash == twoHandBackhandState || baseLayerState.nameHash == forehandSliceState || baseLayerState.nameHash == backhandSliceState || baseLayerState.nameHash == forehandVolleyState || baseLayerState.nameHash == backhandVolleyState || baseLayerState.nameHash == forehandOverheadState || baseLayerState.nameHash == backhandOverheadState || baseLayerState.nameHash == runBackState)
		{
			anim.SetBool(forceIdleParameter, true);
		}
	}

	/// <summary>
	/// Picks one of four frustration reactions with equal chance, then uses the same
	/// idle-then-react sequence.
	/// </summary>
	public void trainingFailedReaction()
	{
		cameraController.followEnabled = false;
		
		disableRacquetPrep = true;
		prepDisableCount = 0;
		prepCountMax = 10;
		
		lookAtAI = false;
		reactionWaitTime = 2;
		
		locomotionScript.disableAnimatorUpdates = true;
		
		int randomIndex = 0;
		
		randomIndex = Random.Range(0, 4);
		
		if(randomIndex == 0) 
		{
			reactionWaitTime = 3;
			lookRight = true;
			reactionIndex = 105;
		}
		
		else if(randomIndex == 1)
		{
			reactionWaitTime = 3;
			lookRight = true;
			reactionIndex = 102;
		}
		
		else if(randomIndex == 2)
		{
			reactionWaitTime = 2.7f;
			lookRight = false;
			reactionIndex = 103;
		}
		
		else if(randomIndex == 3)
		{
			reactionWaitTime = 3;
			lookRight = true;
			reactionIndex = 104;
		}
		
		needIdle = true;
		locomotionScript.needReactionIdle = true;
		baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
		
		if(baseLayerState.nameHash == forehandState || baseLayerState.nameHash == backhandState || baseLayerState.nameHash == forehandPutAwayState || baseLayerState.nameHash == twoHandBackhandState || baseLayerState.nameHash == forehandSliceState || baseLayerState.nameHash == backhandSliceState || baseLayerState.nameHash == forehandVolleyState || baseLayerState.nameHash == backhandVolleyState || baseLayerState.nameHash == forehandOverheadState || baseLayerState.nameHash == backhandOverheadState || baseLayerState.nameHash == runBackState)
		{
			anim.SetBool(forceIdleParameter, true);
		}
	}

	/// <summary>
	/// Lets Update run selectSide and getImpactDistance once more even after the stroke has
	/// started.
	/// </summary>
	public void allowSelectSideCalc()
	{
		gotOneCalc = false;
	}

	/// <summary>
	/// Hides the racquet, attaches the trophy to the right wrist at a fixed pose, and switches to
	/// the trophy animator controller loaded from Resources.
	/// </summary>
	public void trophyInHand()
	{
		locomotionScript.disableAnimatorUpdates = true;

		playerRacquetTransform.GetComponent<Renderer>().enabled = false;
		
		Transform trophyTransform = matchController.trophy.transform;
		
		trophyTransform.parent = rightWristTransform;
		trophyTransform.localPosition = new Vector3(-0.0238f, -0.148f, 0.1737f);
		trophyTransform.localEulerAngles = new Vector3(3.01f, 33.108f, 50.789f);
		
		anim.runtimeAnimatorController = Resources.Load("trophyPresent") as RuntimeAnimatorController;
	}



	public void debug()
	{

	}

}
