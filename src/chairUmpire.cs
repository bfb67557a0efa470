/*
 * Turns a chair umpire's head toward the ball. Each frame Update sorts the ball's z position into
 * one of three directions. Only when that direction changes does it start a coroutine, which waits
 * one frame and then sends the matching event to the umpire's PlayMaker FSM. Nothing is tracked
 * until assignBall stores the ball's transform.
 */
using UnityEngine; 
using System.Collections;

[System.Serializable]
public class chairUmpire : MonoBehaviour{
	public GameObject tennisBall;
	private Transform tennisBallTransform;
	public PlayMakerFSM UmpireControlFSM;
	private int lookDirection;
	private int lastLookDirection;
	public bool preventHeadLooks;
	private string lookLeftString;
	private string lookRightString;
	private string lookStraightString;
	
	
	
	public virtual void  Start (){
		lookLeftString = "lookLeft".ToString();
		lookRightString = "lookRight".ToString();
		lookStraightString = "lookStraight".ToString();
	}
	
	public virtual void  Update (){
		// Until assignBall runs this is null, so lookDirection stays at its default 0, equal to
		// lastLookDirection, and no event is sent.
		if(tennisBallTransform!=null)
		{
			if(tennisBallTransform.position.z < -5)
			{
				lookDirection = 2; //left.looking direction is with respect to when the calling fucntions 
			}
			else if(tennisBallTransform.position.z > 5)
			{
				lookDirection = 0;   // right 
			}
			else
			{
				lookDirection = 1;  //straight
			}
		}
		
		if(lastLookDirection != lookDirection)
		{
			{
				int direction = (lookDirection);
				
				// z above 5 gives 0 and starts lookLeft; z below -5 gives 2 and starts lookRight.
				// For example, z = -6 gives 2 and sends the lookRight event.
				if(direction==0)
				{
					StartCoroutine(lookLeft());
				}
				else if(direction==1)
				{
					StartCoroutine(lookStraight());
				}
				else if(direction==2)
				{
					StartCoroutine(lookRight());
				}
			}
		}
		
		lastLookDirection = lookDirection;
		
		
	}
	
	public virtual void  assignBall (){
		tennisBallTransform = tennisBall.transform;
	}
	
	public virtual IEnumerator  lookLeft (){
		yield return null;
		// preventHeadLooks is read when the event is sent, a frame after the change, not when the
		// coroutine was started.
		if(!preventHeadLooks)
			UmpireControlFSM.Fsm.Event(lookLeftString);
	}
	
	public virtual IEnumerator  lookStraight (){
		yield return null;
		if(!preventHeadLooks)
			UmpireControlFSM.Fsm.Event(lookStraightString);
	}
	
	public virtual IEnumerator  lookRight (){
		yield return null;
		if(!preventHeadLooks)
			UmpireControlFSM.Fsm.Event(lookRightString);
	}
}
