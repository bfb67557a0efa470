/*
 * Turns stick values (analogX and analogY, written from outside) or distance and angle to a run
 * target into Animator speed and direction each frame. Awake finds the player, target and
 * forward-marker transforms and hashes the names, and Start places the target on the player.
 * Recent values go into ring buffers averaged by coroutines a frame later, and those averages
 * decide when to pulse flip-back and plant bools. A plant sets footPlant, and the reset coroutine
 * stores footPlantSpeed a frame later. Target mode then holds that speed until the plant
 * transition ends or idle is reached.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class locomotionControlTwo_copy : MonoBehaviour{
	
	Animator anim;
	GameObject playerObject;
	Transform playerTransform;
	
	GameObject runTargetObject;
	Transform runTargetTransform;
	
	GameObject playerForwardObject;
	Transform playerForwardTransform;
	
	int speedParameter;
	int directionParameter;
	int stopParameter;
	int flipBackParameter;
	int plantRightParameter;
	int plantLeftParameter;
	
	public int plantRightEndTransition;
	public int plantLeftEndTransition;
	
	public int locoRightState;
	public int locoLeftState;
	public int idleState;
	
	AnimatorTransitionInfo baseLayerTransition;
	AnimatorStateInfo baseLayerState;
	
	float playerSpeed;
	float angleToTarget;
	float playerDirection;
	
	public float[] speedArray;
	int speedArrayLength;
	int speedArrayCount;
	float playerSpeedAverage;
	
	public float[] directionArray;
	int directionArrayLength;
	int directionArrayCount;
	float playerDirectionAverage;
	
	/// <summary>
	/// Captured by the plant reset coroutines; replaces playerSpeed in target mode while footPlant
	/// is true.
	/// </summary>
	float footPlantSpeed;
	
	float distanceToTarget;
	float speedFactor = 3;
	float runThreshold = .5f;
	float angleToRunTarget;
	
	public GameObject debugOnScreen2;
	
	public bool strokeOverride;
	bool footPlant;
	
	public float analogX;
	public float analogY;

	public PlayMakerFSM footSqueakFSM;
	
	strokeControl strokesScript;

	public void Awake (){
		playerObject = GameObject.FindWithTag("Player");
		anim = (Animator)playerObject.GetComponent(typeof(Animator));
		playerTransform = playerObject.transform;
		
		runTargetObject = GameObject.FindWithTag("runTarget");
		runTargetTransform = runTargetObject.transform;
		
		playerForwardObject = GameObject.FindWithTag("playerForward");
		playerForwardTransform = playerForwardObject.transform;
		
		speedParameter = Animator.StringToHash("speed");
		directionParameter = Animator.StringToHash("direction");
		stopParameter = Animator.StringToHash("stop");
		flipBackParameter = Animator.StringToHash("flipBack");
		plantRightParameter = Animator.StringToHash("plantRight");
		plantLeftParameter = Animator.StringToHash("plantLeft");
		
		plantRightEndTransition = Animator.StringToHash("Base Layer.plantsRight -> Base Layer.LocomotionLeft");
		plantLeftEndTransition = Animator.StringToHash("Base Layer.plantsLeft -> Base Layer.LocomotionRight");
		
		locoRightState = Animator.StringToHash("Base Layer.LocomotionRight");
		locoLeftState = Animator.StringToHash("Base Layer.LocomotionLeft");
		idleState = Animator.StringToHash("Base Layer.idle");

		strokesScript = (strokeControl) GameObject.FindWithTag("playerStrokes").GetComponent(typeof(strokeControl));
	}
	public void Start (){
		
		speedArrayLength = speedArray.Length;
		directionArrayLength = directionArray.Length;
		
		// Starting at distance 0 keeps target mode idle until the target is moved.
		runTargetTransform.position = playerTransform.position;
	}
	
	public void Update () {
		
		playerForwardTransform.position = playerTransform.position;

		float tempMagnitude = 0;

		if(!strokeOverride)//not breaking down a point or no criteria to use this script
		{

			if(analogX == 0 && analogY == 0)//if player letting go of joystick, play any idle
			{
				anim.SetBool(stopParameter, true);
				footPlant = false;
			}
			else
			{

				anim.SetBool(stopParameter, false);

				tempMagnitude = new Vector2(analogX, analogY).magnitude;
				// Speed is the full magnitude, unclamped, and positive only for y > 0, so stick
				// (0.6, 0) gives -0.6.
				if(analogY > 0)
					playerSpeed = tempMagnitude;//computing speed based on analog y position regardless of direction
				else
					playerSpeed = -tempMagnitude;//computing speed based on analog y position regardless of direction

				angleToTarget = Vector3.Angle(new Vector3(0, 1, 0), new Vector3(analogX, analogY, 0));
				
				// Here x = 0 falls into the second branch, so straight up or down gives -0.01. An
				// angle of exactly 90° uses the (180 - angle) form, giving ±1 either way.
				if(analogX > 0)
				{
					if(angleToTarget < 90)
						playerDirection = angleToTarget/90;
					else
						playerDirection = (180 - angleToTarget)/90;
					
					if(analogX == 0)
						playerDirection = .01f;
				}
				
				else if(analogX <= 0)
				{
					if(angleToTarget < 90)
						playerDirection = -(angleToTarget/90);
					else
						playerDirection = -(180 - angleToTarget)/90;
					
					if(analogX == 0)
						playerDirection = -.01f;
				}

				// Plants are checked for both forward (average over 0.3) and backward (average
				// under -0.3) movement; flip-back only for forward.
				if(playerSpeedAverage > .3f)
				{
				
					if(analogY < 0 && playerDirectionAverage < .6f && playerDirectionAverage > -.6f)
					{

						anim.SetBool(flipBackParameter, true);
						StartCoroutine(resetTurnAround());

					}
					
					if(playerDirectionAverage > 0 && analogX <= 0)
					{

						anim.SetBool(plantRightParameter, true);
						footPlant = true;
						StartCoroutine(resetPlantRight());
					}
					
					else if(playerDirectionAverage < 0 && analogX >= 0)
					{
						anim.SetBool(plantLeftParameter, true);
						footPlant = true;
						StartCoroutine(resetPlantLeft());
					}
					
				}
				
				else if(playerSpeedAverage < -.3f)
				{
					if(playerDirectionAverage > 0 && analogX <= 0)
					{
						anim.SetBool(plantRightParameter, true);
						footPlant = true;
						StartCoroutine(resetPlantRight());
					}
					
					else if(playerDirectionAverage < 0 && analogX >= 0)
					{
						anim.SetBool(plantLeftParameter, true);
						footPlant = true;
						StartCoroutine(resetPlantLeft());
					}
				}
				
			}
			
			// Both buffer indices wrap at their lengths, and the averaging coroutines start every
			// frame in stick mode.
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
			
			anim.SetFloat(speedParameter,playerSpeed);
			anim.SetFloat(directionParameter,playerDirection);				
		}

		else//breaking down a point
		{

			distanceToTarget = Vector3.Distance(playerForwardTransform.position, runTargetTransform.position);
			if(distanceToTarget > runThreshold)//player moving towards/away from location
			{
				anim.SetBool(stopParameter, false);

				// Speed is distance/1.35 clamped to 0.2..1: 0.675 units gives 0.5, 2 units gives
				// 1, and 0.3 units would be raised to 0.2. It is negated when the target is more
				// than 90° off the marker's forward.
				playerSpeed = distanceToTarget/1.35f;
				if(playerSpeed > 1)
					playerSpeed = 1;
				else if(playerSpeed < .2f)
					playerSpeed = .2f;
			

			
				Vector3 vectorToTarget = runTargetTransform.position - playerForwardTransform.position;		
				angleToRunTarget = Vector3.Angle(playerForwardTransform.forward, vectorToTarget);
		
				if(runTargetTransform.position.x > playerForwardTransform.position.x)
				{
					
					if(angleToRunTarget < 90)
						playerDirection = angleToRunTarget/90;
					else { 
						playerDirection = (180 - angleToRunTarget)/90;
                        playerSpeed *= -1;
                    }
				}
				
				else if(runTargetTransform.position.x <= playerForwardTransform.position.x)
				{
					
					if(angleToRunTarget < 90)
						playerDirection = -(angleToRunTarget/90);
					else{ 
						playerDirection = -(180 - angleToRunTarget)/90;
                        playerSpeed = -playerSpeed;
                    }
				}

				// footPlantSpeed is 0 until a reset coroutine has run, so a plant in its first
				// frame holds the speed at that value.
				if(footPlant)//allow player to move at solid speed after direction change
				{
					playerSpeed = footPlantSpeed;
				
					baseLayerTransition = anim.GetAnimatorTransitionInfo(0);
					baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
					// Cleared when a plant end transition or the idle state appears, returning
					// speed to the distance-based value.
					if(baseLayerTransition.nameHash == plantRightEndTransition || baseLayerTransition.nameHash == plantLeftEndTransition || baseLayerState.nameHash == idleState)
						footPlant = false;
				}

				anim.SetFloat(speedParameter,playerSpeed);
				anim.SetFloat(directionParameter,playerDirection);
				
				
			}
			
			else
			{
				anim.SetBool(stopParameter, true);
				footPlant = false;
			}
		}

		// tempMagnitude stays 0 in target mode, so squeaks only come from stick input.
		if(anim.IsInTransition(0) && tempMagnitude > .5f)
			StartCoroutine(footSqueak());

		strokesScript.analogX = analogX;
		strokesScript.analogY = analogY;

	}

	
	public IEnumerator footSqueak()
    {
		yield return null;

		footSqueakFSM.Fsm.Event("randomSqueak");
	
	}
	/// <summary>
	/// Mean over every slot, including unwritten zeros; the buffers must hold at least one element.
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
	public IEnumerator resetTurnAround(){
		
		yield return null;
		
		anim.SetBool(flipBackParameter, false);
	}
	/// <summary>
	/// One frame after the plant, records the current speed as footPlantSpeed and clears the bool;
	/// resetPlantLeft does the same for the left side.
	/// </summary>
	public IEnumerator resetPlantRight(){
		
		yield return null;
		
		footPlantSpeed = playerSpeed;
		anim.SetBool(plantRightParameter, false);
	}
	public IEnumerator resetPlantLeft(){
		
		yield return null;
		
		footPlantSpeed = playerSpeed;
		anim.SetBool(plantLeftParameter, false);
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
}
