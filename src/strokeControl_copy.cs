/*
 * Runs the player's half of a rally, driving the player's Animator and the ball's Rigidbody and
 * ConstantForce. While isPlayerTurn is set, Update predicts where the ball crosses the player's z
 * line, picks forehand or backhand, moves the run target, reads the stroke buttons into one shot
 * type and keeps a smoothed aim point. FixedUpdate computes timeToImpact, picks a strokeIndex
 * inside fixed time windows, and watches base-layer transitions to learn when a stroke animation
 * starts or returns to idle. hitBall then solves a launch velocity for ballSpeedGoal and the aim
 * point, hands the turn to aiStrokeControl and clears per-shot state through resetPlayer.
 * assignBall and getInitialBallPosition must run before a turn, because most of the prediction
 * reads tennisBallTransform and initialBallPosition.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class strokeControl_copy : MonoBehaviour
{
//transforms
private Animator anim;
private GameObject playerObject;
private Transform playerTransform;
private Transform rightWristTransform;
private Transform leftWristTransform;
private Transform playerRacquetTransform;
private Transform playerForwardTransform;
private Transform runTargetTransform;
public GameObject tennisBall;
private Transform tennisBallTransform;
private Transform aiHitTargetTransform;
public Transform playerHitColliderTransform;
private GameObject powerMeterGO;
private ParticleSystem strokePowerMeter;
/// <summary>
/// Counts seconds while a stroke button has armed the hit, starting the frame after the meter
/// appears. hitBall scales ballSpeedGoal by it, and a value above 0.6 can select stroke 105.
/// </summary>
private float strokeMeterTimer;

//ball movement
private float timeToImpact;
private float ballVelocityZ;
private float ballVelocityX;
private float ballVelocityY;
/// <summary>
/// Stick input read by setRunTarget (depth only) and aimTarget (both axes). When both are exactly
/// 0, setRunTarget keeps the player's current depth.
/// </summary>
public float analogX;
public float analogY;

//aim target
public Vector3 initialBallPosition;
private float marginToBackLine = 1;
private float marginToSideLine = 1;
/// <summary>
/// Ring buffer of recent aim samples. Its length comes from the serialized array, and aimTarget
/// averages every slot.
/// </summary>
public Vector2[] aimArray;
private int aimArrayLength;          
/// <summary>
/// Next slot aimTarget writes. It wraps to 0 at aimArrayLength.
/// </summary>
private int aimArrayCount ;
private Vector2 aimAverage;

//stroke positioning
private float impactDistance;
private float impactHeight;
public float initBallVelocityY;
/// <summary>
/// Seconds since getInitialBallPosition, added in FixedUpdate. getImpactHeight adds it to the
/// remaining time to get the full flight time since launch.
/// </summary>
private float timeSinceHit;
private float doubleTapTimer;
private float distanceToBall;             
private float directionToDropshot;        
private float hitColliderHeight;
/// <summary>
/// Sideways gap between body and contact point. It is subtracted from or added to the predicted
/// ball x, depending on side and court half.
/// </summary>
public float wingSpan = 0.8F;
private Vector3 startedAnimPosition;
/// <summary>
/// Height at which optimalLobGetPosition plans to meet a falling lob.
/// </summary>
public float optimalHighBallHeight = 2.5F;
/// <summary>
/// Target ball speed along z, overwritten by every shot branch in hitBall before it sets flight
/// time.
/// </summary>
public float ballSpeedGoal = 10F;
private float zDistanceToTravel;
private float xDistanceToTravel;
private float yDistanceToTravel;
private Transform ballTargetTransform;
private float initBallXvelocity;
private float initBallYvelocity;
private float initBallZvelocity;
private float ballTimeInAirGoal;
private float topspin;
private float slice;
private float sidespin;
/// <summary>
/// The hit flags below are set by the button logic in Update and read by hitBall and aimTarget.
/// resetPlayer clears them all.
/// </summary>
private bool flatHit;
private bool topspinHit;
private bool sliceHit;
private bool dropshotHit;
/// <summary>
/// A value of 1 means one slice press was seen and a second press may turn the shot into a
/// dropshot. The timer counts seconds since that press.
/// </summary>
private int dropshotTapCount;
private float dropshotTapTimer;
private bool lobHit;
/// <summary>
/// Same double-tap scheme as the dropshot fields, applied to the topspin button to produce a lob.
/// </summary>
private int lobTapCount;
private float lobTapTimer;
private int numBounces;
/// <summary>
/// Predicted landing point of the second bounce. checkDropshotGet computes it once per shot,
/// guarded by secondBounceCalced.
/// </summary>
private Vector3 secondBouncePosition;
private bool secondBounceCalced;
/// <summary>
/// Depth at which a lob is met in the air, written by optimalLobGetPosition and copied into the run
/// target z.
/// </summary>
private float lobGetInAirZpos;
private float lobGetAfterBounceZpos;

//hashIDs
public int playerStrokeIndexParameter;
/// <summary>
/// strokeIndex value captured by resetStroke one frame after the stroke starts. hitBall branches on
/// it after the Animator parameter has been zeroed.
/// </summary>
private int playerLastStroke;
private int prepIndexParameter;
private int impactDistanceParameter;
private int impactHeightParameter;
private int dropshotDirectionParameter;

/// <summary>
/// Hashes of AnyState-to-stroke transitions. FixedUpdate compares them with the base layer's
/// current transition to detect a stroke start.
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
/// Hashes of stroke-to-idle transitions. A match while not the player's turn restores the prep
/// layer and releases the IK holds.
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

/// <summary>
/// Hashes of stroke states. Update compares them with the current base-layer state to choose
/// MatchTarget timing.
/// </summary>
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

//debug
public GameObject debugOnScreen;
public GameObject debugOnScreen2;

//booleans
public bool isPlayerTurn;
private bool isForehand;
public bool flatButtonPressed;
public bool topspinButtonPressed;
public bool sliceButtonPressed;
/// <summary>
/// True from the frame a stroke transition is detected until hitBall, assignBall or netCord clears
/// it. While true, side selection stops and MatchTarget steering runs.
/// </summary>
private bool startedStrokeAnim ;
/// <summary>
/// Set once the locomotion override is taken for this shot. While set, setRunTarget runs only for
/// dropshot gets.
/// </summary>
private bool lockedIn;
private bool enabledPrepAnim;
/// <summary>
/// Becomes true on the first stroke-button press and stays true until resetPlayer. Nothing starts a
/// stroke without it.
/// </summary>
private bool allowHit;
/// <summary>
/// Prevents a second strokeIndex choice per stroke. resetStroke and netCord clear it.
/// </summary>
private bool strokeSet;
private bool volleyCheck;
/// <summary>
/// Set when the ball is under 1 s away while the player is within 7 of the net in z. It blocks the
/// groundstroke window.
/// </summary>
private bool volleyOnly;
private bool createdStrokeMeter;
public bool twoHandBackhand = true;
/// <summary>
/// Fades Animator layer 1 out over prepCountMax frames after a stroke starts. prepDisableCount is
/// the frame counter.
/// </summary>
private bool disableRacquetPrep;
private int prepDisableCount;
private float prepCountMax;

/// <summary>
/// getDropshot is public and set from outside or by netCord. useDropshotGet is set by
/// checkDropshotGet once the ball nears its second bounce, and it enables strokes 107 and 407.
/// </summary>
public bool getDropshot;
public bool useDropshotGet;

public bool isRightHanded = true;

/// <summary>
/// Set when IKwithTimer has already been called this shot, so Update does not also set
/// mediumHoldIK.
/// </summary>
private bool calledMediumIK;

/// <summary>
/// Latched true when the incoming ball rises faster than 8. While set, FixedUpdate stops refreshing
/// ballVelocityY and run targets use the lob depth.
/// </summary>
private bool isLob;

//referencing other gameObjects
private PlayMakerFSM audioFSM;

public PlayMakerFSM resetFSM;

private locomotionControlTwo locomotionScript;

private aiStrokeControl aiStrokeScript;

private AnimatorIKControl IKscript;

private matchControlScript matchController;

/// <summary>
/// Caches every scene object this script drives, by tag. Each tag must exist, or .transform or
/// GetComponent on the null result throws here.
/// </summary>
public void Awake(){

//assign transforms
playerObject = GameObject.FindWithTag("Player");
playerTransform = playerObject.transform;
anim = (Animator)playerObject.GetComponent( typeof(Animator) );
rightWristTransform = GameObject.FindWithTag("rightWrist").transform;
leftWristTransform = GameObject.FindWithTag("leftWrist").transform;
playerRacquetTransform = GameObject.FindWithTag("playerRacquet").transform;
audioFSM = (PlayMakerFSM)GameObject.FindWithTag("audioHits").GetComponent(typeof(PlayMakerFSM));
runTargetTransform = GameObject.FindWithTag("runTarget").transform;
aiHitTargetTransform = GameObject.FindWithTag("aiHitTarget").transform;
ballTargetTransform = GameObject.FindWithTag("playerHitTarget").transform;
playerForwardTransform = GameObject.FindWithTag("playerForward").transform;
locomotionScript = (locomotionControlTwo)GameObject.FindWithTag("playerLocomotion").GetComponent(typeof(locomotionControlTwo));
aiStrokeScript = (aiStrokeControl)GameObject.FindWithTag("aiStrokes").GetComponent(typeof(aiStrokeControl));
IKscript = (AnimatorIKControl)playerObject.GetComponent(typeof(AnimatorIKControl));
matchController = (matchControlScript)GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript));


//call ids
playerStrokeIndexParameter = Animator.StringToHash("strokeIndex");
prepIndexParameter = Animator.StringToHash("prepIndex");
impactDistanceParameter = Animator.StringToHash("impactDistance");
dropshotDirectionParameter = Animator.StringToHash("dropshotDirection");
impactHeightParameter = Animator.StringToHash("impactHeight");
forehandTransition = Animator.StringToHash("AnyState -> Strokes.forehand");
forehandSliceTransition = Animator.StringToHash("AnyState -> Strokes.forehand_slice");
forehandPutAwayTransition = Animator.StringToHash("AnyState -> Strokes.putAway");
forehandVolleyTransition = Animator.StringToHash("AnyState -> Strokes.foreHandVolley");
forehandHighGetTransition = Animator.StringToHash("AnyState -> Strokes.highGetForehand");
forehandDropshotGetTransition = Animator.StringToHash("AnyState -> Strokes.dropshotGetFH");
forehandOverheadTransition = Animator.StringToHash("AnyState -> Strokes.overhead");
backhandTransition = Animator.StringToHash("AnyState -> Strokes.backhand");
backhandTwoHandTransition = Animator.StringToHash("AnyState -> Strokes.backhand_twoHand");
backhandSliceTransition = Animator.StringToHash("AnyState -> Strokes.backhand_slice");
backhandVolleyTransition = Animator.StringToHash("AnyState -> Strokes.backHandVolley");
backhandHighGetTransition = Animator.StringToHash("AnyState -> Strokes.highGetBackhand");
backhandDropshotGetTransition = Animator.StringToHash("AnyState -> Strokes.dropshotGetBH");
backhandOverheadTransition = Animator.StringToHash("AnyState -> Strokes.overheadBH");
forehandEndTransition = Animator.StringToHash("Strokes.forehand -> Base Layer.idle");
forehandPutAwayEndTransition = Animator.StringToHash("Strokes.putAway -> Base Layer.idle");
forehandVolleyEndTransition = Animator.StringToHash("Strokes.foreHandVolley -> Base Layer.idle");
forehandHighGetEndTransition = Animator.StringToHash("Strokes.highGetForehand -> Base Layer.idle");
forehandDropshotGetEndTransition = Animator.StringToHash("Strokes.dropshotGetFH -> Base Layer.idle");
forehandOverheadEndTransition = Animator.StringToHash("Strokes.overhead -> Base Layer.idle");
forehandStretchEndTransition = Animator.StringToHash("Strokes.forehandStretch2 -> Base Layer.idle");
forehandStretchVolleyEndTransition = Animator.StringToHash("Strokes.forehandStretchVolley -> Base Layer.idle");
backhandEndTransition = Animator.StringToHash("Strokes.backhand -> Base Layer.idle");
backhandVolleyEndTransition = Animator.StringToHash("Strokes.backHandVolley -> Base Layer.idle");
backhandHighGetEndTransition = Animator.StringToHash("Strokes.highGetBackhand -> Base Layer.idle");
backhandDropshotGetEndTransition = Animator.StringToHash("Strokes.dropshotGetBH -> Base Layer.idle");
backhandOverheadEndTransition = Animator.StringToHash("Strokes.overheadBH -> Base Layer.idle");
backhandTwoHandEndTransition = Animator.StringToHash("Strokes.backhand_twoHand -> Base Layer.idle");
forehandSliceEndTransition = Animator.StringToHash("Strokes.forehand_slice -> Base Layer.idle");
backhandSliceEndTransition = Animator.StringToHash("Strokes.backhand_slice -> Base Layer.idle");
backhandStretchEndTransition = Animator.StringToHash("Strokes.backhandStretch -> Base Layer.idle");
backhandStretchVolleyEndTransition = Animator.StringToHash("Strokes.backhandStretchVolley -> Base Layer.idle");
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




}


// Use this for initialization
public void Start (){
    
    // Parents the racquet to the right wrist with a fixed local pose, so it follows the hand
    // animation.
    playerRacquetTransform.parent = rightWristTransform;
	playerRacquetTransform.localPosition = new Vector3(0.0037f,  -0.0372f,  -0.0235f);
    playerRacquetTransform.localEulerAngles = new Vector3(74.3447f, 267.7811f, 108.7473f);
    // Found here rather than in Awake. The public field is overwritten by whatever object carries
    // this tag.
    playerHitColliderTransform = GameObject.FindWithTag("playerHitCollider").transform;
    
    enabledPrepAnim = true;
    
    //initialize aimArray
    aimArrayLength = aimArray.Length;
    
    //initialize IK
    IKscript.enableIK = false;
    // Copies the two-hand backhand choice into the IK script only when true. A false value leaves
    // the IK script's own setting untouched.
    if (twoHandBackhand) IKscript.twoHandBackhand = true;
    
    // Collider height, read once. FixedUpdate lifts the collider by half of it so its centre sits
    // at mid-body.
    hitColliderHeight = playerHitColliderTransform.localScale.y;
    
	}
	
// Update is called once per frame
public void Update (){

    // Frame-counted fade of layer 1 that does not depend on time. With prepCountMax 10 the weights
    // go 0.9, 0.8 … 0; on the 11th frame the weight is set to 0 and the fade stops.
    if (disableRacquetPrep){
        prepDisableCount++;
        if (prepDisableCount <= prepCountMax) anim.SetLayerWeight(1, 1 - (prepDisableCount/prepCountMax));
        else{
            anim.SetLayerWeight(1, 0);
            disableRacquetPrep = false;
        }
    }
    
        // Blends IK out once the ball is more than 1 unit past the player in z on the player's own
        // side: lower z on the negative half, higher z on the positive half.
        if (tennisBallTransform != null){
            if (IKscript.enableIK || IKscript.mediumHoldIK || IKscript.holdIK){
                if (playerTransform.position.z < 0){
                    if (tennisBallTransform.position.z < playerTransform.position.z - 1) IKscript.blendOutIK();
                }
                else{
                    if (tennisBallTransform.position.z > playerTransform.position.z + 1) IKscript.blendOutIK();
                }
            }
        }
        
        if (isPlayerTurn){
        
                              
            //set runTarget and get forehand or backhand
            if (!startedStrokeAnim){
                if (getDropshot) checkDropshotGet();
                selectSide();
            }
            if (startedStrokeAnim){
                // MatchTarget pulls only the root's x (mask 1,0,0, rotation weight 0) toward a
                // target over normalised time 0 to 0.52. It runs only when the contact point is
                // within 2.4 and not during a dropshot get.
                if (Mathf.Abs(impactDistance) < 2.4F && !getDropshot){
                    
                    baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
                    
                    
                    
                    if (baseLayerState.nameHash == forehandState || baseLayerState.nameHash == backhandState || baseLayerState.nameHash == forehandPutAwayState || baseLayerState.nameHash == twoHandBackhandState || baseLayerState.nameHash == forehandSliceState || baseLayerState.nameHash == backhandSliceState || baseLayerState.nameHash == forehandOverheadState || baseLayerState.nameHash == backhandOverheadState){
                        if (isForehand){
                            // For a forehand contact on the near side (above -0.25), the root is
                            // steered to the run target. Otherwise it is nudged 0.35 from where
                            // the stroke began, toward -x on the negative half and +x on the
                            // positive half. Backhands mirror this with a 0.25 threshold.
                            if (impactDistance > -0.25F) anim.MatchTarget(runTargetTransform.position, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.52f);
                            else if (playerTransform.position.z < 0) anim.MatchTarget(startedAnimPosition - new Vector3(0.35F, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.52f);
                            else anim.MatchTarget(startedAnimPosition + new Vector3(0.35F, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.52f);
                        }
                        else{
                            if (impactDistance < 0.25F) anim.MatchTarget(runTargetTransform.position, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.52f);
                            else if (playerTransform.position.z < 0) anim.MatchTarget(startedAnimPosition + new Vector3(0.35F, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.52f);
                            else anim.MatchTarget(startedAnimPosition - new Vector3(0.35F, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.52f);
                        }
                    }

                    else if (baseLayerState.nameHash == forehandVolleyState || baseLayerState.nameHash == backhandVolleyState){
                        
                         // Volleys use a tighter reach (1.4) and finish matching earlier, at 0.34
                         // normalised time.
                         if (Mathf.Abs(impactDistance) < 1.4F){
                            if (isForehand){
                                   if (impactDistance > -0.25F) anim.MatchTarget(runTargetTransform.position, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.34F);
                                   else if (playerTransform.position.z < 0) anim.MatchTarget(startedAnimPosition - new Vector3(0.35F, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.34F);
                                   else anim.MatchTarget(startedAnimPosition + new Vector3(0.35F, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.34F);
                            }
                            else{
                                   if (impactDistance < 0.25F) anim.MatchTarget(runTargetTransform.position, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.34F);
                                   else if (playerTransform.position.z < 0) anim.MatchTarget(startedAnimPosition + new Vector3(0.35F, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.34F);
                                   else anim.MatchTarget(startedAnimPosition - new Vector3(0.35F, 0, 0), Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.34F);
                            }
                         }
                    }
                    else if (baseLayerState.nameHash == forehandHighGetState || baseLayerState.nameHash == backhandHighGetState){
                        // Both branches issue the same call, so high gets always steer to the run
                        // target while the reach is under 2.
                        if (Mathf.Abs(impactDistance) < 2F){
                            if (isForehand) anim.MatchTarget(runTargetTransform.position, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.34F);
                            else if (!isForehand) anim.MatchTarget(runTargetTransform.position, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.34F);
                        }
                    }
                    else if (baseLayerState.nameHash == forehandStretchVolleyState || baseLayerState.nameHash == backhandStretchVolleyState){
                        // Stretch volleys match to the run target while the reach is under 1.7.
                        if (Mathf.Abs(impactDistance) < 1.7F){
                            if (isForehand) anim.MatchTarget(runTargetTransform.position, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.34F);
                            else if (!isForehand) anim.MatchTarget(runTargetTransform.position, Quaternion.identity, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3 (1, 0, 0), 0), 0, 0.34F);
                        }
                    }
                }
                else if (!IKscript.mediumHoldIK && !calledMediumIK && !(Mathf.Abs(impactDistance) <= 3)){
                    baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
                    if (baseLayerState.nameHash == forehandStretchState || baseLayerState.nameHash == backhandStretchState) IKscript.mediumHoldIK = true;
                }
            }               
            
            //set prep
            if(timeToImpact < 1.5F){
                if (isForehand) anim.SetInteger(prepIndexParameter, 110);
                else anim.SetInteger(prepIndexParameter, 410);
                if (prepDisableCount == 0) anim.SetLayerWeight(1, 1);
            }
            
            //check which stroke to hit                
            if ((!startedStrokeAnim)||(dropshotTapCount == 1)){
                // Flat is accepted only before the stroke starts and resets the other two base
                // flags.
                if (!startedStrokeAnim && flatButtonPressed){
                    allowHit = true;
                    topspin = 0.33F;
                    flatHit = true;
                    topspinHit = false;
                    sliceHit = false;
                }
                
                // Each topspin press rearms the lob timer. If a press arrives under 0.25 s after
                // the previous one ended the wait, it becomes a lob. Example: press, 0.1 s of
                // frames without the button, press again, giving lobHit.
                if (topspinButtonPressed){
                    allowHit = true;
                    topspin = 1F;
                    topspinHit = true;
                    flatHit = false;
                    sliceHit = false;    
                    
                    if (lobTapTimer < 0.25F && lobTapCount == 1){
                        topspinHit = false;
                        dropshotHit = false;
                        lobHit = true;
                    }
                    else if (lobTapCount == 1) lobTapCount = 0;
                    lobTapTimer = 0;

                }
                else if (topspinHit){
                    lobTapTimer += Time.deltaTime;
                    lobTapCount = 1;
                }
                // Slice mirrors topspin. A second press within 0.25 s switches to dropshotHit and
                // clears sliceHit and lobHit.
                if (sliceButtonPressed){
                    allowHit = true;
                    slice = 1F;
                    sliceHit = true;
                    flatHit = false;
                    topspinHit = false;
                    
                    
                    if (dropshotTapTimer < 0.25F && dropshotTapCount == 1){
                        sliceHit = false;
                        lobHit = false;
                        dropshotHit = true;
                    }
                   
                    else if (dropshotTapCount == 1) dropshotTapCount = 0;
                     dropshotTapTimer = 0;

                }
                else if (sliceHit){
                    dropshotTapTimer += Time.deltaTime;
                    dropshotTapCount = 1;
                }
            }
            
            //set runtarget
            if (!lockedIn || getDropshot || !startedStrokeAnim) setRunTarget();
            
            //get xy aim
            if(allowHit){
                // A new aimTarget coroutine starts every frame while armed. Each adds one sample a
                // frame later, so the aim average follows the stick over the buffer length.
                StartCoroutine(aimTarget());

                // The first armed frame hands movement control to this script via strokeOverride.
                if (!lockedIn){
                    locomotionScript.strokeOverride = true;
                    lockedIn = true;
                }
                
                // The stroke meter is spawned once per shot. strokeMeterTimer starts counting from
                // the next armed frame.
                if (!createdStrokeMeter){
                    createStrokeMeter();
                    createdStrokeMeter = true;
                }
                else strokeMeterTimer += Time.deltaTime;
            }
        }
    }
    
// Clean up physics, like applying forces 
public void FixedUpdate (){
    
    // Keeps the hit collider on the player, half its height up and 0.01 toward the player's own
    // baseline. At z exactly 0 it is not moved.
    if (playerTransform.position.z < 0) playerHitColliderTransform.position = playerTransform.position + new Vector3 (0, hitColliderHeight*0.5f, -0.01f);
    else if (playerTransform.position.z > 0) playerHitColliderTransform.position = playerTransform.position + new Vector3 (0, hitColliderHeight*0.5f, 0.01f);

    
    timeSinceHit += Time.deltaTime;
    
    if (isPlayerTurn){
        
        if (tennisBall != null && tennisBallTransform != null){
            // The velocity is read here in fixed steps and reused by Update, checkDropshotGet and
            // setRunTarget.
            ballVelocityX = tennisBall.GetComponent<Rigidbody>().velocity.x;
            ballVelocityZ = tennisBall.GetComponent<Rigidbody>().velocity.z;

            //for calculating lobs after ball bounces
            if (!isLob){
                ballVelocityY = tennisBall.GetComponent<Rigidbody>().velocity.y;
                if (ballVelocityY > 8){
                    if (Mathf.Abs(playerTransform.position.z) < Mathf.Abs(aiHitTargetTransform.position.z)) isLob = true;
                }
            }
        
            // Time is the z gap divided by z speed. Example: player z -10, ball z 2, vz -6 gives 2
            // s. A ball that has passed the player gives a negative result, clamped to 0.
            if (playerTransform.position.z < 0){
                if (ballVelocityZ < 0) timeToImpact = Mathf.Clamp((playerTransform.position.z - tennisBallTransform.position.z)/ballVelocityZ, 0, 1000);
                else timeToImpact = 100;
            }
            else if (playerTransform.position.z > 0){
                if (ballVelocityZ > 0) timeToImpact = Mathf.Clamp((playerTransform.position.z - tennisBallTransform.position.z)/ballVelocityZ, 0, 1000);
                else timeToImpact = 100;
            }
        }

        // Until a stroke begins, each armed fixed step checks whether the Animator has entered any
        // AnyState-to-stroke transition.
        if (!startedStrokeAnim && allowHit){
            
            baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
            
            if (baseLayerCurrentTransition.nameHash == forehandTransition || baseLayerCurrentTransition.nameHash == forehandPutAwayTransition || baseLayerCurrentTransition.nameHash == forehandSliceTransition || baseLayerCurrentTransition.nameHash == forehandVolleyTransition || baseLayerCurrentTransition.nameHash == forehandHighGetTransition || baseLayerCurrentTransition.nameHash == forehandDropshotGetTransition || baseLayerCurrentTransition.nameHash == forehandOverheadTransition || baseLayerCurrentTransition.nameHash == backhandTransition || baseLayerCurrentTransition.nameHash == backhandVolleyTransition || baseLayerCurrentTransition.nameHash == backhandHighGetTransition  || baseLayerCurrentTransition.nameHash == backhandDropshotGetTransition || baseLayerCurrentTransition.nameHash == backhandOverheadTransition || baseLayerCurrentTransition.nameHash == backhandTwoHandTransition || baseLayerCurrentTransition.nameHash == backhandSliceTransition){
                // Stores the start position for the 0.35 match-target nudges. The prep fade takes
                // 10 frames if there is time, and 2 frames when under 0.3 s.
                startedAnimPosition = playerTransform.position;
                
                disableRacquetPrep = true;
                prepDisableCount = 0;
                if (timeToImpact > 0.3F) prepCountMax = 10;
                else prepCountMax = 2;
                enabledPrepAnim = false;                      
                // resetStroke zeroes strokeIndex a frame later so the AnyState transition cannot
                // fire again, and records which stroke was used.
                StartCoroutine(resetStroke());
                startedStrokeAnim = true;
                stopLocomotion();
                
                debug ();
            }
            else if (startedStrokeAnim == false){
                // Evaluated once per shot on the first armed step without a started stroke. It
                // decides whether the groundstroke window is allowed.
                if (!volleyCheck){
                    if (timeToImpact < 1) if (Mathf.Abs(playerTransform.position.z) < 7) volleyOnly = true;
                    volleyCheck = true;
                }
                // Three windows pick the stroke. Under 0.33 s (volleys, 103 to 404) is tested
                // first, then a dropshot get under 0.5 s, then 0.48 to 0.5 s for groundstrokes. If
                // no fixed step lands in that narrow window, the under-0.33 branch picks the
                // stroke later.
                if (!strokeSet){
                    if (timeToImpact < 0.33F){
                        getImpactHeight(timeToImpact);
                        if (isForehand){
                            // Forehand volleys above 2.6 high with reach under 1 use 104 and hold
                            // IK. Backhands mirror this with a reach above -1.
                            if (impactHeight > 2.6F && impactDistance < 1F){
                                anim.SetInteger(playerStrokeIndexParameter, 104);
                                IKscript.holdIK = true;
                            }
                            else anim.SetInteger(playerStrokeIndexParameter, 103);
                        }
                        else{
                            if (impactHeight > 2.6F && impactDistance > -1F){
                                anim.SetInteger(playerStrokeIndexParameter, 404);
                                IKscript.holdIK = true;
                            } 
                            else anim.SetInteger(playerStrokeIndexParameter, 403);
                        }
                        // Wide volleys beyond 1.2 keep medium IK so the arm reaches the ball.
                        if (Mathf.Abs(impactDistance) > 1.2F) IKscript.mediumHoldIK = true;
                        // Blend parameters for the chosen stroke, read by the Animator.
                        anim.SetFloat(impactDistanceParameter, impactDistance);
                        anim.SetFloat(impactHeightParameter, impactHeight);
                        stopLocomotion();

                        strokeSet = true;
                    }
                    else if (timeToImpact < 0.5F && getDropshot && useDropshotGet){
                        getImpactHeight(timeToImpact);
                        if (isForehand){
                            // This inner check repeats the outer condition, so 107 or 407 is
                            // always set in this branch.
                            if (getDropshot && useDropshotGet){
                                anim.SetInteger(playerStrokeIndexParameter, 107);
                                IKscript.holdIK = true;
                            }
                        }
                        else if (getDropshot && useDropshotGet){
                            anim.SetInteger(playerStrokeIndexParameter, 407);
                            IKscript.holdIK = true;
                        }
                        anim.SetFloat(impactDistanceParameter, impactDistance);
                        anim.SetFloat(impactHeightParameter, impactHeight);
                        stopLocomotion();
                        
                        strokeSet = true;
                    }
                    else if (timeToImpact < 0.5F && timeToImpact > 0.48F && !volleyOnly){
                        
                        getImpactHeight(timeToImpact);
                        if (isForehand){
                            // Forehand groundstroke choice: high balls (above 2.3, reach under
                            // 1.2) use 106; slice or dropshot use 102. A close ball with the meter
                            // held over 0.6 s and no lob uses 105; anything else uses 101.
                            if (impactHeight > 2.3F && impactDistance < 1.2F){
                                anim.SetInteger(playerStrokeIndexParameter, 106);
                                if (impactHeight > 2.6F) IKscript.mediumHoldIK = true;
                            }
                            else if (sliceHit || dropshotHit) anim.SetInteger(playerStrokeIndexParameter, 102);
                            else if (impactDistance < 0.6F && strokeMeterTimer > 0.6F && !lobHit) anim.SetInteger(playerStrokeIndexParameter, 105);
                            else anim.SetInteger(playerStrokeIndexParameter, 101);
                        }
                        else{
                            // Backhand choice: high balls use 406 and slices or dropshots use 402.
                            // The rest use 401 or 501, depending on twoHandBackhand.
                            if (impactHeight > 2.3F && impactDistance > -0.7F){
                                 anim.SetInteger(playerStrokeIndexParameter, 406);
                                 if (impactHeight > 2.6F) IKscript.mediumHoldIK = true;
                            }
                            else if (sliceHit || dropshotHit) anim.SetInteger(playerStrokeIndexParameter, 402);
                            else if (!twoHandBackhand) anim.SetInteger(playerStrokeIndexParameter, 401);
                            else anim.SetInteger(playerStrokeIndexParameter, 501);
                        }
                        // For reaches between 2.3 and 3, IK runs on its own timer. calledMediumIK
                        // then keeps Update from also setting mediumHoldIK.
                        if (Mathf.Abs(impactDistance) > 2.3F && Mathf.Abs(impactDistance) <= 3){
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
    }
    else{
        // After the turn passes, prep stays disabled until a stroke-to-idle transition is seen. At
        // that point the upper-body layer is cleared, the IK holds are released and prep is
        // re-enabled.
        if (!enabledPrepAnim){
        
            baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
            
            if (baseLayerCurrentTransition.nameHash == forehandEndTransition || baseLayerCurrentTransition.nameHash == forehandVolleyEndTransition || baseLayerCurrentTransition.nameHash == forehandHighGetEndTransition || baseLayerCurrentTransition.nameHash == forehandDropshotGetEndTransition || baseLayerCurrentTransition.nameHash == forehandOverheadEndTransition || baseLayerCurrentTransition.nameHash == forehandPutAwayEndTransition || baseLayerCurrentTransition.nameHash == forehandSliceEndTransition || baseLayerCurrentTransition.nameHash == forehandStretchEndTransition || baseLayerCurrentTransition.nameHash == forehandStretchVolleyEndTransition || baseLayerCurrentTransition.nameHash == backhandEndTransition || baseLayerCurrentTransition.nameHash == backhandVolleyEndTransition || baseLayerCurrentTransition.nameHash == backhandHighGetEndTransition || baseLayerCurrentTransition.nameHash == backhandDropshotGetEndTransition || baseLayerCurrentTransition.nameHash == backhandOverheadEndTransition || baseLayerCurrentTransition.nameHash == backhandTwoHandEndTransition || baseLayerCurrentTransition.nameHash == backhandSliceEndTransition || baseLayerCurrentTransition.nameHash == backhandStretchEndTransition || baseLayerCurrentTransition.nameHash == backhandStretchVolleyEndTransition){
                anim.SetLayerWeight(1, 0);
                IKscript.holdIK = false;
                IKscript.mediumHoldIK = false;
                enabledPrepAnim = true;
            }
        }
    }

   }

//reset the upper body weight transition
public void disablePrepBlend(){
    // Forces the upper-body layer weight to 0 at once, bypassing the frame fade.
    anim.SetLayerWeight(1, 0);
}

//check if dropshot get is funcational
public void checkDropshotGet(){
    
    // Ground point ahead of the ball, led by 0.2 s of x velocity and 0.15 s of z velocity, used to
    // aim the dropshot-get animation.
    Vector3 ballTargetPos = new Vector3 (tennisBallTransform.position.x, 0, tennisBallTransform.position.z) + new Vector3 (0.2F * ballVelocityX, 0, 0.15F * ballVelocityZ);
    
    numBounces = matchController.bounceCount;
    
    // Runs once after the first bounce. It halves the ball's y force and zeroes its x and z force
    // on the live ball, then predicts the second landing from the current state.
    if (numBounces > 0 && !secondBounceCalced){
        ConstantForce ballForce = (ConstantForce)tennisBall.GetComponent(typeof(ConstantForce));
        float ballAccel = ballForce.force.y;
        ballForce.force = new Vector3(ballForce.force.x, 0.5F * ballAccel, ballForce.force.z);
        ballForce.force = new Vector3(0, ballForce.force.y, ballForce.force.z);
        ballForce.force = new Vector3(ballForce.force.x, ballForce.force.y, 0);
        float initBallXVel = tennisBall.GetComponent<Rigidbody>().velocity.x;
        float initBallYVel = tennisBall.GetComponent<Rigidbody>().velocity.y;
        float initBallZVel = tennisBall.GetComponent<Rigidbody>().velocity.z;
        // Converts the halved force into an extra acceleration that offsets gravity in the
        // formulas below.
        float forceAmount = 0.5F*ballAccel/0.06f;
        
        float timeTilFirstBounce = 0;
        float secondBouceYpos = 0;
        float secondBounceInAir = 0;
        float totalTimeToSecondBounce = 0;
        // For a rising ball: time to apex, apex height, fall time from the apex, total time.
        // Example with forceAmount 0, vy 4 and y 0.5: apex after 0.41 s at about 1.32, fall 0.52
        // s, total about 0.93 s. A falling ball uses only the fall from its current height.
        if (initBallYVel > 0){
            timeTilFirstBounce = -initBallYVel/(-9.81F+forceAmount);
            secondBouceYpos = tennisBallTransform.position.y + initBallYVel*timeTilFirstBounce+0.5F*(-9.81f+forceAmount)*(timeTilFirstBounce*timeTilFirstBounce);
            secondBounceInAir = Mathf.Sqrt(Mathf.Abs(2*secondBouceYpos/(-9.81F+forceAmount)));
            totalTimeToSecondBounce = timeTilFirstBounce+secondBounceInAir;
        }
        else{
            secondBounceInAir = Mathf.Sqrt(Mathf.Abs(2*tennisBallTransform.position.y/(-9.81F+forceAmount)));
            totalTimeToSecondBounce = 0+secondBounceInAir;
        }
        // Landing x and z assume constant horizontal velocity over the predicted time.
        float secondPosX = tennisBallTransform.position.x + initBallXVel*totalTimeToSecondBounce;
        float secondPosZ = tennisBallTransform.position.z + initBallZVel*totalTimeToSecondBounce;

        secondBouncePosition = new Vector3(secondPosX, 0, secondPosZ);
        
        secondBounceCalced = true;
    }
    
    // Switches to the dropshot get when the ball is within 2.5 horizontally of the predicted
    // second bounce. It also switches once the ball has bounced and is falling below 1.
    if ((Vector3.Distance(new Vector3(tennisBallTransform.position.x, 0, tennisBallTransform.position.z), secondBouncePosition) < 2.5F)) useDropshotGet = true;
    if (numBounces > 0 && tennisBallTransform != null){
        if (tennisBallTransform.position.y < 1 && tennisBall.GetComponent<Rigidbody>().velocity.y < 0) useDropshotGet = true;
    }
    
    Vector3 directionVector = ballTargetPos - playerForwardTransform.position;
    
    // Angle from the player's facing to the lead point, mapped to 0..1 (positive x) or -1..0
    // (negative x). Example: 45° gives ±0.5. Angles over 90° leave the previous value.
    float directionAngle = Vector3.Angle(playerForwardTransform.forward, directionVector);
    
    if (ballTargetPos.x >= playerForwardTransform.position.x){
        if (directionAngle <= 90)   directionToDropshot = Mathf.Clamp(directionAngle/90, 0, 90);
    }
    else{
        if (directionAngle <= 90)   directionToDropshot = Mathf.Clamp(-(directionAngle/90), -90, 0);
    }
    
    // Mirrored on the positive half, so the parameter is relative to the player's own facing.
    if (playerTransform.position.z > 0) directionToDropshot = -directionToDropshot;
    
    anim.SetFloat(dropshotDirectionParameter, directionToDropshot);
}

//assign ball
public void assignBall(){
    // Binds the ball's transform for all predictions and clears the previous stroke and per-shot
    // state.
    tennisBallTransform = tennisBall.transform;
    startedStrokeAnim = false;
    resetPlayer();
}

//initialBallPosition
public void getInitialBallPosition(){
    // Launch point for the new flight. selectSide draws its line from it and getImpactHeight runs
    // its ballistic case from it.
    initialBallPosition = tennisBallTransform.position;
    timeSinceHit = 0;
}

//apply forces to ball
public void hitBall(){
    
   // Runs only on the player's turn. Every branch rebuilds the ball's ConstantForce from zero, so
   // forces from the previous shot do not carry over.
   if (isPlayerTurn){
       
        ConstantForce ballForce = (ConstantForce)tennisBall.GetComponent(typeof(ConstantForce));
        ballForce.force = new Vector3(ballForce.force.x, 0, ballForce.force.z);

        ballForce.force = new Vector3(0, ballForce.force.y, ballForce.force.z);

        ballForce.force = new Vector3(ballForce.force.x, ballForce.force.y, 0);
        
        // Ball height clamped to 0.3..1. It scales the speed caps for dropshot gets and low net
        // balls.
        float clampOptimalBallHeight = Mathf.Clamp(tennisBallTransform.position.y, 0.3F, 1F);
        float minSpeed = 13;
        float maxSpeed = 18;
        float ballCancelForce = 0;
        float dropshotDist = 0;
        float lobTopspin = 0;
        // Set from the hitting wrist, but not read again in this method.
        Vector3 wristToBallPosition = Vector3.zero;
        
        if (isRightHanded) wristToBallPosition = tennisBallTransform.position - rightWristTransform.position;
        else wristToBallPosition = tennisBallTransform.position - leftWristTransform.position;

        //speed variables
        if (flatHit){
            // Flat speed is strokeMeterTimer × 34.8, clamped to 18..27. Example: 0.7 s gives
            // 24.36. Strokes 103 and 403 lose 20% below 1.8 high and 10% beyond 6 deep. Other
            // strokes lose 25% at reach 2.5 or more, and dropshot gets are capped at 22 × height.
            ballSpeedGoal = Mathf.Clamp(strokeMeterTimer*1.2F*29, 18, 27);
            if (playerLastStroke == 103 || playerLastStroke == 403){
                if (impactHeight < 1.8F) ballSpeedGoal = 0.8F*ballSpeedGoal;
                if (Mathf.Abs(playerTransform.position.z) > 6) ballSpeedGoal = 0.9F*ballSpeedGoal;
            }
            else{
                if (Mathf.Abs(impactDistance) >= 2.5F)  ballSpeedGoal = 0.75F*ballSpeedGoal;
                else if (playerLastStroke == 107 || playerLastStroke == 407) ballSpeedGoal = Mathf.Clamp(0.8F*ballSpeedGoal, minSpeed, 22*clampOptimalBallHeight);
            }
            // Near the net with a low ball, speed drops 20% and is capped at 18 × height.
            if (Mathf.Abs(playerTransform.position.z) < 2 && clampOptimalBallHeight < 0.8F) ballSpeedGoal = Mathf.Clamp(0.8F*ballSpeedGoal, minSpeed, maxSpeed*clampOptimalBallHeight);
            topspin = 0.33F;

            //for cancelling accelation of ball when target is not directly in front of player for any stroke
            ballCancelForce = topspin*6.5F;

            //need to cancel ball velocity for accelated balls, when following y position
            ballForce.force = new Vector3(ballForce.force.x, -ballCancelForce*0.06f, ballForce.force.z);

            slice = 0;
            // Sidespin takes topspin's size. Its sign flips for wide or low contacts, for
            // backhands, for strokes 106 and 406, and for the positive half.
            if (Mathf.Abs(impactDistance) < 0.9F){
                if (impactHeight > 0.5F) sidespin = topspin;
                else sidespin = -topspin;
            }
            else sidespin = -topspin;
            if (!isForehand) sidespin = -sidespin;
            if (playerLastStroke == 106 || playerLastStroke == 406) sidespin = -sidespin;
            if (playerTransform.position.z > 0) sidespin = -sidespin;

        }
        if (topspinHit){
            // Topspin speed is timer × 31.2, clamped to 18..30, with the same cuts as flat. Spin
            // is (speed − 15) / 9 clamped to 0..1, so 18 gives 0.33 and 24 gives 1. Volleys, high
            // balls, dropshot gets and wide reaches keep a tenth of it.
            ballSpeedGoal = Mathf.Clamp(strokeMeterTimer*1.2F*26, 18, 30);
            if (playerLastStroke == 103 || playerLastStroke == 403){
                if (impactHeight < 1.8F) ballSpeedGoal = 0.85F*ballSpeedGoal;
                if (Mathf.Abs(playerTransform.position.z) > 6) ballSpeedGoal = 0.9F*ballSpeedGoal;
            }
            else{
                if (Mathf.Abs(impactDistance) >= 2.5F)  ballSpeedGoal = 0.75F*ballSpeedGoal;
                else if (playerLastStroke == 107 || playerLastStroke == 407) ballSpeedGoal = Mathf.Clamp(0.8F*ballSpeedGoal, minSpeed, 22*clampOptimalBallHeight);
            }
            if (Mathf.Abs(playerTransform.position.z) < 2 && clampOptimalBallHeight < 0.8F) ballSpeedGoal = Mathf.Clamp(0.8F*ballSpeedGoal, minSpeed, maxSpeed*clampOptimalBallHeight);
            topspin = Mathf.Clamp((ballSpeedGoal-15)/9, 0, 1);
            if (playerLastStroke == 107 || playerLastStroke == 407 || playerLastStroke == 103 || playerLastStroke == 403 || playerLastStroke == 104 || playerLastStroke == 404 || playerLastStroke == 106 || playerLastStroke == 406 || Mathf.Abs(impactDistance) >= 2.5F) topspin = 0.1F*topspin;

            //for cancel accelation of ball when target is not directly in front of player for any stroke
            ballCancelForce = topspin*8;
            
            //need to cancel ball velocity for accelated balls, when following y position
            ballForce.force = new Vector3(ballForce.force.x, -ballCancelForce*0.06f, ballForce.force.z);

            slice = 0;
            if (Mathf.Abs(impactDistance) < 0.9F){
                if (impactHeight > 0.5F) sidespin = topspin;
                else sidespin = -topspin;
            }
            else sidespin = -topspin;
            if (!isForehand) sidespin = -sidespin;
            if (playerLastStroke == 106 || playerLastStroke == 406) sidespin = -sidespin;
            if (playerTransform.position.z > 0) sidespin = -sidespin;
        }
        if (sliceHit){
            // Slice speed is timer × 26.4, clamped to 18..22. slice is -1, so ballCancelForce is
            // -1.875 and the y force pushes upward, lengthening the flight.
            ballSpeedGoal = Mathf.Clamp(strokeMeterTimer*1.2F*22, 18, 22);
            if (playerLastStroke == 103 || playerLastStroke == 403){
                if (impactHeight < 1.8F) ballSpeedGoal = 0.85F*ballSpeedGoal;
                if (Mathf.Abs(playerTransform.position.z) > 6) ballSpeedGoal = 0.9F*ballSpeedGoal;
            }
            else{
                if (Mathf.Abs(impactDistance) >= 2.5F)  ballSpeedGoal = 0.75F*ballSpeedGoal;
                else if (playerLastStroke == 107 || playerLastStroke == 407) ballSpeedGoal = Mathf.Clamp(0.8F*ballSpeedGoal, minSpeed, 22*clampOptimalBallHeight);
            }
            if (Mathf.Abs(playerTransform.position.z) < 2 && clampOptimalBallHeight < 0.8F) ballSpeedGoal = Mathf.Clamp(0.8F*ballSpeedGoal, minSpeed, maxSpeed*clampOptimalBallHeight);
            topspin = 0;
            slice = -1;

            //for cancel accelation of ball when target is not directly in front of player for any stroke
            ballCancelForce = slice*1.875F;
 
            //need to cancel ball velocity for accelated balls, when following y position
            ballForce.force = new Vector3(ballForce.force.x, -ballCancelForce*0.06f, ballForce.force.z);

            // Slice sidespin is ±1, flipped by reach, side and half but not by stroke type.
            if (Mathf.Abs(impactDistance) < 0.9F) sidespin = -1 * slice;
            else sidespin = 1 * slice;

            if (!isForehand) sidespin = -sidespin;
            if (playerTransform.position.z > 0) sidespin = -sidespin;
        }
       
        if (dropshotHit){
            // Dropshot braking is 0.7 × |ball z|, clamped to 0.5..8. A ball below 1 high is scaled
            // further by its height. The sign follows the half so the z force opposes travel.
            dropshotDist = Mathf.Clamp(Mathf.Abs(tennisBallTransform.position.z*0.7F), 0.5F, 8);
            if (tennisBallTransform.position.y < 1) dropshotDist = Mathf.Clamp(tennisBallTransform.position.y*dropshotDist, 0.5F, 8);
            if (playerTransform.position.z > 0) dropshotDist = -dropshotDist;

            //for cancel accelation of ball when target is not directly in front of player for any stroke
            //need to cancel ball velocity for accelated balls, when following z position
            ballForce.force = new Vector3(ballForce.force.x, ballForce.force.y, -dropshotDist*0.06f);
            
            float zDist = Vector3.Distance (ballTargetTransform.position, tennisBallTransform.position);
            // Speed is 0.8 × (straight distance to target − 0.4 × x offset), clamped to 3..12.
            // Example: distance 10 with x offset 2 gives 7.36.
            ballSpeedGoal = Mathf.Clamp(0.8F*(zDist - Mathf.Abs(ballTargetTransform.position.x - tennisBallTransform.position.x)*0.4F), 3, 12);
 
            sidespin = 0;
        }
        if (lobHit){
            float heightScale = 1;
            // Lob speed rises with depth: 12 − 7 × (1 − |z|/11), clamped to 7..12. Example: |z|
            // 5.5 gives 8.5; at the baseline or beyond it gives 12.
            float zSpeedScale = Mathf.Clamp(Mathf.Abs(playerTransform.position.z), 0, 11)/11;
            ballSpeedGoal = Mathf.Clamp(heightScale*(12-7*(1-zSpeedScale)), 7, 12);
            lobTopspin = 0.3F;

            //need to cancel ball velocity for accelated balls, when following y position
            ballForce.force = new Vector3(ballForce.force.x, -lobTopspin*0.06f, ballForce.force.z);
            
            slice = 0;
            if (Mathf.Abs(impactDistance) < 0.9F){
                // Lob sidespin is 0.3 × the topspin field left by earlier hits or button presses,
                // with the same sign flips as topspin.
                if (impactHeight > 0.5F) sidespin = 0.3F*topspin;
                else sidespin = -0.3F*topspin;
            }
            else sidespin = -0.3F*topspin;
            if (!isForehand) sidespin = -sidespin;
            if (playerLastStroke == 106 || playerLastStroke == 406) sidespin = -sidespin;
            if (playerTransform.position.z > 0) sidespin = -sidespin;
        }
        
         //for cancel accelation of ball when target is not directly in front of player for any stroke
        //need to cancel ball velocity for accelated balls, when following x position
        float sideSpinValue = sidespin*1.3F;
        // Sidespin becomes the x force. The launch solve treats sideSpinValue as the sideways
        // acceleration to compensate for.
        ballForce.force = new Vector3(sideSpinValue*0.06f, ballForce.force.y, ballForce.force.z);
        
        // Velocity is only set once the stroke animation has started and a hit was armed.
        // Otherwise the turn still passes to the AI without changing the ball's velocity.
        if (allowHit && startedStrokeAnim){
            zDistanceToTravel = ballTargetTransform.position.z - tennisBallTransform.position.z;
            xDistanceToTravel = ballTargetTransform.position.x - tennisBallTransform.position.x;
            yDistanceToTravel = tennisBallTransform.position.y - ballTargetTransform.position.y;
            
            // Flight time is z distance over speed. Example: 20 units at 20 gives 1 s.
            ballTimeInAirGoal = Mathf.Abs(zDistanceToTravel/ballSpeedGoal);
           
            // Solves x = vx·t + a·t²/2 for vx, so sidespin drift still lands on the target x.
            // Dropshots do the same in z using the braking distance.
            initBallXvelocity = -(-xDistanceToTravel - -sideSpinValue*(ballTimeInAirGoal*ballTimeInAirGoal)/2)/ballTimeInAirGoal;

            if (dropshotHit) initBallZvelocity = -(-zDistanceToTravel - dropshotDist*(ballTimeInAirGoal*ballTimeInAirGoal)/2)/ballTimeInAirGoal;
            else initBallZvelocity = zDistanceToTravel/ballTimeInAirGoal;
            
            // Vertical solve: vy = (targetY − ballY + (9.81 + pull)·t²/2) / t. Example: ball at 1,
            // target at 0, t 1, flat pull 2.145 gives vy ≈ 4.98. Dropshots use plain gravity and
            // lobs add 0.3.
            if (flatHit) initBallYvelocity = (-yDistanceToTravel - -(9.81f + ballCancelForce)*(ballTimeInAirGoal*ballTimeInAirGoal)/2)/ballTimeInAirGoal;
            else if (topspinHit) initBallYvelocity = (-yDistanceToTravel - -(9.81f + ballCancelForce)*(ballTimeInAirGoal*ballTimeInAirGoal)/2)/ballTimeInAirGoal;
            else if (sliceHit) initBallYvelocity = (-yDistanceToTravel - -(9.81f + ballCancelForce)*(ballTimeInAirGoal*ballTimeInAirGoal)/2)/ballTimeInAirGoal;
            else if (dropshotHit) initBallYvelocity = (-yDistanceToTravel - -9.81f*(ballTimeInAirGoal*ballTimeInAirGoal)/2)/ballTimeInAirGoal;
            else if (lobHit) initBallYvelocity = (-yDistanceToTravel - -(9.81f + lobTopspin)*(ballTimeInAirGoal*ballTimeInAirGoal)/2)/ballTimeInAirGoal;
            
            tennisBall.GetComponent<Rigidbody>().velocity = new Vector3(initBallXvelocity, initBallYvelocity, initBallZvelocity);
           
            // Plays the hit sound, notifies match control and removes the stroke meter.
            audioFSM.Fsm.Event("hitBall");
            
            matchController.playerHitBall();
            
            Destroy(powerMeterGO);
        }
        

        // Outside a held IK pose, IK is enabled after contact. At z exactly 0 neither branch runs.
        if (!IKscript.holdIK && !IKscript.mediumHoldIK){
            if (playerTransform.position.z < 0) IKscript.enableIK = true;
            else if (playerTransform.position.z > 0) IKscript.enableIK = true;
        }
        
       // A dropshot makes the AI use its own dropshot get. Per-shot state is then cleared, and the
       // AI receives the new launch point and vertical speed for its own prediction.
       if (dropshotHit) aiStrokeScript.getDropshot = true;
       resetPlayer();
       
       aiStrokeScript.getInitialBallPosition();
       aiStrokeScript.isAIturn = true;
       aiStrokeScript.initBallVelocityY = initBallYvelocity;
 
       isPlayerTurn = false;
       startedStrokeAnim = false;
   }
}

//get the run target
public void setRunTarget(){
    
    if (isPlayerTurn){
        
        // Straight line in the xz plane from the ball to its landing target, as slope dz/dx and
        // intercept. predictBallPosX is the x where that line crosses the player's z. Example:
        // ball (0, 10) to target (2, −8) gives slope −9 and intercept 10, so at z −12 x ≈ 2.44.
        float iZvelocity = (aiHitTargetTransform.position.z - tennisBallTransform.position.z)/(aiHitTargetTransform.position.x - tennisBallTransform.position.x);
        
        float initBallYintercept = tennisBallTransform.position.z - iZvelocity*tennisBallTransform.position.x;
        
        float predictBallPosX = (playerTransform.position.z - initBallYintercept)/iZvelocity;
        
        float hitTargetBallBufferX = 0.45F;
        float hitTargetBallBufferZ = 0.45F;
    
        if (playerTransform.position.z < 0){
            
            // Dropshot get on the negative half. Until the second bounce is known, the player aims
            // for the line's x 1 unit short of the landing z.
            if (getDropshot){
                
                if (!secondBounceCalced){
                    
                    if (tennisBall != null){
                        if (tennisBallTransform.position.z > 3) iZvelocity = (aiHitTargetTransform.position.z - tennisBallTransform.position.z)/(aiHitTargetTransform.position.x - tennisBallTransform.position.x);
                    }
                    
                    predictBallPosX = (aiHitTargetTransform.position.z - 1 - initBallYintercept)/iZvelocity;
                    
                    // More than 2 behind the landing point: run to the landing z led by 0.45 s of
                    // z velocity, and to the crossing x led by 0.45 s of x velocity.
                    if (playerTransform.position.z < aiHitTargetTransform.position.z - 2){
                        float aiVelZadjust = aiHitTargetTransform.position.z + ballVelocityZ*hitTargetBallBufferZ;
                
                        runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, aiVelZadjust);
                    
                        float aiVelXadjust = (predictBallPosX) + hitTargetBallBufferX*ballVelocityX;
                        
                        runTargetTransform.position = new Vector3(aiVelXadjust, 0, runTargetTransform.position.z);
                    }
                    else{
                    
                        // Otherwise the depth is only changed when already inside -3, where it is
                        // pulled to -0.3. The x lead shrinks to 0.1 s.
                        if (playerTransform.position.z > -3) runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, -0.3F);

                        float aiVelXadjust = (predictBallPosX) + 0.1F*ballVelocityX;
                        
                        runTargetTransform.position = new Vector3(aiVelXadjust, 0, runTargetTransform.position.z);
                    }
                }
                else runTargetTransform.position = new Vector3(aiHitTargetTransform.position.x + 0.75F*(secondBouncePosition.x - aiHitTargetTransform.position.x), 0, aiHitTargetTransform.position.z + 0.75F*(secondBouncePosition.z - aiHitTargetTransform.position.z));

                // Offsets by wingSpan so the hitting side, not the body, meets the ball. Backhands
                // shift to +x on this half.
                if (!isForehand) runTargetTransform.position = new Vector3(runTargetTransform.position.x + wingSpan, 0, runTargetTransform.position.z);
                else runTargetTransform.position = new Vector3(runTargetTransform.position.x - wingSpan, 0, runTargetTransform.position.z);
            }
            else if (analogX == 0  && analogY == 0){

                if (isLob){
                    optimalLobGetPosition();
                    runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, lobGetInAirZpos);
                }
                else runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, playerTransform.position.z);
                
                if (!isForehand) runTargetTransform.position = new Vector3(predictBallPosX + wingSpan, 0, runTargetTransform.position.z);
                else runTargetTransform.position = new Vector3(predictBallPosX - wingSpan, 0, runTargetTransform.position.z);
            }
            else{
                // Stick y moves the depth up to 3 forward or 2 back. xPosition holds that z value
                // and is not written for lobs.
                float forwardTarget = 3*analogY;
                float backwardTarget = 2*analogY;
                
                float xPosition = 0;
                if (analogY > 0){
                    if (isLob){
                        optimalLobGetPosition();
                        runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, lobGetInAirZpos);
                    }
                    else xPosition = playerTransform.position.z + forwardTarget;
                }
                else{
                    if (isLob){
                        optimalLobGetPosition();
                        runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, lobGetInAirZpos);
                    }
                    else xPosition = playerTransform.position.z + backwardTarget;
                }
                if (!isLob)  runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, xPosition);
                
                if (!isForehand) runTargetTransform.position = new Vector3(predictBallPosX + wingSpan, 0, runTargetTransform.position.z);
                else runTargetTransform.position = new Vector3(predictBallPosX - wingSpan, 0, runTargetTransform.position.z);
            }

            // Keeps the run target within x ±11 and z −23..0 on the negative half.
            float constrainPlayerPosition = Mathf.Clamp(runTargetTransform.position.x, -11, 11);
            runTargetTransform.position = new Vector3(constrainPlayerPosition, 0, runTargetTransform.position.z);
            
            float constrainPlayerPositionZ = Mathf.Clamp(runTargetTransform.position.z, -23, 0);
            runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, constrainPlayerPositionZ);
        }
        else if (playerTransform.position.z > 0){

            // Mirror of the negative-half logic, with z signs and wingSpan offsets reversed.
            if (getDropshot){
                if (!secondBounceCalced){
                    if (tennisBall != null){
                        if (tennisBallTransform.position.z < -3) iZvelocity = (aiHitTargetTransform.position.z - tennisBallTransform.position.z)/(aiHitTargetTransform.position.x - tennisBallTransform.position.x);
                    }
                    predictBallPosX = (aiHitTargetTransform.position.z + 1 - initBallYintercept)/iZvelocity;
                    
                    if (playerTransform.position.z > aiHitTargetTransform.position.z + 2){
                        float aiVelZadjust = aiHitTargetTransform.position.z + ballVelocityZ*hitTargetBallBufferZ;
            
                        runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, aiVelZadjust);
                        
                        float aiVelXadjust = predictBallPosX + hitTargetBallBufferX*ballVelocityX;
                        
                        runTargetTransform.position = new Vector3(aiVelXadjust, 0, runTargetTransform.position.z);
                    }
                    else{
                        
                        if (playerTransform.position.z < 3) runTargetTransform.position = new Vector3 (runTargetTransform.position.x, 0, 0.3F);

                        float aiVelXadjust = predictBallPosX + 0.1F*ballVelocityX;
                        
                        runTargetTransform.position = new Vector3(aiVelXadjust, 0, runTargetTransform.position.z);
                    }
                            
                // Sent only before the second bounce is predicted, reusing the direction from
                // checkDropshotGet.
                anim.SetFloat(dropshotDirectionParameter, directionToDropshot);
                }
                else runTargetTransform.position = new Vector3(aiHitTargetTransform.position.x + 0.75F*(secondBouncePosition.x - aiHitTargetTransform.position.x), 0, aiHitTargetTransform.position.z + 0.75F*(secondBouncePosition.z - aiHitTargetTransform.position.z));
                
                if (!isForehand) runTargetTransform.position = new Vector3(runTargetTransform.position.x - wingSpan, 0, runTargetTransform.position.z);
                else runTargetTransform.position = new Vector3(runTargetTransform.position.x + wingSpan, 0, runTargetTransform.position.z);
            }
            else if (analogX == 0  && analogY == 0){
                
                
                if (isLob){
                    optimalLobGetPosition();
                    runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, lobGetInAirZpos);
                }
                else runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, playerTransform.position.z);
                
                if (!isForehand) runTargetTransform.position = new Vector3(predictBallPosX - wingSpan, 0, runTargetTransform.position.z);
                else runTargetTransform.position = new Vector3(predictBallPosX + wingSpan, 0, runTargetTransform.position.z);
            }
            else{
                    float forwardTarget = 3*analogY;
                    float backwardTarget = 2*analogY;
                    
                    float xPosition = 0;
                    if (analogY > 0){
                        if (isLob){
                            optimalLobGetPosition();
                            runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, lobGetInAirZpos);
                        }
                        else xPosition = playerTransform.position.z - forwardTarget;
                    }
                    else{
                        if (isLob){
                            optimalLobGetPosition();
                            runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, lobGetInAirZpos);
                      }
                        else xPosition = playerTransform.position.z - backwardTarget;
                    }
                    if (!isLob)  runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, xPosition);
                        
                    if (!isForehand) runTargetTransform.position = new Vector3(predictBallPosX - wingSpan, 0, runTargetTransform.position.z);
                    else runTargetTransform.position = new Vector3(predictBallPosX + wingSpan, 0, runTargetTransform.position.z);
                    }
            
            // Positive-half bounds: x ±11, z 0..23.
            float constrainPlayerPosition = Mathf.Clamp(runTargetTransform.position.x, -11, 11);
            runTargetTransform.position = new Vector3(constrainPlayerPosition, 0, runTargetTransform.position.z);
            
            float constrainPlayerPositionZ = Mathf.Clamp(runTargetTransform.position.z, 0, 23);
            runTargetTransform.position = new Vector3(runTargetTransform.position.x, 0, constrainPlayerPositionZ);
        }
     }

}

//select side
public void selectSide(){
    // The line runs from the launch point, not the live ball, to the landing target, so the side
    // choice stays stable during flight. Dropshot gets switch to the live ball once the player is
    // behind the landing point.
    float iZvelocity = (aiHitTargetTransform.position.z - initialBallPosition.z)/(aiHitTargetTransform.position.x - initialBallPosition.x);
    float initBallXintercept = initialBallPosition.z - iZvelocity*initialBallPosition.x;
    float predictBallPosX = (playerTransform.position.z - initBallXintercept)/iZvelocity;
    
    if (getDropshot){
        if (playerTransform.position.z < 0){
            if (playerTransform.position.z < aiHitTargetTransform.position.z){
                iZvelocity = (aiHitTargetTransform.position.z - tennisBallTransform.position.z)/(aiHitTargetTransform.position.x - tennisBallTransform.position.x);
                initBallXintercept = tennisBallTransform.position.z - iZvelocity*tennisBallTransform.position.x;
                predictBallPosX = (playerTransform.position.z - initBallXintercept)/iZvelocity;
            }
        }
        else if (playerTransform.position.z > 0){
            if (playerTransform.position.z > aiHitTargetTransform.position.z){
                iZvelocity = (aiHitTargetTransform.position.z - tennisBallTransform.position.z)/(aiHitTargetTransform.position.x - tennisBallTransform.position.x);
                initBallXintercept = tennisBallTransform.position.z - iZvelocity*tennisBallTransform.position.x;
                predictBallPosX = (playerTransform.position.z - initBallXintercept)/iZvelocity;
            }
        }
    }

    // On the negative half, a ball crossing at or right of the player is a forehand. The positive
    // half is mirrored.
    if (playerTransform.position.z < 0){
        if (predictBallPosX < playerTransform.position.x) isForehand = false;
        else isForehand = true;
    }
    else if (playerTransform.position.z > 0){
        if (predictBallPosX < playerTransform.position.x) isForehand = true;
        else isForehand = false;
    }
    
    float weightForward = 1F;
    float weightBackward = 1F;
    
    // With playerVelocity 0 the velocity term is always 0, so impactDistance depends only on
    // positions.
    float playerVelocity = 0;

    float playerVelocityX = playerObject.GetComponent<Rigidbody>().velocity.x;
        
    // Example: crossing x 2.44, player x 1, wingSpan 0.8 gives a forehand impactDistance of 0.64.
    if (isForehand) impactDistance = weightForward*(predictBallPosX - wingSpan - playerTransform.position.x - ((playerVelocity)*timeToImpact*playerVelocityX));
    else impactDistance = weightBackward*(predictBallPosX + wingSpan - playerTransform.position.x - ((playerVelocity)*timeToImpact*playerVelocityX));
}

//find ideal position to field a lob
public void optimalLobGetPosition(){
    ConstantForce ballForce = (ConstantForce)tennisBall.GetComponent(typeof(ConstantForce));
    float ballAccel = ballForce.force.y;
    // Each call writes half of the current y force back to the ball, then uses that half as the
    // lift term.
    ballForce.force = new Vector3(ballForce.force.x, 0.5F*ballAccel, ballForce.force.z);
    float initBallVelocity = tennisBall.GetComponent<Rigidbody>().velocity.y;
    float forceAmount = 0.5F*ballAccel/0.06f;
    float timeTilFirstBounce = 0;
    float lobPeakHeight = 0;
    float secondBounceInAir = 0;
    float totalTimeToGetBack = 0;
    // Compares against the ballVelocityY frozen when the lob was detected. Below 12 with the ball
    // rising, the plan is: time to apex, apex height, fall from apex to optimalHighBallHeight,
    // then z after that total time. A falling ball leaves the previous depth.
    if (ballVelocityY < 12){
        if (initBallVelocity > 0){
            timeTilFirstBounce = -initBallVelocity/(-9.81F+forceAmount);
            lobPeakHeight = tennisBallTransform.position.y + initBallVelocity*timeTilFirstBounce+0.5F*(-9.81f+forceAmount)*(timeTilFirstBounce*timeTilFirstBounce);
            secondBounceInAir = Mathf.Sqrt(Mathf.Abs(2*(lobPeakHeight-optimalHighBallHeight)/(-9.81F+forceAmount)));
            totalTimeToGetBack = timeTilFirstBounce+secondBounceInAir;
            lobGetInAirZpos = tennisBallTransform.position.z+ballVelocityZ*totalTimeToGetBack;
        }
    }
    else lobGetInAirZpos = playerTransform.position.z;
}

//this stops the preparation IK
public IEnumerator resetStroke(){

    // Waits one frame so the Animator has consumed strokeIndex before it is read and zeroed.
    yield return null;
    
    playerLastStroke = anim.GetInteger(playerStrokeIndexParameter);
    anim.SetInteger(playerStrokeIndexParameter, 0);

    strokeSet = false;
}

//get aim range fron control stick
public IEnumerator aimTarget(){
    // Runs one frame after it was started and does nothing if the turn has ended meanwhile.
    yield return null; 

    if (isPlayerTurn){

        float halfLength = 2.9718F;                      
        float halfWidth = 4.1148F;                          

        Vector3 oppositeCourtCenter = Vector3.zero;

        // The court centre the aim is offset from depends on shot type and the player's half.
        if (playerTransform.position.z < 0){
            if (dropshotHit) oppositeCourtCenter = new Vector3(0, 0, 2.08026F);
            else if (lobHit) oppositeCourtCenter = new Vector3(0, 0, 9.747504F);
            else oppositeCourtCenter = new Vector3(0, 0, 8.32104F);
        }
        else if (playerTransform.position.z > 0){
            if (dropshotHit) oppositeCourtCenter = new Vector3(0, 0, -2.088581F);
            else if (lobHit) oppositeCourtCenter = new Vector3(0, 0, -9.747504F);
            else oppositeCourtCenter = new Vector3(0, 0, -8.32104F);
        }
      
        float xPosition = 0;
        // Aim x = (halfWidth − margin) × analogX × 1.414, clamped inside the margin. Example:
        // analogX 0.5 gives 2.20, while full deflection clamps to ±3.11. Dropshots clamp tighter,
        // to ±2.46.
        if (dropshotHit) xPosition = Mathf.Clamp((halfWidth - marginToSideLine)*analogX*1.414f, -halfWidth+1.65F, halfWidth-1.65F);
        else xPosition = Mathf.Clamp((halfWidth - marginToSideLine)*analogX*1.414f, -halfWidth+marginToSideLine, halfWidth-marginToSideLine);
               
        float yPosition = 0;
        // Both branches apply the same depth range, about ±1.97 with margin 1.
        if (lobHit) yPosition = Mathf.Clamp((halfLength - marginToBackLine)*analogY*1.414f, -halfLength+marginToBackLine, halfLength-marginToBackLine);
        else yPosition = Mathf.Clamp((halfLength - marginToBackLine)*analogY*1.414f, -halfLength+marginToBackLine, halfLength-marginToBackLine);
        
        // Writes one sample and advances the write index, wrapping at the end of the buffer.
        aimArray[aimArrayCount] = new Vector2(xPosition, yPosition);

        aimArrayCount++;
        if (aimArrayCount >= aimArrayLength)aimArrayCount = 0;
        
        int i;
        
        Vector2 sum = Vector2.zero;
    
        // Averages every slot of the buffer. Until all slots are written, the remaining stored
        // values also pull the average.
        for (i = 0; i < aimArrayLength; i++){
            sum += aimArray[i];
        }
        
        aimAverage.x = (sum.x)/aimArrayLength;
        aimAverage.y = (sum.y)/aimArrayLength;
    
        // Final target on the opposite court, used by hitBall's launch solve.
        ballTargetTransform.position = oppositeCourtCenter + new Vector3(aimAverage.x, 0, aimAverage.y);
    }
}

public void ballBounce(){
 }

//reset all the variables needed per shot
public void resetPlayer(){
     // Clears all per-shot flags and timers, releases the locomotion override and resets its
     // state. Called after each hit, on a new ball and when idling.
     allowHit = false;
     anim.SetInteger(playerStrokeIndexParameter, 0);
     strokeSet = false;
     lockedIn = false;
     locomotionScript.strokeOverride = false;
     locomotionScript.resetArrays();
     locomotionScript.calcedYet = false;
     locomotionScript.stopUpdating = false;
     volleyCheck = false;
     volleyOnly = false;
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
 }

public void idlePlayer(){
    // Stops the player in place with the run target under their feet, then ends the turn.
    locomotionScript.idlePlayer();
    runTargetTransform.position = new Vector3(playerTransform.position.x, 0, playerTransform.position.z);
    resetPlayer();
    isPlayerTurn = false;
 }

//get the height of the ball at contact
public void getImpactHeight(float timeTilHit){
    
    // Full flight time from launch to contact.
    float totalTimeTilHit = timeTilHit + timeSinceHit;
    
    // Time for the ball to reach its landing z at the current z speed.
    float aiHitTargetTimeTilHit = Mathf.Abs((aiHitTargetTransform.position.z - tennisBallTransform.position.z)/ballVelocityZ);
    
    float timeBetween_playerTilHit_aiHitTargetTimeTilHit = timeTilHit - aiHitTargetTimeTilHit;
    
    float bounceVelocity = 0;
    
    // Turns the ball's downward force into an extra gravity term.
    float dragAmount = -((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force.y/0.06F;
    
    if (playerTransform.position.z > 0){
        
        // Positive half, player in front of the landing point: plain projectile from the launch
        // point. Example: y0 1, vy 5, 1 s, no drag gives 1 + 5 − 4.9 = 1.1.
        if (playerTransform.position.z < aiHitTargetTransform.position.z) impactHeight = initialBallPosition.y + initBallVelocityY*totalTimeTilHit - 0.5F*(9.8F+dragAmount)*totalTimeTilHit*totalTimeTilHit;
        else if (tennisBallTransform.position.z <= aiHitTargetTransform.position.z){
            bounceVelocity = -(9.8F + dragAmount)*aiHitTargetTimeTilHit + tennisBall.GetComponent<Rigidbody>().velocity.y;
            impactHeight = (0.92F-0.08F)*Mathf.Abs(bounceVelocity)*timeBetween_playerTilHit_aiHitTargetTimeTilHit -0.5F*(9.8F+0.5F*dragAmount)*timeBetween_playerTilHit_aiHitTargetTimeTilHit*timeBetween_playerTilHit_aiHitTargetTimeTilHit;
        }
        else impactHeight = tennisBallTransform.position.y + tennisBall.GetComponent<Rigidbody>().velocity.y*timeTilHit - 0.5F*(9.8F+0.5F*dragAmount)*timeTilHit*timeTilHit;
    }
    else if (playerTransform.position.z < 0){
        
        // Same three cases with the comparisons mirrored for the negative half.
        if (playerTransform.position.z > aiHitTargetTransform.position.z) impactHeight = initialBallPosition.y + initBallVelocityY*totalTimeTilHit - 0.5F*(9.8F+dragAmount)*totalTimeTilHit*totalTimeTilHit;
        else if (tennisBallTransform.position.z >= aiHitTargetTransform.position.z){
            bounceVelocity = -(9.8F + dragAmount)*aiHitTargetTimeTilHit + tennisBall.GetComponent<Rigidbody>().velocity.y;
            impactHeight = (0.92F-0.08F)*Mathf.Abs(bounceVelocity)*timeBetween_playerTilHit_aiHitTargetTimeTilHit -0.5F*(9.8F+0.5F*dragAmount)*timeBetween_playerTilHit_aiHitTargetTimeTilHit*timeBetween_playerTilHit_aiHitTargetTimeTilHit;
        }
        else impactHeight = tennisBallTransform.position.y + tennisBall.GetComponent<Rigidbody>().velocity.y*timeTilHit - 0.5F*(9.8F+0.5F*dragAmount)*timeTilHit*timeTilHit;
    }
 }

//meter that shows player timing
public void createStrokeMeter(){
    // Spawns the meter prefab from Resources 1.1 to the player's side and parents it so it
    // follows. hitBall destroys it.
    if (playerTransform.position.z < 0) powerMeterGO = (GameObject) Instantiate(Resources.Load("powerMeterPS"), playerTransform.position + new Vector3(-1.1F, 1, 0), Quaternion.Euler(0, 0, 0));
    else powerMeterGO = (GameObject) Instantiate(Resources.Load("powerMeterPS"), playerTransform.position + new Vector3(1.1F, 1, 0), Quaternion.Euler(0, 0, 0));
    powerMeterGO.transform.parent = playerTransform;
    strokePowerMeter = (ParticleSystem)powerMeterGO.GetComponent(typeof(ParticleSystem));
}

//stop locomotion script from updating after prep is applied
public void stopLocomotion(){
    // Freezes locomotion updates only once it has computed its path.
    if (locomotionScript.calcedYet) locomotionScript.stopUpdating = true;
}

//player hits into net
public void netCord(Vector3 newPosition){
    // Redirects the player to a new landing point from the current ball position in dropshot-get
    // mode. It then re-plans and clears any chosen stroke so a new one can be selected.
    aiHitTargetTransform.position = newPosition;
    getInitialBallPosition();
    getDropshot = true;
    setRunTarget();
    selectSide();
    anim.SetInteger(playerStrokeIndexParameter, 0);
    strokeSet = false;
    startedStrokeAnim = false;
    secondBounceCalced = false;
}

//debug
public void debug(){

    // Shows the current impactDistance on screen when a stroke starts.
    debugOnScreen2.GetComponent<GUIText>().text = (impactDistance).ToString();
    
}


}
