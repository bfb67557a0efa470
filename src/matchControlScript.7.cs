/*
 * Configures and resets ball-machine tennis drills and handles the end of each drill, then builds
 * a localized score line and saves match statistics. Each startTraining method finds the tagged
 * ball machine, writes its aim, pace and shot settings, caches its PlayMaker FSM and sends events
 * to it. The drills then either feed balls continuously with startBallMachine or one ball at a
 * time with singleShot, where a reset coroutine fires each later ball. trainingPassed and
 * trainingFailed stop whichever controller the current matchIndex uses and reuse the cached
 * ballMachineFSM. saveScore writes the game counts that getMatchSummary reads back to fill
 * pointsString.
 */
using UnityEngine;
using System.Collections;
using HutongGames.PlayMaker;

public partial class matchControlScript : MonoBehaviour {
	
	//training mode 1015
	public void startTraining1015() {
		
		// A GameObject tagged "ballMachine" must exist in the scene, or GetComponent is called on
		// null and throws; the lookup is repeated on every drill start.
		ballMachineControl = (ballMachineScript)GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript));	
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 4.500000f; // between 4 - 5 depending on court half 
		ballMachineControl.ballSidelineAimMin = 2f; // min sideline direction
		ballMachineControl.ballSidelineAimMax = 3f; // max sideline direction
		ballMachineControl.ballDepthAimMin = 8.0f; // min depth (court half)
		ballMachineControl.ballDepthAimMax = 10.0f; // max depth (court half)
		ballMachineControl.ballSpeedIndex = 0; // normal pace
		ballMachineControl.ballShotIndex = 0; // flat	
		ballMachineControl.alternateSides = true; // shots alternae between forehand and backhand
		ballMachineControl.forceForehand = false; // no forehand
		ballMachineControl.forceBackhand = false; // no backhand
		ballMachineControl.randomShots = false; // turn off 
		
		// The FSM is read from the ball machine's own GameObject and cached in ballMachineFSM, so
		// the reset coroutines and trainingPassed/trainingFailed can only use it after one of
		// these start methods has run.
		ballMachineFSM = (PlayMakerFSM)ballMachineControl.GetComponent(typeof(PlayMakerFSM));		
		// getBallInterval is sent only after ballTiming and the aim fields are assigned, so if the
		// FSM reads those fields on this event it gets this drill's values.
		ballMachineFSM.Fsm.Event("getBallInterval");		
		showMatchControls();		
		// This drill feeds balls continuously; the drop-shot and lob drills below send singleShot
		// instead.
		ballMachineFSM.Fsm.Event("startBallMachine");
		
		// The match-level pointOn and the locomotion pointOn are cleared while the stroke script's
		// pointOn is set true; these are separate fields, so each one is set explicitly.
		isPlayerTurn=true;	
		aiStrokeScript.isAIturn = false;
		bounceCount=0;
		pointOn=false;
		trainingOn=true;	
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn=true;  
		playerStrokeScript.needPassingShot = true;
		
		// All four serve containers are hidden because a drill rally starts from the ball machine,
		// not from a serve.
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);		
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		
		// The hit counter starts from zero for each drill.
		numHits = 0;
		
	}
	
	//training mode 1016	
	public void startTraining1016() {
		
		ballMachineControl = (ballMachineScript)GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript));
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 4.500000f;      // between 4 - 5 depending on court half
		ballMachineControl.ballSidelineAimMin = 1f; // min sideline direction
		ballMachineControl.ballSidelineAimMax = 2f; // max sideline direction
		// A depth band of 1.5 to 2 with shot index 2 keeps every ball short for the drop-shot
		// drill.
		ballMachineControl.ballDepthAimMin = 1.5f;  // min depth (court half)
		ballMachineControl.ballDepthAimMax = 2f;    // max depth (court half)
		ballMachineControl.ballSpeedIndex = 0; // normal pace
		ballMachineControl.ballShotIndex = 2; // drop 	
		ballMachineControl.alternateSides = true; // shots alternae between forehand and backhand
		ballMachineControl.forceForehand = false; // no forehand
		ballMachineControl.forceBackhand = false; // no backhand
		ballMachineControl.randomShots = false; // turn off 

		ballMachineFSM = (PlayMakerFSM)ballMachineControl.GetComponent(typeof(PlayMakerFSM));		
		ballMachineFSM.Fsm.Event("getBallInterval");		
		showMatchControls();		
		// Only one ball is fired here; resetDropshotTraining fires each following ball.
		ballMachineFSM.Fsm.Event("singleShot");
		isPlayerTurn=true;		
		aiStrokeScript.isAIturn = false;				
		bounceCount=0;
		pointOn=false;
		trainingOn=true;	
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn=true;  
		playerStrokeScript.needPassingShot = true;		
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);		
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
		
	}
	
	//reset on dropshot training
	public IEnumerator resetDropshotTraining() {
		
		// For any other matchIndex no yield is reached, so the coroutine ends on its first step
		// and nothing is reset.
		if (matchIndex==1016) {
			playerStrokeScript.allowLocomotionControl();
			// forceNormalIdle is started as its own coroutine and is not awaited, so it runs
			// alongside the steps below.
			StartCoroutine(playerStrokeScript.forceNormalIdle());		
			playerStrokeScript.idlePlayer();
			playerLocomotionScript.returningIdle = true;
			playerStrokeScript.renderPlayer();
			// The next ball comes two seconds after the player is returned to idle and rendered.
			yield return new WaitForSeconds(2);
			// From here the start-of-drill state from startTraining1016 is repeated, apart from
			// the machine settings, which stay as they were.
			ballMachineFSM.Fsm.Event("singleShot");
			isPlayerTurn=true;		
			aiStrokeScript.isAIturn = false;				
			bounceCount=0;
			pointOn=false;
			trainingOn=true;	
			playerLocomotionScript.pointOn = false;
			playerStrokeScript.pointOn=true;  
			playerStrokeScript.needPassingShot = true;		
			serveContainerDeuce0.SetActive(false);
			serveContainerAd0.SetActive(false);		
			serveContainerDeuce1.SetActive(false);
			serveContainerAd1.SetActive(false);
			numHits = 0;
		}
		
	}
	
	//training mode 1017
	public void startTraining1017() {
		
		ballMachineControl = (ballMachineScript)GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript));
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 4.500000f;        // between 4 - 5 depending on court half
		ballMachineControl.ballSidelineAimMin = 1f;   // min sideline direction
		ballMachineControl.ballSidelineAimMax = 2f;   // max sideline direction
		// With min and max both 10, every lob lands at the same depth.
		ballMachineControl.ballDepthAimMin = 10f;     // min depth (court half)
		ballMachineControl.ballDepthAimMax = 10f;     // max depth (court half)
		ballMachineControl.ballSpeedIndex = 0;        // normal pace
		ballMachineControl.ballShotIndex = 1;         // lob 	
		ballMachineControl.alternateSides = false;    // shots don't alternate between forehand and backhand
		// Because alternateSides is false and forceForehand is true, each lob is sent to the
		// forehand side.
		ballMachineControl.forceForehand = true;      // forehand only
		ballMachineControl.forceBackhand = false;     // no backhand
		ballMachineControl.randomShots = false;       // turn off 

		ballMachineFSM = (PlayMakerFSM)ballMachineControl.GetComponent(typeof(PlayMakerFSM));		
		ballMachineFSM.Fsm.Event("getBallInterval");		
		showMatchControls();		
		ballMachineFSM.Fsm.Event("singleShot");
		isPlayerTurn=true;		
		aiStrokeScript.isAIturn = false;				
		bounceCount=0;
		pointOn=false;
		trainingOn=true;	
		playerLocomotionScript.pointOn = false;
		playerStrokeScript.pointOn=true;  
		playerStrokeScript.needPassingShot = true;		
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);		
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
		
	}
	
	//reset on overhead training
	public IEnumerator resetOverheadTraining() {
		
		// Both the lob drill and mode 1020 use this reset, so a change here affects both drills.
		if (matchIndex==1017 || matchIndex==1020) {
			playerStrokeScript.allowLocomotionControl();
			StartCoroutine(playerStrokeScript.forceNormalIdle());		
			playerStrokeScript.idlePlayer();
			playerLocomotionScript.returningIdle = true;
			playerStrokeScript.renderPlayer();
			// As in the drop-shot reset, the next single ball is fired two seconds after the
			// player is idled.
			yield return new WaitForSeconds(2);
			ballMachineFSM.Fsm.Event("singleShot");
			isPlayerTurn=true;		
			aiStrokeScript.isAIturn = false;				
			bounceCount=0;
			pointOn=false;
			trainingOn=true;	
			playerLocomotionScript.pointOn = false;
			playerStrokeScript.pointOn=true;  
			playerStrokeScript.needPassingShot = true;		
			serveContainerDeuce0.SetActive(false);
			serveContainerAd0.SetActive(false);		
			serveContainerDeuce1.SetActive(false);
			serveContainerAd1.SetActive(false);
			numHits = 0;
		}		
		
	}		
	
	//training mode 1014
	public void startTraining1014() {
		
		ballMachineControl = (ballMachineScript)GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript));
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 4.500000f;        // between 4 - 5 depending on court half
		// A sideline range of 0 to 4 is the widest spread of any drill in this file, paired with a
		// narrow depth band of 6 to 6.4.
		ballMachineControl.ballSidelineAimMin = 0;        // min sideline direction
		ballMachineControl.ballSidelineAimMax = 4;        // max sideline direction
		ballMachineControl.ballDepthAimMin = 6f;          // min depth (court half)
		ballMachineControl.ballDepthAimMax = 6.4f;        // max depth (court half)
		ballMachineControl.ballSpeedIndex = 2;            // fast	
		ballMachineControl.ballShotIndex = 0;             // flat
		// courtHalfIndex is set only in this drill; the others leave whatever value it already
		// holds.
		ballMachineControl.courtHalfIndex = 0;          // close	
		ballMachineControl.alternateSides = false;        // shots don't alternate between forehand and backhand
		ballMachineControl.forceForehand = false;         // no forehand
		ballMachineControl.forceBackhand = false;         // no backhand
		ballMachineControl.randomShots = false;           // turn off 

		ballMachineFSM = (PlayMakerFSM)ballMachineControl.GetComponent(typeof(PlayMakerFSM));		
		ballMachineFSM.Fsm.Event("getBallInterval");		
		showMatchControls();		
		ballMachineFSM.Fsm.Event("startBallMachine");		
		isPlayerTurn=true;		
		aiStrokeScript.isAIturn = false;				
		bounceCount=0;
		pointOn=false;
		trainingOn=true;	
		playerLocomotionScript.pointOn = false;
		// Unlike drills 1015, 1016 and 1017, this drill does not set needPassingShot, so it keeps
		// its previous value.
		playerStrokeScript.pointOn=true;
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);		
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
		
	}
		
	//training mode 1019
	public void startTraining1019() {
		
		ballMachineControl = (ballMachineScript)GameObject.FindWithTag("ballMachine").GetComponent(typeof(ballMachineScript));
		ballMachineControl.getPlayerTransform();
		ballMachineControl.ballTiming = 4.500000f;   // between 4 - 5 depending on court half
		ballMachineControl.ballSidelineAimMin = 1.5f;  // min sideline direction
		ballMachineControl.ballSidelineAimMax = 2.5f;   // max sideline direction
		ballMachineControl.ballDepthAimMin = 6;     // min depth (court half)
		// A depth band of 6 to 10 gives the widest depth spread of these drills.
		ballMachineControl.ballDepthAimMax = 10;     // max depth (court half)
		ballMachineControl.ballSpeedIndex = 0;   // normal pace
		ballMachineControl.ballShotIndex = 0;    // flat	
		ballMachineControl.alternateSides = true;   // shots alternae between forehand and backhand
		ballMachineControl.forceForehand = false;   // no forehand
		ballMachineControl.forceBackhand = false;   // no backhand
		ballMachineControl.randomShots = false;   // turn off 

		ballMachineFSM = (PlayMakerFSM)ballMachineControl.GetComponent(typeof(PlayMakerFSM));		
		ballMachineFSM.Fsm.Event("getBallInterval");		
		showMatchControls();		
		ballMachineFSM.Fsm.Event("startBallMachine");
		
		isPlayerTurn=true;		
		aiStrokeScript.isAIturn = false;				
		bounceCount=0;
		pointOn=false;
		trainingOn=true;	
		playerLocomotionScript.pointOn = false;
		// needPassingShot is not set here either, so its earlier value carries over.
		playerStrokeScript.pointOn=true;
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);		
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		numHits = 0;
		
	}
	
	//run when the specific training is completed
	public void trainingPassed() {
		
		// Controls are hidden first, for every drill, before any drill-specific shutdown.
		StartCoroutine(hideAllOnscreenControls());

		// Modes 1007 and 1008 are run by setupTrainingFSM and serve mode, not the ball machine;
		// every other mode sends stopBallMachine to the cached FSM.
		if (matchIndex==1007 || matchIndex==1008) {
		
			trainingOn=false;
			setupTrainingFSM.Fsm.Event("cancel");
			playerStrokeScript.idlePlayer();
			playerServeScript.disableServeMode();
			
		} else {

			ballMachineFSM.Fsm.Event("stopBallMachine");
			
		}
		
		// The single-shot drills get both shutdowns: the ball machine has already been stopped
		// above, and here the setup FSM is cancelled and the player idled as well.
		if (matchIndex==1016 || matchIndex==1017 || matchIndex==1020) {
			
			trainingOn=false;
			setupTrainingFSM.Fsm.Event("cancel");
			playerStrokeScript.idlePlayer();
			
		}
	
		// The reaction is triggered last, after trainingOn and the FSMs have been updated.
		playerStrokeScript.trainingPassedReaction();		
		
	}
	
	//run when the specific training is failed
	public void trainingFailed() {
		
		// Mirrors trainingPassed step for step; only the final reaction differs.
		StartCoroutine(hideAllOnscreenControls());
		
		if (matchIndex==1007 || matchIndex==1008) {
		
			trainingOn=false;
			setupTrainingFSM.Fsm.Event("cancel");
			playerStrokeScript.idlePlayer();
			playerServeScript.disableServeMode();
			
		} else {

			ballMachineFSM.Fsm.Event("stopBallMachine");
			
		}
		
		// Mode 1020 is included here because it uses the same single-shot reset as the lob drill.
		if (matchIndex==1016 || matchIndex==1017  || matchIndex==1020) {
			
			trainingOn=false;
			setupTrainingFSM.Fsm.Event("cancel");
			playerStrokeScript.idlePlayer();
			
		}
		
		playerStrokeScript.trainingFailedReaction();
		
	}
	
	//determine winner and display a match summary
	public void getMatchSummary() {
		
		 // These keys are written by saveScore; a missing key reads as 0, so with no saved match
		 // the result is a 0-0 tie.
		 int aiGames = PlayerPrefs.GetInt("player1_aiGames");   
		 int playerGames = PlayerPrefs.GetInt("player1_playerGames");
		 // winner stays null only when the games are equal, and that branch never reads it.
		 string winner=null;
		 int winnerScore=0;
		 int loserScore=0;
		 
		 if (aiGames>playerGames) {
			winner = aiNameString;
			winnerScore = aiGames;
			loserScore = playerGames;
		 }
		 
		 if (aiGames<playerGames) {
			winner = playerNameString;	
			winnerScore = playerGames;
			loserScore = aiGames;
		 }
		
		// For example, with 3 games each and Language "English", pointsString becomes "The score
		// is tied at 3-3."; with an unlisted language, pointsString keeps its previous value.
		if (aiGames==playerGames) {
			if (PlayerPrefs.GetString("Language")=="English") 
				pointsString = ("The score is tied at "+playerGames+"-"+aiGames+ ".");
			else if (PlayerPrefs.GetString("Language")=="French") 
				pointsString = ("Le score est à égalité "+playerGames+"-"+aiGames+ ".");
			else if (PlayerPrefs.GetString("Language")=="Italian") 
				pointsString = ("Il punteggio è di "+playerGames+"-"+aiGames+ " pari.");
			else if (PlayerPrefs.GetString("Language")=="Spanish") 
				pointsString = ("El resultado es empate "+playerGames+"-"+aiGames+ ".");
			else if (PlayerPrefs.GetString("Language")=="German") 
				pointsString = ("Es steht unentschieden mit "+playerGames+"-"+aiGames+ ".");
			else if (PlayerPrefs.GetString("Language")=="Japanese") 
				pointsString = ("得点は"+playerGames+"-"+aiGames+ "の引き分けです。");
			else if (PlayerPrefs.GetString("Language")=="Korean") 
				pointsString = ("점수는 "+playerGames+"-"+aiGames+ "로 동점입니다.");
			else if (PlayerPrefs.GetString("Language")=="Chinese") 
				pointsString = (playerGames+"-"+aiGames+ "平分。");
			else if (PlayerPrefs.GetString("Language")=="Arabic") 
				pointsString = ("."+playerGames+"-"+aiGames+" النتيجة تعادل");
			else if (PlayerPrefs.GetString("Language")=="Russian") 
				pointsString = ("Счет ничейный"+playerGames+"-"+aiGames+ ".");
		} else {
			// For example, with player 4 and AI 2, winner is playerNameString and English gives
			// "<name> is winning 4-2."; with an unlisted language, pointsString is just the
			// winner's name.
			pointsString = winner;
			if (PlayerPrefs.GetString("Language")=="English")
				pointsString = (pointsString+ " is winning "+winnerScore+"-"+loserScore+ ".");
			else if (PlayerPrefs.GetString("Language")=="French")
				pointsString = (pointsString+" gagne "+winnerScore+"-"+loserScore+ ".");
			else if (PlayerPrefs.GetString("Language")=="Italian")
				pointsString = (pointsString+" vince "+winnerScore+"-"+loserScore+ ".");
			else if (PlayerPrefs.GetString("Language")=="Spanish")
				pointsString = (pointsString+" gana "+winnerScore+"-"+loserScore+".");
			else if (PlayerPrefs.GetString("Language")=="German")
				pointsString = (pointsString+" gewinnt "+winnerScore+"-"+loserScore+".");
			else if (PlayerPrefs.GetString("Language")=="Japanese")
				pointsString = (pointsString+" が"+winnerScore+"-"+loserScore+ "でリードしています。");
			else if (PlayerPrefs.GetString("Language")=="Korean")
				pointsString = (pointsString+" 님이 "+winnerScore+"-"+loserScore+ "로 이기고 있습니다.");
			else if (PlayerPrefs.GetString("Language")=="Chinese")
				pointsString = (pointsString+" 以"+winnerScore+"-"+loserScore+ "获胜。");
			else if (PlayerPrefs.GetString("Language")=="Arabic")
				pointsString = ("."+loserScore+"-"+winnerScore+" يفوز " + pointsString);
			else if (PlayerPrefs.GetString("Language")=="Russian")
				pointsString = (pointsString+" выигрывает "+winnerScore+"-"+loserScore+".");
		}	
		 
	}
	
	//save score and player progress
	public IEnumerator saveScore() {
		
		// Yielding one frame delays the writes, so counters changed later in the same frame are
		// included in what is saved.
		yield return null;
		
		// These two keys are the ones getMatchSummary reads back to decide the leader.
		PlayerPrefs.SetInt("player1_playerGames", gamesPlayer);
		PlayerPrefs.SetInt("player1_aiGames", gamesAI);	
		PlayerPrefs.SetInt("acesAI",acesAI);
		PlayerPrefs.SetInt("acesPlayer",acesPlayer);
		PlayerPrefs.SetInt("doubleFaultsAI",doubleFaultsAI);
		PlayerPrefs.SetInt("doubleFaultsPlayer",doubleFaultsPlayer);
		// The first-serve statistics are stored as floats and the other statistics as ints, so any
		// reader must use the matching PlayerPrefs getter.
		PlayerPrefs.SetFloat("firstServePointsAI",firstServePointsAI);
		PlayerPrefs.SetFloat("firstServePointsPlayer",firstServePointsPlayer);
		PlayerPrefs.SetFloat("firstServePointsWonAI",firstServePointsWonAI);
		PlayerPrefs.SetFloat("firstServePointsWonPlayer",firstServePointsWonPlayer);
		PlayerPrefs.SetInt("netPointsWonAI",netPointsWonAI);
		PlayerPrefs.SetInt("netPointsWonPlayer",netPointsWonPlayer);
		PlayerPrefs.SetInt("winnerAI",winnerAI);
		PlayerPrefs.SetInt("winnerPlayer",winnerPlayer);
		PlayerPrefs.SetInt("unforcedErrorAI",unforcedErrorAI);
		PlayerPrefs.SetInt("unforcedErrorPlayer",unforcedErrorPlayer);
		
	}
	
}
