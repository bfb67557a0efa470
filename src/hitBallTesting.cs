/*
 * Launches a ball toward the object tagged aiHitTarget by setting its Rigidbody velocity so that
 * it reaches the target after a flight time derived from the forward distance and ballSpeedGoal.
 * Start must run first to cache the target transform.
 */
using UnityEngine;

[System.Serializable]
public class hitBallTesting : MonoBehaviour {
	
	public float ballSpeedGoal;
	
	private float zDistanceToTravel;
	private float xDistanceToTravel;
	private float yDistanceToTravel;
	private GameObject aiHitTarget;
	private Transform aiHitTargetTransform;
	private float initBallXvelocity;
	private float initBallYvelocity;
	private float initBallZvelocity;
	private float ballTimeInAirGoal;
	public GameObject tennisBall;
	private Transform tennisBallTransform;
	
	public hitBallTesting () {
		this.ballSpeedGoal = 10;
		}
	
	public virtual void Start () {
		
		this.aiHitTarget = GameObject.FindWithTag("aiHitTarget");
		this.aiHitTargetTransform = this.aiHitTarget.transform;
	}
	
	public virtual void hitBall () {
		
		this.tennisBallTransform = this.tennisBall.transform;
		
		this.zDistanceToTravel = this.aiHitTargetTransform.position.z - this.tennisBallTransform.position.z;
		this.xDistanceToTravel = this.aiHitTargetTransform.position.x - this.tennisBallTransform.position.x;
		// Vertical distance is measured as ball minus target, the opposite sign from x and z.
		this.yDistanceToTravel = this.tennisBallTransform.position.y - this.aiHitTargetTransform.position.y;
		
		// Flight time is forward distance over speed: 20 units at the default speed of 10 gives 2
		// seconds. A zero z distance gives 0, and the divisions below then produce infinity or
		// NaN.
		this.ballTimeInAirGoal = Mathf.Abs(this.zDistanceToTravel / this.ballSpeedGoal);
		
		this.initBallXvelocity = this.xDistanceToTravel / this.ballTimeInAirGoal;
		this.initBallZvelocity = this.zDistanceToTravel / this.ballTimeInAirGoal;
		// Solves the drop under 9.81 gravity as vy = (-dy + 9.81·t²/2)/t; for dy 1 and t 2, vy =
		// (-1 + 19.62)/2 = 9.31.
		this.initBallYvelocity = (((- this.yDistanceToTravel) - (- 9.81f * (this.ballTimeInAirGoal * this.ballTimeInAirGoal) / 2)) / this.ballTimeInAirGoal);
		
		this.tennisBall.GetComponent<Rigidbody>().velocity = new Vector3(this.initBallXvelocity,this.initBallYvelocity,this.initBallZvelocity);
	}
}
