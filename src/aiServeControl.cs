using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The AI's serve. It takes the stance from the AI's serve spots (mirrored, as the serve containers
/// are), then serves by itself 1.5 s after the stance unless a challenge starts in that time, and
/// matchControlScript.aiServed starts the point (and clears aiStrokeControl.isServing, set at the stance).
/// </summary>
[Serializable]
public class aiServeControl : serveControl
{
	private aiStrokeControl aiStrokeScript;

	public override void Start()
	{
		base.Start();
		aiStrokeScript = (aiStrokeControl)GameObject.FindWithTag("aiStrokes").GetComponent(typeof(aiStrokeControl));
	}

	public override void registerPlayer()
	{
		assetControlFSM.Fsm.Event("aiServeRegisteredPlayer");
	}

	public override void registerAI()
	{
		registerServer("AI", "AI");
		assetControlFSM.Fsm.Event("aiServeRegisteredAI");
	}

	public override IEnumerator takeServeStance()
	{
		yield return StartCoroutine(base.takeServeStance());
		// Read by aiStrokeControl's strategy (serve-and-volley) until aiServed clears it.
		aiStrokeScript.isServing = true;
		float serveTime = Time.time + 1.5f;
		while (Time.time < serveTime && !challengeInProcess)
			yield return null;
		// A challenge always ends in resetPoint and a new stance, which restarts the serve, so a
		// serve that a challenge catches is dropped.
		if (!challengeInProcess)
			yield return StartCoroutine(serveBall());
	}

	public override Vector3 servePosition()
	{
		if (courtSideIndex == 0)
			return serveBoxIndex == 0 ? matchController.aiServePositionDeuce1 : matchController.aiServePositionAd1;
		return serveBoxIndex == 0 ? matchController.aiServePositionDeuce0 : matchController.aiServePositionAd0;
	}

	public override void served()
	{
		matchController.aiServed();
	}

	public override string dummyBallTag()
	{
		return "aiDummyBall";
	}
}
