/*
 * Drives the player's Animator each frame from one of two sources. While strokeOverride is false,
 * it maps the on-screen stick axis to speed and direction. While strokeOverride is true, it steers
 * toward a tagged run target and slows as the distance shrinks. Nothing runs until registerPlayer
 * has found the tagged objects and hashed the Animator names, and joystickScript must already
 * point at the active control set by activateActualControls. Each frame's speed and direction go
 * into ring buffers whose averages, computed by coroutines one frame later, decide when to pulse
 * turn bools such as plantRight or wrongFootLeft; further coroutines clear those bools after one
 * or two frames.
 */
using UnityEngine;
using System; 
using System.Collections.Generic;


[Serializable]
public class locomotionControlTwo_copy4 : MonoBehaviour
{

	
    /// <summary>
    /// The Animator, the player and the marker transforms are looked up by tag in registerPlayer.
    /// playerForward is moved onto the player each frame, and its forward axis is the reference for
    /// steering angles.
    /// </summary>
    private Animator anim;
    private GameObject playerObject;
    private Transform playerTransform;
    private Transform runTargetTransform;
    private Transform playerForwardTransform;

    public GameObject dummyJoystick;
    public GameObject dummyDpad;
    public GameObject joystick;
    public GameObject dpad;

    public GameObject joystickControl;
    public GameObject dpadControl;


    /// <summary>
    /// Animator parameter hashes, set in registerPlayer so SetFloat and SetBool avoid string
    /// lookups; until then they hold 0.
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
    /// Hashes of the transitions that leave each turn animation for a locomotion state; in the
    /// steering branch, any of them restarts the stroke through strokesScript.resetStroke.
    /// </summary>
    int plantRightEndTransition;
    int plantLeftEndTransition;
    int wrongFootRightEndTransition;
    int wrongFootLeftEndTransition;
    int flipBackRightEndTransition;
    int flipBackLeftEndTransition;

    /// <summary>
    /// Base layer state hashes; the steering branch only writes speed and direction while the
    /// current state matches one of these three.
    /// </summary>
    int locoRightState;
    int locoLeftState;
    
    int idleState;


    AnimatorTransitionInfo baseLayerTransition;
    AnimatorStateInfo baseLayerState;   
    
   
    float playerSpeed =  0;
    float angleToTarget;
    float playerDirection =  0;

    /// <summary>
    /// Ring buffer of recent speeds, sized in the Inspector. It needs at least one element because
    /// the write position starts at index 0, and its length is read once in Start.
    /// </summary>
    public float[] speedArray;
    int speedArrayLength;
    int speedArrayCount;
    /// <summary>
    /// Mean of every slot in speedArray, zeros included, so after resetArrays with 10 slots a
    /// single 0.5 entry gives an average of 0.05.
    /// </summary>
    float playerSpeedAverage = 0;

    /// <summary>
    /// The same ring buffer scheme for direction; its average drives the plant, flip-back and
    /// wrong-foot checks.
    /// </summary>
    public float[] directionArray;
    int directionArrayLength;
    int directionArrayCount;
    float playerDirectionAverage = 0;

    /// <summary>
    /// Divisor that turns run-target distance into speed: a distance of 1.5 gives 0.5, and 3 or
    /// more clamps to 1.
    /// </summary>
    float slowDownFactor =  3;
    float distanceToTarget;
    
    /// <summary>
    /// Distance at which the player starts moving toward the run target; once the target has been
    /// met, it must be 1.5 times this (0.75) away before movement resumes.
    /// </summary>
    float runThreshold = 0.5f;
    float angleToRunTarget;
    
    /// <summary>
    /// Idle blend value written by getIdle and copied into the idleSetting parameter.
    /// </summary>
    float idleCalc;


    public GameObject debugOnScreen2;
    public bool strokeOverride;
    /// <summary>
    /// Set true when the player reaches the run target; only the stick branch clears it, so it
    /// stays true for the rest of a steering session.
    /// </summary>
    public bool metTarget;
    public bool stopUpdating;
    public bool calcedYet;
    public bool returningIdle;
    /// <summary>
    /// When true, every Animator write in this class is skipped, while the speed, direction and
    /// average calculations continue.
    /// </summary>
    public bool disableAnimatorUpdates;
    /// <summary>
    /// Selects the wider stick speed mapping in Update and enables foot squeaks.
    /// </summary>
    public bool pointOn;
    /// <summary>
    /// When true, the plant and flip-back checks in the stick branch are skipped.
    /// </summary>
    public bool preventJerkyTransitions;
    /// <summary>
    /// Set only by registerPlayer; Update does nothing until it is true.
    /// </summary>
    bool playerRegistered;
    
    
    
    public float analogX;
    public float analogY;

    public PlayMakerFSM footSqueakFSM;
    private PlayMakerFSM assetControlFSM;

    strokeControl strokesScript;

    public VCAnalogJoystickPlaymakerUpdater joystickScript;

    /// <summary>
    /// Name of the event that footSqueak sends to footSqueakFSM.
    /// </summary>
    string footSqueakString;



    public virtual void Awake()
    {
		// Both lookups run in Awake, so objects tagged playerStrokes and assetControl, holding
		// strokeControl and PlayMakerFSM components, must exist when this component wakes.
		strokesScript = (strokeControl) GameObject.FindWithTag("playerStrokes").GetComponent(typeof(strokeControl));
		footSqueakString = "randomSqueak".ToString();
		assetControlFSM = (PlayMakerFSM) GameObject.FindWithTag("assetControl").GetComponent(typeof(PlayMakerFSM));
		
		

    }

    public virtual void Start()
    {
        // Lengths are cached once here; resizing the arrays later would not be picked up by the
        // wrap checks or the averages.
        speedArrayLength = speedArray.Length;
        directionArrayLength = directionArray.Length;
    }
    

    public virtual void Update()
    {
    
        // Stick magnitude for this frame; it stays 0 in the steering branch, so the squeak check
        // below cannot fire there.
        float analogForceCalc = 0;
    
        if (playerRegistered)
        {

            // Keeps the playerForward marker on the player so distance and angle to the run target
            // are measured from the player's position.
            playerForwardTransform.position = playerTransform.position;

			analogX = joystickScript.axis.x;
			analogY = joystickScript.axis.y;


			if (strokeOverride == false)
			{

                metTarget = false;


                // A centred stick applies the idle intensity from the previous frame's getIdle and
                // sets stop. The averages are zeroed here, but the coroutines started below
                // recompute them from the buffers next frame. playerSpeed and playerDirection keep
                // their last values, which still go into the buffers and the Animator.
                if (analogX == 0 && analogY == 0)
                {

                    StartCoroutine(getIdle());                   
              
					if (disableAnimatorUpdates == false)
					{
                    	anim.SetFloat(idleIntensityParameter, idleCalc);
                    	anim.SetBool(stopParameter, true);
                    }
                    
                    playerDirectionAverage = 0;
                    playerSpeedAverage = 0;
                    

                }

                else
                {


					if (disableAnimatorUpdates == false)
	                    anim.SetBool(stopParameter, false);


                    // With pointOn, a magnitude of 0.6 forward gives 0.75, and a full push clamps
                    // to 1. Without pointOn, forward caps at 0.7 and backward at -0.45, so 0.6
                    // pulled back gives -0.45.
                    analogForceCalc = new Vector2(analogX, analogY).magnitude;
                    
                    
                    if (pointOn == true)
                    {
                      
                        if (analogY >= 0)
                            playerSpeed = Mathf.Clamp(1.25f * analogForceCalc, 0f, 1);
                        else
                            playerSpeed = Mathf.Clamp(1.25f * -analogForceCalc, -1, 0f);          

                    }

                    else
                    {

                        if (analogY >= 0)
                            playerSpeed = Mathf.Clamp(analogForceCalc, 0f, 0.7f);
                        else
                            playerSpeed = Mathf.Clamp(-analogForceCalc, -0.45f, 0f);

                    }

                    // Direction is the sideways share of the stick, mirrored for backward pushes:
                    // (1,1) is 45 degrees and gives 0.5, (1,-1) is 135 degrees and also gives 0.5,
                    // and the sign comes from analogX.
                    angleToTarget = Vector3.Angle(new Vector3(0, 1, 0), new Vector3(analogX, analogY, 0));                    

                    if (analogX >= 0)
                    {
                        if (angleToTarget <= 90)
                            playerDirection = angleToTarget / 90;
                        else
                            playerDirection = (180 - angleToTarget) / 90;

                        // Straight up or down, the angle is 0 or 180, both of which map to 0, and
                        // this line nudges the value to 0.01.
                        if (analogX == 0)
                            playerDirection = 0.01f;
                    }

                    else
                    {
                        if (angleToTarget <= 90)
                            playerDirection = -(angleToTarget / 90);
                        else
                            playerDirection = -(180 - angleToTarget) / 90;
                    }

                    // Turn pulses fire only on a diagonal stick while averaged speed exceeds 0.3.
                    // plantRight fires when the averaged direction is right but the stick points
                    // left, and plantLeft fires for the reverse.
                    if (analogX != 0 && analogY != 0 && preventJerkyTransitions == false && playerSpeedAverage > 0.3f)

                    {

                        // Inside this block analogY is nonzero, so this means pulling back while
                        // the recent direction stays within 0.6 of straight.
                        if (analogY <= 0 && playerDirectionAverage <= 0.6f && playerDirectionAverage >= -0.6f)
                        {
                        	if (disableAnimatorUpdates == false)
                            	anim.SetBool(flipBackParameter, true);

                            StartCoroutine(resetTurnAround());
                        }


                        if (playerDirectionAverage > 0 && analogX < 0)
                        {
                        	
                        	if (disableAnimatorUpdates == false)
                            	anim.SetBool(plantRightParameter, true);
                            
                            StartCoroutine(resetPlantRight());
                            

                        }


                        if (playerDirectionAverage < 0 && analogX > 0)
                        {
                        	if (disableAnimatorUpdates == false)
                            	anim.SetBool(plantLeftParameter, true);	                            
	                            
                            
                            StartCoroutine(resetPlantLeft());


                        }

                    }


                }


                // Both buffers are written on every stick frame, idle included, and the averaging
                // coroutines read them one frame later.
                speedArray[speedArrayCount] = playerSpeed;
                speedArrayCount = speedArrayCount + 1;

                if (speedArrayCount >= speedArrayLength)
                    speedArrayCount = 0;

                StartCoroutine(getSpeedAverage());


                directionArray[directionArrayCount] = playerDirection;
                directionArrayCount = directionArrayCount + 1;

                if (directionArrayCount >= directionArrayLength)
                    directionArrayCount = 0;

                StartCoroutine(getDirectionAverage());

				
				if (disableAnimatorUpdates == false)
				{
	                anim.SetFloat(speedParameter, playerSpeed);
	            	anim.SetFloat(directionParameter, playerDirection);
	           	}

			}

			else
            {
			
                // In the steering branch, this distance chooses between moving toward the run
                // target and idling.
                distanceToTarget = Vector3.Distance(playerForwardTransform.position, runTargetTransform.position);
							
				
                // With runThreshold at 0.5, a distance of 0.6 moves the player before arrival;
                // after arrival the distance must reach 0.75.
                if ((distanceToTarget >= runThreshold && metTarget == false) || (distanceToTarget >= (1.5f * runThreshold) && metTarget == true))
                {                

					if (disableAnimatorUpdates == false)
	                    anim.SetBool(stopParameter, false);


                    // getSpeedAndDirection sets the sign of playerSpeed; the next lines recompute
                    // the magnitude from the same distance and keep only that sign.
                    getSpeedAndDirection();

                    if (playerSpeed > 0)
                        playerSpeed = Mathf.Clamp((distanceToTarget / slowDownFactor), 0f, 1);
                    else
                        playerSpeed = Mathf.Clamp(-1 * (distanceToTarget / slowDownFactor), -1, 0f);


                    speedArray[speedArrayCount] = playerSpeed;
                    speedArrayCount = speedArrayCount + 1;

                    if (speedArrayCount >= speedArrayLength)
                        speedArrayCount = 0;

                    StartCoroutine(getSpeedAverage());


                    directionArray[directionArrayCount] = playerDirection;
                    directionArrayCount = directionArrayCount + 1;

                    if (directionArrayCount >= directionArrayLength)
                        directionArrayCount = 0;


                    StartCoroutine(getDirectionAverage());



                    // Wrong-foot pulse: the recent average leans one way by more than 0.5 while
                    // this frame's direction leans the other way by more than 0.5, at a speed
                    // magnitude above 0.3. For example, an average of -0.6 followed by 0.7 sets
                    // wrongFootRight.
                    if ((playerDirectionAverage < -0.5f && playerDirection > 0.5f ) && (playerSpeed > 0.3f || playerSpeed < -0.3f))
                    {
                     	if (disableAnimatorUpdates == false)
                        	anim.SetBool(wrongFootRightParameter, true);
                        
                        StartCoroutine(resetWrongFootRight());

                          
                          debug();

                    }

               

                    if ((playerDirectionAverage > 0.5f && playerDirection < -0.5f) && (playerSpeed > 0.3f || playerSpeed < -0.3f))
                    {
                    	if (disableAnimatorUpdates == false)
                        	anim.SetBool(wrongFootLeftParameter, true);
                        
                        StartCoroutine(resetWrongFootLeft());


                        debug();

                    }


                    baseLayerState = anim.GetCurrentAnimatorStateInfo(0);


                    // Speed and direction reach the Animator only from idle or either locomotion
                    // state, only when stopUpdating or calcedYet allows it, and only beyond 0.75.
                    // Between 0.5 and 0.75, the Animator keeps its last values.
                    if (baseLayerState.nameHash == idleState || baseLayerState.nameHash == locoRightState || baseLayerState.nameHash == locoLeftState)
					{
                        if (stopUpdating == false || calcedYet == false)
                        {
							if (disableAnimatorUpdates == false)
							{						
			                    if ((distanceToTarget >= (1.5f * runThreshold)))
			                    {
			                        anim.SetFloat(speedParameter, playerSpeed);
			                        anim.SetFloat(directionParameter, playerDirection);
			                    }
			                }
                        }
					}



                    baseLayerTransition = anim.GetAnimatorTransitionInfo(0);


                    // Checked every frame, so resetStroke is started once for each frame the
                    // matching transition lasts.
                    if ((baseLayerTransition.nameHash == plantRightEndTransition  || baseLayerTransition.nameHash == plantLeftEndTransition || baseLayerTransition.nameHash == wrongFootRightEndTransition || baseLayerTransition.nameHash == wrongFootLeftEndTransition || baseLayerTransition.nameHash == flipBackRightEndTransition ||  baseLayerTransition.nameHash == flipBackLeftEndTransition))
                    {
                        calcedYet = false;
                        StartCoroutine(strokesScript.resetStroke());
                    }

                }

                else
                {

                    // Within range of the run target, idle intensity and stop are applied only if
                    // the stick is also centred, and setting metTarget raises the restart
                    // distance.
                    StartCoroutine(getIdle());
                    


                    if (disableAnimatorUpdates == false)
					{
						if (analogX == 0 && analogY == 0)
	                    {
	                        anim.SetFloat(idleIntensityParameter, idleCalc);
	                        anim.SetBool(stopParameter, true);
	                    }
	                }

                    metTarget = true;

                }


            }

			//VC random Squeak FSM code
			if (anim.IsInTransition(0) == true && analogForceCalc > 0.5f && pointOn == true)
	        	StartCoroutine(footSqueak());
	        	
	       // Started on every registered frame in both branches; footstepAudio reads the Rigidbody
	       // velocity a frame later.
	       StartCoroutine(footstepAudio());
	        	
	       
	    // strokeControl receives the raw stick axis each frame, also during steering.
	    strokesScript.analogX = analogX;
	    strokesScript.analogY = analogY;  	
	        	

        }
    }



    /// <summary>
    /// Plays this object's AudioSource while the player's Rigidbody moves faster than 1.1 and
    /// pauses it otherwise. At a velocity of 2 the pitch is 1.2 and the volume 0.2, with pitch held
    /// between 0.8 and 1.5 and volume at most 0.4.
    /// </summary>
    public virtual System.Collections.IEnumerator footstepAudio()
    {
     	yield return null;
     	float playerVelocity = playerObject.GetComponent<Rigidbody>().velocity.magnitude;
     	
     	if (playerVelocity > 1.1f)
		{
			if (GetComponent<AudioSource>().isPlaying == false)
				GetComponent<AudioSource>().Play();
			
			GetComponent<AudioSource>().pitch = Mathf.Clamp(playerVelocity*0.6f, 0.8f, 1.5f);
			GetComponent<AudioSource>().volume = Mathf.Clamp(playerVelocity*0.1f, 0f, 0.4f);
		}
		
		else
		{
			GetComponent<AudioSource>().Pause();
		}

    }


    /// <summary>
    /// After one frame, sets idleCalc to 1 while returningIdle is true; otherwise sets it to 0.5
    /// when playerForward lies within 8 units of z = 0, and to 0 beyond that.
    /// </summary>
    public virtual System.Collections.IEnumerator getIdle()
    {
        
        yield return null;

        if (returningIdle == false)
        {
            if (Mathf.Abs(playerForwardTransform.position.z) < 8)
                idleCalc = 0.5f;
            else
                idleCalc = 0f;

        }

        else if (returningIdle == true)
            idleCalc = 1f;



    }

    /// <summary>
    /// Fills playerSpeed and playerDirection for steering; speed is the distance over
    /// slowDownFactor, clamped to 0..1.
    /// </summary>
    public virtual void getSpeedAndDirection()
    {

        playerSpeed = Mathf.Clamp((distanceToTarget / slowDownFactor), 0f, 1);


        // Speed turns negative when the player is at negative z and the target's z is below
        // playerForward's, or the player is at positive z and the target's z is above it; a player
        // at exactly z = 0 never gets a negative speed.
        if (playerTransform.position.z < 0)
        {
            if (runTargetTransform.position.z < playerForwardTransform.position.z)
                playerSpeed = playerSpeed * -1;

        }

        else if (playerTransform.position.z > 0)
        {
            if (runTargetTransform.position.z > playerForwardTransform.position.z)
                playerSpeed = playerSpeed * -1;
        }




        Vector3 toOther = runTargetTransform.position - playerForwardTransform.position;
        

        angleToRunTarget = Vector3.Angle(playerForwardTransform.forward, toOther);


        // The angle to the target is folded like the stick mapping, so 30 degrees and 150 degrees
        // both give 0.33; the sign is positive when the target lies at equal or greater world x.
        if (runTargetTransform.position.x >= playerForwardTransform.position.x)
        {
            if (angleToRunTarget <= 90)
                playerDirection = angleToRunTarget / 90;

            else
                playerDirection = (180 - angleToRunTarget) / 90;
        }


        else
        {
            if (angleToRunTarget <= 90)
                playerDirection = -(angleToRunTarget / 90);

            else
                playerDirection = -(180 - angleToRunTarget) / 90;
        }


    }

	//VC random Squeak FSM code
	public virtual System.Collections.IEnumerator footSqueak()
	{
		// Waits one frame, then sends the randomSqueak event to footSqueakFSM.
		yield return null;
		footSqueakFSM.Fsm.Event(footSqueakString);

	}



    /// <summary>
    /// Waits one frame, then averages every slot of speedArray, including slots not yet written
    /// since a reset.
    /// </summary>
    public virtual System.Collections.IEnumerator getSpeedAverage()
    {

        yield return null;
        int j = 0;
        float sum = 0;

        for (j = 0; j < speedArrayLength; j++)
        {
            sum = speedArray[j] + sum;
        }

        playerSpeedAverage = sum / (speedArrayLength);

    }



    /// <summary>
    /// Holds flipBack true for one frame before clearing it; the plant and wrong-foot resets below
    /// wait two frames.
    /// </summary>
    public virtual System.Collections.IEnumerator resetTurnAround()
    {
        yield return null;

		if (disableAnimatorUpdates == false)
        	anim.SetBool(flipBackParameter, false);

    }

    public virtual System.Collections.IEnumerator resetPlantRight()
    {
        yield return null;
        yield return null;

		if (disableAnimatorUpdates == false)
        	anim.SetBool(plantRightParameter, false);

    }

    public virtual System.Collections.IEnumerator resetPlantLeft()
    {
        yield return null;
        yield return null;
        	if (disableAnimatorUpdates == false)
        anim.SetBool(plantLeftParameter, false);


    }

    public virtual System.Collections.IEnumerator resetWrongFootRight()
    {
        yield return null;
        yield return null;

		if (disableAnimatorUpdates == false)
        	anim.SetBool(wrongFootRightParameter, false);


    }

    public virtual System.Collections.IEnumerator resetWrongFootLeft()
    {
        yield return null;
        yield return null;

		if (disableAnimatorUpdates == false)
        	anim.SetBool(wrongFootLeftParameter, false);


    }

    public virtual System.Collections.IEnumerator getDirectionAverage()
    {

        yield return null;
        int j = 0;
        float sum = 0;


        for (j = 0; j < directionArrayLength; j++)
        {
            sum = directionArray[j] + sum;
        }

        playerDirectionAverage = sum / (directionArrayLength);


    }

    /// <summary>
    /// Zeroes both buffers and their averages but leaves the write positions where they are.
    /// </summary>
    public virtual void resetArrays()
    {
        int i = 0;
        for (i = 0; i < directionArrayLength; i++)
            directionArray[i] = 0;


        int j = 0;
        for (j = 0; j < speedArrayLength; j++)
            speedArray[j] = 0;


        playerDirectionAverage = 0;
        playerSpeedAverage = 0;
    }



    /// <summary>
    /// Sets only the stop bool; speed, direction and the averages are left untouched.
    /// </summary>
    public virtual void idlePlayer()
    {
    	if (disableAnimatorUpdates == false)
        	anim.SetBool(stopParameter, true);
    }

    /// <summary>
    /// Finds the player and the runTarget and playerForward markers by tag, and copies the player's
    /// rotation to playerForward. It moves the run target onto the player so steering starts inside
    /// runThreshold, hashes every Animator name, then enables Update and notifies the asset control
    /// FSM.
    /// </summary>
    public virtual void registerPlayer()
    {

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

        plantRightEndTransition = Animator.StringToHash("Base Layer.plantsRight -> Base Layer.LocomotionLeft");
        plantLeftEndTransition = Animator.StringToHash("Base Layer.plantsLeft -> Base Layer.LocomotionRight");
        wrongFootRightEndTransition = Animator.StringToHash("Base Layer.wrongFootRight -> Base Layer.LocomotionRight");
        wrongFootLeftEndTransition = Animator.StringToHash("Base Layer.wrongFootLeft -> Base Layer.LocomotionLeft");
        flipBackRightEndTransition = Animator.StringToHash("Base Layer.flipBackRight -> Base Layer.LocomotionRight");
        flipBackLeftEndTransition = Animator.StringToHash("Base Layer.flipBackLeft -> Base Layer.LocomotionLeft");

        locoRightState = Animator.StringToHash("Base Layer.LocomotionRight");
        locoLeftState = Animator.StringToHash("Base Layer.LocomotionLeft");
        idleState = Animator.StringToHash("Base Layer.idle");


        playerRegistered = true;


		assetControlFSM.Fsm.Event("locomotionRegisteredPlayer");

    }



    /// <summary>
    /// Shows the preview control that matches the saved controlsIndex: 0 for the stick and 1 for
    /// the d-pad. PlayerPrefs.GetInt returns 0 for a missing key, so no saved choice means the
    /// stick; any other value changes nothing.
    /// </summary>
    public virtual void activateDummyControls()
    {
        int controlsIndex = PlayerPrefs.GetInt("controlsIndex");

        /* Analogue Stick */

        if (controlsIndex == 0)
        {
            dummyDpad.SetActive(false);
            dummyJoystick.SetActive(true);
        }

         /* DPad */

        else if (controlsIndex == 1)
        {
            dummyDpad.SetActive(true);
            dummyJoystick.SetActive(false);
        }

       
    }


    /// <summary>
    /// Activates the matching live control and points joystickScript at its updater, which Update
    /// reads every frame; both choices supply input through the same updater type.
    /// </summary>
    public virtual void activateActualControls()
    {
        int controlsIndex = PlayerPrefs.GetInt("controlsIndex");

        /* Analogue Stick */

        if (controlsIndex == 0)
        {
            dpadControl.SetActive(false);
            dpad.SetActive(false);

            joystick.SetActive(true);
            joystickControl.SetActive(true);
            
			joystickScript = (VCAnalogJoystickPlaymakerUpdater)joystickControl.GetComponent(typeof(VCAnalogJoystickPlaymakerUpdater));
        }

        /* DPad */

        else if (controlsIndex == 1)
        {
            joystickControl.SetActive(false);
            joystick.SetActive(false);

            dpad.SetActive(true);
            dpadControl.SetActive(true);
            
			joystickScript = (VCAnalogJoystickPlaymakerUpdater)dpadControl.GetComponent(typeof(VCAnalogJoystickPlaymakerUpdater));

            }


        }




    public virtual void debug()
    {
    }



}
