using UnityEngine;
using System.Collections;

[System.Serializable]
public class aiLocomotionControl : MonoBehaviour {
	
	private	Animator 	anim;							// reference to Animator component

	private GameObject	aiObject;						// character GameObject to move
	private	Transform	aiTransform;					// character Transform
	private	Transform	runTargetTransform;				// target Transform
	private	Transform	aiForwardTransform;				// Transform to rotate towards runTargetTransform
	
	// animation paramater IDs (for optimization, metaphorically equivalent to indexes).
	private int		speedParameter; 
	private int 	directionParameter;						
	private int		stopParameter;					
	private int 	idleIntensityParameter;
	private int		runBackParameter;						
	
	// animation paramater default values
	private	float	aiSpeed;
	private	float	aiDirection;
	private float	slowDownFactor = 2.5f;					// Placeholder value for distance divider to decrease speed when close to the target
	
	// speed average calculation variables
	public	float[]	speedArray;
	private int		speedArrayLength;
	private	int		speedArrayCount;
	private	float	speedAverage;
	
	// distance calculations
	private	float	distanceToTarget;						// Distance from AI to Target
	public 	float	runThreshold							// Threshold for when to run to the target
					=	0.65f;
	private	float	angleToRunTarget;						// Angle from character forward to target, to calculate direction	
	private	float 	idleCalc;
	
	// flags
	public bool		metTarget;								// if the AI reached its destination
	public	bool	stopUpdating;							// flag to prevent Update if infinite speed bug occurs
	public	bool 	returningIdle;							// flag to return to idle facing net
	public	bool	disableAnimatorUpdates;					// flag to make the function idle
	public	bool	aiRegistered;							// flag for function to start
	public	bool	needReactionIdle;						// flag for function to reset calculations
	
	private	bool	gamePaused;								// flag for whether the timescale is 0, to pause foostep audio
	private	bool 	isClay;									// flag for if use clay surface
	private	bool 	isGrass;								// flag for if use grass surface
	
	private int		lobGetSkill = 1;						// placeholde for doubles level to counteract lob bug	
	
	

	// Footstep Squeak
	public	PlayMakerFSM	footSqueakFSM;					// FSM reference
	private	PlayMakerFSM	assetControlFSM;				// asset control FSM
	private string			footSqueakString;				// random squeak event

	//--------------------------------------------------------------------------------------------------------
	public void Awake () {
		runTargetTransform = GameObject.FindWithTag("aiRunTarget").transform;
		footSqueakString = "randomSqueak".ToString();
		assetControlFSM = (PlayMakerFSM)GameObject.FindWithTag("assetControl").GetComponent(typeof(PlayMakerFSM)); // case sensitive
	}

	//--------------------------------------------------------------------------------------------------------
	public void Start () {
		// The buffer length is cached once; resizing speedArray after Start would make the index
		// and average go out of step.
		speedArrayLength = speedArray.Length;
		int curMatch = PlayerPrefs.GetInt("matchIndex");
		int curTourMatch = PlayerPrefs.GetInt("player1currentTournament");
		
		// MATCH GAMEPLAY
		if(curMatch == 4) {  // clay surface match
			isClay = true;
		} else if(curMatch == 100) { // check head to head
			if(curTourMatch == 8 || curTourMatch == 14) { // grass surface tournaments
				isGrass = true;	
			} else if (curTourMatch == 10 || curTourMatch == 11 || curTourMatch == 13) { // clay surface tournaments
				isClay = true;	
			}
		}
	}
	
	//--------------------------------------------------------------------------------------------------------
	public void Update () {
	
		// The animation paramaters States curve specifies the speed
		if(aiRegistered) {
			aiForwardTransform.position = aiTransform.position;
			
			if(!needReactionIdle) {
				// calculate distance to target, and only run if its greater than threshold	
				distanceToTarget	= Vector3.Distance(aiForwardTransform.position, runTargetTransform.position);
				
				// Hysteresis: before reaching the target the AI starts running at runThreshold
				// (0.65), but once metTarget is set it only restarts beyond twice that (1.3), so
				// it does not flicker between run and stop near the target.
				if(distanceToTarget >= runThreshold && !metTarget || distanceToTarget >= 2*runThreshold && metTarget) {
					if(!disableAnimatorUpdates) {
						if(lobGetSkill == 1)	anim.SetBool(runBackParameter, false); 
						anim.SetBool(stopParameter, false); 
					}
					
					// use the distance for speed anim paramater, and divide by placeholder value to decrease speed when close
					aiSpeed				= distanceToTarget/slowDownFactor;
					if(aiSpeed > 1) 	aiSpeed = 1;
					else if (aiSpeed <0.3f)	aiSpeed = 0.3f;					
					
					// calculate the angle to point the character to the runTargetTransform
					Vector3 directionToTargetTransform	= runTargetTransform.position - aiForwardTransform.position;														
					angleToRunTarget 	= Vector3.Angle(aiForwardTransform.forward, directionToTargetTransform);
		
					// calculate the direction based on the angle (0-1), and reverse speed if character has overshot its target 
					if(runTargetTransform.position.x >= aiForwardTransform.position.x)  { // when target is forward
						// For example an angle of 45 degrees here gives a direction of -0.5.
						if(angleToRunTarget <= 90) aiDirection		= -(angleToRunTarget)/90;
						else 	{
							// An angle past 90 means the target is behind the facing, so the angle
							// is mirrored and speed is negated to run backwards instead of turning
							// round.
							aiDirection		=  -(180 - angleToRunTarget)/90;
							aiSpeed			*= -1;			
						}	
					} else {																// when character overshoots target and gets turns around
						if(angleToRunTarget <= 90) aiDirection	=  angleToRunTarget/90;		// and his target is behind			
						else {
							aiDirection		=  (180 - angleToRunTarget)/90;
							aiSpeed 		= -aiSpeed;
						}	
					}
					
					// calculate the average speed by passing it into an array and then calculating in coroutine
					speedArray[speedArrayCount]		= aiSpeed;
					speedArrayCount ++;
					
					if(speedArrayCount >= speedArrayLength) speedArrayCount = 0;
					// A new coroutine starts every running frame; the average it writes lands a
					// frame later, so the check below reads the previous frame's value.
					StartCoroutine(getSpeedAverage());
						
					if(lobGetSkill == 1){
					
					// Run-back is set only when almost every buffered speed is near -1 (average
					// below -0.98) and the direction is within about 46 degrees of straight.
					if(speedAverage < -0.98f && Mathf.Abs(aiDirection) < 0.51f) { 	// if the average speed is close to -1 (character has overshot target)
						anim.SetBool(runBackParameter, true);						// and his direction is nearly straight
					} else {
						anim.SetBool(runBackParameter, false); 
					}
					
					}
					
					// pass in values if not returning to idle, 
					if(!stopUpdating && !disableAnimatorUpdates) {
						anim.SetFloat (speedParameter, aiSpeed);
						anim.SetFloat (directionParameter, aiDirection);
					} 
				} else { 						// else if we are close to the target, go idle
					// getIdle sets idleCalc a frame later, so the value passed here is the one
					// from the previous idle frame.
					StartCoroutine(getIdle());
					
					if(!disableAnimatorUpdates) {
						anim.SetFloat (idleIntensityParameter, idleCalc);
						anim.SetBool (stopParameter, true);
					}
					
					// Setting this raises the restart threshold to 2*runThreshold; resetMetTarget
					// clears it again.
					metTarget = true;
				}
				
			} else {	// simply idle
			
					// The run target is moved onto the AI's own x and z, so leaving this branch
					// does not immediately send it running to a stale target.
					Vector3 targetPosition			= runTargetTransform.position;
					// x and z are set through a copy because a Transform's position cannot be
					// changed per component.
					targetPosition.x				= aiForwardTransform.position.x; 
					runTargetTransform.position		= targetPosition;
					targetPosition					= runTargetTransform.position;
					targetPosition.z				= aiForwardTransform.position.z; 
					runTargetTransform.position		= targetPosition;
					anim.SetFloat (speedParameter, 0f); 
					anim.SetFloat (directionParameter, 0f); 
					
					StartCoroutine(getIdle());
					anim.SetFloat (idleIntensityParameter, idleCalc);
					anim.SetBool (stopParameter, true);

					metTarget = true;
			}
			
			// FootSqueak calculation
			if(anim.IsInTransition(0) && aiSpeed > 0.5f) 	StartCoroutine(footSqueak()); 								
			
			// footstep audio
			StartCoroutine(footstepAudio());
			
			
		}
	}
	
	//--------------------------------------------------------------------------------------------------------
	public IEnumerator footstepAudio() 
	{
		yield return null;
		// Reads the Rigidbody velocity after one frame; footsteps sound only above 1.1, with pitch
		// clamped to 0.8..1.5 and volume to 0..0.1.
		float aiVelocity = aiObject.GetComponent<Rigidbody>().velocity.magnitude;
		
		if(aiVelocity > 1.1f && !gamePaused) {
			if(!GetComponent<AudioSource>().isPlaying)	GetComponent<AudioSource>().Play ();
			GetComponent<AudioSource>().pitch	= Mathf.Clamp(aiVelocity * 0.6f, 0.8f, 1.5f);
			GetComponent<AudioSource>().volume	= Mathf.Clamp(aiVelocity * 0.05f, 0,0.1f);
		} else GetComponent<AudioSource>().Pause();		
	}
	
	public void pauseFootstepAudio() {
		// Volume is zeroed here because a coroutine already waiting may still run once more; the
		// gamePaused flag stops further playback.
		GetComponent<AudioSource>().volume = 0;
		gamePaused = true;
	}
	
	public void unpauseFootstepAudio() {
		gamePaused = false;
	}
		
	//--------------------------------------------------------------------------------------------------------
	// play a random foot squeak when not on a clay or grass surface
	public	IEnumerator footSqueak() 
	{
		yield return null;
		if(!isClay && !isGrass) footSqueakFSM.Fsm.Event(footSqueakString);// get a random foot squeak
	}
	
	//--------------------------------------------------------------------------------------------------------
	// coroutine calls from calling class that causes the metTarget to return to false, to make sure he swings between 0-1 (idle)
	public	IEnumerator resetMetTarget()
	{
		yield return null; metTarget = false;
	}
	
	//--------------------------------------------------------------------------------------------------------
	public void idleAI() {
		if(!disableAnimatorUpdates)		 anim.SetBool (stopParameter, true); 
		metTarget = true;	
	}
	
	//--------------------------------------------------------------------------------------------------------
	// set the idleCalc value depending on the court position and whether returning to idle
	public	IEnumerator getIdle() {	
		yield return null;
		if(!returningIdle) {
			// Within 8 units of z = 0 the idle intensity is 0.5, farther out it is 0;
			// returningIdle overrides both with 1.
			if(Mathf.Abs(aiForwardTransform.position.z) < 8) idleCalc = 0.5f;
			else 	idleCalc = 0;
		} else if (returningIdle) idleCalc = 1;		
	}
	
	//--------------------------------------------------------------------------------------------------------
	// other asset can call this function to start controlling the AI
	public void registerAI()
	{
		aiObject						= GameObject.FindWithTag("AI");
		anim							= (Animator)aiObject.GetComponent(typeof(Animator));
		aiTransform						= aiObject.transform;
		aiForwardTransform				= GameObject.FindWithTag("aiForward").transform;
		// The forward helper takes the AI's rotation once here; Update only copies the position,
		// so its forward is the reference used for the direction angle.
		aiForwardTransform.localEulerAngles			= aiTransform.localEulerAngles;
		
		// Hashed IDs must match the Animator's parameter names exactly.
		speedParameter					= Animator.StringToHash("speed");
		directionParameter				= Animator.StringToHash("direction");
		stopParameter					= Animator.StringToHash("stop");
		idleIntensityParameter			= Animator.StringToHash("idleSetting");
		runBackParameter				= Animator.StringToHash("runBack");
			
		// Update does nothing until this is set, so anim, aiTransform and aiForwardTransform are
		// assigned before any use.
		aiRegistered					= true;
		assetControlFSM.Fsm.Event("aiLocomotionRegisteredAI");
	}

	//--------------------------------------------------------------------------------------------------------
	// calculate the average speed for a smooth slowdown transition
	public	IEnumerator getSpeedAverage() {
		yield return null;
		
		int i = 0;
		float sum = 0;
		
		for (i = 0; i<speedArrayLength; i++) {	
			sum += speedArray[i];
		}
		// Divides by the full length, so slots not yet filled count as zero until the buffer has
		// wrapped once.
		speedAverage = sum/speedArrayLength;
	}
	
	//--------------------------------------------------------------------------------------------------------
	// func to update direction parameter for when trying to set a highclear's inverted rotations
	public void updateDirectionParameter()
	{
		anim.SetFloat(directionParameter, aiDirection);
	}
	
	
} // END
