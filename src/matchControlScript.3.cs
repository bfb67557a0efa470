/*
 * Keeps the match and training state of a tennis game between and during points. It resets drills
 * by matchIndex, clears tagged scene objects after a two-frame wait, and sets up the server and
 * returner. It also records serves and hits, predicts where a net-cord ball lands, and turns each
 * finished point into games, tiebreaks, match point and a winner. All methods share the partial
 * class's fields: the serve and hit methods set serving, serveIndex, bounceCount and the
 * isPlayerTurn/isAIturn flags, and updateScore reads those flags to decide who won the point
 * before it calls whoServes.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class matchControlScript : MonoBehaviour
{
	/// <summary>
	/// Runs only while resetting is false, so repeated calls do nothing until other code clears
	/// that flag. Each matchIndex group (1000 with three practice modes, 1007/1008, 1016,
	/// 1017/1020) clears the turn, ball and point flags in its own way. Any other matchIndex only
	/// sets resetting and applies a queued ball size.
	/// </summary>
	public virtual void resetTraining()
	{
		if (!resetting)
		{
			resetting = true;
			// A queued ball size is applied here between drills. playerHitBall and aiHitBall make
			// the same swap.
			if (switchBallSize)
			{
				ballSizeIndex = nextBallSizeIndex;
				switchBallSize = false;
			}
			if (matchIndex == 1000)
			{
				if (practiceServing)
				{
					playerLocomotionScript.pointOn = false;
					setupTrainingFSM.Fsm.Event("resetPlayerOnlyServe");
					isPlayerTurn = false;
					isNetCord = false;
					StartCoroutine(destroyBallMarkers());
					ballIsOut = false;
					pointOn = false;
					trainingOn = false;
					serving = false;
					bounceCount = 0;
					// The aim reminder fires once enough serves have missed the prop: three before
					// serveReminderDone is set, two after. For example, serveCount 5 and
					// propHitCount 2 give 3 misses, so the reminder fires and both counters
					// restart at 0. serveCount is incremented in playerServed.
					if (!serveReminderDone)
					{
						if (serveCount - propHitCount >= 3)
						{
							tutorialControlFSM.Fsm.Event("aimReminder");
							propHitCount = 0;
							serveCount = 0;
						}
					}
					else
					{
						if (serveCount - propHitCount >= 2)
						{
							tutorialControlFSM.Fsm.Event("aimReminder");
							propHitCount = 0;
							serveCount = 0;
						}
					}
				}
				else if (practiceBallMachine)
				{
					playerLocomotionScript.pointOn = false;
					isPlayerTurn = false;
					isNetCord = false;
					StartCoroutine(destroyBallMarkers());
					StartCoroutine(destroyPowerMeters());
					ballIsOut = false;
					pointOn = false;
					// Unlike the other branches, the ball-machine reset leaves trainingOn true. It
					// also removes power meters as well as ball markers.
					trainingOn = true;
					serving = false;
					bounceCount = 0;
				}
				else if (practiceRally)
				{
					// nobodyWonPoint stays true while both pointEndReaction calls run and is
					// cleared again further down this branch.
					nobodyWonPoint = true;
					playerStrokeScript.pointEndReaction();
					aiStrokeScript.pointEndReaction();
					// The reset delay is the longer of the two reaction wait times, clamped to 2–5
					// s. For example, player 1.5 and AI 3.2 give 3.2, and player 7 against AI 1
					// gives 5.
					if (!(playerStrokeScript.reactionWaitTime < aiStrokeScript.reactionWaitTime))
						delayResetPoint = Mathf.Clamp(playerStrokeScript.reactionWaitTime, (float)2, (float)5);
					else
						delayResetPoint = Mathf.Clamp(aiStrokeScript.reactionWaitTime, (float)2, (float)5);
					playerLocomotionScript.pointOn = false;
					setupTrainingFSM.Fsm.Event("resetBothRally");
					StartCoroutine(destroyBallMarkers());
					aiStrokeScript.pointOn = false;
					playerStrokeScript.pointOn = false;
					playerStrokeScript.isReturning = false;
					aiStrokeScript.isReturning = false;
					playerLocomotionScript.pointOn = false;
					aiStrokeScript.isAIturn = false;
					aiStrokeScript.resetAI();
					playerStrokeScript.isPlayerTurn = false;
					playerStrokeScript.resetPlayer();
					aiStrokeScript.getDropshot = false;
					playerStrokeScript.getDropshot = false;
					aiStrokeScript.useDropshotGet = false;
					playerStrokeScript.useDropshotGet = false;
					playerStrokeScript.disablePrepBlend();
					aiStrokeScript.disablePrepBlend();
					aiStrokeScript.resetStrategy();
					isPlayerTurn = false;
					isNetCord = false;
					StartCoroutine(destroyBallMarkers());
					StartCoroutine(destroyPowerMeters());
					ballIsOut = false;
					pointOn = false;
					trainingOn = false;
					serving = false;
					bounceCount = 0;
					nobodyWonPoint = false;
					isTutorialStep5d = false;
					// maxHits keeps the best rally length. numHits is zeroed only after the label
					// below has been written.
					if (numHits > maxHits)
						maxHits = numHits;
					// The record text depends on the stored "Language" preference. Only English
					// uses a singular form, and it writes nothing when maxHits is 0. The other
					// languages write even a zero. An unlisted language leaves the label
					// unchanged. op_Addition joins the number and the text; the Arabic line puts
					// the text first.
					if (PlayerPrefs.GetString("Language") == "English")
					{
						if (maxHits == 1)
							duringPointLabel.text = RuntimeServices.op_Addition(maxHits, " hit is your record.").ToString();
						else if (maxHits > 1)
							duringPointLabel.text = RuntimeServices.op_Addition(maxHits, " hits is your record.").ToString();
					}
					else if (PlayerPrefs.GetString("Language") == "French")
						duringPointLabel.text = RuntimeServices.op_Addition(maxHits, " coups est votre meilleur.").ToString();
					else if (PlayerPrefs.GetString("Language") == "Italian")
						duringPointLabel.text = RuntimeServices.op_Addition(maxHits, " colpi era la tua migliore.").ToString();
					else if (PlayerPrefs.GetString("Language") == "Spanish")
						duringPointLabel.text = RuntimeServices.op_Addition(maxHits, " huelgas fue su mejor.").ToString();
					else if (PlayerPrefs.GetString("Language") == "German")
						duringPointLabel.text = RuntimeServices.op_Addition(maxHits, " Streiks war die beste.").ToString();
					else if (PlayerPrefs.GetString("Language") == "Japanese")
						duringPointLabel.text = RuntimeServices.op_Addition(maxHits, "ストライクは最高でした。").ToString();
					else if (PlayerPrefs.GetString("Language") == "Korean")
						duringPointLabel.text = RuntimeServices.op_Addition(maxHits, " 샷은 최고입니다.").ToString();
					else if (PlayerPrefs.GetString("Language") == "Chinese")
						duringPointLabel.text = RuntimeServices.op_Addition(maxHits, "罢工是你最好的.").ToString();
					else if (PlayerPrefs.GetString("Language") == "Arabic")
						duringPointLabel.text = RuntimeServices.op_Addition(".الفعالية هو السجل", maxHits).ToString();
					else if (PlayerPrefs.GetString("Language") == "Russian")
						duringPointLabel.text = RuntimeServices.op_Addition(maxHits, " ударов является лучшим.").ToString();
					numHits = 0;
				}
			}
			else if (matchIndex == 1007 || matchIndex == 1008)
			{
				// The serve-only reset for these lessons also sets serveIndex back to 0, so the
				// next serve counts as a first serve.
				playerLocomotionScript.pointOn = false;
				setupTrainingFSM.Fsm.Event("resetPlayerOnlyServe");
				isPlayerTurn = false;
				isNetCord = false;
				StartCoroutine(destroyBallMarkers());
				ballIsOut = false;
				pointOn = false;
				trainingOn = false;
				serving = false;
				bounceCount = 0;
				serveIndex = 0;
			}
			else if (matchIndex == 1016)
			{
				// Lesson 1016 and lessons 1017/1020 differ only in trainingPosIndex (0 or 1).
				// Serving is blocked, and "cancel" is sent to the training FSM before
				// "resetPlayerOnlyRally".
				trainingPosIndex = 0;
				playerServeScript.preventServe = true;
				setupTrainingFSM.Fsm.Event("cancel");
				setupTrainingFSM.Fsm.Event("resetPlayerOnlyRally");
				isPlayerTurn = false;
				isNetCord = false;
				StartCoroutine(destroyBallMarkers());
				ballIsOut = false;
				pointOn = false;
				trainingOn = false;
				serving = false;
				bounceCount = 0;
				serveIndex = 0;
			}
			else if (matchIndex == 1017 || matchIndex == 1020)
			{
				trainingPosIndex = 1;
				playerServeScript.preventServe = true;
				setupTrainingFSM.Fsm.Event("cancel");
				setupTrainingFSM.Fsm.Event("resetPlayerOnlyRally");
				isPlayerTurn = false;
				isNetCord = false;
				StartCoroutine(destroyBallMarkers());
				ballIsOut = false;
				pointOn = false;
				trainingOn = false;
				serving = false;
				bounceCount = 0;
				serveIndex = 0;
			}
		}
	}

	/// <summary>
	/// Destroys every object tagged tennisBall at once, with no frame delay.
	/// </summary>
	public virtual void destroyBalls()
	{
		var ballsToDestroy = GameObject.FindGameObjectsWithTag("tennisBall");
		int i = 0;
		for (int j = ballsToDestroy.Length; i < j; i++)
			Destroy(ballsToDestroy[i]);
	}

	/// <summary>
	/// Waits two frames before it finds and destroys every ballMarker-tagged object. Markers
	/// created during that wait are removed too.
	/// </summary>
	public virtual IEnumerator destroyBallMarkers() //IEnumerator
	{
		yield return null;
		yield return null;
		var markersToDestroy = GameObject.FindGameObjectsWithTag("ballMarker");
		int i = 0;
		for (int j = markersToDestroy.Length; i < j; i++)
			Destroy(markersToDestroy[i]);
		yield break;
	}

	/// <summary>
	/// Uses the same two-frame wait as destroyBallMarkers, applied to powerMeter-tagged objects.
	/// </summary>
	public virtual IEnumerator destroyPowerMeters() //IEnumerator
	{
		yield return null;
		yield return null;
		var metersToDestroy = GameObject.FindGameObjectsWithTag("powerMeter");
		int i = 0;
		for (int j = metersToDestroy.Length; i < j; i++)
			Destroy(metersToDestroy[i]);
		yield break;
	}

	/// <summary>
	/// Both animator resets start as separate coroutines, so neither waits for the other.
	/// </summary>
	public virtual void resetAnimators()
	{
		StartCoroutine(playerStrokeScript.resetAnimator());
		StartCoroutine(aiStrokeScript.resetAnimator());
	}

	/// <summary>
	/// Clears the previous point's result flags, then marks the receiver. whoServesIndex 0 means
	/// the player serves, so the AI returns. 1 means the AI serves, so the player returns. Any
	/// other value marks no returner.
	/// </summary>
	public virtual void setupReturner()
	{
		closeToLine = false;
		isLet = false;
		isNetCord = false;
		aiWonPoint = false;
		playerWonPoint = false;
		StartCoroutine(aiStrokeScript.destroyBallMarker());
		numHits = 0;
		if (whoServesIndex == 0)
		{
			aiStrokeScript.isReturning = true;
			aiLocomotionScript.returningIdle = true;
			// The AI gets the current side, box and serve count before returnCoverage starts, so
			// that coroutine reads this point's values.
			aiStrokeScript.courtSideIndex = courtSideIndex;
			aiStrokeScript.serveBoxIndex = serveBoxIndex;
			aiStrokeScript.serveIndex = serveIndex;
			StartCoroutine(aiStrokeScript.returnCoverage());
			aiIKscript.setLookPosition(playerTransform);
		}
		else if (whoServesIndex == 1)
		{
			playerStrokeScript.isReturning = true;
			playerLocomotionScript.returningIdle = true;
			playerIKscript.setLookPosition(aiTransform);
		}
	}

	/// <summary>
	/// Clears the per-point flags and counters, advances the ad counter, then shows one of four
	/// serve containers and puts the server into its stance.
	/// </summary>
	public virtual void setServeStances()
	{
		closeToLine = false;
		isLet = false;
		isNetCord = false;
		isWide = false;
		isLong = false;
		aiWonPoint = false;
		playerWonPoint = false;
		playerHitLetCord = false;
		aiHitLetCord = false;
		StartCoroutine(aiStrokeScript.destroyBallMarker());
		aiStrokeScript.netPlay = false;
		aiStrokeScript.aiReacting = false;
		playerStrokeScript.allowLocomotionControl();
		aiStrokeScript.allowLocomotionControl();
		playerLocomotionScript.needReactionIdle = false;
		aiLocomotionScript.needReactionIdle = false;
		exciteLevel = 0;
		numHits = 0;
		playerStrokeScript.renderPlayer();
		playerStrokeScript.outOfPosition = false;
		aiStrokeScript.outOfPositionAI = false;
		// adRefreshCount goes up only on non-Kindle builds with Google ads allowed, and wraps at
		// 4. For example, 3 becomes 4 and then immediately 0. The upsell ad appears only in
		// matches below index 1000.
		if (!isUnlockedApp)
		{
			if (!isKindle && allowGoogleAd)
				adRefreshCount++;
			if (adRefreshCount >= 4)
				adRefreshCount = 0;
			if (useUpsellAd && matchIndex < 1000)
				upsellAd.SetActive(true);
		}
		// The container's 0/1 suffix follows the server's end of the court. When the player
		// serves, the suffix equals courtSideIndex. When the AI serves, it is the opposite. For
		// example, the AI serving on side 0 into box 1 shows serveContainerAd1.
		if (whoServesIndex == 0)
		{
			if (courtSideIndex == 0)
			{
				if (serveBoxIndex == 0)
				{
					serveContainerDeuce0.SetActive(true);
					// The player's stance is set before the serve indices are copied to
					// playerServeScript. For the AI, setServeStance runs after the copy.
					playerServeScript.setServeStance();
					playerServeScript.courtSideIndex = courtSideIndex;
					playerServeScript.serveBoxIndex = serveBoxIndex;
					playerServeScript.serveIndex = serveIndex;
				}
				else if (serveBoxIndex == 1)
				{
					serveContainerAd0.SetActive(true);
					playerServeScript.setServeStance();
					playerServeScript.courtSideIndex = courtSideIndex;
					playerServeScript.serveBoxIndex = serveBoxIndex;
					playerServeScript.serveIndex = serveIndex;
				}
			}
			else if (courtSideIndex == 1)
				if (serveBoxIndex == 0)
				{
					serveContainerDeuce1.SetActive(true);
					playerServeScript.setServeStance();
					playerServeScript.courtSideIndex = courtSideIndex;
					playerServeScript.serveBoxIndex = serveBoxIndex;
					playerServeScript.serveIndex = serveIndex;
				}
				else if (serveBoxIndex == 1)
				{
					serveContainerAd1.SetActive(true);
					playerServeScript.setServeStance();
					playerServeScript.courtSideIndex = courtSideIndex;
					playerServeScript.serveBoxIndex = serveBoxIndex;
					playerServeScript.serveIndex = serveIndex;
				}
		}
		else if (whoServesIndex == 1)
			if (courtSideIndex == 0)
			{
				if (serveBoxIndex == 0)
				{
					serveContainerDeuce1.SetActive(true);
					aiServeScript.courtSideIndex = courtSideIndex;
					aiServeScript.serveBoxIndex = serveBoxIndex;
					aiServeScript.serveIndex = serveIndex;
					aiServeScript.setServeStance();
				}
				else if (serveBoxIndex == 1)
				{
					serveContainerAd1.SetActive(true);
					aiServeScript.courtSideIndex = courtSideIndex;
					aiServeScript.serveBoxIndex = serveBoxIndex;
					aiServeScript.serveIndex = serveIndex;
					aiServeScript.setServeStance();
				}
			}
			else if (courtSideIndex == 1)
				if (serveBoxIndex == 0)
				{
					serveContainerDeuce0.SetActive(true);
					aiServeScript.courtSideIndex = courtSideIndex;
					aiServeScript.serveBoxIndex = serveBoxIndex;
					aiServeScript.serveIndex = serveIndex;
					aiServeScript.setServeStance();
				}
				else if (serveBoxIndex == 1)
				{
					serveContainerAd0.SetActive(true);
					aiServeScript.courtSideIndex = courtSideIndex;
					aiServeScript.serveBoxIndex = serveBoxIndex;
					aiServeScript.serveIndex = serveIndex;
					aiServeScript.setServeStance();
				}
	}

	/// <summary>
	/// Each player hit counts toward numHits and passes the turn to the AI. It also zeroes
	/// bounceCount, so bounces are counted per shot, and clears the net-cord and serving flags.
	/// </summary>
	public virtual void playerHitBall()
	{
		numHits++;
		isAIturn = true;
		isPlayerTurn = false;
		bounceCount = 0;
		aiLocomotionScript.returningIdle = false;
		aiIKscript.isLooking = false;
		isNetCord = false;
		serving = false;
		playerHitLetCord = false;
		debug();
		if (isTraining)
		{
			if (switchBallSize)
			{
				ballSizeIndex = nextBallSizeIndex;
				switchBallSize = false;
			}
			if (matchIndex == 1000)
				if (practiceBallMachine)
				{
					StartCoroutine(destroyBallMarkers());
					// In ball-machine practice the tutorial advances on the second hit. In rally
					// practice the label is refreshed on every tenth hit (10, 20, …).
					if (numHits == 2)
						tutorialControlFSM.Fsm.Event("nextStep");
				}
				else if (practiceRally && numHits % 10 == 0)
					StartCoroutine(updateTrainingLabel());
		}
	}

	/// <summary>
	/// Stores the score and serve state in the last* fields before serveIndex is incremented. For
	/// example, a first serve stores lastServeIndex 0 and then moves serveIndex to 1.
	/// </summary>
	public virtual void playerServed()
	{
		lastPointsPlayer = internalPointsPlayer;
		lastPointsAI = internalPointsAI;
		lastGamesPlayer = gamesPlayer;
		lastGamesAI = gamesAI;
		lastServeIndex = serveIndex;
		lastWhoServesIndex = whoServesIndex;
		lastServeBoxIndex = serveBoxIndex;
		// In training, a serve only starts the drill and counts serves. The match flags and the
		// serve containers are left as they are.
		if (!isTraining)
		{
			numHits++;
			// serveIndex counts serve attempts in the current point. In updateScore, 1 marks
			// first-serve points, and a fault with a value above 1 counts as a double fault.
			serveIndex++;
			serving = true;
			isAIturn = true;
			isPlayerTurn = false;
			aiStrokeScript.isAIturn = true;
			aiStrokeScript.getInitialBallPosition();
			playerStrokeScript.isPlayerTurn = false;
			bounceCount = 0;
			pointOn = true;
			aiStrokeScript.pointOn = true;
			playerLocomotionScript.pointOn = true;
			playerStrokeScript.pointOn = true;
			// All four containers are hidden, whichever one setServeStances showed.
			serveContainerDeuce0.SetActive(false);
			serveContainerAd0.SetActive(false);
			serveContainerDeuce1.SetActive(false);
			serveContainerAd1.SetActive(false);
			debug();
		}
		else if (matchIndex == 1000)
		{
			trainingOn = true;
			if (practiceServing)
				serveCount++;
			if (isStep2)
			{
				tutorialControlFSM.Fsm.Event("nextStep");
				isStep2 = false;
			}
		}
		else if (matchIndex == 1007 || matchIndex == 1008)
		{
			trainingOn = true;
			serveCount++;
		}
		firstPoint = false;
	}

	/// <summary>
	/// Mirrors the match branch of playerServed with the roles swapped: the turn passes to the
	/// player. Here there is no training branch, and AI serves clear aiStrokeScript.isServing.
	/// </summary>
	public virtual void aiServed()
	{
		lastPointsPlayer = internalPointsPlayer;
		lastPointsAI = internalPointsAI;
		lastGamesPlayer = gamesPlayer;
		lastGamesAI = gamesAI;
		lastServeIndex = serveIndex;
		lastWhoServesIndex = whoServesIndex;
		lastServeBoxIndex = serveBoxIndex;
		numHits++;
		serveIndex++;
		serving = true;
		isAIturn = false;
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;
		playerStrokeScript.getInitialBallPosition();
		playerStrokeScript.isPlayerTurn = true;
		bounceCount = 0;
		pointOn = true;
		aiStrokeScript.pointOn = true;
		aiStrokeScript.isServing = false;
		playerLocomotionScript.pointOn = true;
		playerStrokeScript.pointOn = true;
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		debug();
		firstPoint = false;
	}

	public virtual void aiHitBall()
	{
		numHits++;
		isAIturn = false;
		isPlayerTurn = true;
		aiHitLetCord = false;
		bounceCount = 0;
		playerLocomotionScript.returningIdle = false;
		isNetCord = false;
		serving = false;
		if (isTraining)
		{
			if (switchBallSize)
			{
				ballSizeIndex = nextBallSizeIndex;
				switchBallSize = false;
			}
			// In rally practice the AI's first hit (numHits 1) blanks the record text that
			// resetTraining wrote. Every tenth hit refreshes the label.
			if (matchIndex == 1000)
				if (practiceRally && numHits == 1)
					duringPointLabel.text = string.Empty.ToString();
				else if (practiceRally && numHits % 10 == 0)
					StartCoroutine(updateTrainingLabel());
		}
		debug();
	}

	public virtual void idlePlayers()
	{
		aiStrokeScript.idleAI();
		playerStrokeScript.idlePlayer();
	}

	/// <summary>
	/// Acts once per net touch. isNetCord blocks repeats until a hit or reset clears it. The method
	/// halves the ball's vertical constant force, removes its horizontal force, caps the fall
	/// speed, predicts the landing point, and passes it to whichever side must play the ball next.
	/// </summary>
	public virtual void netCord()
	{
		if (!isNetCord)
		{
			var forceY = tennisBall.GetComponent<ConstantForce>().force.y;
			var halfForceY = 0.5f * forceY;
			var force = tennisBall.GetComponent<ConstantForce>().force;
			force.y = halfForceY;
			tennisBall.GetComponent<ConstantForce>().force = force;
			force = tennisBall.GetComponent<ConstantForce>().force;
			force.x = 0;
			tennisBall.GetComponent<ConstantForce>().force = force;
			force = tennisBall.GetComponent<ConstantForce>().force;
			force.z = 0;
			tennisBall.GetComponent<ConstantForce>().force = force;
			var velocityX = tennisBall.GetComponent<Rigidbody>().velocity.x;
			var velocityY = tennisBall.GetComponent<Rigidbody>().velocity.y;
			var velocityZ = tennisBall.GetComponent<Rigidbody>().velocity.z;
			// The halved vertical force divided by 0.06 is added to gravity. For example, forceY
			// 0.6 gives 5, for a net vertical acceleration of -4.81.
			var spinAcceleration = 0.5f * forceY / 0.06f;
			var upTime = 0f;
			var maxHeight = 0f;
			var timeDown = 0f;
			var timeTotal = 0f;
			// A ball falling faster than 5 m/s is slowed to exactly -5, both on the Rigidbody and
			// in the local value used below. For example, -8 becomes -5.
			if (!(velocityY >= -5))
			{
				var velocity = tennisBall.GetComponent<Rigidbody>().velocity;
				velocity.y = -5;
				tennisBall.GetComponent<Rigidbody>().velocity = velocity;
				velocityY = -5;
			}
			// For a rising ball, this finds the time to the apex, the apex height, and then the
			// fall time from there. With spinAcceleration at 0, velocityY = 2 and height 1: the apex
			// comes after 0.20 s at 1.20, the fall takes 0.50 s, and the ball lands after about
			// 0.70 s.
			if (!(velocityY < 0))
			{
				upTime = -velocityY / (-9.81f + spinAcceleration);
				maxHeight = tennisBallTransform.position.y + velocityY * upTime + 0.5f * (-9.81f + spinAcceleration) * upTime * upTime;
				// maxHeight and the acceleration have opposite signs, so Abs keeps the square root
				// real.
				timeDown = Mathf.Sqrt(Mathf.Abs(2 * maxHeight / (-9.81f + spinAcceleration)));
				timeTotal = upTime + timeDown;
			}
			else
			{
				var acceleration = -9.81f + spinAcceleration;
				var height = tennisBallTransform.position.y;
				// For a falling ball, this solves height + v·t + ½·a·t² = 0 for the positive root.
				// For example, with a -9.81, v -5 and height 1: (5 − √44.62) / -9.81 ≈ 0.171 s.
				timeDown = (-velocityY - Mathf.Sqrt(velocityY * velocityY - 2 * acceleration * height)) / acceleration;
				timeTotal = timeDown;
			}
			// The horizontal force was zeroed above, so the landing point assumes constant x and z
			// velocity over timeTotal.
			var landingX = tennisBallTransform.position.x + velocityX * timeTotal;
			var landingZ = tennisBallTransform.position.z + velocityZ * timeTotal;
			var landingPosition = new Vector3(landingX, 0, landingZ);
			// The landing point is passed on only when it falls on the same side of the net (same
			// z sign) as the one whose turn it is. A landing z of exactly 0 passes nothing.
			if (isAIturn)
			{
				if (!(aiTransform.position.z <= 0))
				{
					if (!(landingZ <= 0))
						aiStrokeScript.netCord(landingPosition);
				}
				else if (!(aiTransform.position.z >= 0) && !(landingZ >= 0))
					aiStrokeScript.netCord(landingPosition);
			}
			else if (isPlayerTurn)
			{
				if (!(playerTransform.position.z <= 0))
				{
					if (!(landingZ <= 0))
						playerStrokeScript.netCord(landingPosition);
				}
				else if (!(playerTransform.position.z >= 0) && !(landingZ >= 0))
					playerStrokeScript.netCord(landingPosition);
			}
			// The audio reset event is sent before the net-cord sound.
			audioFSM.Fsm.Event(audioReset);
			audioFSM.Fsm.Event(netcord);
			isNetCord = true;
			// isPlayerTurn means the AI made the last shot, so the let-cord flag goes to the AI,
			// and the other way round. Excitement rises only for net cords during a rally, not on
			// a serve.
			if (isPlayerTurn)
				aiHitLetCord = true;
			if (isAIturn)
				playerHitLetCord = true;
			if (!serving)
				exciteLevel++;
		}
	}

	/// <summary>
	/// Scores the point from the current turn and ball flags before resetPoint runs.
	/// </summary>
	public virtual void ballTooFarAway()
	{
		updateScore();
		resetPoint();
	}

	public virtual void aiScoredPoint()
	{
		// Excitement rises when either player is within 6 units of the net (|z| < 6). The AI earns
		// a net point only when it is itself within that range. For example, an AI at z = 4 counts
		// both.
		if (Mathf.Abs(aiTransform.position.z) < 6 || !(Mathf.Abs(playerTransform.position.z) >= 6))
			exciteLevel++;
		if (!(Mathf.Abs(aiTransform.position.z) >= 6))
			netPointsWonAI++;
		internalPointsAI++;
		aiWonPoint = true;
		playerWonPoint = false;
		// serveIndex 1 means the point ended on a first serve. whoServesIndex 1 is an AI serve, so
		// the point also counts as a first-serve point won by the AI.
		if (serveIndex == 1)
			if (whoServesIndex == 1)
			{
				firstServePointsAI += 1;
				firstServePointsWonAI += 1;
			}
			else if (whoServesIndex == 0)
			{
				firstServePointsPlayer += 1;
			}
	}

	public virtual void playerScoredPoint()
	{
		if (Mathf.Abs(aiTransform.position.z) < 6 || !(Mathf.Abs(playerTransform.position.z) >= 6))
			exciteLevel++;
		// Counts as a net point only when the player's own |z| is below 6.
		if (!(Mathf.Abs(playerTransform.position.z) >= 6))
			netPointsWonPlayer++;
		internalPointsPlayer++;
		aiWonPoint = false;
		playerWonPoint = true;
		// A point the player wins on their own first serve (whoServesIndex 0) counts as both
		// played and won. On the AI's first serve it only adds to the AI's played count.
		if (serveIndex == 1)
			if (whoServesIndex == 1)
				firstServePointsAI += 1;
			else if (whoServesIndex == 0)
			{
				firstServePointsPlayer += 1;
				firstServePointsWonPlayer += 1;
			}
	}

	/// <summary>
	/// Awards the point only while pointOn is true, and awards nothing for a let. The game,
	/// match-point and win checks and whoServes still run. The winner depends on whether the ball
	/// was out, on serving and bounceCount, and on which side of the net the ball and the player to
	/// move stand.
	/// </summary>
	public virtual void updateScore()
	{
		if (pointOn)
		{
			if (!isLet)
				if (!ballIsOut)
				{
					if (!serving)
					{
						if (isPlayerTurn)
						{
							// The ball is in and the player failed to return it. If the ball is on
							// the player's side, the AI wins the point. If it never crossed (the
							// AI's shot), the player wins.
							if (!(playerTransform.position.z <= 0))
								if (!(tennisBallTransform.position.z <= 0))
								{
									aiScoredPoint();
									winnerAI++;
									exciteLevel++;
									// A winning bounce within challengeThreshhold of the baseline
									// or either alley line allows a challenge. For example, with
									// baseLinePosZout 12 and threshold 0.5, a bounce at z 11.7
									// exceeds 11.5, so a challenge opens. Zone 1 is the positive-z
									// end and zone 4 the negative.
									if (!(bouncePosition.z <= baseLinePosZout - challengeThreshhold))
									{
										challengeZoneIndex = 1;
										enableChallenge();
									}
									else if (!(bouncePosition.x >= alleyLineNegXout + challengeThreshhold))
									{
										challengeZoneIndex = 1;
										enableChallenge();
									}
									else if (!(bouncePosition.x <= alleyLinePosXout - challengeThreshhold))
									{
										challengeZoneIndex = 1;
										enableChallenge();
									}
								}
								else
									playerScoredPoint();
							else if (!(playerTransform.position.z >= 0))
								if (!(tennisBallTransform.position.z >= 0))
								{
									aiScoredPoint();
									winnerAI++;
									exciteLevel++;
									if (!(bouncePosition.z >= baseLineNegZout + challengeThreshhold))
									{
										challengeZoneIndex = 4;
										enableChallenge();
									}
									else if (!(bouncePosition.x >= alleyLineNegXout + challengeThreshhold))
									{
										challengeZoneIndex = 4;
										enableChallenge();
									}
									else if (!(bouncePosition.x <= alleyLinePosXout - challengeThreshhold))
									{
										challengeZoneIndex = 4;
										enableChallenge();
									}
								}
								else
									playerScoredPoint();
						}
						else if (isAIturn)
							if (!(aiTransform.position.z <= 0))
								if (!(tennisBallTransform.position.z <= 0))
								{
									playerScoredPoint();
									winnerPlayer++;
									exciteLevel++;
								}
								else
								{
									aiScoredPoint();
								}
							else if (!(aiTransform.position.z >= 0))
								if (!(tennisBallTransform.position.z >= 0))
								{
									playerScoredPoint();
									winnerPlayer++;
									exciteLevel++;
								}
								else
								{
									aiScoredPoint();
								}
						// After a rally point, serving restarts from the first serve.
						serveIndex = 0;
					}
					else if (bounceCount == 2)
					{
						if (isPlayerTurn)
						{
							aiScoredPoint();
							acesAI++;
							exciteLevel++;
							if (!(aiTransform.position.z <= 0))
							{
								if (serveBoxIndex == 0)
									challengeZoneIndex = 5;
								else if (serveBoxIndex == 1)
									challengeZoneIndex = 6;
							}
							else if (serveBoxIndex == 0)
								challengeZoneIndex = 2;
							else if (serveBoxIndex == 1)
								challengeZoneIndex = 3;
							enableChallenge();
						}
						else if (isAIturn)
						{
							playerScoredPoint();
							acesPlayer++;
							exciteLevel++;
						}
						serveIndex = 0;
						exciteLevel++;
					}
					else if (serveIndex > 1)
					{
						if (isPlayerTurn)
						{
							playerScoredPoint();
							doubleFaultsAI++;
						}
						else if (isAIturn)
						{
							aiScoredPoint();
							doubleFaultsPlayer++;
						}
						serveIndex = 0;
					}
				}
				else if (!serving)
				{
					// The ball went out during a rally, so whoever hit it loses. It counts as an
					// unforced error unless that side was flagged out of position.
					if (isPlayerTurn)
					{
						if (!aiStrokeScript.outOfPositionAI)
							unforcedErrorAI++;
						playerScoredPoint();
					}
					else if (isAIturn)
					{
						if (!playerStrokeScript.outOfPosition)
							unforcedErrorPlayer++;
						aiScoredPoint();
					}
					serveIndex = 0;
				}
				else if (serveIndex > 1)
				{
					if (isPlayerTurn)
					{
						playerScoredPoint();
						doubleFaultsAI++;
					}
					else if (isAIturn)
					{
						aiScoredPoint();
						doubleFaultsPlayer++;
					}
					serveIndex = 0;
				}
			// Points 0–3 stand for love–40. While the two scores are not both at least 3, reaching
			// 4 wins the game. From deuce, 4–4 drops back to 3–3 and reaching 5 wins. For example,
			// 3–3, player 4–3, AI 4–4 → 3–3, player 4–3, then 5–3 gives the player the game.
			if (!isTiebreak)
			{
				bool flag;
				flag = false;
				if (internalPointsPlayer >= 3 && internalPointsAI >= 3)
					flag = true;
				if (!flag)
				{
					if (internalPointsPlayer == 4)
					{
						gamesPlayer++;
						internalPointsPlayer = 0;
						internalPointsAI = 0;
						if (isCareerMatch)
							StartCoroutine(saveScore());
					}
					else if (internalPointsAI == 4)
					{
						gamesAI++;
						internalPointsPlayer = 0;
						internalPointsAI = 0;
						if (isCareerMatch)
							StartCoroutine(saveScore());
					}
				}
				else if (internalPointsPlayer == 4 && internalPointsAI == 4)
				{
					internalPointsPlayer = 3;
					internalPointsAI = 3;
				}
				else if (internalPointsPlayer == 5)
				{
					gamesPlayer++;
					internalPointsPlayer = 0;
					internalPointsAI = 0;
					if (isCareerMatch)
						StartCoroutine(saveScore());
				}
				else if (internalPointsAI == 5)
				{
					gamesAI++;
					internalPointsPlayer = 0;
					internalPointsAI = 0;
					if (isCareerMatch)
						StartCoroutine(saveScore());
				}
			}
			if (!isTiebreak)
			{
				// Match point is set when the side needing one more game leads both the games and
				// the point, at 40 or advantage. For example, with gamesPerSet 6, games 5–4 and
				// points 1–3 for the AI. In a tiebreak it needs 6+ points and a lead. Nothing here
				// sets matchPoint back to false.
				if (gamesAI >= gamesPerSet - 1 && gamesAI - gamesPlayer >= 1 && internalPointsAI - internalPointsPlayer >= 1)
				{
					if (internalPointsPlayer <= 2 && internalPointsAI == 3)
						matchPoint = true;
					else if (internalPointsPlayer <= 3 && internalPointsAI == 4)
						matchPoint = true;
				}
				else if (gamesPlayer >= gamesPerSet - 1 && gamesPlayer - gamesAI >= 1 &&
				         internalPointsPlayer - internalPointsAI >= 1)
					if (internalPointsPlayer == 3 && internalPointsAI <= 2)
						matchPoint = true;
					else if (internalPointsPlayer == 4 && internalPointsAI <= 3)
						matchPoint = true;
			}
			else if (internalPointsAI >= 6 && internalPointsAI - internalPointsPlayer >= 1)
				matchPoint = true;
			else if (internalPointsPlayer >= 6 && internalPointsPlayer - internalPointsAI >= 1)
				matchPoint = true;
			// The set is won at gamesPerSet or more with a two-game margin (6–4 or 7–5 for 6). At
			// gamesPerSet-all a tiebreak starts, which needs 7+ points and a two-point lead: 7–5
			// wins, 7–6 goes on.
			if (!isTiebreak)
			{
				if (gamesAI >= gamesPerSet && gamesAI - gamesPlayer >= 2)
				{
					aiWins = true;
					playerWins = false;
				}
				else if (gamesPlayer >= gamesPerSet && gamesPlayer - gamesAI >= 2)
				{
					playerWins = true;
					aiWins = false;
				}
				else if (gamesPlayer == gamesPerSet && gamesAI == gamesPerSet)
				{
					isTiebreak = true;
					playerWins = false;
					aiWins = false;
				}
			}
			else if (internalPointsAI >= 7 && internalPointsAI - internalPointsPlayer >= 2)
			{
				gamesAI++;
				aiWins = true;
				playerWins = false;
			}
			else if (internalPointsPlayer >= 7 && internalPointsPlayer - internalPointsAI >= 2)
			{
				gamesPlayer++;
				playerWins = true;
				aiWins = false;
			}
			// The server is chosen again after every point scored while pointOn is true.
			whoServes();
		}
		// ballIsOut is cleared even when no point was in play.
		ballIsOut = false;
	}

	/// <summary>
	/// Zeroes only games and points. The tiebreak, win, match-point and statistic fields stay as
	/// they are.
	/// </summary>
	public virtual void resetScore()
	{
		gamesAI = 0;
		gamesPlayer = 0;
		internalPointsPlayer = 0;
		internalPointsAI = 0;
	}
}
