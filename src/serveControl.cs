using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Player 1's serve. matchControlScript calls setServeStance and then hands over courtSideIndex,
/// serveBoxIndex and serveIndex, so the stance is taken on the next frame, from the spot that
/// matchControlScript holds for that court side and box. The serve control in the scene calls
/// startServe: the ball is made in the toss hand and handed on through matchControlScript.assignBall,
/// tossed, then hit into the diagonal service box at a speed set by servePowerSkill, and
/// matchControlScript.playerServed starts the point. preventServe and challengeInProcess hold the
/// serve back.
/// </summary>
[Serializable]
public class serveControl : MonoBehaviour
{
	public int servePowerSkill;
	public bool isRightHanded = true;
	public GameObject tennisBall;
	public int courtSideIndex;
	public int serveBoxIndex;
	public int serveIndex;
	public bool challengeInProcess;
	public bool preventServe;
	protected matchControlScript matchController;
	protected PlayMakerFSM assetControlFSM;
	protected Transform serverTransform;
	protected AnimatorIKControl IKscript;
	protected Transform leftWristTransform;
	protected Transform rightWristTransform;
	protected bool serveMode;
	protected bool serving;
	private Transform tennisBallTransform;

	public virtual void Awake()
	{
		assetControlFSM = (PlayMakerFSM)GameObject.FindWithTag("assetControl").GetComponent(typeof(PlayMakerFSM));
	}

	public virtual void Start()
	{
		matchController = (matchControlScript)GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript));
	}

	public virtual void registerPlayer()
	{
		registerServer("Player", "");
		assetControlFSM.Fsm.Event("serveControlRegisteredPlayer");
	}

	// The server's model, its IK and the wrists that toss the ball.
	public void registerServer(string serverTag, string wristTagSuffix)
	{
		GameObject serverObject = GameObject.FindWithTag(serverTag);
		serverTransform = serverObject.transform;
		IKscript = serverObject.GetComponent(typeof(AnimatorIKControl)) as AnimatorIKControl;
		leftWristTransform = GameObject.FindWithTag("leftWrist" + wristTagSuffix).transform;
		rightWristTransform = GameObject.FindWithTag("rightWrist" + wristTagSuffix).transform;
	}

	public virtual void registerAI()
	{
		assetControlFSM.Fsm.Event("serveControlRegisteredAI");
	}

	public void assignBall()
	{
		tennisBallTransform = tennisBall.transform;
	}

	public void setServeStance()
	{
		serveMode = true;
		serving = false;
		StopAllCoroutines();
		StartCoroutine(takeServeStance());
	}

	// Waits a frame, since the court side and box are handed over right after setServeStance.
	public virtual IEnumerator takeServeStance()
	{
		yield return null;
		serverTransform.position = servePosition();
		// The server faces the other end of the court.
		serverTransform.eulerAngles = new Vector3(0, serverTransform.position.z < 0 ? 0 : 180, 0);
		showDummyBalls(true);
	}

	public virtual Vector3 servePosition()
	{
		if (courtSideIndex == 0)
			return serveBoxIndex == 0 ? matchController.servePositionDeuce0 : matchController.servePositionAd0;
		return serveBoxIndex == 0 ? matchController.servePositionDeuce1 : matchController.servePositionAd1;
	}

	/// <summary>
	/// Called by the serve control in the scene. Nothing happens outside serve mode, during a serve,
	/// while preventServe is set or during a challenge.
	/// </summary>
	public void startServe()
	{
		if (serveMode && !serving && !preventServe && !challengeInProcess)
			StartCoroutine(serveBall());
	}

	public virtual IEnumerator serveBall()
	{
		serving = true;
		showDummyBalls(false);
		Transform tossHand = isRightHanded ? leftWristTransform : rightWristTransform;
		string ballName = matchController.ballSizeIndex == 1 ? "Tennis_Ball_Bigger" : "Tennis_Ball";
		tennisBall = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(ballName), tossHand.position, Quaternion.Euler(0, 0, 0));
		matchController.tennisBall = tennisBall;
		matchController.assignBall();
		IKscript.serveToss();
		// A serve toss: up at the speed that gravity takes away in the toss time, so the ball is at
		// the top of the toss, about 1.8 m above the hand, when it is hit.
		tennisBall.GetComponent<Rigidbody>().velocity = new Vector3(0, 9.81f * 0.6f, 0);
		yield return new WaitForSeconds(0.6f);
		hitServe();
		IKscript.disableServeIK();
		serveMode = false;
		serving = false;
		served();
	}

	/// <summary>
	/// Aims into the service box across the net, diagonal to the server: box 0 lies on +x when the
	/// receiver's end is -z, on -x when it is +z, and box 1 on the other side. The velocity is solved
	/// for the target as the stroke scripts do, with the topspin that the speed gives. Where that
	/// flight would not pass over the net cord with room to spare, the time in air is lengthened
	/// (a slower, higher serve) until it does. A second serve (serveIndex 1) is slower and aims
	/// nearer the box's middle.
	/// </summary>
	public void hitServe()
	{
		float receiverSide = serverTransform.position.z < 0 ? 1 : -1;
		float boxSide = (serveBoxIndex == 0 ? -1 : 1) * receiverSide;
		float centre = GameObject.FindWithTag("serveLineCenter").transform.localPosition.x;
		float alley = GameObject.FindWithTag("alleyLinePosX").transform.localPosition.x;
		float serviceLine = Mathf.Abs(GameObject.FindWithTag(receiverSide > 0 ? "serveLinePosZ" : "serveLineNegZ").transform.localPosition.z);
		float aimMin = serveIndex == 0 ? 0.2f : 0.35f;
		float aimMax = serveIndex == 0 ? 0.8f : 0.65f;
		Vector3 targetPosition = new Vector3(boxSide * (centre + UnityEngine.Random.Range(aimMin, aimMax) * (alley - centre)), 0, receiverSide * UnityEngine.Random.Range(aimMin + 0.2f, aimMax + 0.1f) * serviceLine);
		float ballSpeedGoal = 20 + 4 * Mathf.Clamp(servePowerSkill, 0, 2) + UnityEngine.Random.Range(0f, 4f) - (serveIndex == 0 ? 0 : 6);
		float topspinForce = Mathf.Clamp((ballSpeedGoal - 15) / 9, 0, 1) * 6.5f;
		Vector3 spinForce = tennisBall.GetComponent<ConstantForce>().force;
		spinForce.x = 0;
		spinForce.y = -topspinForce * 0.06f;
		tennisBall.GetComponent<ConstantForce>().force = spinForce;
		float ballTimeInAirGoal = Vector3.Distance(targetPosition, tennisBallTransform.position) / ballSpeedGoal;
		float yDistanceToTravel = tennisBallTransform.position.y - targetPosition.y;
		// At the net (z = 0), a fraction f of the flight, the ball stands a * t^2 * f * (1 - f) / 2
		// above the straight line from contact to target. Solved for t, with the cord (0.914 m at
		// the centre, 1.07 m at the posts) cleared at 1.1 m.
		float netFraction = tennisBallTransform.position.z / (tennisBallTransform.position.z - targetPosition.z);
		float heightOverLine = Mathf.Max(1.1f - (tennisBallTransform.position.y * (1 - netFraction) + targetPosition.y * netFraction), 0);
		ballTimeInAirGoal = Mathf.Max(ballTimeInAirGoal, Mathf.Sqrt(2 * heightOverLine / ((9.81f + topspinForce) * netFraction * (1 - netFraction))));
		tennisBall.GetComponent<Rigidbody>().velocity = new Vector3(
			(targetPosition.x - tennisBallTransform.position.x) / ballTimeInAirGoal,
			(-yDistanceToTravel - -(9.81f + topspinForce) * (ballTimeInAirGoal * ballTimeInAirGoal) / 2) / ballTimeInAirGoal,
			(targetPosition.z - tennisBallTransform.position.z) / ballTimeInAirGoal);
	}

	public virtual void served()
	{
		matchController.playerServed();
	}

	public void showDummyBalls(bool show)
	{
		foreach (GameObject dummyBall in GameObject.FindGameObjectsWithTag(dummyBallTag()))
			dummyBall.GetComponent<Renderer>().enabled = show;
	}

	public virtual string dummyBallTag()
	{
		return "dummyBall";
	}

	public void hideDummyBalls()
	{
		showDummyBalls(false);
	}

	public void disableServeMode()
	{
		serveMode = false;
		StopAllCoroutines();
	}

	/// <summary>
	/// Breaks off a serve: the tossed ball that was not hit is removed and the toss look ends.
	/// </summary>
	public void stopServe()
	{
		StopAllCoroutines();
		if (serving && tennisBall != null)
			Destroy(tennisBall);
		if (serving)
			IKscript.disableServeIK();
		serving = false;
		serveMode = false;
	}
}
