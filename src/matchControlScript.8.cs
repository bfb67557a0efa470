/*
 * Handles the end of a match and the line-call challenge for a tennis match controller, and stores
 * results in PlayerPrefs. saveGame runs as a coroutine after a match has a winner. It unlocks
 * quick-match tiers and, in a career, moves the player's level, ranking, bracket and training
 * credits. It also picks new AI opponents, using RandomizeArray to shuffle the candidates. The
 * challenge methods replay the last point and read the replayed ball's landing. They then rewrite
 * the score from the "last…" snapshot fields through reCalcScore, which re-derives games, match
 * point, winner and server. The ad methods push layout changes to the camera and the tagged HUD
 * objects, and defer any change made during a challenge until showControlsAfterChallenge.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using HutongGames.PlayMaker;

public partial class matchControlScript : MonoBehaviour
{
	public IEnumerator saveGame()
	{
		// Waits one frame before reading or writing anything, so the win flags set on the frame
		// the match ended are final.
		yield return null;
		// Matches 1 to 4 raise the stored quick-match unlock to their own number on a win, but
		// never lower it. Winning match 2 when 3 is already stored changes nothing.
		if (matchIndex == 1) {
			if (playerWins && PlayerPrefs.GetInt("quickMatchUnlocked") < 1) {
				PlayerPrefs.SetInt("quickMatchUnlocked", 1);
				newQuickMatchUnlocked = true;
			}
		} else if (matchIndex == 2) {
			if (playerWins && PlayerPrefs.GetInt("quickMatchUnlocked") < 2) {
				PlayerPrefs.SetInt("quickMatchUnlocked", 2);
				newQuickMatchUnlocked = true;
			}
		} else if (matchIndex == 3) {
			if (playerWins && PlayerPrefs.GetInt("quickMatchUnlocked") < 3) {
				PlayerPrefs.SetInt("quickMatchUnlocked", 3);
				newQuickMatchUnlocked = true;
			}
		} else if (matchIndex == 4) {
			if (playerWins && PlayerPrefs.GetInt("quickMatchUnlocked") < 4) {
				PlayerPrefs.SetInt("quickMatchUnlocked", 4);
				newQuickMatchUnlocked = true;
			}
		}
		else if (matchIndex == 5)
		{
			if (playerWins)
			{
				needTrophyEvent = true;
			}
		}
		// Career progress is read from prefs, advanced here, and written back near the end of this
		// block.
		if (isCareerMatch) {
			string[] tournamentTypeArray = PlayerPrefsX.GetStringArray("tournamentType", "empty", 31);
			var tournamentRound = PlayerPrefs.GetInt("player1currentRound");
			var playerLevel = PlayerPrefs.GetInt("player1gameLevel");
			var needNewTournament = false;
			var isSlams = false;
			var highestPlayerLevel = PlayerPrefs.GetInt("player1highestGameLevel");
			if (playerWins) {

				float winFactor = 0;
				float winChance = .5f;
				float aiDiff = 0;

				// A win moves up one level, capped at 36.
				playerLevel += 1;
				playerLevel = Mathf.Clamp(playerLevel, 0, 36);

				if (playerLevel < 3) {
					winFactor = 10.0f;
				} else if (playerLevel < 9) {
					winFactor = 12.0f;
				} else if (playerLevel < 21) {
					winFactor = 16.0f;
				} else {
					isSlams = true;
					winFactor = 10.0f;
				}

				// Rounds 1 and 2 simulate the other bracket matches: the lower stored AI index
				// advances. At level 30 or higher, slot AI1 of the next round is forced to index
				// 1.
				if (tournamentRound == 1) {

					var ai1index = PlayerPrefs.GetInt("player1tournament_AI1");
					var ai2index = PlayerPrefs.GetInt("player1tournament_AI2");

					var ai1wins = false;
					winChance = .5f;
					winFactor = winChance / winFactor;

					if (ai1index <= ai2index) {
						ai1wins = true;
					} else {
						ai1wins = false;
					}

					if (playerLevel >= 30) { //player1gameLevel
						PlayerPrefs.SetInt("player1_Round2_AI1", 1);
					} else if (ai1wins) {
						PlayerPrefs.SetInt("player1_Round2_AI1", ai1index);
					} else {
						PlayerPrefs.SetInt("player1_Round2_AI1", ai2index);
					}

					var ai3index = PlayerPrefs.GetInt("player1tournament_AI3");
					var ai4index = PlayerPrefs.GetInt("player1tournament_AI4");

					var ai3wins = false;
					winChance = .5f;
					winFactor = winChance / winFactor;

					if (ai3index <= ai4index) {
						ai3wins = true;
					} else {
						ai3wins = false;
					}

					if (ai3wins) {
						PlayerPrefs.SetInt("player1_Round2_AI2", ai3index);
					} else {
						PlayerPrefs.SetInt("player1_Round2_AI2", ai4index);
					}

					var ai7index = PlayerPrefs.GetInt("player1tournament_AI7");
					var ai8index = PlayerPrefs.GetInt("player1tournament_AI8");

					var ai7wins = false;
					winChance = .5f;
					winFactor = winChance / winFactor;
					if (ai7index <= ai8index) {
						ai7wins = true;
					} else {
						ai7wins = false;
					}

					if (ai7wins) {
						PlayerPrefs.SetInt("player1_Round2_AI4", ai7index);
					} else {
						PlayerPrefs.SetInt("player1_Round2_AI4", ai8index);
					}

				} else if (tournamentRound == 2) {

					var ai1index_semifinal = PlayerPrefs.GetInt("player1_Round2_AI1");
					var ai2index_semifinal = PlayerPrefs.GetInt("player1_Round2_AI2");

					var ai1wins_semifinal = false;
					winChance = .5f;
					winFactor = winChance / winFactor;
					if (ai1index_semifinal <= ai2index_semifinal) {
						ai1wins_semifinal = true;
					} else {
						ai1wins_semifinal = false;
					}

					if (playerLevel >= 30) {
						PlayerPrefs.SetInt("player1_Round3_AI1", 1);
					} else if (ai1wins_semifinal) {
						PlayerPrefs.SetInt("player1_Round3_AI1", ai1index_semifinal);
					} else {
						PlayerPrefs.SetInt("player1_Round3_AI1", ai2index_semifinal);
					}
				} else if (tournamentRound == 3) {

					// The final ends the tournament, so the next save draws a fresh bracket and
					// the round counter wraps from 4 back to 1.
					needNewTournament = true;
					needTrophyEvent = true;
					PlayerPrefs.SetInt("player1showTrophy", 22222);
				}
				tournamentRound += 1;
				if (tournamentRound > 3) tournamentRound = 1;

				// Credits are given only the first time a level is reached. Level 9 gives 2
				// (multiple of 3, plus the level-9 bonus), level 21 gives 3, and level 6 gives 1.
				if (playerLevel > highestPlayerLevel) {
					var newCredits = 0;
					var currentCredits = PlayerPrefs.GetInt("player1trainingCredits");
					if (playerLevel % 3 == 0) {
						newCredits += 1;
					}
					if (playerLevel == 3) {
						newCredits += 1;
					} else if (playerLevel == 9) {
						newCredits += 1;
					} else if (playerLevel == 21) {
						newCredits += 2;
					} else if (playerLevel == 30) {
						newCredits += 1;
					}
					var creditsEarnedSoFar = PlayerPrefs.GetInt("player1creditsEarned"); //just mask career exploit hole by limiting total of events
					// The cap is checked before adding, so the stored total can end above 20 by
					// the last award.
					if (creditsEarnedSoFar <= 20) {

						creditsEarnedSoFar += newCredits;
						PlayerPrefs.SetInt("player1creditsEarned", creditsEarnedSoFar);

						currentCredits += newCredits;
						PlayerPrefs.SetInt("player1trainingCredits", currentCredits);
					}
				}

			} else { //lose
				// A loss drops the player to a floor for the current tour. For example, a Pros
				// player at level 17 goes back to 15, and a Futures player goes back to 0. A new
				// tournament starts at round 1.
				if (isFutures) {
					playerLevel = 0;
				} else if (isChallengers) {
					if (playerLevel >= 7) {
						playerLevel = 6;
					} else {
						playerLevel = 3;
					}
				} else if (isPros) {
					if (playerLevel >= 19) {
						playerLevel = 18;
					} else if (playerLevel >= 16) {
						playerLevel = 15;
					} else if (playerLevel >= 13) {
						playerLevel = 12;
					} else {
						playerLevel = 9;
					}
				} else if (isSlamsMatch) {
					if (playerLevel >= 37) {
						playerLevel = 36;
					}
					else if (playerLevel >= 34) {
						playerLevel = 33;
					} else if (playerLevel >= 31) {
						playerLevel = 30;
					} else if (playerLevel >= 28) {
						playerLevel = 27;
					} else if (playerLevel >= 25) {
						playerLevel = 24;
					} else {
						playerLevel = 21;
					}
				}
				needNewTournament = true;
				tournamentRound = 1;
			}

			playerLevel = Mathf.Clamp(playerLevel, 0, 1000);

			var rank = 0;
			var sub = -4;
			var add = 4;
			// Level 0 always ranks 1000. Below 25, the table value gets jitter from
			// Random.Range(-4, 4), which gives -4 to 3 because the integer upper bound is
			// excluded. From 25 up, the table value is used as is.
			if (playerLevel == 0) {
				rank = 1000;
			} else if (playerLevel < 25) {
				rank = playerLevelArray[playerLevel] + Random.Range(sub, add);
			} else {
				rank = playerLevelArray[playerLevel];
			}

			PlayerPrefs.SetInt("player1ranking", rank);

			// The lob unlocks only on the first win from level 0. The drop shot unlocks only when
			// the best level so far was 2 and the level is now 3.
			if (highestPlayerLevel == 0) {
				if (playerLevel == 1) {
					lobUnlocked = true;
				}
			} else if (highestPlayerLevel == 2 && playerLevel == 3) {
				dropshotUnlocked = true;
			}

			var lastLevel = PlayerPrefs.GetInt("player1lastGameLevel");
			if (needNewTournament) {

				// The tournament index advances and then wraps inside the range for the player's
				// tier. Coming up from the last level of the previous tier (2, 8 or 20) jumps
				// straight to that tier's first index.
				tournamentIndex++;
				if (playerLevel < 3) {
					if (tournamentIndex > 2) tournamentIndex = 1;
				} else if (playerLevel < 9) {
					if (lastLevel == 2) tournamentIndex = 3;
					if (tournamentIndex > 6) tournamentIndex = 3;
				} else if (playerLevel < 21) {
					if (lastLevel == 8) tournamentIndex = 9;
					if (tournamentIndex > 11) tournamentIndex = 7;

				} else {
					if (lastLevel == 20) tournamentIndex = 12;
					if (tournamentIndex > 15) tournamentIndex = 12;

				}
				PlayerPrefs.SetInt("player1currentTournament", tournamentIndex);

				var aiFactor = 1.3846154f;
				// Higher levels pull the target index down by about 1.385 per level. If maxAIindex
				// were 50, level 13 gives 50 - 18 = 32, so the pool becomes 16 to 32.
				var aiIndexFloat = maxAIindex - playerLevel * aiFactor;

				var aiIndexInt = Mathf.RoundToInt(aiIndexFloat);
				var aiMinIndexPool = 0;
				var aiMaxIndexPool = 0;

				if (playerLevel < 3) {
					aiMinIndexPool = Mathf.Clamp(aiIndexInt - 10, 2, maxAIindex);
					aiMaxIndexPool = Mathf.Clamp(aiIndexInt, 2, maxAIindex);

				} else if (playerLevel < 9) {
					aiMinIndexPool = Mathf.Clamp(aiIndexInt - 12, 2, maxAIindex);
					aiMaxIndexPool = Mathf.Clamp(aiIndexInt, 2, maxAIindex);

				} else {
					aiMaxIndexPool = Mathf.Clamp(Mathf.Clamp(aiIndexInt, 10, maxAIindex), 1, maxAIindex);
					if (playerLevel < 30) {
						aiMinIndexPool = Mathf.Clamp(aiIndexInt - 16, 1, maxAIindex);
					} else if (playerLevel >= 30) {
						aiMinIndexPool = Mathf.Clamp(aiIndexInt - 16, 2, maxAIindex);
					}
				}

				//number generation
				var AI1 = 0;
				var AI2 = 0;
				var AI3 = 0;
				var AI4 = 0;
				var AI6 = 0;
				var AI7 = 0;
				var AI8 = 0;

				//tournament
				var intArray = new Array();
				// Fills the pool with every index from min to max inclusive. The shuffled first
				// seven go to bracket slots AI1 to AI4 and AI6 to AI8, and slot AI5 is not written
				// here.
				for (int i = 0; i <= aiMaxIndexPool - aiMinIndexPool; i++) {

					intArray[i] = aiMinIndexPool + i;
				}

				RandomizeArray(intArray);

				// From level 30, slot AI1 always gets index 1, which matches the round-2 and
				// round-3 overrides above.
				if (playerLevel >= 30) {
					PlayerPrefs.SetInt("player1tournament_AI1", 1);
				} else {
					PlayerPrefs.SetInt("player1tournament_AI1", (int)intArray[0]);
				}
				PlayerPrefs.SetInt("player1tournament_AI2", (int)intArray[1]);
				PlayerPrefs.SetInt("player1tournament_AI3", (int)intArray[2]);
				PlayerPrefs.SetInt("player1tournament_AI4", (int)intArray[3]);
				PlayerPrefs.SetInt("player1tournament_AI6", (int)intArray[4]);
				PlayerPrefs.SetInt("player1tournament_AI7", (int)intArray[5]);
				PlayerPrefs.SetInt("player1tournament_AI8", (int)intArray[6]);

			}

			PlayerPrefs.SetInt("player1gameLevel", playerLevel);
			gameLevelIndex = playerLevel;

			// Stores the new level, the marker value and the next round. The Save call below then
			// writes the prefs to disk for both career and non-career matches.
			PlayerPrefs.SetInt("matchInProgress", 11111);
			PlayerPrefs.SetInt("player1currentRound", tournamentRound);

		}

		PlayerPrefs.Save();
	}

	/// <summary>
	/// Shuffles in place: each position i swaps with a random position from i to the end, and
	/// Random.Range excludes count. It returns the same array it was given, and an empty array is
	/// left unchanged.
	/// </summary>
	public Array RandomizeArray(Array data)
	{
		var count = data.length;
		for (int i = 0; i < count; i++) {
			int newIndex = Random.Range(i, count);
			object temp = data[i];
			data[i] = data[newIndex];
			data[newIndex] = temp;
		}
		return data;
	}

	/// <summary>
	/// Called with the banner's visibility. It resizes the layout and records the state.
	/// </summary>
	public void adViewDidChange(bool showing)
	{
		if (showing) makeRoomForAd();
		else useAdSpace();
		adShowing = showing;
	}

	/// <summary>
	/// Has no body, so calling it does nothing.
	/// </summary>
	public void disableIad()
	{
	}

	public void iADtestToggle()
	{
		// Flips a local test flag so the ad layout can be tried without a real banner.
		iADtestShown = !iADtestShown;
		if (iADtestShown) makeRoomForAd();
		else useAdSpace();
		adShowing = iADtestShown;
	}

	/// <summary>
	/// Tells the camera follow script, the pauseScale object and every scoreWaypoint object to
	/// shrink for the banner. Objects without the handler are skipped because of
	/// DontRequireReceiver.
	/// </summary>
	public void makeRoomForAd()
	{
		smoothCameraFollow smoothFollowScript = GameObject.FindWithTag("MainCamera").GetComponent<smoothCameraFollow>();
		smoothFollowScript.makeRoomForAd();
		GameObject pauseScaleObject = GameObject.FindWithTag("pauseScale");
		if (pauseScaleObject) pauseScaleObject.BroadcastMessage("makeRoomForAd", SendMessageOptions.DontRequireReceiver);
		GameObject[] scoreWaypointGameObjects;
		scoreWaypointGameObjects = GameObject.FindGameObjectsWithTag("scoreWaypoint");

		foreach (GameObject scoreWaypointGameObject in scoreWaypointGameObjects)
			scoreWaypointGameObject.BroadcastMessage("makeRoomForAd", SendMessageOptions.DontRequireReceiver);
		// During a challenge the change is also flagged, so showControlsAfterChallenge applies it
		// again once the replay ends.
		if (challengeInProcess) tryAgainToMakeRoom = true;
	}

	/// <summary>
	/// Undoes makeRoomForAd on the same objects, with the same deferral during a challenge.
	/// </summary>
	public void useAdSpace()
	{
		smoothCameraFollow smoothFollowScript = GameObject.FindWithTag("MainCamera").GetComponent<smoothCameraFollow>();
		smoothFollowScript.useAdSpace();

		GameObject pauseScaleObject = GameObject.FindWithTag("pauseScale");
		if (pauseScaleObject) pauseScaleObject.BroadcastMessage("useAdSpace", SendMessageOptions.DontRequireReceiver);

		GameObject[] scoreWaypointGameObjects;
		scoreWaypointGameObjects = GameObject.FindGameObjectsWithTag("scoreWaypoint");

		foreach (GameObject scoreWaypointGameObject in scoreWaypointGameObjects)
			scoreWaypointGameObject.BroadcastMessage("useAdSpace", SendMessageOptions.DontRequireReceiver);
		if (challengeInProcess) tryAgainToUseSpace = true;
	}

	/// <summary>
	/// Has no body, so calling it does nothing.
	/// </summary>
	public void destroyOtherAds()
	{
	}

	/// <summary>
	/// Turns off the upsell banner and gives its space back to the game view.
	/// </summary>
	public void unlockApp()
	{
		isUnlockedApp = true;
		useUpsellAd = false;
		upsellAd.SetActive(false);
		useAdSpace();
		upsellAdOn = false;
	}

	public void enableChallenge()
	{
		// A challenge is offered only in match 100 at level 9 or higher, or in matches 3 to 10,
		// and only while challenges remain. The AI's position is saved for the replay.
		if (matchIndex < 1000) {
			if ((matchIndex == 100 && gameLevelIndex >= 9) || (matchIndex >= 3 && matchIndex <= 10)) {
				if (challengesRemaining > 0) {
					challengeFSM.Fsm.Event(enableChallengeString);
					challengeShowing = true;
					aiChallengePosition = aiTransform.position;
				}
			}
		}
	}

	/// <summary>
	/// Hides the challenge prompt and clears the result flags from the last replay.
	/// </summary>
	public void disableChallenge()
	{
		challengeFSM.Fsm.Event(disableChallengeString);
		challengeShowing = false;
		ballIsIn = false;
		playerWonChallenge = false;
		applausePrevented = false;
	}

	/// <summary>
	/// Hides the controls, puts both serve scripts into challenge mode and cancels player
	/// positioning before the replay is spawned.
	/// </summary>
	public void startChallenge()
	{
		challengeInProcess = true;
		joystickControls.SetActive(false);
		gameScreenPanel.SetActive(false);
		dummyControls.SetActive(false);
		aiServeScript.challengeInProcess = true;
		playerServeScript.challengeInProcess = true;
		setupPointFSM.Fsm.Event("abortPlayerPositions");
		challengeShowing = false;
		resetAnimators();

		var y = 0;
		var x = 0;
		// Unrolls the before-bounce ring buffer so the newest sample is last. For example, with
		// length 30 and count 5, slots 29 to 25 get samples 4 to 0, and slots 24 downward get
		// samples 29, 28 and so on.
		for (y = 0; y < beforeBounceArrayLength; y++) {
			if (((beforeBounceCount - 1) - y) >= 0) {

				arrangedBeforePosArray[(beforeBounceArrayLength - 1) - y] = beforeBouncePosArray[(beforeBounceCount - 1) - y];
			} else {
				x++;
				arrangedBeforePosArray[(beforeBounceArrayLength - 1) - y] = beforeBouncePosArray[(beforeBounceArrayLength - x)];
			}

		}
		var skidMod1 = arrangedBeforePosArray[29].x - arrangedBeforePosArray[0].x;
		var skidMod2 = arrangedBeforePosArray[29].z - arrangedBeforePosArray[0].z;
		// The skid mark length follows how far the ball moved across the samples. A change of 6 in
		// x and 2 in z gives 0.225 × 8 = 1.8, and the result is kept between 1 and 2.
		challengeSkidStretchFactor = Mathf.Clamp(Mathf.Abs(.225f * (skidMod1 + skidMod2)), 1, 2);
		GameObject[] skidMarks;
		skidMarks = GameObject.FindGameObjectsWithTag("skidMark");

		foreach (GameObject skidMark in skidMarks)
			if (skidMark != null)
				Destroy(skidMark);
		// Old skid marks are removed first, so only the replayed bounce leaves a mark.
		GameObject challengeReplayObjectClone = (GameObject)Instantiate(Resources.Load("challengeReplayPrefab"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));

	}

	public void determineChallengeOutcome()
	{
		// In zones 1 to 3 the player wins by showing the ball was in. In zones above 3 the player
		// wins by showing it was out.
		if (challengeZoneIndex <= 3) {
			if (!ballIsIn) playerWonChallenge = false;
			else playerWonChallenge = true;
		} else {
			if (!ballIsIn) playerWonChallenge = true;
			else playerWonChallenge = false;
		}
		if (!playerWonChallenge) exciteLevel = 1;
		else exciteLevel = 5;
		// Only a lost challenge uses one up. The count stays between 0 and 3, and match 100 also
		// keeps its own copy.
		if (!playerWonChallenge) challengesRemaining--;
		challengesRemaining = Mathf.Clamp(challengesRemaining, 0, 3);
		PlayerPrefs.SetInt("challengesRemaining", challengesRemaining);
		if (matchIndex == 100) PlayerPrefs.SetInt("challengesRemainingPlayer", challengesRemaining);
	}

	public void newScore()
	{
		// Applied after a won challenge. In zones 1 to 3 the point goes to the player only if the
		// AI couldn't have reached the ball (too far away or the bounce was behind it), and it
		// counts as a winner in zone 1 or an ace in zones 2 and 3. Otherwise the point or serve is
		// replayed.
		if (challengeZoneIndex <= 3) {
			if (challengeZoneIndex == 1) {
				if (aiDistanceToBall > distanceToLosePoint || bounceBehindAI) {
					awardPointToPlayer();
					winnerPlayer++;
				} else replayPoint();
			} else if ((challengeZoneIndex == 2) || (challengeZoneIndex == 3)) {
				if (aiDistanceToBall > distanceToLosePoint || bounceBehindAI) {
					awardPointToPlayer();
					acesPlayer++;
				} else replayServe();
			}
		} else if (challengeZoneIndex == 4) awardPointToPlayer();
		else if (challengeZoneIndex == 5 || challengeZoneIndex == 6) awardFaultToAI();
	}

	/// <summary>
	/// Restores the score snapshot, and then replayServe restores the serve state as well.
	/// </summary>
	public void replayPoint()
	{
		internalPointsAI = lastPointsAI;
		internalPointsPlayer = lastPointsPlayer;
		gamesPlayer = lastGamesPlayer;
		gamesAI = lastGamesAI;
		replayServe();
	}

	/// <summary>
	/// Puts the score and serve back to the snapshot taken before the disputed point, with no
	/// winner set.
	/// </summary>
	public void replayServe()
	{
		internalPointsAI = lastPointsAI;
		internalPointsPlayer = lastPointsPlayer;
		gamesPlayer = lastGamesPlayer;
		gamesAI = lastGamesAI;
		serveIndex = lastServeIndex;
		whoServesIndex = lastWhoServesIndex;
		serveBoxIndex = lastServeBoxIndex;
		aiWonPoint = false;
		playerWonPoint = false;
		reCalcScore();
	}

	/// <summary>
	/// Starts from the snapshot and gives the player the disputed point.
	/// </summary>
	public void awardPointToPlayer()
	{
		internalPointsAI = lastPointsAI;
		internalPointsPlayer = lastPointsPlayer;
		internalPointsPlayer++;
		gamesPlayer = lastGamesPlayer;
		gamesAI = lastGamesAI;
		serveIndex = lastServeIndex;
		whoServesIndex = lastWhoServesIndex;
		serveBoxIndex = lastServeBoxIndex;
		reCalcScore();
	}

	/// <summary>
	/// Counts a fault against the AI serve. A fault on the second serve (serveIndex 1 becomes 2) is
	/// a double fault: the player gets a point and serving starts again at 0.
	/// </summary>
	public void awardFaultToAI()
	{
		internalPointsAI = lastPointsAI;
		internalPointsPlayer = lastPointsPlayer;
		gamesPlayer = lastGamesPlayer;
		gamesAI = lastGamesAI;
		serveIndex = lastServeIndex + 1;
		whoServesIndex = lastWhoServesIndex;
		serveBoxIndex = lastServeBoxIndex;
		if (serveIndex > 1) {
			internalPointsPlayer++;
			doubleFaultsAI++;
			serveIndex = 0;
		}
		reCalcScore();
	}

	public void reCalcScore()
	{
		//calculate points
		bool isMatchPoint;
		// Outside a tiebreak, 4 points win the game unless both players have reached 3. In that
		// case 4–4 falls back to 3–3, 4 means advantage, and 5 wins. Career matches save after
		// each game.
		if (!isTiebreak) {
			isMatchPoint = false;
			if (internalPointsPlayer >= 3 && internalPointsAI >= 3) isMatchPoint = true;
			if (!isMatchPoint) {
				if (internalPointsPlayer == 4) {
					gamesPlayer++;
					internalPointsPlayer = 0;
					internalPointsAI = 0;
					if (isCareerMatch) StartCoroutine(saveScore());
				} else if (internalPointsAI == 4) {
					gamesAI++;
					internalPointsPlayer = 0;
					internalPointsAI = 0;
					if (isCareerMatch) StartCoroutine(saveScore());
				}
			} else if (internalPointsPlayer == 4 && internalPointsAI == 4) {
				internalPointsPlayer = 3;
				internalPointsAI = 3;
			} else if (internalPointsPlayer == 5) {
				gamesPlayer++;
				internalPointsPlayer = 0;
				internalPointsAI = 0;
				if (isCareerMatch) StartCoroutine(saveScore());
			} else if (internalPointsAI == 5) {
				gamesAI++;
				internalPointsPlayer = 0;
				internalPointsAI = 0;
				if (isCareerMatch) StartCoroutine(saveScore());
			}
		}

		//check matchpoint
		if (!isTiebreak) {
			// Marks match point when a side is one game short of gamesPerSet, leads by a game, and
			// is at 40 or advantage ahead of the other side's points.
			if (gamesAI >= gamesPerSet - 1 && gamesAI - gamesPlayer >= 1 && internalPointsAI - internalPointsPlayer >= 1) {
				if (internalPointsPlayer <= 2 && internalPointsAI == 3) matchPoint = true;
				else if (internalPointsPlayer <= 3 && internalPointsAI == 4) matchPoint = true;
			} else if (gamesPlayer >= gamesPerSet - 1 && gamesPlayer - gamesAI >= 1 && internalPointsPlayer - internalPointsAI >= 1) {
				if (internalPointsPlayer == 3 && internalPointsAI <= 2) matchPoint = true;
				else if (internalPointsPlayer == 4 && internalPointsAI <= 3) matchPoint = true;
			}
		} else {
			if (internalPointsAI >= 6 && internalPointsAI - internalPointsPlayer >= 1) matchPoint = true;
			else if (internalPointsPlayer >= 6 && internalPointsPlayer - internalPointsAI >= 1) matchPoint = true;
		}
		//check for a set or match win
		if (!isTiebreak) {
			// A set is won at gamesPerSet games with a two-game lead. At gamesPerSet-all a
			// tiebreak starts, and the first to 7 points with a two-point lead takes the final
			// game.
			if (gamesAI >= gamesPerSet && gamesAI - gamesPlayer >= 2) {
				aiWins = true;
				playerWins = false;
			} else if (gamesPlayer >= gamesPerSet && gamesPlayer - gamesAI >= 2) {
				playerWins = true;
				aiWins = false;
			} else if (gamesPlayer == gamesPerSet && gamesAI == gamesPerSet) {
				isTiebreak = true;
				playerWins = false;
				aiWins = false;
			}
		} else {
			if (internalPointsAI >= 7 && internalPointsAI - internalPointsPlayer >= 2) {
				gamesAI++;
				aiWins = true;
				playerWins = false;
			} else if (internalPointsPlayer >= 7 && internalPointsPlayer - internalPointsAI >= 2) {
				gamesPlayer++;
				playerWins = true;
				aiWins = false;
			}
		}

		//update serving box
		var overAllPoints = internalPointsAI + internalPointsPlayer;
		// Even point totals serve from box 0 and odd totals from box 1. For example, 2–1 serves
		// from box 1.
		if (overAllPoints % 2 == 0) serveBoxIndex = 0;
		else serveBoxIndex = 1;

		//update server
		if (!isTiebreak) {
			// Outside a tiebreak, the server changes with each game: an even game total means
			// index 0, and the serve script not in use is switched off.
			var overAllGames = gamesPlayer + gamesAI;
			if (overAllGames % 2 == 0) {
				whoServesIndex = 0;
				aiServeScript.disableServeMode();
			} else {
				whoServesIndex = 1;
				playerServeScript.disableServeMode();
			}
		} else {
			// In a tiebreak the server changes after each odd-numbered point, but only on a first
			// serve that wasn't a let, and the index wraps 1 → 0.
			if (overAllPoints % 2 == 1 && serveIndex == 0 && !isLet) {
				whoServesIndex++;
			}
			if (whoServesIndex > 1) whoServesIndex = 0;
			if (whoServesIndex == 0) aiServeScript.disableServeMode();
			else playerServeScript.disableServeMode();
		}
	}

	/// <summary>
	/// Leaves challenge mode, restores the game screen, hides all four serve containers and sets up
	/// the next point.
	/// </summary>
	public void beginMatchAgain()
	{
		playerServeScript.hideDummyBalls();
		aiServeScript.hideDummyBalls();
		gameScreenPanel.SetActive(true);
		resetAnimators();
		aiServeScript.challengeInProcess = false;
		playerServeScript.challengeInProcess = false;
		resetting = false;
		challengeInProcess = false;
		applausePrevented = true;
		serveContainerDeuce0.SetActive(false);
		serveContainerAd0.SetActive(false);
		serveContainerDeuce1.SetActive(false);
		serveContainerAd1.SetActive(false);
		resetPoint();
	}

	public void showControlsAfterChallenge()
	{
		// Only shown while the match is still going. Any ad change deferred during the challenge
		// is applied now, and then the retry flags are cleared.
		if (!playerWins && !aiWins) {
			showMatchControls();
			if (tryAgainToMakeRoom || upsellAdOn) makeRoomForAd();
			else if (tryAgainToUseSpace || !upsellAdOn) useAdSpace();
			tryAgainToMakeRoom = false;
			tryAgainToUseSpace = false;
		}
	}

	public void challengeApplause()
	{
		cheerAudioFSM.Fsm.Event(cheerLevel5);
	}

	/// <summary>
	/// Has no body, so calling it does nothing.
	/// </summary>
	public void debug()
	{
	}

	/// <summary>
	/// Has no body, so calling it does nothing.
	/// </summary>
	public void Main()
	{
	}
}
