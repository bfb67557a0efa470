/*
 * Turns the match's internal point and game counters into localized score texts, sends them to the
 * scoreboard and a label state machine, and runs the end-of-match flow. displayScore is called
 * after the counters and the flags isTiebreak, isLet, matchPoint, serveIndex and firstPoint are
 * set. It fills pointsString, pointsStringPlayer, pointsStringAI and setScoreString, then calls
 * updateScoreBoard and fires updateLabel. forceWin and forceLose set the winner and start
 * endMatch, which saves first and then either ends the match or spawns a trophy, which
 * setupTrophyPresentation later shows.
 */
using UnityEngine;
using System.Collections;

public partial class matchControlScript : MonoBehaviour 
{
	/// <summary>
	/// Builds every score string from the current state and publishes them. Later messages
	/// overwrite pointsString, so priority rises in this order: score or deuce/advantage, second
	/// serve, let, match point, first-point banner. The Language preference is read again for each
	/// test. A language not in the list leaves pointsString holding whatever it had before,
	/// including text from an earlier call.
	/// </summary>
	public virtual void displayScore ()
	{
		// Regular game: internal counts 0 to 4 are shown as tennis points. In a tiebreak the raw
		// counts are shown instead.
		if (!isTiebreak)
		{
			// Maps 0,1,2,3,4 to 0,15,30,40,50. Any other count matches no branch and leaves
			// actualPointsPlayer at its previous value.
			if (internalPointsPlayer == 0)
			{
				actualPointsPlayer = 0;
			}
			else
			{
				if (internalPointsPlayer == 1)
				{
					actualPointsPlayer = 15;
				}
				else
				{
					if (internalPointsPlayer == 2)
					{
						actualPointsPlayer = 30;
					}
					else
					{
						if (internalPointsPlayer == 3)
						{
							actualPointsPlayer = 40;
						}
						else
						{
							if (internalPointsPlayer == 4)
							{
								actualPointsPlayer = 50;
							}
						}
					}
				}
			 
			}
			
			// Same mapping for the AI side.
			if (internalPointsAI == 0)
			{
				actualPointsAI = 0;
			}
			else
			{
				if (internalPointsAI == 1)
				{
					actualPointsAI = 15;
				}
				else
				{
					if (internalPointsAI == 2)
					{
						actualPointsAI = 30;
					}
					else
					{
						if (internalPointsAI == 3)
						{
							actualPointsAI = 40;
						}
						else
						{
							if (internalPointsAI == 4)
							{
								actualPointsAI = 50;
							}
						}
					}
				}
			 
			}
			
			
			
			// Both at 3 is deuce. The per-side strings still show the mapped value, so each side
			// reads 40.
			if (internalPointsPlayer == 3 && internalPointsAI == 3)
			{
				
				   // debugOnScreen3 gets a fixed English tag for the state, whatever language is
				   // chosen.
				   debugOnScreen3.GetComponent<GUIText>().text = "deuce".ToString();
					if(PlayerPrefs.GetString("Language")=="English"){
				   		pointsString="DEUCE".ToString();
						}else if(PlayerPrefs.GetString("Language")=="French"){
						pointsString="ÉGALITÉ".ToString();
						}else if(PlayerPrefs.GetString("Language")=="Italian"){
						pointsString="PARITŔ".ToString();
						}else if(PlayerPrefs.GetString("Language")=="Spanish"){
						pointsString="DEUCE".ToString();
						}else if(PlayerPrefs.GetString("Language")=="German"){
						pointsString="EINSTAND".ToString();
						}else if(PlayerPrefs.GetString("Language")=="Japanese"){
						pointsString="ジュース".ToString();
						}else if(PlayerPrefs.GetString("Language")=="Korean"){
						pointsString="듀스".ToString();
						}else if(PlayerPrefs.GetString("Language")=="Chinese"){
						pointsString="局末平分".ToString();
						}else if(PlayerPrefs.GetString("Language")=="Arabic"){
						pointsString=".تعادل عند نقطة 40-40".ToString();
						}else if(PlayerPrefs.GetString("Language")=="Russian"){
						pointsString="РОВНО".ToString();
						}
				   
				   pointsStringAI = actualPointsAI.ToString();
				   pointsStringPlayer = actualPointsPlayer.ToString();
				
			}
			else
			{
				// AI one point ahead after deuce (player 3, AI 4). The banner names the AI, and
				// the side strings become AD for the AI and a dash for the player.
				if (internalPointsPlayer == 3 && internalPointsAI == 4)
				{
					debugOnScreen3.GetComponent<GUIText>().text = "ad ai".ToString();
					if(PlayerPrefs.GetString("Language")=="English"){
				   		pointsString="Advantage\n"+aiNameString;
						}else if(PlayerPrefs.GetString("Language")=="French"){
						pointsString="AVANTAGE\n"+aiNameString;
						}else if(PlayerPrefs.GetString("Language")=="Italian"){
						pointsString="VANTAGGIO\n"+aiNameString;
						}else if(PlayerPrefs.GetString("Language")=="Spanish"){
						pointsString="VENTAJA\n"+aiNameString;
						}else if(PlayerPrefs.GetString("Language")=="German"){
						pointsString="VORTEIL\n"+aiNameString;
						}else if(PlayerPrefs.GetString("Language")=="Japanese"){
						pointsString="アドバンテージ\n"+aiNameString;
						}else if(PlayerPrefs.GetString("Language")=="Korean"){
						pointsString="어드밴티지\n"+aiNameString;
						}else if(PlayerPrefs.GetString("Language")=="Chinese"){
						pointsString="发球占先\n"+aiNameString;
						}else if(PlayerPrefs.GetString("Language")=="Arabic"){
						pointsString="أفضلية\n"+aiNameString;
						}else if(PlayerPrefs.GetString("Language")=="Russian"){
						pointsString="ПРЕИМУЩЕСТВО\n"+aiNameString;
						}
					pointsStringAI = "AD".ToString();
					pointsStringPlayer = "-".ToString();
				}
				else
				{
					// Mirror case: player on 4, AI on 3.
					if (internalPointsPlayer == 4 && internalPointsAI == 3)
					{
						debugOnScreen3.GetComponent<GUIText>().text = "ad player".ToString();
						if(PlayerPrefs.GetString("Language")=="English"){
				   		pointsString="Advantage\n"+playerNameString;
						}else if(PlayerPrefs.GetString("Language")=="French"){
						pointsString="AVANTAGE\n"+playerNameString;
						}else if(PlayerPrefs.GetString("Language")=="Italian"){
						pointsString="VANTAGGIO\n"+playerNameString;
						}else if(PlayerPrefs.GetString("Language")=="Spanish"){
						pointsString="VENTAJA\n"+playerNameString;
						}else if(PlayerPrefs.GetString("Language")=="German"){
						pointsString="VORTEIL\n"+playerNameString;
						}else if(PlayerPrefs.GetString("Language")=="Japanese"){
						pointsString="アドバンテージ\n"+playerNameString;
						}else if(PlayerPrefs.GetString("Language")=="Korean"){
						pointsString="어드밴티지\n"+playerNameString;
						}else if(PlayerPrefs.GetString("Language")=="Chinese"){
						pointsString="发球占先\n"+playerNameString;
						}else if(PlayerPrefs.GetString("Language")=="Arabic"){
						pointsString="أفضلية\n"+playerNameString;
						}else if(PlayerPrefs.GetString("Language")=="Russian"){
						pointsString="ПРЕИМУЩЕСТВО\n"+playerNameString;
						}
					   	pointsStringAI = "-".ToString();
					   	pointsStringPlayer = "AD".ToString();
					}
					else
					{
						// Any other pairing shows the server's points first. Example: AI serving
						// (whoServesIndex 1), player on 1 and AI on 3 gives "40 - 15". A
						// whoServesIndex other than 0 or 1 leaves pointsString unchanged, but the
						// side strings below are still refreshed.
						if (whoServesIndex == 0)
						{
							pointsString = (actualPointsPlayer + " - ")+actualPointsAI;
						}
						else
						{
							if (whoServesIndex == 1)
							{
								pointsString = (actualPointsAI + " - ")+actualPointsPlayer;
							}
						}
						
					  
					   pointsStringAI = actualPointsAI.ToString();
					   pointsStringPlayer = actualPointsPlayer.ToString();
					}
				}
			
			}
			
			// The second-serve notice replaces the score text. The let text below replaces it in
			// turn when isLet is set.
			if (serveIndex == 1)
			{
				if(PlayerPrefs.GetString("Language")=="English"){
				   		pointsString="2ND SERVE";
						}else if(PlayerPrefs.GetString("Language")=="French"){
						pointsString="2E SERVICE";
						}else if(PlayerPrefs.GetString("Language")=="Italian"){
						pointsString="2° SERVIZIO";
						}else if(PlayerPrefs.GetString("Language")=="Spanish"){
						pointsString="SEGUNDO SERVICIO";
						}else if(PlayerPrefs.GetString("Language")=="German"){
						pointsString="2. AUFSCHLAG";
						}else if(PlayerPrefs.GetString("Language")=="Japanese"){
						pointsString="第二サーブ";
						}else if(PlayerPrefs.GetString("Language")=="Korean"){
						pointsString="2번째 서브";
						}else if(PlayerPrefs.GetString("Language")=="Chinese"){
						pointsString="第二次发球";
						}else if(PlayerPrefs.GetString("Language")=="Arabic"){
						pointsString="الإرسال الثاني";
						}else if(PlayerPrefs.GetString("Language")=="Russian"){
						pointsString="2ая ПОДАЧА";
						}
			}
			
			// A let keeps the current serve number, so the message names the first or second serve
			// according to serveIndex.
			if (isLet)
			{
				if (serveIndex == 0)
				{
					if(PlayerPrefs.GetString("Language")=="English"){
				   		pointsString="LET\n1ST SERVE";
						}else if(PlayerPrefs.GetString("Language")=="French"){
						pointsString="REPRISE\n1ER SERVICE";
						}else if(PlayerPrefs.GetString("Language")=="Italian"){
						pointsString="RIPETIZIONE\n1° SERVIZIO";
						}else if(PlayerPrefs.GetString("Language")=="Spanish"){
						pointsString="DEJAR EL\nPRIMER SERVICIO";
						}else if(PlayerPrefs.GetString("Language")=="German"){
						pointsString="WIEDERHOLUNG\n1. AUFSCHLAG";
						}else if(PlayerPrefs.GetString("Language")=="Japanese"){
						pointsString="LET\n第一サーブ";
						}else if(PlayerPrefs.GetString("Language")=="Korean"){
						pointsString="무효\n1번째 서브";
						}else if(PlayerPrefs.GetString("Language")=="Chinese"){
						pointsString="让\n发第一次球";
						}else if(PlayerPrefs.GetString("Language")=="Arabic"){
						pointsString="شبكة \n الإرسال الأول";
						}else if(PlayerPrefs.GetString("Language")=="Russian"){
						pointsString="РАЗРЕШИТЬ\n1УЮ ПОДАЧУ";
						}
				}
				else
				{
					if (serveIndex == 1)
					{
						if(PlayerPrefs.GetString("Language")=="English"){
				   		pointsString="LET\n2ND SERVE";
						}else if(PlayerPrefs.GetString("Language")=="French"){
						pointsString="REPRISE\n2E SERVICE";
						}else if(PlayerPrefs.GetString("Language")=="Italian"){
						pointsString="RIPETIZIONE\n2° SERVIZIO";
						}else if(PlayerPrefs.GetString("Language")=="Spanish"){
						pointsString="DEJAR EL\nSEGUNDO SERVICIO";
						}else if(PlayerPrefs.GetString("Language")=="German"){
						pointsString="WIEDERHOLUNG\n2. AUFSCHLAG";
						}else if(PlayerPrefs.GetString("Language")=="Japanese"){
						pointsString="LET\n第二サーブ";
						}else if(PlayerPrefs.GetString("Language")=="Korean"){
						pointsString="무효\n2번째 서브";
						}else if(PlayerPrefs.GetString("Language")=="Chinese"){
						pointsString="让\n发第二次球";
						}else if(PlayerPrefs.GetString("Language")=="Arabic"){
						pointsString="شبكة \n الإرسال الثاني";
						}else if(PlayerPrefs.GetString("Language")=="Russian"){
						pointsString="РАЗРЕШИТЬ\n2УЮ ПОДАЧУ";
						}
					}
				}
			}
			
			
			// Game tally for the set: player on the first line, AI on the second. The hyphen after
			// a name marks the server.
			if (whoServesIndex == 0)
			{
				setScoreString = ((((("player1- "+gamesPlayer)+"\nAI  ")+gamesAI)));
			}
			else
			{
				if (whoServesIndex == 1)
				{
					setScoreString = ((((("player1  "+gamesPlayer)+"\nAI-  ")+gamesAI)));
				}
			}
			

			// Match point overrides every message set above in this branch.
			if (matchPoint)
			{
				if(PlayerPrefs.GetString("Language")=="English"){
			   		pointsString="MATCH POINT";
					}else if(PlayerPrefs.GetString("Language")=="French"){
					pointsString="BALLE DE MATCH";
					}else if(PlayerPrefs.GetString("Language")=="Italian"){
					pointsString="PUNTO PARTITA";
					}else if(PlayerPrefs.GetString("Language")=="Spanish"){
					pointsString="PUNTO DE PARTIDO";
					}else if(PlayerPrefs.GetString("Language")=="German"){
					pointsString="MATCHBALL";
					}else if(PlayerPrefs.GetString("Language")=="Japanese"){
					pointsString="マッチポイント";
					}else if(PlayerPrefs.GetString("Language")=="Korean"){
					pointsString="매치 포인트";
					}else if(PlayerPrefs.GetString("Language")=="Chinese"){
					pointsString="决胜点";
					}else if(PlayerPrefs.GetString("Language")=="Arabic"){
					pointsString="نقطة واحدة للفوز بالمباراة";
					}else if(PlayerPrefs.GetString("Language")=="Russian"){
					pointsString="МАТЧ-ПОЙНТ";
					}
			}
			
			// On the first point a banner announces the games per set. For example, gamesPerSet 6
			// in English gives "6 GAME MATCH". This happens when matchIndex is 10 or less, or when
			// matchInProgress equals 11111. Otherwise getMatchSummary is called instead.
			if (firstPoint)
			{
				if ((matchIndex <= 10 || PlayerPrefs.GetInt("matchInProgress") == 11111))
				{
					if(PlayerPrefs.GetString("Language")=="English"){
				   		pointsString=gamesPerSet+" GAME MATCH";
					}else if(PlayerPrefs.GetString("Language")=="French"){
						pointsString="NOMBRE DE \nPARTIES PAR SET: "+gamesPerSet;
					}else if(PlayerPrefs.GetString("Language")=="Italian"){
						pointsString="PARTITA A "+gamesPerSet+" GIOCHI";
					}else if(PlayerPrefs.GetString("Language")=="Spanish"){
						pointsString="PARTIDO DE "+gamesPerSet+" JUEGOS";
					}else if(PlayerPrefs.GetString("Language")=="German"){
						pointsString="MATCH MIT "+gamesPerSet+" SPIELEN";
					}else if(PlayerPrefs.GetString("Language")=="Japanese"){
						pointsString=gamesPerSet+"ゲームマッチ";
					}else if(PlayerPrefs.GetString("Language")=="Korean"){
						pointsString=gamesPerSet+"게임 경기";
					}else if(PlayerPrefs.GetString("Language")=="Chinese"){
						pointsString=gamesPerSet+"局制比赛";
					}else if(PlayerPrefs.GetString("Language")=="Arabic"){
						pointsString="أشواط "+gamesPerSet+" مباراة من";
					}else if(PlayerPrefs.GetString("Language")=="Russian"){
						pointsString="МАТЧ ИЗ "+gamesPerSet+" ИГР";
					}
				}
				else
				{
					getMatchSummary();
				}
				
				// For matchIndex 100, matchInProgress is overwritten with 22222 after the banner
				// or summary is chosen. A later first point with that matchIndex then fails the
				// 11111 test above and goes to getMatchSummary.
				if (matchIndex == 100)
				{
					PlayerPrefs.SetInt("matchInProgress", 22222);
				}
			}
			
			// All strings are assigned before the scoreboard refresh and the updateLabel event.
			updateScoreBoard();
			gameScoreFSM.Fsm.Event(updateLabel);
			
		}
		else
		{
			// Tiebreak: the banner shows the raw internal counts. For example, player 5 and AI 3
			// in English gives TIEBREAK, a line break, then "5 - 3". Unlike the regular branch,
			// this path has no deuce, advantage, let or first-point messages.
			if(PlayerPrefs.GetString("Language")=="English"){
			   		pointsString="TIEBREAK\n"+internalPointsPlayer+" - "+internalPointsAI;
				}else if(PlayerPrefs.GetString("Language")=="French"){
					pointsString="JEU DÉCISIF\n"+internalPointsPlayer+" - "+internalPointsAI;
				}else if(PlayerPrefs.GetString("Language")=="Italian"){
					pointsString="TIE-BREAK\n"+internalPointsPlayer+" - "+internalPointsAI;
				}else if(PlayerPrefs.GetString("Language")=="Spanish"){
					pointsString="TIEBREAK\n"+internalPointsPlayer+" - "+internalPointsAI;
				}else if(PlayerPrefs.GetString("Language")=="German"){
					pointsString="TIEBREAK\n"+internalPointsPlayer+" - "+internalPointsAI;
				}else if(PlayerPrefs.GetString("Language")=="Japanese"){
					pointsString="タイブレーク\n"+internalPointsPlayer+" - "+internalPointsAI;
				}else if(PlayerPrefs.GetString("Language")=="Korean"){
					pointsString="타이브레이크\n"+internalPointsPlayer+" - "+internalPointsAI;
				}else if(PlayerPrefs.GetString("Language")=="Chinese"){
					pointsString="平局决胜\n"+internalPointsPlayer+" - "+internalPointsAI;
				}else if(PlayerPrefs.GetString("Language")=="Arabic"){
					pointsString="شوط كسر التعادل\n"+internalPointsPlayer+" - "+internalPointsAI;
				}else if(PlayerPrefs.GetString("Language")=="Russian"){
					pointsString="ТАЙ-БРЕЙК\n"+internalPointsPlayer+" - "+internalPointsAI;
				}
			  
			   // The side strings also carry the raw counts, with no 15/30/40 mapping.
			   pointsStringAI = internalPointsAI.ToString();
			   pointsStringPlayer = internalPointsPlayer.ToString();
			   
			   
			   // Same server marker as in the regular branch.
			   if (whoServesIndex == 0)
				{
					setScoreString = ((((("player1- "+gamesPlayer)+"\nAI  ")+gamesAI)));
				}
				else
				{
					if (whoServesIndex == 1)
					{
						setScoreString = ((((("player1  "+gamesPlayer)+"\nAI-  ")+gamesAI)));
					}
				}
				
				
			   // Same override order as the regular branch: second serve, with match point written
			   // over it.
			   if (serveIndex == 1)
			   {
					if(PlayerPrefs.GetString("Language")=="English"){
				   		pointsString="2ND SERVE";
						}else if(PlayerPrefs.GetString("Language")=="French"){
						pointsString="2E SERVICE";
						}else if(PlayerPrefs.GetString("Language")=="Italian"){
						pointsString="2° SERVIZIO";
						}else if(PlayerPrefs.GetString("Language")=="Spanish"){
						pointsString="SEGUNDO SERVICIO";
						}else if(PlayerPrefs.GetString("Language")=="German"){
						pointsString="2. AUFSCHLAG";
						}else if(PlayerPrefs.GetString("Language")=="Japanese"){
						pointsString="第二サーブ";
						}else if(PlayerPrefs.GetString("Language")=="Korean"){
						pointsString="2번째 서브";
						}else if(PlayerPrefs.GetString("Language")=="Chinese"){
						pointsString="第二次发球";
						}else if(PlayerPrefs.GetString("Language")=="Arabic"){
						pointsString="الإرسال الثاني";
						}else if(PlayerPrefs.GetString("Language")=="Russian"){
						pointsString="2ая ПОДАЧА";
						}
			   }
			   
			   if (matchPoint)
			   {
				   if(PlayerPrefs.GetString("Language")=="English"){
				   		pointsString="MATCH POINT";
						}else if(PlayerPrefs.GetString("Language")=="French"){
						pointsString="BALLE DE MATCH";
						}else if(PlayerPrefs.GetString("Language")=="Italian"){
						pointsString="PUNTO PARTITA";
						}else if(PlayerPrefs.GetString("Language")=="Spanish"){
						pointsString="PUNTO DE PARTIDO";
						}else if(PlayerPrefs.GetString("Language")=="German"){
						pointsString="MATCHBALL";
						}else if(PlayerPrefs.GetString("Language")=="Japanese"){
						pointsString="マッチポイント";
						}else if(PlayerPrefs.GetString("Language")=="Korean"){
						pointsString="매치 포인트";
						}else if(PlayerPrefs.GetString("Language")=="Chinese"){
						pointsString="决胜点";
						}else if(PlayerPrefs.GetString("Language")=="Arabic"){
						pointsString="نقطة واحدة للفوز بالمباراة";
						}else if(PlayerPrefs.GetString("Language")=="Russian"){
						pointsString="МАТЧ-ПОЙНТ";
						}
			   }
			   
			
			// As in the regular branch, the refresh and label event come after every string is
			// set.
			updateScoreBoard();
			
			gameScoreFSM.Fsm.Event(updateLabel); //request update
		}
		
		// Once either side has won, the tiebreak flag is cleared, so the next call takes the
		// regular path.
		if (playerWins||aiWins)
		{
			isTiebreak = false;
		}
		
		// These flags are cleared after publishing, so the let and match point messages last for
		// one refresh only and must be set again before the next call.
		isLet = false;
		matchPoint = false;
	}
	
	/// <summary>
	/// Ends the match as a player win. Only playerWins is set; aiWins is left as it is.
	/// </summary>
	public virtual void forceWin ()
	{
		playerWins = true;
		StartCoroutine(endMatch());
	}
	
	/// <summary>
	/// Ends the match as a player loss by clearing playerWins and running the same endMatch flow.
	/// </summary>
	public virtual void forceLose ()
	{
		playerWins = false;
		StartCoroutine(endMatch());
	}
	
	public virtual IEnumerator endMatch ()
	{
		// Waits for saveGame to finish, so saving is complete before controls are hidden or the
		// end state machine is signalled. hideAllOnscreenControls, started next, is not awaited.
		yield return StartCoroutine(saveGame());
		StartCoroutine(hideAllOnscreenControls());
		disableChallenge();
		// needTrophyEvent chooses between the plain endMatch event and the trophy path.
		if (!needTrophyEvent)
		{
			matchEndFSM.Fsm.Event("endMatch");
		}
		else
		{
			 // The trophy list comes from the tournamentTrophy preference array, with "empty" as
			 // the default entry. The entry at trophyIndex is both the resource loaded and the
			 // name saved as lastTrophyWon.
			 string[] tournamentTrophyArray = PlayerPrefsX.GetStringArray("tournamentTrophy", "empty",31);
			 // The trophy is spawned at (0, 0, -100) with no rotation.
			 trophy = (GameObject) Instantiate(Resources.Load(tournamentTrophyArray[trophyIndex]),new Vector3(0,0,-100),Quaternion.Euler(0,0,0));
			 PlayerPrefs.SetString("lastTrophyWon", tournamentTrophyArray[trophyIndex]);
			
			// Every object tagged trophy is moved to layer 10, not only the one just spawned.
			GameObject[] trophies = GameObject.FindGameObjectsWithTag("trophy");
	        foreach (GameObject trophyL in trophies)
	        {
	            trophyL.layer = 10;
	        }
			// presentTrophy fires only after the trophy exists and its layer is set.
			matchEndFSM.Fsm.Event("presentTrophy");
		}
	}
	
	/// <summary>
	/// Prepares the trophy scene. It resets the AI animator, puts the trophy in the player's hand,
	/// moves the player to x 0 and z -7 while keeping the height, then signals trophyReady and
	/// starts the cheer.
	/// </summary>
	public virtual void setupTrophyPresentation ()
	{
		float tempFloatA;
		float tempFloatB;
		
		// The AI reset runs as a coroutine and is not awaited, so the steps below run without
		// waiting for it to finish.
		StartCoroutine(aiStrokeScript.resetAnimator());
		playerStrokeScript.trophyInHand();
		
		tempFloatA = 0;
		// Transform.position returns a copy of the Vector3, so each axis is changed on a copy and
		// assigned back. The second copy is read after the first write, so the x change is kept
		// when z is set.
		Vector3 tempVect3 = playerTransform.position;
		tempVect3.x = tempFloatA;
		playerTransform.position = tempVect3;
		tempFloatB = -7;
		Vector3 tempVect31 = playerTransform.position;
		tempVect31.z = tempFloatB;
		playerTransform.position = tempVect31;
		matchEndFSM.Fsm.Event("trophyReady");
		
		cheerAudioFSM.Fsm.Event(cheerLevel6);
	}
	
	
}
