/*
 * Judges each ball bounce during a point or a training rally and counts the bounces that land on
 * the half of the court opposite the player (when isAIturn is set) or the AI (when isPlayerTurn is
 * set). A second counted bounce ends the point. Rally shots are called long or wide against the
 * baselines and alley lines, and serves against the service lines of the box chosen by
 * serveBoxIndex. When isAIturn is set and the bounce was near a line, a line challenge is also
 * armed with a zone index and a flag saying whether the bounce lay behind the AI. outCallManager
 * turns the isLong and isWide flags into audio and umpire events. assignBall hands the current
 * ball to every helper script and caches the transform that ballBounce reads. resetPoint tears the
 * point down and is guarded so that repeated calls do nothing while the resetting flag stays set.
 */
using UnityEngine;

public partial class matchControlScript : MonoBehaviour
{
	/// <summary>
	/// Runs once per bounce, and the order matters: bounceCount is updated first, then a second
	/// bounce ends the point, then line calls run only if pointOn is still set. After that,
	/// net-cord balls are settled and the ball's constant force is scaled down. Every path that
	/// ends the point calls updateScore and then resetPoint.
	/// </summary>
	public virtual void ballBounce()
	{
		if(pointOn)
		{

			// A bounce counts only when it lands on the half opposite the player, judged by the
			// sign of z. With the player at z 5, a bounce at z -3 counts and one at z 2 does not.
			// A ball at exactly z 0 counts for either side.
			if(isAIturn)//player needs to hit it over the net
			{
                if(playerTransform.position.z>=0)
                {
                    if(tennisBallTransform.position.z<=0){bounceCount++;}
                }
				else if(tennisBallTransform.position.z>=0){bounceCount++;}
			}
			// Same rule, mirrored on the AI's position. The two turn checks are independent ifs,
			// so each one runs whenever its flag is set.
			if(isPlayerTurn)//AI needs to hit it over the net
			{
                if(aiTransform.position.z>=0)
				{
					if(tennisBallTransform.position.z<=0){bounceCount++;}
				}
				else if(tennisBallTransform.position.z>=0){bounceCount++;}
			}

		}
		else if(trainingOn)
        {
            // In training every bounce counts, wherever it lands.
            bounceCount++;
        }

		// Only the first counted bounce leaves a skid mark.
		if(bounceCount==1&&pointOn)
		{

			StartCoroutine(createSkidMark());

		}
		else if(bounceCount==1&&trainingOn)
		{
			// In training, bouncePosition is recorded here, before the skid-mark coroutine starts;
			// during a point it is recorded further down instead.
			bouncePosition = tennisBallTransform.position;
			StartCoroutine(createSkidMark());
		}
		// A second counted bounce ends the point.
		if(bounceCount==2&&pointOn)
		{
			updateScore();
			resetPoint();
        }
        if (bounceCount == 2 && trainingOn)
        {

            // In training, a second bounce goes to resetTraining instead of being scored.
            resetTraining();
        }


        // resetPoint clears pointOn when it does a full reset, so a point that has just ended on a
        // second bounce normally skips the line calls below.
        if (pointOn)
		{
			bouncePosition = tennisBallTransform.position;


			// Rally shots are judged against the baselines and the outer alley lines; serves, in
			// the else branch, are judged against the service lines and the center service line.
			if(!serving)//non serving configuration
			{
                #region Safe Zone Check
						// closeToLine is only ever set to true in this block, never cleared, so a
						// value left from earlier carries over. Each check marks the bounce close
						// unless it lies beyond that line by more than challengeThreshhold. The
						// half of the court is chosen by the sign of the ball's z.
						if (tennisBallTransform.position.z < 0)
						{
							if(bouncePosition.z<=baseLineNegZout-challengeThreshhold)//not close to line
							{
								//not close to line keep closeToLine false
							}
							else{closeToLine = true;}
							if(bouncePosition.x<=alleyLineNegXout-challengeThreshhold)//not close to line
							{
								//not close to line keep closeToLine false
							}
							else{closeToLine = true;}
							if(bouncePosition.x>=alleyLinePosXout+challengeThreshhold)//not close to line
							{
								//not close to line keep closeToLine false
							}
							else{closeToLine = true;}
							
						}
						else
						{
							if(bouncePosition.z>=baseLinePosZout+challengeThreshhold)//not close to line
							{
								//not close to line keep closeToLine false
							}
							else{closeToLine = true;}
							if(bouncePosition.x<=alleyLineNegXout-challengeThreshhold)//not close to line
							{
								//not close to line keep closeToLine false
							}
							else{closeToLine = true;}
							if(bouncePosition.x>=alleyLinePosXout+challengeThreshhold)//not close to line
							{
								//not close to line keep closeToLine false
							}
							else{closeToLine = true;}
						}
		#endregion
				// With isPlayerTurn set, the baseline on the player's own half (chosen by the sign
				// of the player's z) is checked first, then the two outer alley lines. No
				// challenge is offered in this branch.
				if(isPlayerTurn)//is safe ball
				{
					//check base line
					//check side lines


                    #region check long
                    if (playerTransform.position.z<0)
                    {
						// A bounce is long only when it is strictly past the baseline, so one
						// exactly on the line stays in. isLong is set before outCallManager runs
						// because that method reads it to choose the call.
						if(bouncePosition.z< baseLineNegZout )
						{
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
                            outCallManager();
                        }
					}
					else if(playerTransform.position.z>0)
					{
						if(bouncePosition.z> baseLinePosZout)
						{
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
                            outCallManager();
                        }
					}
                    #endregion


                    #region check side lines
                    // pointOn is checked again because a long call above runs resetPoint, which
                    // can clear it; without this check the same bounce could also be scored as
                    // wide.
                    if (pointOn)
                    {
                        // Wide means strictly beyond either outer alley line; a bounce exactly on
                        // the line stays in.
                        if (bouncePosition.x > alleyLinePosXout)
                        {
                            ballIsOut = true;
                            isWide = true;
                            updateScore();
                            resetPoint();
                            outCallManager();
                        }
                        else if (bouncePosition.x < alleyLineNegXout)
                        {
                           ballIsOut = true;
                           isWide = true;
                           updateScore();
                           resetPoint();
                            outCallManager();
                        }
                    }
                    #endregion



				}
				else if(isAIturn)
				{
                    #region check long
                    // With isAIturn set, the baseline on the AI's half is checked. A long ball
                    // that was also close to the line opens a challenge with zone 4 on the
                    // negative half and zone 1 on the positive half.
                    if (aiTransform.position.z< 0)
                    {
						if(bouncePosition.z< baseLineNegZout )
						{
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
                            outCallManager();

                            if (closeToLine)
                            {
                                challengeZoneIndex = 4;
                                enableChallenge();
                                // aiDistanceToBall stores the magnitude of the AI stroke's
                                // impactDistance for the challenge.
                                aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);

                                // bounceBehindAI is true when the bounce is farther from the net
                                // than the AI: with the AI at z -10 and a bounce at z -12, 10 < 12
                                // gives true.
                                if (Mathf.Abs(aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
                                {
                                    bounceBehindAI = true;
                                }
                                else
                                {
                                    bounceBehindAI = false;
                                }
                            }
						}
                    
					}
					else if(aiTransform.position.z>0)
					{
						if(bouncePosition.z> baseLinePosZout)
						{
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
                            outCallManager();

                            if (closeToLine)
                            {
                                challengeZoneIndex = 1;
                                enableChallenge();
                                aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);

                                if (Mathf.Abs(aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
                                {
                                    bounceBehindAI = true;
                                }
                                else
                                {
                                    bounceBehindAI = false;
                                }
                            }

                        }
					}
                    #endregion
                    #region check side lines
                    // Same pointOn guard as in the player branch. For a wide ball the challenge
                    // zone comes from the bounce's half: 1 when its z is above 0, otherwise 4,
                    // matching the long-ball zones.
                    if (pointOn)
                    {
                        if (bouncePosition.x > alleyLinePosXout)
                        {
                            ballIsOut = true;
                            isWide = true;
                            updateScore();
                            resetPoint();
                            outCallManager();

                            if (closeToLine)
                            {
                                if (bouncePosition.z > 0)
                                {
                                    challengeZoneIndex = 1;
                                }
                                else
                                {
                                    challengeZoneIndex = 4;
                                }
                                enableChallenge();
                                aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);

                                if (Mathf.Abs(aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
                                {
                                    bounceBehindAI = true;
                                }
                                else
                                {
                                    bounceBehindAI = false;
                                }
                            }
                        }
                        else if (bouncePosition.x < alleyLineNegXout)
                        {
                            ballIsOut = true;
                            isWide = true;
                            updateScore();
                            resetPoint();
                            outCallManager();

                            if (closeToLine)
                            {
                                if (bouncePosition.z > 0)
                                {
                                    challengeZoneIndex = 1;
                                }
                                else
                                {
                                    challengeZoneIndex = 4;
                                }
                                enableChallenge();
                                aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);

                                if (Mathf.Abs(aiTransform.position.z) < Mathf.Abs(bouncePosition.z))
                                {
                                    bounceBehindAI = true;
                                }
                                else
                                {
                                    bounceBehindAI = false;
                                }
                            }
                        }
                    }
                    #endregion
				}

			}
			else //serving
			{
                #region Safe Zone Check
                // For serves, closeToLine is computed only when isAIturn is set and, unlike the
                // rally check, can be set back to false. The service-line test runs first; the
                // alley tests run only when that test did not already mark the bounce close.
                if (isAIturn)
				{
					if(tennisBallTransform.position.z<0)
					{
						if(bouncePosition.z>serveLineNegZout-challengeThreshhold)
						{
							closeToLine = true;
						}
						else
						{
							if(bouncePosition.x>alleyLineNegXout-challengeThreshhold)
							{
								closeToLine = true;
							}
							else if(bouncePosition.x<alleyLinePosXout+challengeThreshhold)
							{
								closeToLine = true;
							}
							else
							{
								closeToLine = false;
							}
						}
					}
					else
					{
						if(bouncePosition.z<serveLineNegZout+challengeThreshhold)
						{
							closeToLine = true;
						}
						else
						{
							if(bouncePosition.x>alleyLineNegXout-challengeThreshhold)
							{
								closeToLine = true;
							}
							else if(bouncePosition.x<alleyLinePosXout+challengeThreshhold)
							{
								closeToLine = true;
							}
							else
							{
								closeToLine = false;
							}
						}

					}
				}
                #endregion
                // A serve must land inside the box chosen by serveBoxIndex. The box's outer alley
                // line and inner center line swap depending on which half the player stands on. A
                // serve past the service line sets isLong, and one outside the box's side lines
                // sets isWide.
                if (isPlayerTurn)//check serve landing location
				{ 
					//check serve boundaries 6 region
                    #region check short
                    if (playerTransform.position.z < 0)
					{
						if(bouncePosition.z<serveLineNegZout)
						{
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
                            outCallManager();
                        }
                   
						// pointOn is checked again because the service-line call above may already
						// have reset the point. A serveBoxIndex other than 0 or 1 skips the side
						// checks.
						if(pointOn)
						{
							// On this half, box 0 spans from serveLineCenterNegXout to
							// alleyLinePosXout; anything strictly outside that range is wide.
							if(serveBoxIndex==0)//right side position
							{
								if(bouncePosition.x > alleyLinePosXout)
								{
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
                                else if (bouncePosition.x < serveLineCenterNegXout)
								{
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
							}
							else if(serveBoxIndex==1)//left side position
							{
								// On this half, box 1 spans from alleyLineNegXout to
								// serveLineCenterPosXout.
								if(bouncePosition.x < alleyLineNegXout)
								{
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
                                else if (bouncePosition.x > serveLineCenterPosXout)
								{
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
							}
						}

					}
					else if(playerTransform.position.z>0)
					{
						if(bouncePosition.z>serveLinePosZout)
						{
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
                            outCallManager();
                        }

						if(pointOn)
						{
							// On the positive half the boxes mirror: box 0 spans alleyLineNegXout
							// to serveLineCenterPosXout, and box 1 spans serveLineCenterNegXout to
							// alleyLinePosXout.
							if(serveBoxIndex==0)
							{
								if(bouncePosition.x < alleyLineNegXout)
								{
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
								else if(bouncePosition.x > serveLineCenterPosXout)
								{
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
                            }
							else if(serveBoxIndex==1)
							{
								if(bouncePosition.x > alleyLinePosXout)
								{
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
                                else if (bouncePosition.x < serveLineCenterNegXout)
								{
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
							}
						}

					}
                    #endregion
				}
                else if (isAIturn)
				{
                    #region check short
                    // Serves judged under isAIturn follow the same box rules. When closeToLine is
                    // set they also open a challenge: zones 5 and 6 for boxes 0 and 1 on the
                    // negative half, zones 2 and 3 on the positive half.
                    if (aiTransform.position.z < 0)
					{
						if(bouncePosition.z<serveLineNegZout)
						{
							// Here the challenge is set up before updateScore and resetPoint,
							// whereas the rally calls above set it up after them.
							if(closeToLine)
							{
                                if (serveBoxIndex == 0)
                                {
									challengeZoneIndex = 5;
                                }
								else if(serveBoxIndex==1)
								{
									challengeZoneIndex = 6;
								}
								enableChallenge();
								aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
								
								if(Mathf.Abs(aiTransform.position.z)<Mathf.Abs(bouncePosition.z))
								{
									bounceBehindAI = true;
								}
								else
								{
									bounceBehindAI = false;
								}
							}
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
                            outCallManager();
                        }

						if(pointOn)
						{
							if(serveBoxIndex==0)//right side position
							{
								if(bouncePosition.x > alleyLinePosXout)
								{

									if(closeToLine)
									{
									challengeZoneIndex = 5;
									enableChallenge();
										aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
										
										if(Mathf.Abs(aiTransform.position.z)<Mathf.Abs(bouncePosition.z))
										{
											bounceBehindAI = true;
										}
										else
										{
											bounceBehindAI = false;
										}
									}
									
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
								else if(bouncePosition.x < serveLineCenterNegXout)
								{

									if(closeToLine)
									{
									challengeZoneIndex = 5;
									enableChallenge();
										aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
										
										if(Mathf.Abs(aiTransform.position.z)<Mathf.Abs(bouncePosition.z))
										{
											bounceBehindAI = true;
										}
										else
										{
											bounceBehindAI = false;
										}
									}
									
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
                        }
							else if(serveBoxIndex==1)//left side position
							{
								if(bouncePosition.x < alleyLineNegXout)
								{

									if(closeToLine)
									{
									challengeZoneIndex = 6;
									enableChallenge();
										aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
										
										if(Mathf.Abs(aiTransform.position.z)<Mathf.Abs(bouncePosition.z))
										{
											bounceBehindAI = true;
										}
										else
										{
											bounceBehindAI = false;
										}
									}
									
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
								else if(bouncePosition.x > serveLineCenterPosXout)
								{

									if(closeToLine)
									{
									challengeZoneIndex = 6;
									enableChallenge();
										aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
										
										if(Mathf.Abs(aiTransform.position.z)<Mathf.Abs(bouncePosition.z))
										{
											bounceBehindAI = true;
										}
										else
										{
											bounceBehindAI = false;
										}
									}
									
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
							}
						}

					}
					else if(aiTransform.position.z>0)
					{
						if(bouncePosition.z>serveLinePosZout)
						{

							if(closeToLine)
							{
                                if (serveBoxIndex == 0)
                                {
									challengeZoneIndex = 2;
                                }
								else if(serveBoxIndex==1)
								{
									challengeZoneIndex = 3;
								}
								enableChallenge();
								aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
								
								if(Mathf.Abs(aiTransform.position.z)<Mathf.Abs(bouncePosition.z))
								{
									bounceBehindAI = true;
								}
								else
								{
									bounceBehindAI = false;
								}
							}
							ballIsOut = true;
							isLong = true;
							updateScore();
							resetPoint();
                            outCallManager();
                        }

						if(pointOn)
						{
							if(serveBoxIndex==0)
							{
								if(bouncePosition.x < alleyLineNegXout)
								{

									if(closeToLine)
									{
									challengeZoneIndex = 2;
									enableChallenge();
										aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
										
										if(Mathf.Abs(aiTransform.position.z)<Mathf.Abs(bouncePosition.z))
										{
											bounceBehindAI = true;
										}
										else
										{
											bounceBehindAI = false;
										}
									}
									
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
								else if(bouncePosition.x > serveLineCenterPosXout)
								{

									if(closeToLine)
									{
									challengeZoneIndex = 2;
									enableChallenge();
										aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
										
										if(Mathf.Abs(aiTransform.position.z)<Mathf.Abs(bouncePosition.z))
										{
											bounceBehindAI = true;
										}
										else
										{
											bounceBehindAI = false;
										}
									}
									
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
                            }
							else if(serveBoxIndex==1)
							{
								if(bouncePosition.x > alleyLinePosXout)
								{

									if(closeToLine)
									{
									challengeZoneIndex = 3;
									enableChallenge();
										aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
										
										if(Mathf.Abs(aiTransform.position.z)<Mathf.Abs(bouncePosition.z))
										{
											bounceBehindAI = true;
										}
										else
										{
											bounceBehindAI = false;
										}
									}
									
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
								else if(bouncePosition.x < serveLineCenterNegXout)
								{

									if(closeToLine)
									{
									challengeZoneIndex = 3;
									enableChallenge();
										aiDistanceToBall = Mathf.Abs(aiStrokeScript.impactDistance);
										
										if(Mathf.Abs(aiTransform.position.z)<Mathf.Abs(bouncePosition.z))
										{
											bounceBehindAI = true;
										}
										else
										{
											bounceBehindAI = false;
										}
									}
									
									ballIsOut = true;
									isWide = true;
									updateScore();
									resetPoint();
                                    outCallManager();
                                }
							}
						}

					}



                    #endregion
				}

				// A serve that clipped the net and was not called out on this bounce is a let.
				// serveIndex is stepped back by one and isLet is set before updateScore runs.
				if(serving && isNetCord && !ballIsOut)
				{
					serveIndex--;
					isLet = true;
					updateScore();
					resetPoint();
                }
			}
		}

		// A net-cord ball ends the point at once when it bounces on the half where the player
		// stands (under isAIturn) or where the AI stands (under isPlayerTurn). For example, under
		// isAIturn with the player at z 3, a bounce at z 1 ends it; z 0 counts for either half.
		if(isNetCord&&pointOn)
		{
			if(isAIturn)//player needs to hit it over the net
			{
				if(playerTransform.position.z>=0)
				{
					if(tennisBallTransform.position.z>=0)
					{
						updateScore();
						resetPoint();
                    }
				}
				else if(playerTransform.position.z<=0)
				{
					if(tennisBallTransform.position.z<=0)
					{
						updateScore();
						resetPoint();
					}
				}
			}
			if(isPlayerTurn)//AI needs to hit it over the net
			{
				if(aiTransform.position.z>=0)
				{
					if(tennisBallTransform.position.z>=0)
					{
						updateScore();
						resetPoint();
					}
				}
				else if(aiTransform.position.z<=0)
				{
					if(tennisBallTransform.position.z<=0)
					{
						updateScore();
						resetPoint();
					}
				}
			}
		}

		#region wind direction
		// i_x and o_x both hold the force's y component, and i_z and o_z its z component, all read
		// before anything changes. Every branch below therefore has the same effect: y and z are
		// halved and x is zeroed. A force of (2, 4, -6) becomes (0, 2, -3).
		float i_x = tennisBall.GetComponent<ConstantForce>().force.y;
		float i_z = tennisBall.GetComponent<ConstantForce>().force.z;


		float o_x = tennisBall.GetComponent<ConstantForce>().force.y;
		float o_z = tennisBall.GetComponent<ConstantForce>().force.z;

		Vector3 windForce;

		// During a point, the force is reduced only for a bounce on the half opposite the player
		// (isAIturn) or the AI (isPlayerTurn).
		if(pointOn)
		{
			if(isAIturn)
			{
				if(playerTransform.position.z>=0)
				{
					if(tennisBallTransform.position.z < 0)
					{
						// Each component is written back through a fresh read of the force, so the
						// three steps together equal a single assignment.
						windForce = tennisBall.GetComponent<ConstantForce>().force;
						windForce.y = 0.5f * o_x;
						tennisBall.GetComponent<ConstantForce>().force = windForce;

						windForce = tennisBall.GetComponent<ConstantForce>().force;
						windForce.x = 0;
						tennisBall.GetComponent<ConstantForce>().force = windForce;

						windForce = tennisBall.GetComponent<ConstantForce>().force;
						windForce.z = 0.5f * o_z;
						tennisBall.GetComponent<ConstantForce>().force = windForce;
					}
				}
				else if(playerTransform.position.z<=0)
				{
					if(tennisBallTransform.position.z > 0)
					{
						windForce = tennisBall.GetComponent<ConstantForce>().force;
						windForce.y = 0.5f * i_x;
						tennisBall.GetComponent<ConstantForce>().force = windForce;

						windForce = tennisBall.GetComponent<ConstantForce>().force;
						windForce.x = 0;
						tennisBall.GetComponent<ConstantForce>().force = windForce;

						windForce = tennisBall.GetComponent<ConstantForce>().force;
						windForce.z = 0.5f * i_z;
						tennisBall.GetComponent<ConstantForce>().force = windForce;
					}
				}
			}
			if(isPlayerTurn)
			{
				if(aiTransform.position.z>=0)
				{
					if(tennisBallTransform.position.z < 0)
					{
						windForce = tennisBall.GetComponent<ConstantForce>().force;
						windForce.y = 0.5f * o_x;
						tennisBall.GetComponent<ConstantForce>().force = windForce;

						windForce = tennisBall.GetComponent<ConstantForce>().force;
						windForce.x = 0;
						tennisBall.GetComponent<ConstantForce>().force = windForce;

						windForce = tennisBall.GetComponent<ConstantForce>().force;
						windForce.z = 0.5f * o_z;
						tennisBall.GetComponent<ConstantForce>().force = windForce;
					}
				}
				else if(aiTransform.position.z<=0)
				{
					if(tennisBallTransform.position.z > 0)
					{
						windForce = tennisBall.GetComponent<ConstantForce>().force;
						windForce.y = 0.5f * i_x;
						tennisBall.GetComponent<ConstantForce>().force = windForce;

						windForce = tennisBall.GetComponent<ConstantForce>().force;
						windForce.x = 0;
						tennisBall.GetComponent<ConstantForce>().force = windForce;

						windForce = tennisBall.GetComponent<ConstantForce>().force;
						windForce.z = 0.5f * i_z;
						tennisBall.GetComponent<ConstantForce>().force = windForce;
					}
				}
			}
		}
			else if(isTraining)
			{
				// With pointOn clear and isTraining set, the force is reduced only when matchIndex
				// is 1000 or more. With neither flag set, it is always reduced.
				if(matchIndex>=1000)
				{
					windForce = tennisBall.GetComponent<ConstantForce>().force;
					windForce.y = 0.5f * o_x;
					tennisBall.GetComponent<ConstantForce>().force = windForce;

					windForce = tennisBall.GetComponent<ConstantForce>().force;
					windForce.x = 0;
					tennisBall.GetComponent<ConstantForce>().force = windForce;

					windForce = tennisBall.GetComponent<ConstantForce>().force;
					windForce.z = 0.5f * o_z;
					tennisBall.GetComponent<ConstantForce>().force = windForce;

				}
			}
			else
			{
				windForce = tennisBall.GetComponent<ConstantForce>().force;
				windForce.y = 0.5f * o_x;
				tennisBall.GetComponent<ConstantForce>().force = windForce;

				windForce = tennisBall.GetComponent<ConstantForce>().force;
				windForce.x = 0;
				tennisBall.GetComponent<ConstantForce>().force = windForce;

				windForce = tennisBall.GetComponent<ConstantForce>().force;
				windForce.z = 0.5f * o_z;
				tennisBall.GetComponent<ConstantForce>().force = windForce;


			}




		#endregion

		// debug runs after every bounce, including bounces that ended the point.
		debug();
		
		
	}
	
	
	
	/// <summary>
	/// Picks the audio call for a ball already flagged out. serving selects fault events instead of
	/// out events. isLong is checked before isWide, so a ball with both flags gets the long call,
	/// and one with neither gets the plain call. Umpire calls with the raised arm play when
	/// matchIndex is 2 or less, or when isFutures or isChallengers is set. Otherwise a single
	/// outCall or faultCall plays if matchIndex is below 1000, and nothing plays at 1000 or more.
	/// </summary>
	public virtual void outCallManager()
	{
        if (!serving)
        {
            //call out for both players
            if (matchIndex <= 2 || isFutures || isChallengers)
            { 
				// audioReset is sent before every call event in this method.
				audioFSM.Fsm.Event(audioReset);
                if (isLong)
                {
                    audioFSM.Fsm.Event(outCallLongUmpire);
                }
                else if(isWide)
                {
                    audioFSM.Fsm.Event(outCallWideUmpire);
                }
                else
                {
                    audioFSM.Fsm.Event(outCallUmpire);
                }
                chairUmpireScript.preventHeadLooks = true;
                chairUmpFSM.Fsm.Event(raiseArmOutCall);
            }
            //call out for the only player
            else if(matchIndex<1000)
            {
				audioFSM.Fsm.Event(audioReset);
                audioFSM.Fsm.Event(outCall);
            }
        }
        else
        {
            if (matchIndex <= 2 || isFutures || isChallengers)
            {
				audioFSM.Fsm.Event(audioReset);
                if (isLong)
                {
                    audioFSM.Fsm.Event(faultCallLongUmpire);
                }
                else if(isWide)
                {
                    audioFSM.Fsm.Event(faultCallWideUmpire);
                }
                else
                {
                    audioFSM.Fsm.Event(faultCallUmpire);
                }
                chairUmpireScript.preventHeadLooks = true;
                chairUmpFSM.Fsm.Event(raiseArmOutCall);
            }
            //call out for the only player
            else if(matchIndex<1000)
            {
				audioFSM.Fsm.Event(audioReset);
                audioFSM.Fsm.Event(faultCall);
            }
        }


	}



	/// <summary>
	/// Hands the current tennisBall to each helper script, lets each run its own assignBall, and
	/// caches the ball's transform for ballBounce. It needs to run after tennisBall is replaced, or
	/// ballBounce reads a stale transform. The chair umpire gets the ball only when matchIndex is
	/// below 1000; at 1000 or more, both stroke scripts get allowSelectSideCalc instead.
	/// </summary>
	public virtual void assignBall()
	{
		tennisBallTransform = tennisBall.transform;
		playerStrokeScript.tennisBall = tennisBall;
		playerStrokeScript.assignBall();
		aiStrokeScript.tennisBall = tennisBall;
		aiStrokeScript.assignBall();
		playerIKscript.tennisBall = tennisBall;
		playerIKscript.assignBall();
		aiIKscript.tennisBall = tennisBall;
		aiIKscript.assignBall();
        if (matchIndex < 1000)
        {
            chairUmpireScript.tennisBall = tennisBall;
            chairUmpireScript.assignBall();
        }
        else
        {
            playerStrokeScript.allowSelectSideCalc();
            aiStrokeScript.allowSelectSideCalc();
        }
		// Only one serve script gets the ball: whoServesIndex 0 updates playerServeScript, 1
		// updates aiServeScript, and any other value updates neither.
		if(whoServesIndex==0)
		{
		playerServeScript.tennisBall = tennisBall;
		playerServeScript.assignBall();
        }
		if(whoServesIndex==1)
		{
		aiServeScript.tennisBall = tennisBall;
		aiServeScript.assignBall();
		}
	}

	
	/// <summary>
	/// Ends the point. resetting is set at the start and not cleared here, so further calls do
	/// nothing while it stays set, and nothing happens while challengeInProcess is set.
	/// excitementMeter, applause and debug also run in training, but with isTraining set nothing
	/// else is reset.
	/// </summary>
	public virtual void resetPoint ()
	{
		if(!resetting && !challengeInProcess)
		{
			resetting = true;
            excitementMeter();
            applause();
			debug();
			if(!isTraining)
			{
				if(playerWonPoint || aiWonPoint)
				{
					if(!challengeInProcess)//if challenging delay point is set to challenge script
					{
							playerStrokeScript.pointEndReaction();
							aiStrokeScript.pointEndReaction();
							
							// The reset waits for the slower of the two end-of-point reactions.
							// With the player at 1.2 and the AI at 0.9 the delay is 1.2; a tie
							// takes the AI's equal value.
							if(playerStrokeScript.reactionWaitTime>aiStrokeScript.reactionWaitTime)
							{
								delayResetPoint = playerStrokeScript.reactionWaitTime;
							}
							else{delayResetPoint = aiStrokeScript.reactionWaitTime;}
					}
				}
				else
				{
					// nobodyWonPoint is true only while the calls between here and the end of this
					// method run; it is cleared again at the end.
					nobodyWonPoint = true;
					playerStrokeScript.pointEndReaction();
					aiStrokeScript.pointEndReaction();
					// With no winner the delay is a fixed 1.8. It is shortened to 0.1 when
					// firstPoint is set, the saved matchInProgress value equals 22222 and
					// matchIndex is above 10.
					delayResetPoint = 1.8f;
					if(firstPoint&&PlayerPrefs.GetInt("matchInProgress")==22222&&matchIndex>10)
					{
						delayResetPoint = 0.1f;
					}
				}
				
				// A pending ball-size change takes effect only here, between points.
				if(switchBallSize)
				{
					ballSizeIndex = nextBallSizeIndex;
					switchBallSize = false;
				}
				
				aiStrokeScript.pointOn = false;
				playerStrokeScript.pointOn = false;
                playerStrokeScript.isReturning = false;
                aiStrokeScript.isReturning = false;
				playerLocomotionScript.pointOn = false;
				// A new point is set up only while neither side has won the match; otherwise the
				// endMatch coroutine is started by name.
				if( !playerWins && !aiWins)
				{
					setupPointFSM.Fsm.Event(resetPointString);
				}
				else
				{
					StartCoroutine("endMatch");
				}
				aiStrokeScript.isAIturn = false;
				aiStrokeScript.resetAI();
				playerStrokeScript.isPlayerTurn = false;
				playerStrokeScript.resetPlayer();
				aiStrokeScript.getDropshot = false;
				playerStrokeScript.getDropshot = false;
				aiStrokeScript.useDropshotGet = false;
				playerStrokeScript.useDropshotGet = false;
				
				isNetCord = false;
				playerStrokeScript.disablePrepBlend();
				aiStrokeScript.disablePrepBlend();
				StartCoroutine("destroyBallMarkers");
				StartCoroutine("destroyPowerMeters");
				
				aiStrokeScript.resetStrategy();
				
				// The point-state flags are cleared after the helper scripts have been reset, so
				// ballIsOut, pointOn, trainingOn and serving are all false when the next point is
				// set up.
				ballIsOut = false;
				pointOn = false;
				trainingOn = false;
				serving = false;
				
				scoreboardTweenFSM.Fsm.Event(onScreen);

				nobodyWonPoint = false;
				
				

			}
			
		}
		
		
		
	}











}
