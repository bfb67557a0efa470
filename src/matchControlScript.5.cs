/*
 * Runs the in-match control surface of matchControlScript. It fills the end-of-match stats screen
 * with localized result and reward text and stat counters, refreshes the scoreboard FSMs, and
 * works out the serving side and serve box from point and game totals. It also spawns bounce skid
 * marks, pauses and resumes play through Time.timeScale and panel visibility, and applies camera,
 * ball-size and graphics choices. Language comes from the PlayerPrefs key "Language", and camera,
 * ball and graphics choices are saved under "cameraPref", "ballSize" and "graphicsPref". pauseGame
 * and unpauseGame toggle the same panels in opposite directions, so changes to one usually need a
 * matching change in the other.
 */
using UnityEngine;
using System.Collections;

public partial class matchControlScript : MonoBehaviour
{
	/// <summary>
	/// Builds the result screen in three stages: the localized result line, then an optional reward
	/// message, then the raw stat counters. The upsell ad and challenge are hidden first so they do
	/// not cover the screen. If "Language" matches none of the ten strings, finalScoreLabel keeps
	/// whatever text it already had.
	/// </summary>
	public virtual void showStats()
	{
		upsellAd.SetActive(false);
		disableChallenge();
		if (playerWins)
		{
			if (PlayerPrefs.GetString("Language") == "English")
			{
				// The winner's name and games always come first. For example, "Ann", "Bot", 6 and
				// 4 give "Ann def. Bot 6-4". Once the left side is a string, + concatenates the
				// ints as text.
				finalScoreLabel.text = playerNameString + " def. " + aiNameString + " " + gamesPlayer + "-" + gamesAI.ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "French")
			{
				finalScoreLabel.text = playerNameString + " a battu " + aiNameString + " " + gamesPlayer + "-" + gamesAI.ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Italian")
			{
				finalScoreLabel.text = playerNameString + " ha sconfitto " + aiNameString + " " + gamesPlayer + "-" + gamesAI.ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Spanish")
			{
				finalScoreLabel.text = playerNameString + " le ha ganado a " + aiNameString + " " + gamesPlayer + "-" + gamesAI.ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "German")
			{
				finalScoreLabel.text = playerNameString + " besiegte " + aiNameString + " " + gamesPlayer + "-" + gamesAI.ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Japanese")
			{
				// The Japanese, Korean and Chinese lines use their own word order and have no
				// spaces around names. The Chinese line puts the score before the verb, as in
				// "Ann以6-4打败Bot".
				finalScoreLabel.text = playerNameString + "が" + aiNameString + "を" + gamesPlayer + "-" + gamesAI + "で破りました。";
			}	
			else if (PlayerPrefs.GetString("Language") == "Korean")
			{
				finalScoreLabel.text = playerNameString + "님이 " + aiNameString + "를 " + gamesPlayer + "-" + gamesAI + "로 이겼습니다.";
			}
			else if (PlayerPrefs.GetString("Language") == "Chinese")
			{
				finalScoreLabel.text = playerNameString + "以" + gamesPlayer + "-" + gamesAI + "打败" + aiNameString;
			}
			else if (PlayerPrefs.GetString("Language") == "Arabic")
			{
				finalScoreLabel.text = playerNameString + " هزم " + aiNameString + " " + gamesPlayer + "-" + gamesAI.ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Russian")
			{
				finalScoreLabel.text = playerNameString + " победил " + aiNameString + " " + gamesPlayer + "-" + gamesAI.ToString();
			}
		}
		else
		{
			// Any non-win lands here, and the branch mirrors the win case with the AI name and AI
			// games first, so the score still reads winner-first, as in "Bot def. Ann 6-3".
			if (PlayerPrefs.GetString("Language") == "English")
			{
				finalScoreLabel.text = aiNameString + " def. " + playerNameString + " " + gamesAI + "-" + gamesPlayer.ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "French")
			{
				finalScoreLabel.text = aiNameString + " a battu " + playerNameString + " " + gamesAI + "-" + gamesPlayer.ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Italian")
			{
				finalScoreLabel.text = aiNameString + " ha sconfitto " + playerNameString + " " + gamesAI + "-" + gamesPlayer.ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Spanish")
			{
				finalScoreLabel.text = aiNameString + " le ha ganado a " + playerNameString + " " + gamesAI + "-" + gamesPlayer.ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "German")
			{
				finalScoreLabel.text = aiNameString + " besiegte " + playerNameString + " " + gamesAI + "-" + gamesPlayer.ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Japanese")
			{
				finalScoreLabel.text = aiNameString + "が" + playerNameString + "を" + gamesAI + "-" + gamesPlayer + "で破りました。";
			}	
			else if (PlayerPrefs.GetString("Language") == "Korean")
			{
				finalScoreLabel.text = aiNameString + "님이 " + playerNameString + "를 " + gamesAI + "-" + gamesPlayer + "로 이겼습니다.";
			}
			else if (PlayerPrefs.GetString("Language") == "Chinese")
			{
				finalScoreLabel.text = aiNameString + "以" + gamesAI + "-" + gamesPlayer + "打败" + playerNameString;
			}
			else if (PlayerPrefs.GetString("Language") == "Arabic")
			{
				finalScoreLabel.text = aiNameString + " هزم " + playerNameString + " " + gamesAI + "-" + gamesPlayer.ToString();
			}
			else if (PlayerPrefs.GetString("Language") == "Russian")
			{
				finalScoreLabel.text = aiNameString + " победил " + playerNameString + " " + gamesAI + "-" + gamesPlayer.ToString();
			}
		}
		
		// rewText stays empty in this method, so each reward label is just the localized message.
		var rewText = string.Empty;
		// Rewards are checked in priority order: quick match, then lob, then dropshot. Only the
		// first flag that is set produces a message and the "reward" audio event. The event fires
		// even when no language branch matches.
		if (newQuickMatchUnlocked)
		{
			audioFSM.Fsm.Event("reward");
			if (PlayerPrefs.GetString("Language") == "English")
			{
				rewardLabel.text = rewText + "New quick match unlocked!";
			}
			else if (PlayerPrefs.GetString("Language") == "French")
			{
				rewardLabel.text = rewText + "Un nouveau match de tennis est déverrouillé.";
			}
			else if (PlayerPrefs.GetString("Language") == "Italian")
			{
				rewardLabel.text = rewText + "Un nuovo incontro di tennis è sbloccato.";
			}
			else if (PlayerPrefs.GetString("Language") == "Spanish")
			{
				rewardLabel.text = rewText + "Un nuevo partido de tenis está desbloqueado.";
			}
			else if (PlayerPrefs.GetString("Language") == "German")
			{
				rewardLabel.text = rewText + "Ein neues Spiel wird entriegelt.";
			}
			else if (PlayerPrefs.GetString("Language") == "Japanese")
			{
				rewardLabel.text = rewText + "新しいゲームがリリース.";
			}	
			else if (PlayerPrefs.GetString("Language") == "Korean")
			{
				rewardLabel.text = rewText + "새로운 테니스 경기의 잠금이 해제됩니다.";
			}
			else if (PlayerPrefs.GetString("Language") == "Chinese")
			{
				rewardLabel.text = rewText + "一个新的网球比赛被解锁。";
			}
			else if (PlayerPrefs.GetString("Language") == "Arabic")
			{
				rewardLabel.text = rewText + "مباراة جديدة فتحت.";
			}
			else if (PlayerPrefs.GetString("Language") == "Russian")
			{
				rewardLabel.text = rewText + "Новый теннисный матч разблокирован.";
			}			
		}
		else if (lobUnlocked)
		{
			if (PlayerPrefs.GetString("Language") == "English")
			{
				rewardLabel.text = rewText + "A new shot is available. Double-tap T to hit a lob.";
			}
			else if (PlayerPrefs.GetString("Language") == "French")
			{
				rewardLabel.text = rewText + "Un nouveau coup est disponible. Appuyez deux fois T pour effectuer un lob.";
			}
			else if (PlayerPrefs.GetString("Language") == "Italian")
			{
				rewardLabel.text = rewText + "Nuovo tiro disponibile. Tocca due volte T per eseguire un pallonetto.";
			}
			else if (PlayerPrefs.GetString("Language") == "Spanish")
			{
				rewardLabel.text = rewText + "Hay un tiro nuevo disponible. Toca T dos veces para lanzar un globo.";
			}
			else if (PlayerPrefs.GetString("Language") == "German")
			{
				rewardLabel.text = rewText + "Ein neuer Versuch ist verfügbar. Tippe T zweimal an, um einen Lob zu spielen.";
			}
			else if (PlayerPrefs.GetString("Language") == "Japanese")
			{
				rewardLabel.text = rewText + "新しいショットがご利用できます。 Tをダブルタップしてロブを打つ。";
			}	
			else if (PlayerPrefs.GetString("Language") == "Korean")
			{
				rewardLabel.text = rewText + "새로운 샷이 가능합니다. T를 두 번 탭하여 로브를 치세요.";
			}
			else if (PlayerPrefs.GetString("Language") == "Chinese")
			{
				rewardLabel.text = rewText + "有一次新击球。双击T可打一个吊高球";
			}
			else if (PlayerPrefs.GetString("Language") == "Arabic")
			{
				rewardLabel.text = rewText + "اضغط ضغطًا مزدوجًا على T لإطلاق ضربة مقوسة. تتوفر ضربة جديدة";
			}
			else if (PlayerPrefs.GetString("Language") == "Russian")
			{
				rewardLabel.text = rewText + "Доступен новый удар. Коснитесь дважды T, чтобы сделать свечу.";
			}			
			audioFSM.Fsm.Event("reward");
		}
		else if (dropshotUnlocked)
		{
			if (PlayerPrefs.GetString("Language") == "English")
			{
				rewardLabel.text = rewText + "A new shot is available. Double-tap S to hit a dropshot.";
			}
			else if (PlayerPrefs.GetString("Language") == "French")
			{
				rewardLabel.text = rewText + "Un nouveau coup est disponible. Appuyez deux fois S pour effectuer un amorti.";
			}
			else if (PlayerPrefs.GetString("Language") == "Italian")
			{
				rewardLabel.text = rewText + "Nuovo tiro disponibile. Tocca due volte S per eseguire una palla corta.";
			}
			else if (PlayerPrefs.GetString("Language") == "Spanish")
			{
				rewardLabel.text = rewText + "Hay un tiro nuevo disponible. Toca S dos veces para lanzar una dejada.";
			}
			else if (PlayerPrefs.GetString("Language") == "German")
			{
				rewardLabel.text = rewText + "Ein neuer Versuch ist verfügbar. Tippe S zweimal an, um einen Stoppball zu spielen.";
			}
			else if (PlayerPrefs.GetString("Language") == "Japanese")
			{
				rewardLabel.text = rewText + "新しいショットがご利用できます。Sをダブルタップしてドロップショットを打つ。";
			}	
			else if (PlayerPrefs.GetString("Language") == "Korean")
			{
				rewardLabel.text = rewText + "새로운 샷이 가능합니다. S를 두 번 탭하여 드롭샷을 치세요.";
			}
			else if (PlayerPrefs.GetString("Language") == "Chinese")
			{
				rewardLabel.text = rewText + "有一次新击球。双击S可打一个吊小球。";
			}
			else if (PlayerPrefs.GetString("Language") == "Arabic")
			{
				rewardLabel.text = rewText + "اضغط ضغطًا مزدوجًا على S لإطلاق ضربة قصيرة. تتوفر ضربة جديدة";
			}
			else if (PlayerPrefs.GetString("Language") == "Russian")
			{
				rewardLabel.text = rewText + "Доступен новый удар. Коснитесь дважды S, чтобы  сделать укорченный удар.";
			}			
			audioFSM.Fsm.Event("reward");
		}
		else
		{
			// Clearing the label here means a reward message left from an earlier display is not
			// shown for a match without a reward.
			rewardLabel.text = string.Empty;
		}
		nameAIlabel.text = aiNameString;
		namePlayerLabel.text = playerNameString;
		
		acesAIlabel.text = acesAI.ToString();
		acesPlayerLabel.text = acesPlayer.ToString();
		doubleFaultAIlabel.text = doubleFaultsAI.ToString();
		doubleFaultPlayerLabel.text = doubleFaultsPlayer.ToString();
		
		// The zero check avoids dividing by zero when a side never had a first-serve point, and
		// shows 0% instead. For example, 7 won of 10 gives 70.
		if (firstServePointsAI == 0)
		{
			firstServePercentAI = 0;
		}
		else
		{
			firstServePercentAI = Mathf.Round((100 * firstServePointsWonAI) / (firstServePointsAI));
		}
		
		if (firstServePointsPlayer == 0)
		{
			firstServePercentPlayer = 0;
		}
		else
		{
			firstServePercentPlayer = Mathf.Round((100 * firstServePointsWonPlayer) / (firstServePointsPlayer));
		}
		
		// Appends a percent sign, so 70 is shown as "70%".
		firstServePercAIlabel.text = firstServePercentAI + "%";
		firstServePercPlayerLabel.text = firstServePercentPlayer + "%";
		
		netPointsWonAIlabel.text = netPointsWonAI.ToString();
		netPointsWonPlayerLabel.text = netPointsWonPlayer.ToString();
		winnersAIlabel.text = winnerAI.ToString();
		winnersPlayerLabel.text = winnerPlayer.ToString();
		unforcedErrorsAIlabel.text = unforcedErrorAI.ToString();
		unforcedErrorsPlayerLabel.text = unforcedErrorPlayer.ToString();
	}
	
	/// <summary>
	/// Pushes the event named by updateLabel to the six scoreboard FSMs, covering game score, point
	/// score and the serving marker for each side. Call it after any change to scores or server so
	/// the labels catch up.
	/// </summary>
	public virtual void updateScoreBoard()
	{
		//fsm variables are updated
		aiGameScoreFSM.Fsm.Event(updateLabel);
		aiPointScoreFSM.Fsm.Event(updateLabel);
		isAIservingFSM.Fsm.Event(updateLabel);
		playerGameScoreFSM.Fsm.Event(updateLabel);
		playerPointScoreFSM.Fsm.Event(updateLabel);
		isPlayerServingFSM.Fsm.Event(updateLabel);
	}
	
	/// <summary>
	/// Does nothing unless pointOn is set. serveBoxIndex follows the parity of the combined
	/// internal points. For example, 3-1 gives 4, so box 0, and 2-1 gives 3, so box 1.
	/// </summary>
	public virtual void whoServes()
	{
		if (pointOn)
		{
			//whoServesIndex changes every two points
			var coin = internalPointsAI + internalPointsPlayer;
			if (coin % 2 == 0)
			{
				serveBoxIndex = 0;
			}
			else
			{
				serveBoxIndex = 1;
			}
			
			// Outside a tiebreak, the server follows the parity of total games. For example, 3-2
			// gives 5, so whoServesIndex is 1, and 4-2 gives 6, so it is 0.
			if (!isTiebreak)
			{
				var games = gamesPlayer + gamesAI;
				if (games % 2 == 0)
				{
					whoServesIndex = 0;
				}
				else
				{
					whoServesIndex = 1;
				}
			}
			else
			{
				// In a tiebreak the server toggles only on odd point totals. With this, the first
				// server takes one point and then the sides swap at totals 1, 3, 5 and so on. A
				// call made when serveIndex is not 0 or during a let leaves the server unchanged.
				if ((coin % 2 == 1) && (serveIndex == 0) && (!isLet))
				{
					whoServesIndex = whoServesIndex + 1;
				}
					
				// Wraps 2 back to 0, so the index alternates between 0 and 1.
				if (whoServesIndex > 1)
				{
					whoServesIndex = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Waits one frame, then spawns the "skidMarkPS" resource at the bounce x and z, just above the
	/// ground (y 0.02). The mark is shifted 0.1 along z, and the shift becomes -0.1 when the player
	/// stands at negative z. Each call overwrites skidMarkGO with the newest instance.
	/// </summary>
	public virtual IEnumerator createSkidMark()
	{
		yield return null;
		var offsetZ = 0.1f;
		if (playerTransform.position.z < 0)
		{
			offsetZ = -offsetZ;
		}
		skidMarkGO = (GameObject)Instantiate(Resources.Load("skidMarkPS"), new Vector3(bouncePosition.x, 0.02f, bouncePosition.z + offsetZ), Quaternion.Euler(0, 0, 0));
	}	

	/// <summary>
	/// Returns without any change when dontAllowPause is set. Footstep audio is paused by hand
	/// because setting timeScale to 0 freezes scaled time but does not stop audio that is already
	/// playing.
	/// </summary>
	public virtual void pauseGame()
	{
		if (!dontAllowPause)
		{
			gamePaused = true;
			playerLocomotionScript.pauseFootstepAudio();
			aiLocomotionScript.pauseFootstepAudio();
		
			Time.timeScale = 0;
		
			joystickControls.SetActive(false);
			pauseScreenPanel.SetActive(true);
			gameScreenPanel.SetActive(false);
			dummyControls.SetActive(false);
			// The challenge is hidden only if it was showing. unpauseGame re-activates
			// challengeParent whether or not it was showing.
			if (challengeShowing)
			{
				challengeParent.SetActive(false);
			}
			// The upsell ad is hidden only for a locked app with useUpsellAd on, which mirrors the
			// check that shows it again in unpauseGame.
			if (!isUnlockedApp && useUpsellAd)
			{
				upsellAd.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Does not check gamePaused or dontAllowPause. It always restores timeScale to 1, not to any
	/// earlier value, and always hides the dummy controls left from adjustControls.
	/// </summary>
	public virtual void unpauseGame()
	{
		gamePaused = false;
		Time.timeScale = 1;
		
		joystickControls.SetActive(true);
		pauseScreenPanel.SetActive(false);
		gameScreenPanel.SetActive(true);
		dummyControls.SetActive(false);
		// Runs after the joystick panel is re-activated, so sizing applies to the visible
		// controls.
		actualControlSize();
		challengeParent.SetActive(true);
		
		if (challengeShowing)
		{
			enableChallenge();
		}
		playerLocomotionScript.activateActualControls();
		// A matchIndex of 1000 hides the slice button. The check below also keeps the upsell ad
		// away for that index and anything above it.
		if (matchIndex == 1000)
		{
			playerLocomotionScript.hideSliceButton();
		}
		playerLocomotionScript.unpauseFootstepAudio();
		aiLocomotionScript.unpauseFootstepAudio();
		if (!isUnlockedApp && useUpsellAd && matchIndex < 1000)
		{
			upsellAd.SetActive(true);
		}
	}
	
	/// <summary>
	/// Shows the dummy controls at their initial size for adjustment. adjustControlsDone only hides
	/// them again, while unpauseGame hides them and applies actualControlSize.
	/// </summary>
	public virtual void adjustControls()
	{
		dummyControls.SetActive(true);
		initialDummySize();
		playerLocomotionScript.activateDummyControls();
	}
	
	public virtual void adjustControlsDone()
	{
		dummyControls.SetActive(false);
	}
	
	/// <summary>
	/// Broadcasts to the main camera and all its children. DontRequireReceiver avoids an error when
	/// no component handles the message. The choice is stored as cameraPref 1, and cameraBehind
	/// stores 0.
	/// </summary>
	public virtual void cameraAbove()
	{
    	var MainCamera = GameObject.FindWithTag("MainCamera");
    	MainCamera.BroadcastMessage("setCameraAbove", SendMessageOptions.DontRequireReceiver);
    	PlayerPrefs.SetInt("cameraPref", 1);
	}
	
	public virtual void cameraBehind()
	{
    	var MainCamera = GameObject.FindWithTag("MainCamera");
    	MainCamera.BroadcastMessage("setCameraBehind", SendMessageOptions.DontRequireReceiver);
    	PlayerPrefs.SetInt("cameraPref", 0);
	}
	
	/// <summary>
	/// Only saves the choice and records the request by setting nextBallSizeIndex and
	/// switchBallSize. Nothing here resizes the ball itself. setSmallBall does the same with 0.
	/// </summary>
	public virtual void setLargeBall()
	{
		PlayerPrefs.SetInt("ballSize", 1);
		
		nextBallSizeIndex = 1;
		switchBallSize = true;
	}
	
	public virtual void setSmallBall()
	{
		PlayerPrefs.SetInt("ballSize", 0);
		
		nextBallSizeIndex = 0;
		switchBallSize = true;
	}
	
	/// <summary>
	/// The three graphics presets share the same steps: shadows on objects tagged "shadow" and the
	/// racquet, an LOD broadcast, resolution, physics step, saved preference, light intensity and
	/// frame rate. Every object tagged "shadow" and the "playerRacquet" object are expected to
	/// carry FS_ShadowSimple, because the result of the as-cast is used without a check.
	/// </summary>
	public virtual void graphicsMinimum()
	{
		var shadows = GameObject.FindGameObjectsWithTag("shadow");
		foreach (var shadow in shadows)
		{
			var script = shadow.GetComponent(typeof(FS_ShadowSimple)) as FS_ShadowSimple;
			script.enabled = false;
		}
		
		var racquetShadow = GameObject.FindWithTag("playerRacquet");
		var scriptRacquetShadow = racquetShadow.GetComponent(typeof(FS_ShadowSimple)) as FS_ShadowSimple;
		scriptRacquetShadow.enabled = false;
		
		var manageLODsGO = GameObject.FindGameObjectsWithTag("manageLODs");
		foreach (var manageLODs in manageLODsGO)
		{
			manageLODs.BroadcastMessage("lowLOD", SendMessageOptions.DontRequireReceiver);
		}
		
		// Renders at half the native size stored in PlayerPrefs. For example, 1920x1080 becomes
		// 960x540 in fullscreen at 60 Hz. The float product is truncated by the int cast.
		Screen.SetResolution((int)(PlayerPrefs.GetInt("nativeScreenWidth") * 0.5f), (int)(PlayerPrefs.GetInt("nativeScreenHeight") * 0.5f), true, 60);
		// Sets a 0.015 s physics step, about 66.7 fixed updates per second. The medium preset uses
		// the same value.
		Time.fixedDeltaTime = 0.02f * 0.75f;
		PlayerPrefs.SetInt("graphicsPref", 0);
		var lightScript = GameObject.FindWithTag("playerLight").GetComponent(typeof(Light)) as Light;
		lightScript.intensity = 1.9f;
		// This preset alone caps the frame rate at 30.
		Application.targetFrameRate = 30;
	}
	
	/// <summary>
	/// Matches the minimum preset for shadows, low LOD and physics step, but keeps the full native
	/// resolution and targets 60 fps. It saves graphicsPref as 1.
	/// </summary>
	public virtual void graphicsMedium()
	{
		var shadows = GameObject.FindGameObjectsWithTag("shadow");
		foreach (var shadow in shadows)
		{
			var script = shadow.GetComponent(typeof(FS_ShadowSimple)) as FS_ShadowSimple;
			script.enabled = false;
		}
		
		var racquetShadow = GameObject.FindWithTag("playerRacquet");
		var scriptRacquetShadow = racquetShadow.GetComponent(typeof(FS_ShadowSimple)) as FS_ShadowSimple;
		scriptRacquetShadow.enabled = false;
		
		var manageLODsGO = GameObject.FindGameObjectsWithTag("manageLODs");
		foreach (var manageLODs in manageLODsGO)
		{
			manageLODs.BroadcastMessage("lowLOD", SendMessageOptions.DontRequireReceiver);
		}
		
		Screen.SetResolution(PlayerPrefs.GetInt("nativeScreenWidth"), PlayerPrefs.GetInt("nativeScreenHeight"), true, 60);
		Time.fixedDeltaTime = 0.02f * 0.75f;
		PlayerPrefs.SetInt("graphicsPref", 1);
		var lightScript = GameObject.FindWithTag("playerLight").GetComponent(typeof(Light)) as Light;
		lightScript.intensity = 1.9f;
		Application.targetFrameRate = 60;
	}
	
	/// <summary>
	/// Turns shadows and high LOD on and uses a 0.01 s physics step, which is 100 fixed updates per
	/// second, at native resolution and 60 fps. It saves graphicsPref as 2.
	/// </summary>
	public virtual void graphicsMaximum()
	{
		var shadows = GameObject.FindGameObjectsWithTag("shadow");
		foreach (var shadow in shadows)
		{
			var script = shadow.GetComponent(typeof(FS_ShadowSimple)) as FS_ShadowSimple;
			script.enabled = true;
		}
		
		var racquetShadow = GameObject.FindWithTag("playerRacquet");
		var scriptRacquetShadow = racquetShadow.GetComponent(typeof(FS_ShadowSimple)) as FS_ShadowSimple;
		scriptRacquetShadow.enabled = true;
		
		var manageLODsGO = GameObject.FindGameObjectsWithTag("manageLODs");
		foreach (var manageLODs in manageLODsGO)
		{
			manageLODs.BroadcastMessage("highLOD", SendMessageOptions.DontRequireReceiver);
		}
		
		Screen.SetResolution(PlayerPrefs.GetInt("nativeScreenWidth"), PlayerPrefs.GetInt("nativeScreenHeight"), true, 60);
		Time.fixedDeltaTime = 0.01f;
		PlayerPrefs.SetInt("graphicsPref", 2);
		var lightScript = GameObject.FindWithTag("playerLight").GetComponent(typeof(Light)) as Light;
		lightScript.intensity = 1.9f;
		Application.targetFrameRate = 60;
	}
}
