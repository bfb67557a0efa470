/*
 * Drives the player's Animator each frame from either the on-screen stick or a target transform,
 * and handles footstep audio, foot squeaks, idle intensity and slice-button display.
 * registerPlayer must run first: it finds the player, its Animator, the run-target and
 * forward-marker transforms, and hashes every parameter, transition and state name. Until then
 * Update does nothing. After that, Update reads joystickScript's axis (chosen by
 * activateActualControls) and derives a signed speed and a direction between -1 and 1. It pushes
 * both into ring buffers whose averages coroutines recompute a frame later, and these averages
 * decide when to pulse the turn, plant and wrong-foot bools that reset coroutines clear one or two
 * frames later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class locomotionControlTwo : MonoBehaviour{
	
	/// <summary>
	/// Animator of the "Player"-tagged object, assigned in registerPlayer; Update does not touch it
	/// until playerRegistered is set.
	/// </summary>
	Animator anim;

	GameObject playerObject;
	Transform playerTransform;

	Transform runTargetTransform;
	Transform playerForwardTransform;

	public GameObject dummyJoystick;
	public GameObject dummyDpad;

	public GameObject joystick;
	public GameObject dpad;

	public GameObject joystickControl;
	public GameObject dpadControl;

	public GameObject sliceButtonHighLOD;
	public GameObject sliceButtonLowLOD;

	/// <summary>
	/// Animator.StringToHash ids filled in registerPlayer, so each frame sets parameters by int id
	/// instead of by name.
	/// </summary>
	int speedParameter;
	int directionParameter;
	int stopParameter;
	int flipBackParameter;

	int plantRightParameter;
	int plantLeftParameter;

    int wrongFootRightParameter;
    int wrongFootLeftParameter;

    int idleIntensityParameter;

    /// <summary>
    /// Transition-name hashes compared with GetAnimatorTransitionInfo(0).nameHash in target mode to
    /// detect a plant, wrong-foot or flip-back animation blending back into locomotion.
    /// </summary>
    int plantRightEndTransition;
	int plantLeftEndTransition;

    int wrongFootRightEndTransition;
    int wrongFootLeftEndTransition;

    int flipBackRightEndTransition;
    int flipBackLeftEndTransition;

    /// <summary>
    /// Full-path state hashes compared with GetCurrentAnimatorStateInfo(0).nameHash; in target mode
    /// speed and direction are only written while the base layer is in one of these three states.
    /// </summary>
    int locoRightState;
	int locoLeftState;
    int idleState;

    AnimatorTransitionInfo baseLayerTransition;
	AnimatorStateInfo baseLayerState;

    int runBackParameter;

	float playerSpeed;
	float angleToTarget;
	float playerDirection;

	/// <summary>
	/// Ring buffer of recent playerSpeed values sized in the Inspector; speedArrayCount is the next
	/// slot to write and wraps to 0. It needs at least one element, because Update writes to the
	/// slot at speedArrayCount.
	/// </summary>
	public float[] speedArray;
	int speedArrayLength;
	int speedArrayCount;
	float playerSpeedAverage;

	public float[] directionArray;
	int directionArrayLength;
	int directionArrayCount;
	float playerDirectionAverage;

	/// <summary>
	/// Divisor that turns distance to the target into speed: a target 1.5 units away gives 0.5, and
	/// any distance of 3 or more clamps to full speed 1.
	/// </summary>
	float slowDownFactor =3;

	float updateTimer;

	float distanceToTarget;
	/// <summary>
	/// Hysteresis band: with metTarget false the player runs once the target is 0.5 away, but after
	/// arriving it only starts again beyond 0.75, so small drifts do not toggle between run and
	/// idle.
	/// </summary>
	float runThreshold = .5f;
	float angleToRunTarget;
    float idleCalc;

	public GameObject debugOnScreen2;

	/// <summary>
	/// When true, movement follows runTargetTransform instead of the stick.
	/// </summary>
	public bool strokeOverride;
	public bool metTarget;
    public bool stopUpdating;
    public bool calcedYet;
    public bool returningIdle;
	public bool disableAnimatorUpdates;
    public bool pointOn;
    public bool preventJerkyTransitions;
    bool playerRegistered;
	/// <summary>
	/// When set, Update forces the idle pose and marks the target met, skipping all movement.
	/// </summary>
	public bool needReactionIdle;
    bool gamePaused;

    bool needAnimatorUpdate;
    bool isClay;
    bool isGrass;

    public float analogX;
	public float analogY;

    /// <summary>
    /// Held at 1, so the runBack parameter is managed in both stick and target modes.
    /// </summary>
    int lobGetSkill = 1;

    public PlayMakerFSM footSqueakFSM;
    PlayMakerFSM assetControlFSM;

	strokeControl strokesScript;

	public VCAnalogJoystickPlaymakerUpdater joystickScript;

    string footSqueakString;

	public void Awake (){	

		// Both tagged objects must exist when this component wakes, since GetComponent is called
		// directly on the FindWithTag result.
		strokesScript = (strokeControl) GameObject.FindWithTag("playerStrokes").GetComponent(typeof(strokeControl));

        footSqueakString = 
        
        "randomSqueak".ToString();
        assetControlFSM = (PlayMakerFSM)GameObject.FindWithTag("assetControl").GetComponent(typeof(PlayMakerFSM));
    }
 
	public void Start (){

		debugOnScreen2 = GameObject.FindWithTag("debug2");

		// Cached lengths are used as the wrap limit and as the divisor in the averaging
		// coroutines.
		speedArrayLength = speedArray.Length;
		directionArrayLength = directionArray.Length;

        // PlayerPrefs.GetInt returns 0 for a missing key, which sets neither surface flag; either
        // flag suppresses footSqueak.
        int tempMatchIndex = PlayerPrefs.GetInt("matchIndex");
        int player1currentTournament = PlayerPrefs.GetInt("player1currentTournament");

        if (tempMatchIndex == 4)//french open
            isClay = true;
        else if (tempMatchIndex == 100)//special event choice
        {
            if (player1currentTournament == 8 || player1currentTournament == 14)
            {
                isGrass = true;
            }
            else if (player1currentTournament == 10 || player1currentTournament == 11 || player1currentTournament == 13)
            {
                isClay = true;
            }
        }

    }
	

	public void Update () {

		float tempMagnitude = 0;

		if(playerRegistered)//this is set after the player has been instantiated and cames from "registerPlayer" below
		{
			// Only the position follows the player; the marker keeps the rotation copied in
			// registerPlayer, so the angle to the target is measured against that fixed forward.
			playerForwardTransform.position = playerTransform.position;

			// joystickScript must already be set by activateActualControls or the Inspector before
			// the player registers.
			analogX = joystickScript.axis.x;
			analogY = joystickScript.axis.y;

			if(!needReactionIdle)
			{

				if(!strokeOverride)//not breaking down a point or no criteria to use this script
				{
					// Cleared so a later switch to target mode uses the 0.5 start threshold, not
					// the wider one.
					metTarget = false;

					if(analogX == 0 && analogY == 0)//if player letting go of joystick, play any idle
					{
						StartCoroutine(getIdle());

						if(!disableAnimatorUpdates)
						{
                            if (lobGetSkill == 1)
                                anim.SetBool(runBackParameter, false);

                            anim.SetFloat(idleIntensityParameter, idleCalc);
							anim.SetBool(stopParameter, true);
						}

						// These zeros only last until the averaging coroutines started below run
						// and recompute from the buffers.
						playerDirectionAverage = 0;
						playerSpeedAverage = 0;
					}
					else
					{	
						if(!disableAnimatorUpdates)
							anim.SetBool(stopParameter, false);
						
						// With pointOn the magnitude is scaled by 1.25, so a stick 0.8 from centre
						// already gives full speed 1 (or -1 when pulled down). Without it forward
						// speed caps at 0.7 and backward at -0.45, so magnitude 0.6 pulled down
						// gives -0.45.
						tempMagnitude = new Vector2(analogX, analogY).magnitude;
                        if (pointOn)
                        {
                            if (analogY >= 0)
                                playerSpeed = Mathf.Clamp((1.25f * tempMagnitude), 0, 1);//computing speed based on analog y position regardless of direction
                            else
                                playerSpeed = Mathf.Clamp((1.25f * -tempMagnitude), -1, 0);//computing speed based on analog y position regardless of direction
                        }
                        else
                        {
                            if (analogY >= 0)
                                playerSpeed = Mathf.Clamp((1f * tempMagnitude), 0, .7f);//computing speed based on analog y position regardless of direction
                            else
                                playerSpeed = Mathf.Clamp(-tempMagnitude, -.45f, 0);//computing speed based on analog y position regardless of direction
                        }

						// The angle from stick-up (0 to 180) is folded so pure sideways gives 1
						// and straight up or down gives 0; the sign follows x. Examples: stick
						// (1,1) is 45° → 0.5, stick (1,-1) is 135° → (180-135)/90 = 0.5, stick
						// (-1,0) is 90° → -1.
						angleToTarget = Vector3.Angle(new Vector3(0, 1, 0), new Vector3(analogX, analogY, 0));

						if(analogX >= 0)
						{
							if(angleToTarget <= 90)
								playerDirection = angleToTarget/90;
							else
								playerDirection = (180 - angleToTarget)/90;

							// Straight up or down with x exactly 0 gives 0.01 rather than 0.
							if(analogX == 0)
								playerDirection = .01f;
						}

						else if(analogX < 0)
						{
							if(angleToTarget <= 90)
								playerDirection = -(angleToTarget/90);
							else
								playerDirection = -(180 - angleToTarget)/90;

							if(analogX == 0)
								playerDirection = -.01f;
						}

						// Turn checks run only with both axes off zero and a recent average speed
						// over 0.3. Pulling down while the average direction is within ±0.6 flips
						// back. Crossing to the other side of the averaged direction plants a foot
						// on that side.
						if(analogX != 0 && analogY != 0)
                        {
                            if (!preventJerkyTransitions)
                            {

                                if (playerSpeedAverage > .3f)
                                {
                                    if (analogY <= 0 && playerDirectionAverage <= .6f && playerDirectionAverage >= -.6f)
                                    {
                                        if (!disableAnimatorUpdates)
                                            anim.SetBool(flipBackParameter, true);

                                        StartCoroutine(resetTurnAround());
                                    }

                                    if (playerDirectionAverage > 0 && analogX <= 0)
                                    {
                                        if (!disableAnimatorUpdates)
                                            anim.SetBool(plantRightParameter, true);

                                        StartCoroutine(resetPlantRight());
                                    }
                                    else if (playerDirectionAverage < 0 && analogX >= 0)
                                    {
                                        if (!disableAnimatorUpdates)
                                            anim.SetBool(plantLeftParameter, true);

                                        StartCoroutine(resetPlantLeft());
                                    }

                                }
                            }
                        }
					}
	
					// The wrap keeps the index in 0..length-1: with five slots, writing index 4
					// returns the count to 0.
					speedArray[speedArrayCount] = playerSpeed;
					speedArrayCount ++;
					if(speedArrayCount >= speedArrayLength)
						speedArrayCount = 0;

						// This line sits outside the if, so the averaging coroutine starts every
						// frame, not only on wrap; it reads the whole buffer a frame later, so the
						// averages tested above lag the buffer.
						StartCoroutine(getSpeedAverage());

					directionArray[directionArrayCount] = playerDirection;
					directionArrayCount ++;
					if(directionArrayCount >= directionArrayLength)
						directionArrayCount = 0;

						StartCoroutine(getDirectionAverage());


					if(!disableAnimatorUpdates)
					{
						anim.SetFloat(speedParameter,playerSpeed);
						anim.SetFloat(directionParameter,playerDirection);
					}
	
				}
				else//breaking down a point
				{
					// Measured from the forward marker, which was moved onto the player at the top
					// of this frame.
					distanceToTarget = Vector3.Distance(playerForwardTransform.position, runTargetTransform.position);
					
					// Example: with metTarget false, a distance of 0.6 starts the run; once
					// arrived, 0.6 is under 0.75 and the player stays idle.
					if((distanceToTarget >= runThreshold && !metTarget) || (distanceToTarget >= 1.5f*runThreshold && metTarget))//player moving towards/away from location
					{
						if(!disableAnimatorUpdates)
							anim.SetBool(stopParameter, false);
						
						// getSpeedAndDirection fixes the sign of playerSpeed and sets
						// playerDirection; the lines below recompute the magnitude from distance
						// and keep that sign. At 2 units the speed is 2/3 ≈ 0.67, negated when
						// moving backward.
						getSpeedAndDirection();

						if(playerSpeed > 0)
							playerSpeed = Mathf.Clamp(distanceToTarget/slowDownFactor, 0, 1);
						else
							playerSpeed = Mathf.Clamp(-1*(distanceToTarget/slowDownFactor), -1, 0);
						
			
						speedArray[speedArrayCount] = playerSpeed;
						speedArrayCount ++;
						if(speedArrayCount >= speedArrayLength)
							speedArrayCount = 0;
						
						StartCoroutine(getSpeedAverage());
						
						directionArray[directionArrayCount] = playerDirection;
						directionArrayCount ++;
						if(directionArrayCount >= directionArrayLength)
							directionArrayCount = 0;
						
						StartCoroutine(getDirectionAverage());



                        // runBack turns on only when nearly every buffered speed is close to full
                        // reverse (average below -0.98) and the current direction is within ±0.51
                        // of straight.
                        if (lobGetSkill == 1)
                        {
                            if (playerSpeedAverage < -.98f && Mathf.Abs(playerDirection) < .51f) { 
                                anim.SetBool(runBackParameter, true);
                            }
                            else { 
                                anim.SetBool(runBackParameter, false);
                            }

                        }





                        // A wrong-foot pulse fires when the current direction jumps past 0.5 on
                        // the side opposite a recent average beyond 0.5, at speed magnitude over
                        // 0.3. Example: average -0.6, direction 0.7, speed 0.5 sets
                        // wrongFootRight.
                        if (playerDirectionAverage < -.5f && playerDirection > .5f){
				            if(playerSpeed > .3f || playerSpeed < -.3f){
					            if(!disableAnimatorUpdates)
						            anim.SetBool(wrongFootRightParameter, true);

					            StartCoroutine(resetWrongFootRight());
					            debug();

				            }
			            }

			            if(playerDirectionAverage > .5f && playerDirection < -.5f){
				            if(playerSpeed > .3f || playerSpeed < -.3f){
					            if(!disableAnimatorUpdates)
						            anim.SetBool(wrongFootLeftParameter, true);

					            StartCoroutine(resetWrongFootLeft());
					            debug();
				            }
			            }

                        // Writes happen unless both stopUpdating and calcedYet are set, and only
                        // beyond 0.75 units, so in the 0.5–0.75 band the Animator keeps its
                        // previous values.
                        baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
                        if (baseLayerState.nameHash == idleState || baseLayerState.nameHash == locoRightState || baseLayerState.nameHash == locoLeftState)
                            if (!stopUpdating || !calcedYet)//setting speed and direction parameters in animator
                            {


                                if (!disableAnimatorUpdates && distanceToTarget >= 1.5f * runThreshold)
                                {
                                    anim.SetFloat(speedParameter, playerSpeed);
                                    anim.SetFloat(directionParameter, playerDirection);
                                }

                            }

                        // This repeats each frame the matching transition is active, so
                        // resetStroke may be started more than once per transition.
                        baseLayerTransition = anim.GetAnimatorTransitionInfo(0);
						if(baseLayerTransition.nameHash == plantRightEndTransition || baseLayerTransition.nameHash == plantLeftEndTransition 
                            || baseLayerTransition.nameHash == wrongFootRightEndTransition || baseLayerTransition.nameHash == wrongFootLeftEndTransition
                            || baseLayerTransition.nameHash == flipBackRightEndTransition || baseLayerTransition.nameHash == flipBackLeftEndTransition)
						{
							calcedYet = false;
							StartCoroutine(strokesScript.resetStroke());
						}
					}
					else
					{
						// Inside the threshold: stop is set only if the stick is also released,
						// and metTarget switches to the wider restart threshold.
						StartCoroutine(getIdle());

						if(!disableAnimatorUpdates)
						{
							if(analogX == 0 && analogY == 0)
							{
								anim.SetFloat(idleIntensityParameter, idleCalc);
								anim.SetBool(stopParameter, true);
							}
						}

						metTarget = true;
					}

				}
			}
			else//watching opponent play line shot, want player to get shot center court
			{

				StartCoroutine(getIdle());

				anim.SetFloat(idleIntensityParameter, idleCalc);
				anim.SetBool(stopParameter, true);

				metTarget = true;
			}

			// The squeak needs a base-layer transition, a stick more than halfway out and pointOn.
			// footstepAudio is outside the if and starts every registered frame.
			if(anim.IsInTransition(0) && tempMagnitude > .5f && pointOn)
				StartCoroutine(footSqueak());

				StartCoroutine(footstepAudio());
				
			strokesScript.analogX = analogX;
			strokesScript.analogY = analogY;
				

		}
	}
    /// <summary>
    /// Waits a frame, then plays the AudioSource on this object while the player's Rigidbody moves
    /// faster than 1.1 and the game is not paused. Pitch and volume scale with speed: at 1.5 the
    /// pitch is 0.9 and the volume 0.075; at 2 or more the volume is capped at 0.1.
    /// </summary>
    public IEnumerator footstepAudio()
    {
        yield return null;

        float playerVelocity = playerObject.GetComponent<Rigidbody>().velocity.magnitude;

        if (playerVelocity > 1.1f && !gamePaused)
        {
            if (!GetComponent<AudioSource>().isPlaying)
                GetComponent<AudioSource>().Play();

            GetComponent<AudioSource>().pitch = Mathf.Clamp(playerVelocity * .6f, .8f, 1.5f);
            GetComponent<AudioSource>().volume = Mathf.Clamp(playerVelocity * .05f, 0, .1f);
        }
        else
            GetComponent<AudioSource>().Pause();
    }
    /// <summary>
    /// Silences at once; gamePaused then makes the next footstepAudio pause the source.
    /// unpauseFootstepAudio only clears the flag, and volume returns on the next footstepAudio
    /// while moving.
    /// </summary>
    public void pauseFootstepAudio()
    {
        GetComponent<AudioSource>().volume = 0;
        gamePaused = true;
    }
    public void unpauseFootstepAudio()
    {
        gamePaused = false;
    }
    /// <summary>
    /// Sets idleCalc a frame after being started, while Update reads idleCalc in the same frame, so
    /// the Animator gets the value from an earlier call. returningIdle gives 1; otherwise it is 0.5
    /// within 8 units of z = 0 and 0 beyond.
    /// </summary>
    public IEnumerator getIdle(){
		
		yield return null;

        if (!returningIdle)
        {
            if (Mathf.Abs(playerForwardTransform.position.z) < 8){
		        idleCalc = .5f;
            }
            else
                idleCalc = 0;
        }
        else if (returningIdle)
        {
            idleCalc = 1;
        }
    }
	/// <summary>
	/// Speed magnitude is distance/3 clamped to 0..1, negated when the target lies farther from z =
	/// 0 than the marker on the player's side; a player exactly at z = 0 keeps it positive.
	/// Direction folds the angle between the marker's forward and the target vector, as in stick
	/// mode: 90° gives ±1 and 135° gives ±0.5, with the sign taken from the target's x relative to
	/// the marker.
	/// </summary>
	public void getSpeedAndDirection(){
		
		//SPEED
		playerSpeed = Mathf.Clamp(distanceToTarget/slowDownFactor, 0, 1);
		
		if(playerTransform.position.z < 0)
		{
			if(runTargetTransform.position.z < playerForwardTransform.position.z)
				playerSpeed *= -1;
		}
		
		else if(playerTransform.position.z > 0)
		{
			if(runTargetTransform.position.z > playerForwardTransform.position.z)
				playerSpeed *= -1;
		}
		
		//DIRECTION
		Vector3 vectorToTarget = runTargetTransform.position - playerForwardTransform.position;
		angleToRunTarget = Vector3.Angle(playerForwardTransform.forward, vectorToTarget);
		
		if(runTargetTransform.position.x >= playerForwardTransform.position.x)
		{
			
			if(angleToRunTarget <= 90)
				playerDirection = angleToRunTarget/90;
			else
				playerDirection = (180 - angleToRunTarget)/90;
		}
		
		else if(runTargetTransform.position.x < playerForwardTransform.position.x)
		{
			
			if(angleToRunTarget <= 90)
				playerDirection = -(angleToRunTarget/90);
			else
				playerDirection = -(180 - angleToRunTarget)/90;
		}
	}
    /// <summary>
    /// Sends the squeak event a frame later, except on clay or grass.
    /// </summary>
    public IEnumerator footSqueak()
    {
        yield return null;

        if(!isClay && !isGrass)
            footSqueakFSM.Fsm.Event(footSqueakString);
    }
	/// <summary>
	/// Mean over the whole buffer, including slots still zero from startup or resetArrays:
	/// [1,1,0,0,0] averages 0.4.
	/// </summary>
	public IEnumerator getSpeedAverage(){
		
		yield return null;
		
		int x = 0;
		float numSum = 0;
		
		for(x = 0;x<speedArrayLength;x++){
			numSum = speedArray[x] +numSum;
		}
		
		playerSpeedAverage = numSum/speedArrayLength;
		
	}	
	/// <summary>
	/// Clears flipBack after one frame.
	/// </summary>
	public IEnumerator resetTurnAround()
    {

		yield return null;

		if(!disableAnimatorUpdates)
			anim.SetBool(flipBackParameter, false);
	}
	/// <summary>
	/// Plant and wrong-foot bools are cleared after two frames; if disableAnimatorUpdates is set by
	/// then, the bool stays true.
	/// </summary>
	public IEnumerator resetPlantRight(){

		yield return null;
		yield return null;

		if(!disableAnimatorUpdates)
			anim.SetBool(plantRightParameter, false);

	}
	public IEnumerator resetPlantLeft(){

		yield return null;
		yield return null;

		if(!disableAnimatorUpdates)
			anim.SetBool(plantLeftParameter, false);
	}
    public IEnumerator resetWrongFootRight(){

		yield return null;
		yield return null;

		if(!disableAnimatorUpdates)
			anim.SetBool(wrongFootRightParameter, false);
	}
	public IEnumerator resetWrongFootLeft(){

		yield return null;
		yield return null;

		if(!disableAnimatorUpdates)
			anim.SetBool(wrongFootLeftParameter, false);
	}
	public IEnumerator getDirectionAverage(){

		yield return null;

		int x = 0;
		float numSum = 0;
		
		for(x = 0; x < directionArrayLength; x ++){
			numSum = directionArray[x] + numSum;
		}
		
		playerDirectionAverage = numSum/directionArrayLength;
	}	
	/// <summary>
	/// Zeroes both buffers and averages but leaves the write indices where they are.
	/// </summary>
	public void resetArrays(){

		int x = 0;
		for(x = 0; x < directionArrayLength; x ++){
			directionArray[x] = 0;
		}

		x = 0;
		for(x = 0; x < speedArrayLength; x ++){
			speedArray[x] = 0;
		}

		playerDirectionAverage = 0;
		playerSpeedAverage = 0;
	}

	public void idlePlayer(){
		if(!disableAnimatorUpdates)
			anim.SetBool(stopParameter, true);
	}

	/// <summary>
	/// Call after the player object exists. Placing the run target on the player starts target mode
	/// at distance 0, which is inside the threshold, so the player idles. playerRegistered is set
	/// only after every hash is ready.
	/// </summary>
	public void registerPlayer(){

		playerObject = GameObject.FindWithTag("Player");
		anim = (Animator)playerObject.GetComponent(typeof(Animator));
		playerTransform = playerObject.transform;
		
		runTargetTransform = GameObject.FindWithTag("runTarget").transform;
		playerForwardTransform = GameObject.FindWithTag("playerForward").transform;
		
		playerForwardTransform.localEulerAngles = playerTransform.localEulerAngles;
		runTargetTransform.position = playerTransform.position;
			
		speedParameter = Animator.StringToHash("speed");
		directionParameter = Animator.StringToHash("direction");
		stopParameter = Animator.StringToHash("stop");
		flipBackParameter = Animator.StringToHash("flipBack");
		plantRightParameter = Animator.StringToHash("plantRight");
		plantLeftParameter = Animator.StringToHash("plantLeft");
        wrongFootRightParameter = Animator.StringToHash("wrongFootRight");
        wrongFootLeftParameter = Animator.StringToHash("wrongFootLeft");
        idleIntensityParameter = Animator.StringToHash("idleSetting");

        plantRightEndTransition = Animator.StringToHash("plantsRight -> LocomotionLeft");
		plantLeftEndTransition = Animator.StringToHash("plantsLeft -> LocomotionRight");
        wrongFootRightEndTransition = Animator.StringToHash("wrongFootRight -> LocomotionRight");
        wrongFootLeftEndTransition = Animator.StringToHash("wrongFootLeft -> LocomotionLeft");
        flipBackRightEndTransition = Animator.StringToHash("flipBackRight -> LocomotionRight");
        flipBackLeftEndTransition = Animator.StringToHash("flipBackLeft -> LocomotionLeft");



        locoRightState = Animator.StringToHash("Base Layer.LocomotionRight");
		locoLeftState = Animator.StringToHash("Base Layer.LocomotionLeft");
		idleState = Animator.StringToHash("Base Layer.idle");

        runBackParameter = Animator.StringToHash("runBack");

        playerRegistered = true;

        assetControlFSM.Fsm.Event("locomotionRegisteredPlayer");
	}

	/// <summary>
	/// Index 0 shows the dummy stick and 1 the dummy d-pad; any other value changes nothing.
	/// </summary>
	public void activateDummyControls(){

		int inputIndex = PlayerPrefs.GetInt("controlsIndex");

		if(inputIndex == 0){//analog
					
			dummyDpad.SetActive(false);
			dummyJoystick.SetActive(true);
			
		}
		else if(inputIndex == 1){

			dummyDpad.SetActive(true);
			dummyJoystick.SetActive(false);
		}
	}

	/// <summary>
	/// Both controls carry the same updater type, so Update reads the axis the same way for stick
	/// or d-pad; other index values leave joystickScript unchanged.
	/// </summary>
	public void activateActualControls(){
		
		int inputIndex = PlayerPrefs.GetInt("controlsIndex");
        
		if(inputIndex == 0){//analog
					
			dpadControl.SetActive(false);
			dpad.SetActive(false);
			
			joystick.SetActive(true);
			joystickControl.SetActive(true);
			
			joystickScript = (VCAnalogJoystickPlaymakerUpdater)joystickControl.GetComponent(typeof(VCAnalogJoystickPlaymakerUpdater));
			
		}
		else if(inputIndex == 1){
			
			joystickControl.SetActive(false);
			joystick.SetActive(false);
			
			dpad.SetActive(true);
			dpadControl.SetActive(true);
			
			joystickScript = (VCAnalogJoystickPlaymakerUpdater)dpadControl.GetComponent(typeof(VCAnalogJoystickPlaymakerUpdater));
		}

	}

	public void hideSliceButton(){
		sliceButtonHighLOD.SetActive(false);
		sliceButtonLowLOD.SetActive(false);
	}

	/// <summary>
	/// Must be started as a coroutine: it shows the high-LOD button at scale 0.1, waits three
	/// frames, then sends "scaleIn" to its FSM and hides the low-LOD button.
	/// </summary>
	public IEnumerator showSliceButton(){

		sliceButtonHighLOD.SetActive(true);
		sliceButtonHighLOD.transform.localScale = new Vector3(.1f, .1f, .1f);

		yield return null;
		yield return null;
        yield return null;

        PlayMakerFSM sliceFSM = (PlayMakerFSM)sliceButtonHighLOD.GetComponent(typeof(PlayMakerFSM));
		sliceFSM.Fsm.Event("scaleIn");

		sliceButtonLowLOD.SetActive(false);
	}
	/// <summary>
	/// Pushes the last computed direction without checking disableAnimatorUpdates.
	/// </summary>
	public void updateDirectionParameter(){
		anim.SetFloat(directionParameter, playerDirection);
	}
	public void debug(){
	}
}
