/*
 * Drives an AI tennis opponent's strokes by watching the ball's rigidbody and steering an Animator
 * and a PlayMaker IK state machine. While isAIturn is set, Update starts selectSide and
 * setRunTarget each frame. They project the ball's line from initialBallPosition toward the player
 * hit target to pick forehand or backhand, a blend distance and a run target. FixedUpdate
 * estimates time to impact and, inside 0.37 s, writes stroke parameters once, then turns IK off
 * when a stroke transition starts. hitBall launches the ball at a random target, clears the AI's
 * stroke state and hands the turn to the player's strokeControl.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class aiStrokeControl_copy : MonoBehaviour
{
	Animator anim;

	GameObject aiObject;
	Transform aiTransform;
	
	Transform rightWristTransform;
	Transform aiRacquetTransform;
	
	Transform runTargetTransform;
	
	public GameObject tennisBall;
	Transform tennisBallTransform;
	public Transform aiHitColliderTransform;
	Transform playerHitTargetTransform;
	
	/// <summary>
	/// Where the ball's current flight began, set by getInitialBallPosition; it is the start point
	/// of the ball line used by selectSide, setRunTarget and getImpactHeight.
	/// </summary>
	public Vector3 initialBallPosition;
	/// <summary>
	/// Seconds until the ball reaches the AI's z, taken as the absolute z gap divided by the ball's
	/// z velocity; public so it can be watched in the inspector.
	/// </summary>
	public float timeToImpact;
		
	float ballVelocityZ, ballVelocityX;
	float impactDistance, impactHeight;
	float timeSinceHit;
	
	public float initBallVelocityY;
	
	public float ballSpeedGoal = 10f;
	float zDistanceToTravel, xDistanceToTravel, yDistanceToTravel;
	Transform aiHitTargetTransform;
	
	float initBallXvelocity, initBallYvelocity, initBallZvelocity;
	float ballTimeInAirGoal;
	public int bounceCount;
	
	AnimatorTransitionInfo baseLayerCurrentTransition;

	/// <summary>
	/// Hashes filled in Awake and compared with AnimatorTransitionInfo.nameHash on layer 0, so the
	/// quoted state and transition names must match the Animator controller exactly.
	/// </summary>
	public int forehandTransition; 
	public int forehandPutAwayTransition;
	public int backhandTransition;
	public int forehandEndTransition;
	public int backhandEndTransition;
	public int aiStrokeIndexParameter;
	public int impactDistanceParameter;
	public int impactHeightParameter;

	public bool isAIturn;
	bool isForehand;
	bool enabledIK;
	/// <summary>
	/// Set once a stroke transition has been seen, so the trigger block in FixedUpdate runs only
	/// once per incoming ball until resetAI clears it.
	/// </summary>
	bool startedStrokeAnim;
	/// <summary>
	/// Keeps the stroke parameters from being rewritten every physics step while waiting for the
	/// Animator to start the transition.
	/// </summary>
	bool strokeSet;
	PlayMakerFSM IK_FSM;
	PlayMakerFSM audioFSM;

	public strokeControl playerStrokeScript;
	public aiLocomotionControl aiLocomotionScript;
	
	
	public virtual void Awake()
	{
		// Every tag looked up here must exist in the scene, because FindWithTag returns null and
		// the following .transform or GetComponent access then throws.
		aiObject = GameObject.FindWithTag("AI");
		aiTransform = aiObject.transform;
		anim = (Animator)aiObject.GetComponent(typeof(Animator));

		aiHitTargetTransform = GameObject.FindWithTag("aiHitTarget").transform;

		audioFSM = (PlayMakerFSM)GameObject.FindWithTag("audioHits").GetComponent(typeof(PlayMakerFSM));
		
		rightWristTransform = GameObject.FindWithTag("rightWristAI").transform;
		aiRacquetTransform = GameObject.FindWithTag("aiRacquet").transform;
		
		runTargetTransform = GameObject.FindWithTag("aiRunTarget").transform;

		IK_FSM = (PlayMakerFSM)aiObject.GetComponent(typeof(PlayMakerFSM));

		playerHitTargetTransform = GameObject.FindWithTag("playerHitTarget").transform;
		
		forehandTransition  		= Animator.StringToHash("AnyState -> Strokes.forehand");
		forehandPutAwayTransition  	= Animator.StringToHash("AnyState -> Strokes.putAway");
		backhandTransition  		= Animator.StringToHash("AnyState -> Strokes.backhand");
		forehandEndTransition 		= Animator.StringToHash("Strokes.forehand -> Base Layer.idle");
		backhandEndTransition 		= Animator.StringToHash("Strokes.backhand -> Base Layer.idle");
		aiStrokeIndexParameter		= Animator.StringToHash("strokeIndex");
		impactDistanceParameter		= Animator.StringToHash("impactDistance");
		impactHeightParameter		= Animator.StringToHash("impactHeight");
	}


	public virtual void Start()
	{
		// Parenting to the wrist makes the racquet follow the animated hand; the local position
		// and angles below are offsets relative to that wrist.
		aiRacquetTransform.parent = rightWristTransform;

		// set racquet position in hand
		aiRacquetTransform.localPosition = new Vector3(-0.00268f, -0.03555f, -0.006377f);
		aiRacquetTransform.localEulerAngles = new Vector3(74.3447f, 267.7811f, 108.7473f);

		aiLocomotionScript = (aiLocomotionControl)GameObject.FindWithTag("aiLocomotion").GetComponent(typeof(aiLocomotionControl));
		playerStrokeScript = (strokeControl)GameObject.FindWithTag("playerStrokes").GetComponent(typeof(strokeControl));
		
		aiHitColliderTransform = GameObject.FindWithTag("aiHitCollider").transform;
		
		// IK starts enabled; FixedUpdate disables it during a stroke and re-enables it when the
		// stroke returns to idle.
		IK_FSM.Fsm.Event("enableIK");
		enabledIK = true;
	}


	public virtual void Update()
	{
		if(isAIturn)
		{
			// Both coroutines wait one frame and then compute once, so a new pair is started every
			// frame of the AI's turn and the results track the latest ball line.
			StartCoroutine(selectSide());
			StartCoroutine(setRunTarget());
		}
	}


	public virtual void FixedUpdate()
	{
		// The hit collider is kept 1.5 up and 0.1 toward z = 0 from the AI on whichever half it
		// stands; between z = -1 and 1 it is left where it was.
		if(aiTransform.position.z >= 1)
		{
			aiHitColliderTransform.position = aiTransform.position + new Vector3(0f, 1.5f, -0.1f);
		}
		else if(aiTransform.position.z <= -1)
		{
			aiHitColliderTransform.position = aiTransform.position + new Vector3(0f, 1.5f, 0.1f);
		}

		if(isAIturn)
		{
			if(tennisBall != null && tennisBallTransform != null)
			{
				ballVelocityX = tennisBall.GetComponent<Rigidbody>().velocity.x;
				ballVelocityZ = tennisBall.GetComponent<Rigidbody>().velocity.z;
				// For example, with the AI at z = -12, the ball at z = -4 and z velocity -20,
				// timeToImpact is |(-12 + 4) / -20| = 0.4 s, just outside the 0.37 s trigger.
				timeToImpact = Mathf.Abs((aiTransform.position.z - tennisBallTransform.position.z) / ballVelocityZ);
			}

			// time til impact threshold to trigger ai stroke
			if(timeToImpact <= 0.370f && startedStrokeAnim == false)
			{
				baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
				// Once the Animator is inside any of the three stroke transitions, the stroke
				// index is cleared a frame later by resetStroke so the stroke does not restart,
				// while startedStrokeAnim blocks further triggering.
				if(baseLayerCurrentTransition.nameHash == forehandTransition || baseLayerCurrentTransition.nameHash == forehandPutAwayTransition || baseLayerCurrentTransition.nameHash == backhandTransition)
				{
					IK_FSM.Fsm.Event("disableIK");
					enabledIK = false;
					StartCoroutine(resetStroke());
					startedStrokeAnim = true;
				}
				else if(strokeSet == false)
				{
					if(isForehand)
					{
						// 0.25f is about where the ai is ready to hit the ball
						if(impactDistance >= 0.25f)
						{
							// Forehand uses index 105 when impactDistance is at least 0.25 and 101
							// otherwise; backhand always uses 401.
							anim.SetInteger(aiStrokeIndexParameter, 105);
						}
						else
						{
							anim.SetInteger(aiStrokeIndexParameter, 101);
						}
					}
					else
						anim.SetInteger(aiStrokeIndexParameter, 401);

					anim.SetFloat(impactDistanceParameter, impactDistance);
					// Impact height is evaluated 0.35 s ahead, slightly less than the 0.37 s
					// trigger window.
					getImpactHeight(0.350f);
					anim.SetFloat(impactHeightParameter, impactHeight);

					strokeSet = true;
				}
			}
		}
		else
		{
			// During the player's turn this waits for the forehand or backhand transition back to
			// idle before turning IK on again.
			if(enabledIK == false)
			{
				baseLayerCurrentTransition = anim.GetAnimatorTransitionInfo(0);
				if(baseLayerCurrentTransition.nameHash == forehandEndTransition || baseLayerCurrentTransition.nameHash == backhandEndTransition)
				{
					IK_FSM.Fsm.Event("enableIK");
					enabledIK = true;
				}
			}
		}
	}
	

	public virtual void assignBall()
	{
		// The transform must be cached here before FixedUpdate, hitBall or getImpactHeight read
		// the ball's position.
		tennisBallTransform = tennisBall.transform;
		resetAI();
	}


	public virtual void getInitialBallPosition()
	{
		// Resets the bounce count and starts the locomotion script's resetMetTarget coroutine
		// along with recording the flight start.
		initialBallPosition = tennisBallTransform.position;
		bounceCount = 0;
		StartCoroutine( aiLocomotionScript.resetMetTarget() );
	}


	public virtual void hitBall()
	{
		float speedLow = 17f;
		float speedUp = 25f;
		
		// The z speed is drawn between 17 and 25, and the target x and z are randomized within the
		// AI's aim area before the launch velocity is solved.
		ballSpeedGoal = UnityEngine.Random.Range(speedLow, speedUp);
		
		float hitPosX = UnityEngine.Random.Range(3.8f, -3.8f);
		Vector3 hitPositionTemp = aiHitTargetTransform.position; hitPositionTemp.x = hitPosX; aiHitTargetTransform.position = hitPositionTemp;
		
		float hitPosZ = UnityEngine.Random.Range(-11f, -6f);
		hitPositionTemp = aiHitTargetTransform.position; hitPositionTemp.z = hitPosZ; aiHitTargetTransform.position = hitPositionTemp;
		
		zDistanceToTravel = aiHitTargetTransform.position.z - tennisBallTransform.position.z;
		xDistanceToTravel = aiHitTargetTransform.position.x - tennisBallTransform.position.x;
		yDistanceToTravel = tennisBallTransform.position.y - aiHitTargetTransform.position.y;
		
		// Flight time comes from z distance over z speed, and x and z velocities then cover their
		// distances in that time.
		ballTimeInAirGoal = Mathf.Abs(zDistanceToTravel/ballSpeedGoal);
		
		initBallXvelocity = xDistanceToTravel/ballTimeInAirGoal;
		
		initBallZvelocity = zDistanceToTravel/ballTimeInAirGoal;
		// Solves y_target = y0 + vy*t - 9.81*t²/2 for vy. Example: ball y 1, target y 0, z
		// distance -18 at speed 20 gives t = 0.9 and vy = (-1 + 3.97) / 0.9 ≈ 3.30.
		initBallYvelocity = (-yDistanceToTravel - -9.81f*(ballTimeInAirGoal*ballTimeInAirGoal)/2)/ballTimeInAirGoal;
		
		tennisBall.GetComponent<Rigidbody>().velocity = new Vector3(initBallXvelocity, initBallYvelocity, initBallZvelocity);
		
		audioFSM.Fsm.Event("hitBall");
		
		// Hands the ball over: clears the AI's stroke flags, has the player script record the
		// flight start and vertical speed, and flips both turn flags.
		resetAI();
		playerStrokeScript.getInitialBallPosition();
		playerStrokeScript.initBallVelocityY = initBallYvelocity;
		playerStrokeScript.isPlayerTurn = true;
		
		isAIturn = false;
	}


	public virtual IEnumerator setRunTarget()
	{
		yield return null;

		// The ball line runs in the x-z plane through initialBallPosition and the player hit
		// target, solved for x at the AI's z. Example: points (0, 10) and (2, -10) give slope -10
		// and offset 10, so at z = -12 x is 2.2.
		float slope_run = (playerHitTargetTransform.position.z - initialBallPosition.z)/(playerHitTargetTransform.position.x - initialBallPosition.x);
		float offset_run = initialBallPosition.z - (slope_run*initialBallPosition.x);
		float targetPosX = (aiTransform.position.z - offset_run)/slope_run;

		// On the negative-z half the run target sits at z = -15 and on the other half at z = 15; x
		// is shifted 0.75 off the ball line, with the sign mirrored by half and stroke side.
		if(aiTransform.position.z < 1)
		{
			// set z value
			int runTargetPosZ = -15;
			Vector3 runTargetPosTemp = runTargetTransform.position; runTargetPosTemp.z =  runTargetPosZ; runTargetTransform.position = runTargetPosTemp;

			if(isForehand == false)
			{
				float a = targetPosX + 0.75f;
				Vector3 runTargetPosTempA = runTargetTransform.position; runTargetPosTempA.x =  a; runTargetTransform.position = runTargetPosTempA;
			}
			else
			{
				float b = targetPosX - 0.75f;
				Vector3 runTargetPosTempB = runTargetTransform.position; runTargetPosTempB.x =  b; runTargetTransform.position = runTargetPosTempB;
			}
		}
		else if(aiTransform.position.z > -1)
		{
			int runTargetPosZ = 15;
			Vector3 runTargetPosTemp = runTargetTransform.position; runTargetPosTemp.z =  runTargetPosZ; runTargetTransform.position = runTargetPosTemp;

			if(isForehand == false)
			{
				float a = targetPosX - 0.75f;
				Vector3 runTargetPosTempA = runTargetTransform.position; runTargetPosTempA.x =  a; runTargetTransform.position = runTargetPosTempA;
			}
			else
			{
				float b = targetPosX + 0.75f;
				Vector3 runTargetPosTempB = runTargetTransform.position; runTargetPosTempB.x =  b; runTargetTransform.position = runTargetPosTempB;
			}
		}
	}


	public virtual IEnumerator selectSide()
	{
		yield return null;

		// Uses the same ball line as setRunTarget, so side choice and run target agree on where
		// the ball crosses the AI's z.
		float slope_side = (playerHitTargetTransform.position.z - initialBallPosition.z)/(playerHitTargetTransform.position.x - initialBallPosition.x);
		float offset_side = initialBallPosition.z - (slope_side*initialBallPosition.x);
		float targetPosX_side = (aiTransform.position.z - offset_side)/slope_side;

		if(aiTransform.position.z < 1)
		{
			// The rule is mirrored between halves, so a ball crossing at or above the AI's x is a
			// forehand on the negative-z half and a backhand on the other half.
			if(targetPosX_side >= aiTransform.position.x)
				isForehand = true;
			else
				isForehand = false;
		}
		else if(aiTransform.position.z > -1)
		{
			if(targetPosX_side >= aiTransform.position.x)
				isForehand = false;
			else
				isForehand = true;
		}

		float forehandBlendAdjust = 0.60f;
		float backhandBlendAdjust = 0.65f;

		if(aiTransform.position.z < 1)
		{
			if(isForehand)
			{
				// Example on the negative-z half: crossing x 2.2 and AI x 1.0 give (2.2 - 0.75 -
				// 1.0) * 0.6 = 0.27, which selects index 105. Forehand values are capped at 1.45
				// above and backhand values at -1.45 below, with no bound on the other side.
				impactDistance = ((targetPosX_side - 0.75f) - aiTransform.position.x)*forehandBlendAdjust;
				if(impactDistance > 1.45f)
					impactDistance = 1.45f;

			}
			else
			{
				impactDistance = ((targetPosX_side + 0.75f) - aiTransform.position.x)*backhandBlendAdjust;
				if(impactDistance < -1.45f)
					impactDistance = -1.45f;
			}
		}
		else if(aiTransform.position.z > -1)
		{
			if(isForehand)
			{
				impactDistance = (aiTransform.position.x - (targetPosX_side + 0.75f))*forehandBlendAdjust;
				if(impactDistance > 1.45f)
					impactDistance = 1.45f;
			}
			else
			{
				impactDistance = (aiTransform.position.x - (targetPosX_side - 0.75f))*backhandBlendAdjust;
				if(impactDistance < -1.45f)
					impactDistance = -1.45f;
			}
		}
	}


	public virtual IEnumerator resetStroke()
	{
		yield return null;
		
		// Clears only the stroke index and strokeSet; startedStrokeAnim stays true so the stroke
		// is not triggered again for the same ball.
		anim.SetInteger(aiStrokeIndexParameter, 0);
		strokeSet = false;
	}


	/// <summary>
	/// Full reset used on ball assignment and after the AI's hit, also clearing bounceCount and
	/// startedStrokeAnim so the next incoming ball can trigger a stroke.
	/// </summary>
	public virtual void resetAI()
	{
		bounceCount = 0;
		
		anim.SetInteger(aiStrokeIndexParameter, 0);
		strokeSet = false;
		startedStrokeAnim = false;
	}
	

	public virtual void getImpactHeight(float timeTilHit)
	{

		// The heights below use y0 + vy*t - 4.9*t², with 4.9 being half of 9.81. The first form
		// starts from initialBallPosition and timeTilHit plus timeSinceHit; the other forms use
		// 0.8 times the vertical term with either timeTilHit or delayTime.
		float timeAIimpact = timeTilHit + timeSinceHit;

		float timeTilPlayerImpact = Mathf.Abs((playerHitTargetTransform.position.z - tennisBallTransform.position.z)/ballVelocityZ);

		// adjust if player or ai are hitting ball
		float delayTime = timeTilHit - timeTilPlayerImpact;

		float heightAdjust = 0.50f;

		if(aiTransform.position.z < 1)
		{
			if(aiTransform.position.z > aiHitTargetTransform.position.z)
				impactHeight = initialBallPosition.y + (initBallVelocityY*timeAIimpact) - 4.9f*timeAIimpact*timeAIimpact;
			else
			{
				if(tennisBallTransform.position.z < aiHitTargetTransform.position.z)
					impactHeight = 0.8f*(initBallVelocityY*timeTilHit) - 4.9f*timeTilHit*timeTilHit;
				else
					impactHeight = 0.8f*(initBallVelocityY*delayTime) - 4.9f*delayTime*delayTime;
			}
		}
		else if(aiTransform.position.z > -1)
		{
			if(aiTransform.position.z < aiHitTargetTransform.position.z)
				impactHeight = initialBallPosition.y + (initBallVelocityY*timeAIimpact) - 4.9f*timeAIimpact*timeAIimpact;
			else
			{
				if(tennisBallTransform.position.z < aiHitTargetTransform.position.z)
					impactHeight = 0.8f*(initBallVelocityY*timeTilHit) - 4.9f*timeTilHit*timeTilHit;
				else
					impactHeight = 0.8f*(initBallVelocityY*delayTime) - 4.9f*delayTime*delayTime;
			}
		}

		// Whatever branch ran, the result is halved before FixedUpdate passes it to the
		// impactHeight parameter.
		impactHeight = impactHeight * heightAdjust;
	}
	

	public virtual IEnumerator debug()
	{
		yield return null;
		
	}
}
