/*
 * Handles control-size customisation, graphics and physics settings, match and training start-up,
 * tutorial step changes, crowd applause and the training hit label. Most settings are read from
 * and written to PlayerPrefs, and size changes reach scene objects by broadcasting "updateScale"
 * to tagged objects rather than through direct references. Training starts in two stages:
 * startTraining places the player and resets flags by matchIndex, then a startTrainingNNNN method
 * sets up the ball machine, shows the controls and starts it. The tutorial steps share mode flags
 * (practiceServing, practiceBallMachine, practiceRally, isStep2, isStep3), which propCollision
 * also reads. applause plays whatever exciteLevel excitementMeter last left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class matchControlScript : MonoBehaviour
{
	/// <summary>
	/// Clamps the factor to 0.1–0.9 before saving, so a slider value of 1.2 is stored as 0.9. The
	/// PlayerPrefs key is chosen by whether the int "isIpad" equals 1111. The method then sets
	/// "customizedControls" to 1, which resetControlSize clears, and rescales every
	/// "dummyControl"-tagged object. DontRequireReceiver lets children without an updateScale
	/// handler be skipped without an error.
	/// </summary>
	public virtual void  controlSize (){
		controlSizeFactor = Mathf.Clamp (controlSizeFactor,0.1f,0.9f);
		if (PlayerPrefs.GetInt("isIpad") == 1111)
			PlayerPrefs.SetFloat("customControlSizeFactorIpad", controlSizeFactor);
		else
			PlayerPrefs.SetFloat("customControlSizeFactor", controlSizeFactor);
		PlayerPrefs.SetInt("customizedControls", 1);
		GameObject[] dummyControls = GameObject.FindGameObjectsWithTag("dummyControl");
			foreach (GameObject dummyControl in dummyControls) {
				dummyControl.BroadcastMessage("updateScale", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Reloads the default factor from the keys without the "custom" prefix, with no clamping, and
	/// a key that was never set yields 0. It then rescales the dummy controls and moves the size
	/// slider to the same value, so the slider and the factor agree.
	/// </summary>
	public virtual void  resetSize (){
		if (PlayerPrefs.GetInt("isIpad") == 1111)
		controlSizeFactor = PlayerPrefs.GetFloat("controlSizeFactorIpad");
		else
		controlSizeFactor = PlayerPrefs.GetFloat("controlSizeFactor");
		GameObject[] dummyControls = GameObject.FindGameObjectsWithTag("dummyControl");
			foreach (GameObject dummyControl in dummyControls) {
				dummyControl.BroadcastMessage("updateScale", SendMessageOptions.DontRequireReceiver);
		}
		UISlider sizeSlider;
		// FindWithTag returns only one object, so only one "sizeSlider" object is updated.
		sizeSlider = GameObject.FindWithTag("sizeSlider").GetComponent(typeof(UISlider)) as UISlider;
		sizeSlider.sliderValue = controlSizeFactor;
	}
	
	/// <summary>
	/// Rescales the dummy controls using whatever controlSizeFactor already holds, without saving
	/// anything.
	/// </summary>
	public virtual void initialDummySize (){
		GameObject[] dummyControls = GameObject.FindGameObjectsWithTag("dummyControl");
			foreach (GameObject dummyControl in dummyControls) {
				dummyControl.BroadcastMessage("updateScale", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Button positions are updated before the "pauseScale" objects rescale.
	/// </summary>
	public virtual void actualControlSize(){
		resizeButtonsScript.updatePositions();
		GameObject[] pauseObjects = GameObject.FindGameObjectsWithTag("pauseScale");
			foreach (GameObject pauseObject in pauseObjects) {
				pauseObject.BroadcastMessage("updateScale", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Coroutine timeline: at 0.25 s it applies the graphics tier and rescales the controls; the
	/// on-screen controls are hidden at about 0.40 s, after the 0.15 s wait inside
	/// hideAllOnscreenControls; dontAllowPause is cleared at 0.50 s. A graphicsPref other than 0, 1
	/// or 2 applies no tier.
	/// </summary>
	public virtual IEnumerator setInitialGraphics (){
		yield return new WaitForSeconds (0.25f);
		if (PlayerPrefs.GetInt("graphicsPref")== 0)
		graphicsMinimum();
		if (PlayerPrefs.GetInt("graphicsPref")== 1)
		graphicsMedium();
		else if (PlayerPrefs.GetInt("graphicsPref")== 2)
		graphicsMaximum();
		
		// The "actualControl" objects are rescaled before initializeButtons, and the "pauseScale"
		// objects after it.
		GameObject[] actualControls = GameObject.FindGameObjectsWithTag("actualControl");
		foreach (GameObject actualControl in actualControls) {
			actualControl.BroadcastMessage("updateScale", SendMessageOptions.DontRequireReceiver);
		}
		resizeButtonsScript.initializeButtons();
		GameObject[] pauseObjects = GameObject.FindGameObjectsWithTag("pauseScale");
			foreach (GameObject pauseObject in pauseObjects) {
				pauseObject.BroadcastMessage("updateScale", SendMessageOptions.DontRequireReceiver);
		}
		playerLocomotionScript.activateActualControls();
		// Started as a separate coroutine, so this method's own 0.25 s wait runs alongside the
		// hide delay.
		StartCoroutine (hideAllOnscreenControls ());
		yield return new WaitForSeconds (0.25f);
		dontAllowPause = false;
	}
	
	/// <summary>
	/// Uses the same tier selection as setInitialGraphics but with no delay. startMatch and
	/// startTraining call it.
	/// </summary>
	public virtual void setGraphics (){
		if (PlayerPrefs.GetInt("graphicsPref")== 0)
		graphicsMinimum();
		if (PlayerPrefs.GetInt("graphicsPref")== 1)
		graphicsMedium();
		else if (PlayerPrefs.GetInt("graphicsPref")== 2)
		graphicsMaximum();
	}
	
	/// <summary>
	/// offScreen is a field holding the event name sent to the scoreboard FSM.
	/// </summary>
	public virtual void pullOutScore (){
		scoreboardTweenFSM.Fsm.Event(offScreen);
		disableChallenge ();
	}
	
	/// <summary>
	/// The order is: clear the custom flag, re-lay out the buttons, then reload the default size
	/// and slider through resetSize.
	/// </summary>
	public virtual void resetControlSize (){
		PlayerPrefs.SetInt("customizedControls", 0);
		resizeButtonsScript.initializeButtons();
		resetSize ();
	}
	
	/// <summary>
	/// Saves the level, then applies it to the static AudioListener.volume, which scales all audio
	/// output.
	/// </summary>
	public virtual void audioLevelAdjust(){
		PlayerPrefs.SetFloat ("audioLevel", audioLevel);
		AudioListener cameraAudioListener = GameObject.FindWithTag("MainCamera").GetComponent(typeof(AudioListener)) as AudioListener;
		AudioListener.volume = audioLevel;
	}
	
	/// <summary>
	/// Restores normal time speed, whatever scale was set during the match.
	/// </summary>
	public virtual void quitMatch(){
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Caches the transform and IK component of the object tagged "Player" and sets its name label.
	/// It then tells assetControlFSM the player is registered. startTraining moves playerTransform,
	/// so this must run before startTraining for any matchIndex other than 1000.
	/// </summary>
	public virtual void registerPlayer(){
		playerTransform = GameObject.FindWithTag("Player").transform;
		playerIKscript = GameObject.FindWithTag("Player").GetComponent(typeof(AnimatorIKControl)) as AnimatorIKControl;
		playerNameLabel.text = playerNameString;
		assetControlFSM.Fsm.Event("matchControlRegisteredPlayer");
		}
		
	/// <summary>
	/// Same as registerPlayer, for the object tagged "AI".
	/// </summary>
	public virtual void registerAI(){
		aiTransform = GameObject.FindWithTag("AI").transform;
		aiIKscript = GameObject.FindWithTag("AI").GetComponent(typeof(AnimatorIKControl)) as AnimatorIKControl;
		aiNameLabel.text = aiNameString;
		assetControlFSM.Fsm.Event("matchControlRegisteredAI");

		}
	
	/// <summary>
	/// After 0.15 s, turns off the joystick, game-screen and dummy-control roots together.
	/// </summary>
	public virtual IEnumerator hideAllOnscreenControls(){
		yield return new WaitForSeconds (0.15f);
		joystickControls.SetActive(false);
		gameScreenPanel.SetActive(false);
		dummyControls.SetActive(false);
	}
	
	/// <summary>
	/// Shows only the joystick. For matchIndex 1000 it also hides the slice button, which
	/// bringInSlice shows again.
	/// </summary>
	public virtual void showControlsOnly(){
		joystickControls.SetActive(true);
		gameScreenPanel.SetActive(false);
		dummyControls.SetActive(false);
		if (matchIndex == 1000)
		playerLocomotionScript.hideSliceButton();
	}
	
	/// <summary>
	/// Shows the joystick and game-screen panels, keeps the dummy controls off, and switches
	/// locomotion to the real controls.
	/// </summary>
	public virtual void showMatchControls(){
		joystickControls.SetActive(true);
		gameScreenPanel.SetActive(true);
		dummyControls.SetActive(false);
		playerLocomotionScript.activateActualControls();
	}
	
	/// <summary>
	/// Shows the controls, resets the point, then applies the graphics tier.
	/// </summary>
	public virtual void startMatch(){
		showMatchControls ();
		resetPoint ();
		setGraphics ();
	}
	
	/// <summary>
	/// Prepares a session by matchIndex. For 1000, it resets the tutorial counters and flags, sets
	/// the serve stance and blocks serving until tutorialStep2 allows it. For 1007 and 1008, it
	/// sets up the same serve without the counters and leaves the controls to startTraining1007.
	/// Most other listed values place the player at z = -15 or z = -6, set returningIdle and clear
	/// aiRegistered on both AI scripts. An unlisted matchIndex gets only setGraphics.
	/// </summary>
	public virtual void startTraining(){
		if (matchIndex == 1000){
		isTutorialStep5d = false;
		serveCount = 0;	
		propHitCount = 0;
		isStep2 = false;
		serveReminderDone = false;
		aimReminderDone = false;
		lateHitCount = 0;
		playerStrokeScript.renderPlayer();
		// Copies the court side, serve box and serve index into the serve script so the serve
		// starts from this class's current state.
		serveContainerDeuce0.SetActive(true);
		playerServeScript.setServeStance();
		playerServeScript.courtSideIndex = courtSideIndex;
		playerServeScript.serveBoxIndex = serveBoxIndex;
		playerServeScript.serveIndex = serveIndex;
		playerServeScript.preventServe = true;
		showControlsOnly ();
		} else if (matchIndex == 1001 || matchIndex == 1002 || matchIndex == 1003 || matchIndex == 1004 || matchIndex == 1005 || matchIndex == 1006) {
			// Only z is overwritten. x and y keep the player's current position, because a Vector3
			// copy is edited and then assigned back.
			Vector3 playerPosition = playerTransform.position;
			playerPosition.z = -15;
			playerTransform.position = playerPosition;
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if (matchIndex == 1007 || matchIndex == 1008) {
			serveCount = 0;
			playerStrokeScript.renderPlayer();
			serveContainerDeuce0.SetActive(true);
			playerServeScript.setServeStance();
			playerServeScript.courtSideIndex = courtSideIndex;
			playerServeScript.serveBoxIndex = serveBoxIndex;
			playerServeScript.serveIndex = serveIndex;
			playerServeScript.preventServe = true;
		} else if (matchIndex == 1009 || matchIndex == 1010) {
			Vector3 playerPosition = playerTransform.position;
			playerPosition.z = -15;
			playerTransform.position = playerPosition;
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if (matchIndex == 1011 || matchIndex == 1012 || matchIndex == 1013) {
			Vector3 playerPosition = playerTransform.position;
			playerPosition.z = -6;
			playerTransform.position = playerPosition;
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if (matchIndex == 1018) {
			Vector3 playerPosition = playerTransform.position;
			playerPosition.z = -15;
			playerTransform.position = playerPosition;
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if (matchIndex == 1015) {
			Vector3 playerPosition = playerTransform.position;
			playerPosition.z = -15;
			playerTransform.position = playerPosition;
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if (matchIndex == 1016) {
			Vector3 playerPosition = playerTransform.position;
			playerPosition.z = -15;
			playerTransform.position = playerPosition;
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		}  else if (matchIndex == 1017 || matchIndex == 1020) {
			Vector3 playerPosition = playerTransform.position;
			playerPosition.z = -6;
			playerTransform.position = playerPosition;
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if (matchIndex == 1014) {
			// 1014 is the only case that also sets x, to 3.
			Vector3 playerPosition = playerTransform.position;
			playerPosition.z = -15;
			playerPosition.x = 3;
			playerTransform.position = playerPosition;
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		} else if (matchIndex == 1019) {
			Vector3 playerPosition = playerTransform.position;
			playerPosition.z = -15;
			playerTransform.position = playerPosition;
			playerStrokeScript.renderPlayer();
			playerLocomotionScript.returningIdle = true;
			aiLocomotionScript.aiRegistered = false;
			aiStrokeScript.aiRegistered = false;
		}
		// Runs for every matchIndex, including values that match no branch.
		setGraphics();
	}
	
	/// <summary>
	/// The isStep2 guard makes repeated calls do nothing until tutorialStep3 or tutorialStep5
	/// clears it. The method switches to serve practice and lifts the serve block set in
	/// startTraining.
	/// </summary>
	public virtual void tutorialStep2(){
		if (isStep2 == false){
			isPlayerTurn = false;
			practiceServing = true;
			practiceBallMachine = false;
			practiceRally = false;
			playerServeScript.preventServe = false;
			isStep2 = true;
		}
	}
	
	/// <summary>
	/// Switches to ball-machine practice and blocks serving. It cancels the training setup FSM,
	/// resets it to a player-only rally, stops the serve and removes every "prop"-tagged object. It
	/// then configures the ball machine: 4.5 timing, sideline aim 0–1.5, depth aim 8–10,
	/// alternating sides. The machine is not started here; tutorialStep4b starts it through the
	/// ballMachineFSM cached below.
	/// </summary>
	public virtual void tutorialStep3(){
		trainingPosIndex = 0;
		isPlayerTurn = false;
		practiceServing = false;
		practiceBallMachine = true;
		practiceRally = false;
		playerServeScript.preventServe = true;
		isStep2 = false;
		isStep3 = true;
		// "cancel" is sent before the reset event, so the FSM leaves its current state first.
		setupTrainingFSM.Fsm.Event("cancel");
		setupTrainingFSM.Fsm.Event("resetPlayerOnlyRally");
		playerServeScript.stopServe();
		resetTraining ();
		playerServeScript.hideDummyBalls();
		serveContainerDeuce0.SetActive(false);
		GameObject[] props = GameObject.FindGameObjectsWithTag("prop");
		foreach (GameObject prop in props) {
			Destroy(prop);
		}
		ballMachineControl = GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript)) as ballMachineScript;
		ballMachineControl.ballTiming = 4.5f;	
		ballMachineControl.ballSidelineAimMin = 0;
		ballMachineControl.ballSidelineAimMax = 1.5f;
		ballMachineControl.ballDepthAimMin = 8;
		ballMachineControl.ballDepthAimMax = 10;
		ballMachineControl.ballSpeedIndex = 0;
		ballMachineControl.ballShotIndex = 0;
		ballMachineControl.alternateSides = true;
		ballMachineControl.randomShots = false;
		ballMachineFSM = ballMachineControl.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		// The interval is requested before any start event, so the timing set above is the one
		// used.
		ballMachineFSM.Fsm.Event("getBallInterval");
		
		
	}
		
	/// <summary>
	/// Returns the player to idle with locomotion control, redraws the player and clears the serve
	/// and dummy balls.
	/// </summary>
	public virtual void tutorialStep4a(){
		playerStrokeScript.allowLocomotionControl();
		StartCoroutine (playerStrokeScript.forceNormalIdle());
		playerStrokeScript.idlePlayer();
		playerLocomotionScript.returningIdle = true;
		playerStrokeScript.renderPlayer();
		playerServeScript.stopServe();
		playerServeScript.hideDummyBalls();
	}
	
	/// <summary>
	/// Relies on ballMachineFSM cached by tutorialStep3. The stroke script gets pointOn true while
	/// locomotion and this class keep it false, so hitting is allowed while the point itself stays
	/// off. All four serve containers are hidden and numHits restarts at 0.
	/// </summary>
	public virtual void tutorialStep4b(){
		ballMachineFSM.Fsm.Event("startBallMachine");
		serving = true;
		isAIturn = false;
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;
		bounceCount = 0;
		pointOn = false;
		trainingOn = true;
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
	}
	/// <summary>
	/// Switches to rally practice. Like tutorialStep3, it cancels and resets the setup FSM, this
	/// time with "resetBothRally", and removes the props. It also destroys the object tagged
	/// "ballMachine".
	/// </summary>
	public virtual void tutorialStep5(){		
		trainingPosIndex = 0;
		isPlayerTurn = false;
		practiceServing = false;
		practiceBallMachine = false;
		practiceRally = true;
		playerServeScript.preventServe = true;
		isStep2 = false;
		isStep3 = false;
		setupTrainingFSM.Fsm.Event("cancel");
		setupTrainingFSM.Fsm.Event("resetBothRally");
		resetTraining ();
		playerServeScript.hideDummyBalls();
		serveContainerDeuce0.SetActive(false);
		GameObject[] props = GameObject.FindGameObjectsWithTag("prop");
		foreach (GameObject prop in props) {
			Destroy(prop);
		}
		GameObject machine;
		machine = GameObject.FindWithTag("ballMachine");
		Destroy(machine);
	}
	
	/// <summary>
	/// Idles the AI, then runs the player's one-second casual idle through forceCasualIdle.
	/// </summary>
	public virtual void tutorial5b(){
		aiStrokeScript.allowLocomotionControl();
		StartCoroutine (aiStrokeScript.forceNormalIdle());
		aiStrokeScript.idleAI();
		aiLocomotionScript.returningIdle = true;
		StartCoroutine (forceCasualIdle());
	}
	
	/// <summary>
	/// Returns both the AI and the player to idle, and clears the player's serve and dummy balls.
	/// </summary>
	public virtual void tutorialStep5c(){
		aiStrokeScript.allowLocomotionControl();
		StartCoroutine (aiStrokeScript.forceNormalIdle());
		aiStrokeScript.idleAI();
		aiLocomotionScript.returningIdle = true;
		playerStrokeScript.allowLocomotionControl();
		StartCoroutine (playerStrokeScript.forceNormalIdle());
		playerStrokeScript.idlePlayer();
		playerLocomotionScript.returningIdle = true;
		playerStrokeScript.renderPlayer();
		playerServeScript.stopServe();
		playerServeScript.hideDummyBalls();
	}
	
	/// <summary>
	/// The isTutorialStep5d guard lets the rally start only once. Only startTraining for matchIndex
	/// 1000 clears it. Unlike tutorialStep4b, locomotion pointOn is set true here.
	/// </summary>
	public virtual void tutorialStep5d(){
		if (isTutorialStep5d == false){
			isTutorialStep5d = true;
		StartCoroutine (aiStrokeScript.beginPracticeRally());
		serving = true;
		bounceCount = 0;
		pointOn = false;
		trainingOn = true;
		playerLocomotionScript.pointOn = true;
		playerStrokeScript.pointOn = true;
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
	}
	}
	
	/// <summary>
	/// Clears all three practice modes and cancels the setup FSM, then idles the AI as tutorial5b
	/// does.
	/// </summary>
	public virtual void tutorial6(){
		practiceServing = false;
		practiceBallMachine = false;
		practiceRally = false;
		setupTrainingFSM.Fsm.Event("cancel");
		aiStrokeScript.allowLocomotionControl();
		StartCoroutine (aiStrokeScript.forceNormalIdle());
		aiStrokeScript.idleAI();
		aiLocomotionScript.returningIdle = true;
		StartCoroutine (forceCasualIdle());
	}
	
	/// <summary>
	/// showSliceButton is a coroutine, so it has to be started rather than called.
	/// </summary>
	public virtual void bringInSlice (){
		StartCoroutine (playerLocomotionScript.showSliceButton());
	}
	
	/// <summary>
	/// For matchIndex 1016, 1017 and 1020 nothing happens and the coroutine ends at once. Otherwise
	/// the player's casual idle is forced for one second and then turned off.
	/// </summary>
	public virtual IEnumerator forceCasualIdle (){
		if (matchIndex != 1016 && matchIndex != 1017 && matchIndex != 1020) {
		playerStrokeScript.forceCasualIdle();
		yield return new WaitForSeconds (1);
		playerStrokeScript.disableCasualIdle();
		}
	}
	
	/// <summary>
	/// Same one-second casual idle for the AI, with no matchIndex check.
	/// </summary>
	public virtual IEnumerator forceCasualIdleAI (){
		aiStrokeScript.forceCasualIdle();
		yield return new WaitForSeconds (1);
		aiStrokeScript.disableCasualIdle();
	}

	
	/// <summary>
	/// Sets the physics step to 0.015 s (about 66.7 steps per second) for prefs 0 and 1, and to
	/// 0.01 s (100 steps per second) for pref 2. Any other value leaves the step unchanged.
	/// </summary>
	public virtual void setFixedTimestep (){
		if (PlayerPrefs.GetInt("graphicsPref")== 0)
			Time.fixedDeltaTime = 0.015f;
		if (PlayerPrefs.GetInt("graphicsPref")== 1)
			Time.fixedDeltaTime = 0.015f;
		else if (PlayerPrefs.GetInt("graphicsPref")== 2)
			Time.fixedDeltaTime = 0.01f;
	}
	
	/// <summary>
	/// Switches the locomotion script to the dummy controls.
	/// </summary>
	public virtual void setControls (){
		playerLocomotionScript.activateDummyControls();
	}
	
	public virtual void walkInApplause (){
		cheerAudioFSM.Fsm.Event("cheerWalkIn");
	}
	
	/// <summary>
	/// Adds to the current exciteLevel rather than replacing it. Thresholds are ≥2, &gt;4, &gt;8,
	/// &gt;12, &gt;16 and &gt;20 hits, so 10 hits from a level of 0 gives 3. A win forces 6.
	/// nobodyWonPoint is checked afterwards, so it forces 0 even when a win was also set. The clamp
	/// keeps the result within 0–6.
	/// </summary>
	public virtual void excitementMeter (){
		if (numHits >= 2)
			exciteLevel++;
		if (numHits > 4)
			exciteLevel++;
		if (numHits > 8)
			exciteLevel++;
		if (numHits > 12)
			exciteLevel++;
		if (numHits > 16)
			exciteLevel++;
		if (numHits > 20)
			exciteLevel++;
		if (playerWins == true || aiWins == true)
			exciteLevel = 6;
		if (nobodyWonPoint == true)
			exciteLevel = 0;
		exciteLevel = Mathf.Clamp (exciteLevel, 0, 6);
	}
	
	/// <summary>
	/// Plays only when matchIndex is below 1000 and nothing blocked it. Level 0 plays nothing.
	/// </summary>
	public virtual void applause (){
		if (matchIndex < 1000 && applausePrevented == false){
			if (exciteLevel == 1)
				cheerAudioFSM.Fsm.Event(cheerLevel1);
			else if (exciteLevel == 2)
				cheerAudioFSM.Fsm.Event(cheerLevel2);
			else if (exciteLevel == 3)
				cheerAudioFSM.Fsm.Event(cheerLevel3);
			else if (exciteLevel == 4)
				cheerAudioFSM.Fsm.Event(cheerLevel4);
			else if (exciteLevel == 5)
				cheerAudioFSM.Fsm.Event(cheerLevel5);
			else if (exciteLevel == 6)
				cheerAudioFSM.Fsm.Event(cheerLevel6);
		}
		// Cleared on every call, so setting applausePrevented blocks only the next call.
		applausePrevented = false;
	}
	
	/// <summary>
	/// The count always rises. For matchIndex 1000, the reminder fires on every third late hit and
	/// the count restarts.
	/// </summary>
	public virtual void lateHit (){
		lateHitCount ++;
		if (matchIndex == 1000 && lateHitCount >= 3) {
			tutorialControlFSM.Fsm.Event("tapEarlyReminder");
			lateHitCount = 0;
		}
	}
	
	/// <summary>
	/// For matchIndex 1000, the plain increment is replaced by serveCount or ballMachineCount for
	/// the active mode. The ball-machine check comes second, so it wins if both flags are set.
	/// </summary>
	public virtual void propCollision(){
		propHitCount ++;
		if (matchIndex == 1000){
			if (practiceServing == true)
				propHitCount = serveCount;
			if (practiceBallMachine == true)
				propHitCount = ballMachineCount;
		}
	}
	
	public virtual void needAimReminder(){
		if (matchIndex == 1000)
			tutorialControlFSM.Fsm.Event("aimReminder");
	}
	
	/// <summary>
	/// Waits one frame, then shows the hit count on multiples of 10 in the language from
	/// PlayerPrefs. 0 also counts as a multiple, and an unlisted language leaves the label as it
	/// is. For example, 20 hits in English shows "20 hits".
	/// </summary>
	public virtual IEnumerator updateTrainingLabel (){
		yield return null;
		if (matchIndex == 1000 && numHits % 10 == 0){
			if (PlayerPrefs.GetString("Language") == "English")
				duringPointLabel.text = (numHits + " hits").ToString();
			else if (PlayerPrefs.GetString("Language") == "French")
				duringPointLabel.text = (numHits + " coups").ToString();
			else if (PlayerPrefs.GetString("Language") == "Italian")
				duringPointLabel.text = (numHits + " colpi").ToString();
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				duringPointLabel.text = (numHits + " huelgas").ToString();
			else if (PlayerPrefs.GetString("Language") == "German")
				duringPointLabel.text = (numHits + " Streiks").ToString();
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				duringPointLabel.text = (numHits + "ストライキ").ToString();
			else if (PlayerPrefs.GetString("Language") == "Korean")
				duringPointLabel.text = (numHits + " 파업").ToString();
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				duringPointLabel.text = (numHits + "打击").ToString();
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				duringPointLabel.text = ("الضربات"  + numHits).ToString();
			else if (PlayerPrefs.GetString("Language") == "Russian")
				duringPointLabel.text = (numHits + " ударов").ToString();
			}
		// After 3 s the label is cleared if training is still on, even on calls that did not set
		// it.
		yield return new WaitForSeconds (3);
		if (trainingOn == true)
			duringPointLabel.text = "".ToString();
			
		}
	
	
	/// <summary>
	/// Same machine setup as tutorialStep3, but forehand only, with no alternating sides.
	/// getPlayerTransform runs first so the machine has the player before it is configured. The
	/// interval is requested, the controls are shown and the machine starts, then the turn and
	/// point flags are set as in tutorialStep4b.
	/// </summary>
	public virtual void startTraining1001(){
		ballMachineControl = GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript)) as ballMachineScript;
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 4.5f;	
		ballMachineControl.ballSidelineAimMin = 0;
		ballMachineControl.ballSidelineAimMax = 1.5f;
		ballMachineControl.ballDepthAimMin = 8;
		ballMachineControl.ballDepthAimMax = 10;
		ballMachineControl.ballSpeedIndex = 0;
		ballMachineControl.ballShotIndex = 0;
		ballMachineControl.alternateSides = false;
		ballMachineControl.forceForehand = true;
		ballMachineControl.forceBackhand = false;
		ballMachineControl.randomShots = false;
		ballMachineFSM = ballMachineControl.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		ballMachineFSM.Fsm.Event("getBallInterval");
		showMatchControls ();
		ballMachineFSM.Fsm.Event("startBallMachine");
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;
		bounceCount = 0;
		pointOn = false;
		trainingOn = true;
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
	}
	/// <summary>
	/// Identical to startTraining1001 except that it forces backhands instead of forehands.
	/// </summary>
	public virtual void startTraining1004(){
		ballMachineControl = GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript)) as ballMachineScript;
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 4.5f;	
		ballMachineControl.ballSidelineAimMin = 0;
		ballMachineControl.ballSidelineAimMax = 1.5f;
		ballMachineControl.ballDepthAimMin = 8;
		ballMachineControl.ballDepthAimMax = 10;
		ballMachineControl.ballSpeedIndex = 0;
		ballMachineControl.ballShotIndex = 0;
		ballMachineControl.alternateSides = false;
		ballMachineControl.forceForehand = false;
		ballMachineControl.forceBackhand = true;
		ballMachineControl.randomShots = false;
		ballMachineFSM = ballMachineControl.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		ballMachineFSM.Fsm.Event("getBallInterval");
		showMatchControls ();
		ballMachineFSM.Fsm.Event("startBallMachine");
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;
		bounceCount = 0;
		pointOn = false;
		trainingOn = true;
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
	}
	
	/// <summary>
	/// Shows the controls, hands the turn away from the player and lifts the serve block that
	/// startTraining set for 1007 and 1008.
	/// </summary>
	public virtual void startTraining1007(){
		showMatchControls ();
		isPlayerTurn = false;
		playerServeScript.preventServe = false;
	}

	
	/// <summary>
	/// Uses speed index 1 and forces aggressive shots with no forehand or backhand forcing.
	/// aggressiveIndex is 1 for matchIndex 1010 and 0 for 1009, and is left unchanged for any other
	/// value.
	/// </summary>
	public virtual void startTraining1009(){
		ballMachineControl = GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript)) as ballMachineScript;
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 4.5f;	
		ballMachineControl.ballSidelineAimMin = 0;
		ballMachineControl.ballSidelineAimMax = 1.5f;
		ballMachineControl.ballDepthAimMin = 8;
		ballMachineControl.ballDepthAimMax = 10;
		ballMachineControl.ballSpeedIndex = 1;
		ballMachineControl.ballShotIndex = 0;
		ballMachineControl.alternateSides = false;
		ballMachineControl.forceForehand = false;
		ballMachineControl.forceBackhand = false;
		ballMachineControl.forceAggressive = true;
		if (matchIndex == 1010)
			ballMachineControl.aggressiveIndex = 1;
		else if (matchIndex == 1009)
			ballMachineControl.aggressiveIndex = 0;
		ballMachineControl.randomShots = false;
		ballMachineFSM = ballMachineControl.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		ballMachineFSM.Fsm.Event("getBallInterval");
		showMatchControls ();
		ballMachineFSM.Fsm.Event("startBallMachine");
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;
		bounceCount = 0;
		pointOn = false;
		trainingOn = true;
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
	}
	
	/// <summary>
	/// Uses a shorter 3.5 timing with alternating sides and no forehand or backhand forcing.
	/// </summary>
	public virtual void startTraining1011(){
		ballMachineControl = GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript)) as ballMachineScript;
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 3.5f;
		ballMachineControl.ballSidelineAimMin = 0;
		ballMachineControl.ballSidelineAimMax = 1.5f;
		ballMachineControl.ballDepthAimMin = 8;
		ballMachineControl.ballDepthAimMax = 10;
		ballMachineControl.ballSpeedIndex = 0;
		ballMachineControl.ballShotIndex = 0;
		ballMachineControl.alternateSides = true;
		ballMachineControl.forceForehand = false;
		ballMachineControl.forceBackhand = false;
		ballMachineControl.randomShots = false;
		ballMachineFSM = ballMachineControl.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		ballMachineFSM.Fsm.Event("getBallInterval");
		showMatchControls ();
		ballMachineFSM.Fsm.Event("startBallMachine");
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;
		bounceCount = 0;
		pointOn = false;
		trainingOn = true;
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
	}
	
	
	/// <summary>
	/// Same as startTraining1011 except for the 4.5 timing.
	/// </summary>
	public virtual void startTraining1018(){
		ballMachineControl = GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript)) as ballMachineScript;
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 4.5f;
		ballMachineControl.ballSidelineAimMin = 0;
		ballMachineControl.ballSidelineAimMax = 1.5f;
		ballMachineControl.ballDepthAimMin = 8;
		ballMachineControl.ballDepthAimMax = 10;
		ballMachineControl.ballSpeedIndex = 0;
		ballMachineControl.ballShotIndex = 0;
		ballMachineControl.alternateSides = true;
		ballMachineControl.forceForehand = false;
		ballMachineControl.forceBackhand = false;
		ballMachineControl.randomShots = false;
		ballMachineFSM = ballMachineControl.GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		ballMachineFSM.Fsm.Event("getBallInterval");
		showMatchControls ();
		ballMachineFSM.Fsm.Event("startBallMachine");
		isPlayerTurn = true;
		aiStrokeScript.isAIturn = false;
		bounceCount = 0;
		pointOn = false;
		trainingOn = true;
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn = true;
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
	}
}
