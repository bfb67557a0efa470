using UnityEngine;

// This script sits on an object with an Animator component

// Note this script is attached to an animated model and is part of the animation system.

[System.Serializable]
public class AnimatorIKControl : MonoBehaviour {
    private Animator animator;
	private float handPosWeight;
	private float handRotWeight;

	public GameObject tennisBall;
	public Transform tennisBallTransform;
	public bool isRightHanded = true;
	public bool enableIK; //TRUE when hitting ball, passing through point to hit ball
	public int ikBlendCount; //Count up to full blend weight
	/// <summary>
	/// With a maximum of 1 the hit blend spans three frames: weight 1 on the first, 1 - 2/2 = 0 on
	/// the second, then the flag clears on the third.
	/// </summary>
	private float ikCountMax = 1; //This is set to one due to Still hold IK self regulating time
	private float ikCountMax2 = 20; //Count up for tossing IK
	private float ikCountMax3 = 15;
	private float blendOutCount = 40;
	private float blendOutVolleyCount = 40;
	public bool holdIK; //TRUE when holding racquet (Execution Phase), races slightly behind ball
	public bool mediumHoldIK; //TRUE when holding racquet (Execution Phase), races slightly behind ball
	public bool twoHandBackhand;
	
	public Transform lookAtTarget;
	public bool isLooking;

	public bool tossedBall;

	private bool ikTimerEnabled;
	private float ikTimer;
	private bool blendOut;
	
    public void Start () {
        animator = GetComponent(typeof(Animator)) as Animator;
    }
    
    // Callback for setting up animation IK (inverse kinematics)
    public void OnAnimatorIK()
    {
		
// All hit and hold IK and the default head look need the ball transform; the serve-toss block
// below also reads it, so it must be assigned before tossedBall is set.
if(tennisBallTransform != null){		
		// Only one of enableIK, holdIK and mediumHoldIK runs per frame, in that priority, and all
		// three share ikBlendCount.
		if(enableIK){
			ikBlendCount += 1;
			if(ikBlendCount <= ikCountMax){
				// ikBlendCount is an int but the divisor is a float, so this is float division.
				// With ikCountMax3 = 15, count 5 gives 5/15 = 0.33, and count 20 in the fall-off
				// gives 1 - 20/30 = 0.33.
				handPosWeight = ikBlendCount/ikCountMax;
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, handPosWeight);
				if(twoHandBackhand) //If two handed backhand, then apply the IK weight to the other hand too
					animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, handPosWeight);
			} else if(ikBlendCount <= 2*ikCountMax + 1){
				handPosWeight = 1 - (ikBlendCount/(2*ikCountMax));
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, handPosWeight);
				if(twoHandBackhand)
					animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, handPosWeight);
			} else {
				ikBlendCount = 0;
				enableIK = false;
			}
			if(isRightHanded){
				animator.SetIKPosition(AvatarIKGoal.RightHand, tennisBallTransform.position);
				if(twoHandBackhand){
					animator.SetIKPosition(AvatarIKGoal.LeftHand, tennisBallTransform.position);
				}
			}else{
				animator.SetIKPosition(AvatarIKGoal.LeftHand, tennisBallTransform.position);
				if(twoHandBackhand){
					animator.SetIKPosition(AvatarIKGoal.RightHand, tennisBallTransform.position);
				}
			}
		} else if(holdIK){//We are in still hold, Execution phase
			ikBlendCount += 1;
			if(ikBlendCount <= ikCountMax2){
				handPosWeight = ikBlendCount/ikCountMax2;
				// This branch always sets full weight and ignores handPosWeight, and it sets only
				// the right hand even when left-handed.
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
			} else if(ikBlendCount <= 2*ikCountMax2){
				handPosWeight = 1 - (ikBlendCount/(2*ikCountMax2));
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
			} else {
				ikBlendCount = 0;
				holdIK = false;
			}
			if(isRightHanded)
				animator.SetIKPosition(AvatarIKGoal.RightHand, tennisBallTransform.position);
			else
				animator.SetIKPosition(AvatarIKGoal.LeftHand, tennisBallTransform.position);
		} else if(mediumHoldIK){
			ikBlendCount += 1;
			if(ikBlendCount <= ikCountMax3){
				handPosWeight = ikBlendCount/ikCountMax3;
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, handPosWeight);
				if(twoHandBackhand) //If two handed backhand, then apply the IK weight to the other hand too
					animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, handPosWeight);
			} else if(ikBlendCount <= 2*ikCountMax3){
				handPosWeight = 1 - (ikBlendCount/(2*ikCountMax3));
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, handPosWeight);
				if(twoHandBackhand)
					animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, handPosWeight);
			} else {
				ikBlendCount = 0;
				mediumHoldIK = false;
			}
			if(isRightHanded){
				animator.SetIKPosition(AvatarIKGoal.RightHand, tennisBallTransform.position);
				if(twoHandBackhand){
					animator.SetIKPosition(AvatarIKGoal.LeftHand, tennisBallTransform.position);
				}
			}else{
				animator.SetIKPosition(AvatarIKGoal.LeftHand, tennisBallTransform.position);
				if(twoHandBackhand){
					animator.SetIKPosition(AvatarIKGoal.RightHand, tennisBallTransform.position);
				}
			}
		} else {
			if(isRightHanded){ 
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
				if(twoHandBackhand){
					animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
				}
			}else{ 
				animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0); 
				if(twoHandBackhand){
					animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
				}
			}
		}
		// Note this part is for the head
		animator.SetLookAtWeight(1);
		// The head looks 3 units beyond the ball along z toward the far side of the net; at
		// exactly z = 0 no look position is set.
		if(transform.position.z < 0)
			animator.SetLookAtPosition(tennisBallTransform.position + new Vector3(0,0,3));
		else if (transform.position.z > 0)
			animator.SetLookAtPosition(tennisBallTransform.position + new Vector3(0,0,-3));			
}//End of if tennisBallTransform not equal null
		// Starts medium-hold IK 0.35 s after IKwithTimer, counted only on frames where the IK
		// callback runs.
		if(ikTimerEnabled){
			ikTimer += Time.deltaTime;
			if(ikTimer > 0.35f){
				mediumHoldIK = true;
				ikTimerEnabled = false;
			}
		}
		
		// This block runs after the default look above, so it overrides it. lookAtTarget must be
		// non-null while isLooking is set.
		if(isLooking)
		{
			animator.SetLookAtWeight(1);
			animator.SetLookAtPosition (lookAtTarget.position);
		}
		else if(tossedBall){
			animator.SetLookAtWeight(1);
			if(tennisBall != null){
				if(transform.position.z < 0)
					animator.SetLookAtPosition(tennisBallTransform.position + new Vector3(0,0,10));
				else if (transform.position.z > 0)
					animator.SetLookAtPosition(tennisBallTransform.position + new Vector3(0,0,-10));
				// The toss hand follows the ball 0.1 units below it, so the hand stays under the
				// ball.
				if(isRightHanded){
					animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
					animator.SetIKPosition(AvatarIKGoal.LeftHand, tennisBallTransform.position - new Vector3(0,0.1f,0));
				} else {
					animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
					animator.SetIKPosition(AvatarIKGoal.RightHand, tennisBallTransform.position - new Vector3(0,0.1f,0));
				}
			}
		}
		
		// Fades the hitting hand from 1 to 0 over 40 frames, then zeroes both hands. blendOutIK
		// must clear the other flags first, since their branches would otherwise keep raising
		// weights on the same counter.
		if(blendOut){
			ikBlendCount += 1;
			if(ikBlendCount <= blendOutCount){
				handPosWeight = 1 - (ikBlendCount/blendOutCount);
				if(isRightHanded)
					animator.SetIKPositionWeight(AvatarIKGoal.RightHand, handPosWeight);
				else
					animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, handPosWeight);
			} else {
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
				animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
				blendOut = false;
			}
		}
		
    }//End of OnAnimatorIK
	
	/// <summary>
	/// tennisBall must be set beforehand or this throws.
	/// </summary>
	public void assignBall(){
		tennisBallTransform = tennisBall.transform;
	}
	
	public void setLookPosition(Transform lookTransform){
		lookAtTarget = lookTransform;
		isLooking = true;
	}
	
	public void serveToss(){
		tossedBall = true;
		isLooking = false;
	}
	
	/// <summary>
	/// Zeroes both hands at once so a left-handed toss hand does not stay pinned.
	/// </summary>
	public void disableServeIK(){
		tossedBall = false;
		isLooking = false;
		animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
		animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
	}
	
	public void IKwithTimer(){
		ikTimerEnabled = true;
		ikTimer = 0;
	}
	
	public void blendOutIK(){
		ikBlendCount = 0;
		blendOut = true;
		tossedBall = false;
		isLooking = false;
		enableIK = false;
		mediumHoldIK = false;
		holdIK = false;
	}
	
	

}
