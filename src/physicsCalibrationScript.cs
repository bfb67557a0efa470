/*
 * Calibrates a tennis ball shot in Unity by setting spin forces on the ball's ConstantForce and
 * solving projectile equations for the launch velocity that carries it to ballTarget.
 * setTennisBall caches the transform and calls hitBall, which runs calcBallHitForces, applies the
 * resulting velocity and restarts a timer. Update shows the ball's speed and the elapsed time as
 * GUIText. ballBounce weakens the vertical spin force and clears its sideways parts, and
 * instanceBall forwards an event to a PlayMaker FSM.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class physicsCalibrationScript : MonoBehaviour
{
	public PlayMakerFSM createBallFSM;

	public GameObject tennisBall;

	private Transform tennisBallTransform;

	public GameObject debugOnScreen;

	public GameObject debugOnScreen2;

	private Vector3 lastBouncePosition;

	private float countDownTimer;

	private bool startTimer;

	public float initialBallHeight;

	public float maxBallHeight;

	public float initalVerticalVelocity;

	public float ballTimeInAir;

	public float ballSpeedGoal = 20.1168f;

	public float zDistanceToTravel;

	public float xDistanceToTravel;

	public float yDistanceToTravel;

	public GameObject ballTarget;

	public float initBallXvelocity;

	public float initBallYvelocity;

	public float initBallZvelocity;

	public float ballTimeInAirGoal;

	public float topspin;

	public float sidespin;

	public bool isDropShot;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (tennisBall != null)
		{
			// Multiplying by 2.23694 turns metres per second into miles per hour for the readout.
			float speedMph = tennisBall.GetComponent<Rigidbody>().velocity.magnitude * 2.23694f;
			debugOnScreen.GetComponent<GUIText>().text = RuntimeServices.op_Addition(speedMph, "mph").ToString();
		}
		if (startTimer)
		{
			countDownTimer += Time.deltaTime;
			debugOnScreen2.GetComponent<GUIText>().text = countDownTimer.ToString();
		}
	}

	public virtual void setTennisBall()
	{
		tennisBallTransform = tennisBall.transform;
		hitBall();
	}

	public virtual void ballBounce(Vector3 bounceLocation)
	{
		lastBouncePosition = bounceLocation;
		// Each edit reads the force, changes one axis and writes it back: y is halved, then z and
		// x are zeroed, so after a bounce only half the vertical spin force remains.
		float forceY = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force.y;
		float halvedForceY = 0.5f * forceY;
		Vector3 force = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force;
		force.y = halvedForceY;
		((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force = force;
		Vector3 forceWithoutZ = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force;
		forceWithoutZ.z = 0f;
		((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force = forceWithoutZ;
		Vector3 forceWithoutX = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force;
		forceWithoutX.x = 0f;
		((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force = forceWithoutX;
	}

	public virtual void hitBall()
	{
		calcBallHitForces();
		tennisBall.GetComponent<Rigidbody>().velocity = new Vector3(initBallXvelocity, initBallYvelocity, initBallZvelocity);
		startTimer = true;
		countDownTimer = 0f;
	}

	public virtual void instanceBall()
	{
		createBallFSM.Fsm.Event("instanceBall");
	}

	public virtual void calcBallHitForces()
	{
		// Topspin gives a downward force; topspin 1 gives amount 15 and force -0.9.
		float topspinAmount = topspin * 15f;
		float topspinForce = -topspinAmount * 0.06f;
		Vector3 force = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force;
		force.y = topspinForce;
		((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force = force;
		float sidespinAmount = sidespin * 3f;
		float sidespinForce = sidespinAmount * 0.06f;
		Vector3 sideForce = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force;
		sideForce.x = sidespinForce;
		((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force = sideForce;
		float backspinAmount = 0f;
		if (isDropShot)
		{
			// Drop-shot backspin grows with distance from z zero, clamped to 0.5–8. Example: z -8
			// gives 6, and at height 0.5 that becomes 3.
			backspinAmount = Mathf.Clamp(Mathf.Abs(tennisBall.transform.position.z * 0.75f), 0.5f, 8f);
			if (tennisBall.transform.position.y < 1f)
			{
				backspinAmount = Mathf.Clamp(tennisBall.transform.position.y * backspinAmount, 0.5f, 8f);
			}
			float backspinForce = -backspinAmount * 0.06f;
			Vector3 backForce = ((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force;
			backForce.z = backspinForce;
			((ConstantForce)tennisBall.GetComponent(typeof(ConstantForce))).force = backForce;
			float distanceToTarget = Vector3.Distance(ballTarget.transform.position, tennisBall.transform.position);
			// Overwrites the public speed goal, so later shots keep this value: 0.66 times the
			// distance minus half the sideways offset, clamped to 3–12.
			ballSpeedGoal = Mathf.Clamp(0.66f * (distanceToTarget - Mathf.Abs(ballTarget.transform.position.x - tennisBall.transform.position.x) * 0.5f), 3f, 12f);
		}
		zDistanceToTravel = ballTarget.transform.position.z - tennisBall.transform.position.z;
		xDistanceToTravel = ballTarget.transform.position.x - tennisBall.transform.position.x;
		yDistanceToTravel = tennisBall.transform.position.y - ballTarget.transform.position.y;
		// Flight time is the z distance over the speed goal; a zero z distance gives zero time,
		// and the divisions below then give non-finite values.
		ballTimeInAirGoal = Mathf.Abs(zDistanceToTravel / ballSpeedGoal);
		// Treats sidespinAmount as a constant x acceleration, giving vx = (dx - s·t²/2)/t.
		// Example: dx 2, sidespin 1 (s 3), t 1 gives 0.5.
		initBallXvelocity = (0f - (0f - xDistanceToTravel - (0f - sidespinAmount) * (ballTimeInAirGoal * ballTimeInAirGoal) / 2f)) / ballTimeInAirGoal;
		if (isDropShot)
		{
			// Adds backspin·t²/2 to the z distance so the launch speed makes up for the backspin
			// slowdown.
			initBallZvelocity = (0f - (0f - zDistanceToTravel - backspinAmount * (ballTimeInAirGoal * ballTimeInAirGoal) / 2f)) / ballTimeInAirGoal;
		}
		else
		{
			initBallZvelocity = zDistanceToTravel / ballTimeInAirGoal;
		}
		// Solves for vertical speed with gravity plus topspin, where yDistanceToTravel is ball
		// height minus target height. Example: 1 above the target, no topspin, t 1 gives -1 +
		// 4.905 = 3.905.
		initBallYvelocity = (0f - yDistanceToTravel - (0f - (9.81f + topspinAmount)) * (ballTimeInAirGoal * ballTimeInAirGoal) / 2f) / ballTimeInAirGoal;
	}

	public virtual void Main()
	{
	}
}
