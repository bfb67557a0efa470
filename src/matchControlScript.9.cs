/*
 * Coroutine bodies for the match controller. Each is a generator class whose nested Enumerator
 * steps through a switch on _state. The first MoveNext runs the default branch, and a yielded
 * WaitForSeconds or default value suspends it until Unity resumes it in state 2; state 1 means
 * finished. Two of them return the player to idle and, after two seconds, rearm the ball machine
 * for a training shot, but only for specific match indices. Another toggles the AI's casual idle
 * around a one-second wait. The largest settles a finished match: quick-match unlocks, then for
 * career matches the next level, round, bracket, credits, ranking and opponent pool, all persisted
 * through PlayerPrefs.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class matchControlScript : MonoBehaviour
{
	internal sealed partial class jf : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Hands the asc field to the enumerator as its owner, so each enumeration keeps its own
		/// state but acts on the same controller.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(asc);
		}

		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal matchControlScript owner;

			public Enumerator(matchControlScript self_)
			{
				owner = self_;
			}

			/// <summary>
			/// The first step forces the AI into casual idle and waits one second. The resumed step
			/// switches casual idle off and ends the coroutine.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					owner.aiStrokeScript.disableCasualIdle();
					YieldDefault(1);
					return false;
				default:
					owner.aiStrokeScript.forceCasualIdle();
					return Yield(2, new WaitForSeconds(1f));
				}
			}
		}
	}

	[Serializable]
	internal sealed class jj : GenericGenerator<WaitForSeconds>
	{
		internal matchControlScript owner;

		public jj(matchControlScript self_)
		{
			owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(owner);
		}

		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal matchControlScript owner;

			public Enumerator(matchControlScript self_)
			{
				owner = self_;
			}

			/// <summary>
			/// Only matchIndex 1016 does anything. The player is returned to idle with locomotion
			/// allowed, and after two seconds the ball machine gets a singleShot event with point
			/// play off and training on. Any other index ends on the first step without touching
			/// state.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					owner.ballMachineFSM.Fsm.Event("singleShot");
					owner.isPlayerTurn = true;
					owner.aiStrokeScript.isAIturn = false;
					owner.bounceCount = 0;
					owner.pointOn = false;
					owner.trainingOn = true;
					owner.playerLocomotionScript.pointOn = false;
					owner.playerStrokeScript.pointOn = true;
					owner.playerStrokeScript.needPassingShot = true;
					// All four serve containers are hidden so none stays visible once the shot is
					// fed.
					owner.serveContainerDeuce0.SetActive(false);
					owner.serveContainerAd0.SetActive(false);
					owner.serveContainerDeuce1.SetActive(false);
					owner.serveContainerAd1.SetActive(false);
					owner.numHits = 0;
					break;
				default:
					if (owner.matchIndex == 1016)
					{
						owner.playerStrokeScript.allowLocomotionControl();
						// forceNormalIdle is started as a separate coroutine on the owner, so this
						// one does not wait for it to finish.
						owner.StartCoroutine(owner.playerStrokeScript.forceNormalIdle());
						owner.playerStrokeScript.idlePlayer();
						owner.playerLocomotionScript.returningIdle = true;
						owner.playerStrokeScript.renderPlayer();
						return Yield(2, new WaitForSeconds(2f));
					}
					break;
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class jl : GenericGenerator<WaitForSeconds>
	{
		internal matchControlScript owner;

		public jl(matchControlScript self_)
		{
			owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(owner);
		}

		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal matchControlScript owner;

			public Enumerator(matchControlScript self_)
			{
				owner = self_;
			}

			/// <summary>
			/// Same sequence as the 1016 coroutine, run for matchIndex 1017 or 1020. Any other
			/// index finishes on the first step.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					owner.ballMachineFSM.Fsm.Event("singleShot");
					owner.isPlayerTurn = true;
					owner.aiStrokeScript.isAIturn = false;
					owner.bounceCount = 0;
					owner.pointOn = false;
					owner.trainingOn = true;
					owner.playerLocomotionScript.pointOn = false;
					owner.playerStrokeScript.pointOn = true;
					owner.playerStrokeScript.needPassingShot = true;
					owner.serveContainerDeuce0.SetActive(false);
					owner.serveContainerAd0.SetActive(false);
					owner.serveContainerDeuce1.SetActive(false);
					owner.serveContainerAd1.SetActive(false);
					owner.numHits = 0;
					break;
				default:
					if (owner.matchIndex == 1017 || owner.matchIndex == 1020)
					{
						owner.playerStrokeScript.allowLocomotionControl();
						owner.StartCoroutine(owner.playerStrokeScript.forceNormalIdle());
						owner.playerStrokeScript.idlePlayer();
						owner.playerLocomotionScript.returningIdle = true;
						owner.playerStrokeScript.renderPlayer();
						return Yield(2, new WaitForSeconds(2f));
					}
					break;
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class jp : GenericGenerator<object>
	{
		internal matchControlScript owner;

		public jp(matchControlScript self_)
		{
			owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new Enumerator(owner);
		}

		[Serializable]
		internal sealed class Enumerator : GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Locals of the coroutine, kept as fields so they survive the yield between steps.
			/// </summary>
			internal string[] tournamentTypes;

			internal int currentRound;

			internal int gameLevel;

			internal bool advanceTournament;

			internal bool reachedSlams;

			internal int highestGameLevel;

			internal float levelWeight;

			internal float baseWeight;

			internal int round1FirstAI;

			internal int round1SecondAI;

			internal bool firstAdvances;

			internal int round1ThirdAI;

			internal int round1FourthAI;

			internal bool thirdAdvances;

			internal int round1SeventhAI;

			internal int round1EighthAI;

			internal bool seventhAdvances;

			internal int round2FirstAI;

			internal int round2SecondAI;

			internal bool round2FirstAdvances;

			internal int creditsGained;

			internal int trainingCredits;

			internal int creditsEarned;

			internal int ranking;

			internal int rankingJitterMin;

			internal int rankingJitterMax;

			internal int lastGameLevel;

			internal float aiIndexPerLevel;

			internal float aiIndexTarget;

			internal int aiIndexCenter;

			internal int lowestAI;

			internal int highestAI;

			internal UnityScript.Lang.Array aiPool;

			internal int poolIndex;

			internal int poolStart;

			internal matchControlScript owner;

			public Enumerator(matchControlScript self_)
			{
				owner = self_;
			}

			/// <summary>
			/// The default branch only yields a default value, which in a Unity coroutine waits one
			/// frame. All of the settlement below runs on the second step, which then ends in state
			/// 1.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					break;
				default:
					return YieldDefault(2);
				}
				// For matchIndex 1 to 4, a win raises the stored quickMatchUnlocked to that index
				// only if the stored value is lower, so replaying an earlier match never lowers
				// it. For example, a win at index 2 with a stored 3 changes nothing.
				if (owner.matchIndex == 1)
				{
					if (owner.playerWins && PlayerPrefs.GetInt("quickMatchUnlocked") < 1)
					{
						PlayerPrefs.SetInt("quickMatchUnlocked", 1);
						owner.newQuickMatchUnlocked = true;
					}
				}
				else if (owner.matchIndex == 2)
				{
					if (owner.playerWins && PlayerPrefs.GetInt("quickMatchUnlocked") < 2)
					{
						PlayerPrefs.SetInt("quickMatchUnlocked", 2);
						owner.newQuickMatchUnlocked = true;
					}
				}
				else if (owner.matchIndex == 3)
				{
					if (owner.playerWins && PlayerPrefs.GetInt("quickMatchUnlocked") < 3)
					{
						PlayerPrefs.SetInt("quickMatchUnlocked", 3);
						owner.newQuickMatchUnlocked = true;
					}
				}
				else if (owner.matchIndex == 4)
				{
					if (owner.playerWins && PlayerPrefs.GetInt("quickMatchUnlocked") < 4)
					{
						PlayerPrefs.SetInt("quickMatchUnlocked", 4);
						owner.newQuickMatchUnlocked = true;
					}
				}
				else if (owner.matchIndex == 5 && owner.playerWins)
				{
					// A win at matchIndex 5 requests the trophy event instead of an unlock.
					owner.needTrophyEvent = true;
				}
				// Non-career matches skip straight to the final Save, so they change only the
				// unlock keys above.
				if (owner.isCareerMatch)
				{
					tournamentTypes = PlayerPrefsX.GetStringArray("tournamentType", "empty", 31);
					currentRound = PlayerPrefs.GetInt("player1currentRound");
					gameLevel = PlayerPrefs.GetInt("player1gameLevel");
					advanceTournament = false;
					reachedSlams = false;
					highestGameLevel = PlayerPrefs.GetInt("player1highestGameLevel");
					// A win moves up one level, capped at 36, and advances the bracket by
					// comparing stored opponent indices.
					if (owner.playerWins)
					{
						levelWeight = 0f;
						baseWeight = 0.5f;
						gameLevel++;
						gameLevel = Mathf.Clamp(gameLevel, 0, 36);
						if (gameLevel < 3)
						{
							levelWeight = 10f;
						}
						else if (gameLevel < 9)
						{
							levelWeight = 12f;
						}
						else if (gameLevel < 21)
						{
							levelWeight = 16f;
						}
						else
						{
							// Levels 21 and up mark reachedSlams.
							reachedSlams = true;
							levelWeight = 10f;
						}
						// After a first-round win, the other first-round pairs are settled without
						// play: in each pair the lower or equal stored AI index advances, so ties
						// go to the first. Pair 1-2 fills Round2 slot 1, pair 3-4 fills slot 2 and
						// pair 7-8 fills slot 4. From level 30, slot 1 is forced to AI index 1
						// regardless.
						if (currentRound == 1)
						{
							round1FirstAI = PlayerPrefs.GetInt("player1tournament_AI1");
							round1SecondAI = PlayerPrefs.GetInt("player1tournament_AI2");
							firstAdvances = false;
							baseWeight = 0.5f;
							levelWeight = baseWeight / levelWeight;
							if (round1FirstAI <= round1SecondAI)
							{
								firstAdvances = true;
							}
							else
							{
								firstAdvances = false;
							}
							if (gameLevel >= 30)
							{
								PlayerPrefs.SetInt("player1_Round2_AI1", 1);
							}
							else if (firstAdvances)
							{
								PlayerPrefs.SetInt("player1_Round2_AI1", round1FirstAI);
							}
							else
							{
								PlayerPrefs.SetInt("player1_Round2_AI1", round1SecondAI);
							}
							round1ThirdAI = PlayerPrefs.GetInt("player1tournament_AI3");
							round1FourthAI = PlayerPrefs.GetInt("player1tournament_AI4");
							thirdAdvances = false;
							baseWeight = 0.5f;
							levelWeight = baseWeight / levelWeight;
							if (round1ThirdAI <= round1FourthAI)
							{
								thirdAdvances = true;
							}
							else
							{
								thirdAdvances = false;
							}
							if (thirdAdvances)
							{
								PlayerPrefs.SetInt("player1_Round2_AI2", round1ThirdAI);
							}
							else
							{
								PlayerPrefs.SetInt("player1_Round2_AI2", round1FourthAI);
							}
							round1SeventhAI = PlayerPrefs.GetInt("player1tournament_AI7");
							round1EighthAI = PlayerPrefs.GetInt("player1tournament_AI8");
							seventhAdvances = false;
							baseWeight = 0.5f;
							levelWeight = baseWeight / levelWeight;
							if (round1SeventhAI <= round1EighthAI)
							{
								seventhAdvances = true;
							}
							else
							{
								seventhAdvances = false;
							}
							if (seventhAdvances)
							{
								PlayerPrefs.SetInt("player1_Round2_AI4", round1SeventhAI);
							}
							else
							{
								PlayerPrefs.SetInt("player1_Round2_AI4", round1EighthAI);
							}
						}
						else if (currentRound == 2)
						{
							// A second-round win settles Round2 slot 1 against slot 2 into Round3
							// slot 1 the same way, with the same level-30 override.
							round2FirstAI = PlayerPrefs.GetInt("player1_Round2_AI1");
							round2SecondAI = PlayerPrefs.GetInt("player1_Round2_AI2");
							round2FirstAdvances = false;
							baseWeight = 0.5f;
							levelWeight = baseWeight / levelWeight;
							if (round2FirstAI <= round2SecondAI)
							{
								round2FirstAdvances = true;
							}
							else
							{
								round2FirstAdvances = false;
							}
							if (gameLevel >= 30)
							{
								PlayerPrefs.SetInt("player1_Round3_AI1", 1);
							}
							else if (round2FirstAdvances)
							{
								PlayerPrefs.SetInt("player1_Round3_AI1", round2FirstAI);
							}
							else
							{
								PlayerPrefs.SetInt("player1_Round3_AI1", round2SecondAI);
							}
						}
						else if (currentRound == 3)
						{
							// Winning round 3 finishes the tournament: it requests the trophy
							// event and stores the showTrophy marker.
							advanceTournament = true;
							owner.needTrophyEvent = true;
							PlayerPrefs.SetInt("player1showTrophy", 22222);
						}
						// The round wraps from 3 back to 1, so a final win starts a fresh bracket
						// at round 1.
						currentRound++;
						if (currentRound > 3)
						{
							currentRound = 1;
						}
						// Credits are granted only when the new level passes the stored highest
						// level. There is one credit for each multiple of 3, plus a tier bonus:
						// level 21 gives 1 + 2 = 3, level 9 gives 1 + 1 = 2, level 6 gives 1.
						if (gameLevel > highestGameLevel)
						{
							creditsGained = 0;
							trainingCredits = PlayerPrefs.GetInt("player1trainingCredits");
							if (gameLevel % 3 == 0)
							{
								creditsGained++;
							}
							if (gameLevel == 3)
							{
								creditsGained++;
							}
							else if (gameLevel == 9)
							{
								creditsGained++;
							}
							else if (gameLevel == 21)
							{
								creditsGained += 2;
							}
							else if (gameLevel == 30)
							{
								creditsGained++;
							}
							creditsEarned = PlayerPrefs.GetInt("player1creditsEarned");
							// The check is on the total before adding, so a player at 20 can still
							// receive up to 3 and end above 20. The same amount goes to both the
							// earned and the spendable training counters.
							if (creditsEarned <= 20)
							{
								creditsEarned += creditsGained;
								PlayerPrefs.SetInt("player1creditsEarned", creditsEarned);
								trainingCredits += creditsGained;
								PlayerPrefs.SetInt("player1trainingCredits", trainingCredits);
							}
						}
					}
					else
					{
						// A loss drops the level to the start of its three-level block within the
						// current circuit. For example, a Pros loss at level 14 sets 12 and at 10
						// sets 9, while Challengers gives 6 or 3. With no circuit flag set, the
						// level stays. Either way a new tournament starts at round 1.
						if (owner.isFutures)
						{
							gameLevel = 0;
						}
						else if (owner.isChallengers)
						{
							if (gameLevel >= 7)
							{
								gameLevel = 6;
							}
							else
							{
								gameLevel = 3;
							}
						}
						else if (owner.isPros)
						{
							if (gameLevel >= 19)
							{
								gameLevel = 18;
							}
							else if (gameLevel >= 16)
							{
								gameLevel = 15;
							}
							else if (gameLevel >= 13)
							{
								gameLevel = 12;
							}
							else
							{
								gameLevel = 9;
							}
						}
						else if (owner.isSlamsMatch)
						{
							if (gameLevel >= 37)
							{
								gameLevel = 36;
							}
							else if (gameLevel >= 34)
							{
								gameLevel = 33;
							}
							else if (gameLevel >= 31)
							{
								gameLevel = 30;
							}
							else if (gameLevel >= 28)
							{
								gameLevel = 27;
							}
							else if (gameLevel >= 25)
							{
								gameLevel = 24;
							}
							else
							{
								gameLevel = 21;
							}
						}
						advanceTournament = true;
						currentRound = 1;
					}
					// Keeps the level within 0 to 1000 on the loss path, which does not clamp
					// itself.
					gameLevel = Mathf.Clamp(gameLevel, 0, 1000);
					ranking = 0;
					rankingJitterMin = -4;
					rankingJitterMax = 4;
					// Level 0 ranks 1000. Below 25, the table value gets a jitter from the integer
					// Random.Range(-4, 4), which excludes the maximum and so yields -4 to +3; a
					// table value of 120 becomes 116 to 123. From 25 up, the table value is used
					// exactly.
					if (gameLevel == 0)
					{
						ranking = 1000;
					}
					else if (gameLevel < 25)
					{
						ranking = owner.playerLevelArray[gameLevel] + UnityEngine.Random.Range(rankingJitterMin, rankingJitterMax);
					}
					else
					{
						ranking = owner.playerLevelArray[gameLevel];
					}
					PlayerPrefs.SetInt("player1ranking", ranking);
					// The unlock flags fire only on these exact crossings: lob when going from
					// highest 0 to level 1, drop shot when going from highest 2 to level 3.
					if (highestGameLevel == 0)
					{
						if (gameLevel == 1)
						{
							owner.lobUnlocked = true;
						}
					}
					else if (highestGameLevel == 2 && gameLevel == 3)
					{
						owner.dropshotUnlocked = true;
					}
					lastGameLevel = PlayerPrefs.GetInt("player1lastGameLevel");
					// Only a new tournament (a final win or any loss) advances the tournament
					// index and redraws opponents.
					if (advanceTournament)
					{
						// The index wraps within the tier's range: past 2 to 1, past 6 to 3, past
						// 11 to 7, past 15 to 12. When the stored last level was 2, 8 or 20, it
						// jumps to 3, 9 or 12.
						owner.tournamentIndex = owner.tournamentIndex + 1;
						if (gameLevel < 3)
						{
							if (owner.tournamentIndex > 2)
							{
								owner.tournamentIndex = 1;
							}
						}
						else if (gameLevel < 9)
						{
							if (lastGameLevel == 2)
							{
								owner.tournamentIndex = 3;
							}
							if (owner.tournamentIndex > 6)
							{
								owner.tournamentIndex = 3;
							}
						}
						else if (gameLevel < 21)
						{
							if (lastGameLevel == 8)
							{
								owner.tournamentIndex = 9;
							}
							if (owner.tournamentIndex > 11)
							{
								owner.tournamentIndex = 7;
							}
						}
						else
						{
							if (lastGameLevel == 20)
							{
								owner.tournamentIndex = 12;
							}
							if (owner.tournamentIndex > 15)
							{
								owner.tournamentIndex = 12;
							}
						}
						PlayerPrefs.SetInt("player1currentTournament", owner.tournamentIndex);
						// The opponent range centres on maxAIindex minus about 1.38 per level,
						// rounded. With maxAIindex 50 and level 5: 50 - 6.92 = 43.08, so the
						// centre is 43 and the range is 31 to 43, reaching 12 below for tiers
						// under 9. From level 9 the range reaches 16 below and its top never goes
						// below 10.
						aiIndexPerLevel = 1.3846154f;
						aiIndexTarget = owner.maxAIindex - gameLevel * aiIndexPerLevel;
						aiIndexCenter = (int)Mathf.Round(aiIndexTarget);
						lowestAI = 0;
						highestAI = 0;
						if (gameLevel < 3)
						{
							lowestAI = Mathf.Clamp(aiIndexCenter - 10, 2, owner.maxAIindex);
							highestAI = Mathf.Clamp(aiIndexCenter, 2, owner.maxAIindex);
						}
						else if (gameLevel < 9)
						{
							lowestAI = Mathf.Clamp(aiIndexCenter - 12, 2, owner.maxAIindex);
							highestAI = Mathf.Clamp(aiIndexCenter, 2, owner.maxAIindex);
						}
						else
						{
							highestAI = Mathf.Clamp(Mathf.Clamp(aiIndexCenter, 10, owner.maxAIindex), 1, owner.maxAIindex);
							if (gameLevel < 30)
							{
								lowestAI = Mathf.Clamp(aiIndexCenter - 16, 1, owner.maxAIindex);
							}
							else if (gameLevel >= 30)
							{
								lowestAI = Mathf.Clamp(aiIndexCenter - 16, 2, owner.maxAIindex);
							}
						}
						// The pool holds every index from lowestAI to highestAI inclusive and is
						// passed to RandomizeArray. The seven reads below assume it has at least
						// seven entries, that is, highestAI - lowestAI >= 6.
						aiPool = new UnityScript.Lang.Array();
						poolIndex = 0;
						poolStart = lowestAI;
						poolIndex = 0;
						while (poolIndex <= highestAI - lowestAI)
						{
							aiPool[poolIndex] = poolStart + poolIndex;
							poolIndex++;
						}
						owner.RandomizeArray(aiPool);
						// Pool entries fill slots 1-4 and 6-8; slot 5 is not written here. From
						// level 30, slot 1 is fixed to index 1 and aiPool[0] goes unused.
						if (gameLevel >= 30)
						{
							PlayerPrefs.SetInt("player1tournament_AI1", 1);
						}
						else
						{
							PlayerPrefs.SetInt("player1tournament_AI1", RuntimeServices.UnboxInt32(aiPool[0]));
						}
						PlayerPrefs.SetInt("player1tournament_AI2", RuntimeServices.UnboxInt32(aiPool[1]));
						PlayerPrefs.SetInt("player1tournament_AI3", RuntimeServices.UnboxInt32(aiPool[2]));
						PlayerPrefs.SetInt("player1tournament_AI4", RuntimeServices.UnboxInt32(aiPool[3]));
						PlayerPrefs.SetInt("player1tournament_AI6", RuntimeServices.UnboxInt32(aiPool[4]));
						PlayerPrefs.SetInt("player1tournament_AI7", RuntimeServices.UnboxInt32(aiPool[5]));
						PlayerPrefs.SetInt("player1tournament_AI8", RuntimeServices.UnboxInt32(aiPool[6]));
					}
					PlayerPrefs.SetInt("player1gameLevel", gameLevel);
					owner.gameLevelIndex = gameLevel;
					// Persists the level, the matchInProgress marker and the round. The
					// controller's gameLevelIndex mirrors the stored level.
					PlayerPrefs.SetInt("matchInProgress", 11111);
					PlayerPrefs.SetInt("player1currentRound", currentRound);
				}
				// Save runs for every match, career or not, flushing the unlock and progression
				// keys.
				PlayerPrefs.Save();
				YieldDefault(1);
				return false;
			}
		}
	}
}
