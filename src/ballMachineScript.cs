/*
 * Launches practice balls: fireOffBall spawns a ball prefab and picks a landing point with
 * negative z. It then picks a speed, writes spin forces into the ball's ConstantForce and solves
 * for a launch velocity that reaches that point in the planned time. It shares state with
 * matchControlScript (ball and hit counts, the current ball, aim reminders) and with strokeControl
 * (start position, vertical launch speed, turn flag). Start must run before fireOffBall.
 * getPlayerTransform must have run before any forceForehand, forceBackhand or forceAggressive
 * ball, since only it sets playerTransform. A coroutine then replaces the landing marker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ballMachineScript : MonoBehaviour
{
    public GameObject tennisBall;
    public Transform startPositionTransform;
    private Transform tennisBallTransform;
    private GameObject ballMarkerGO;
    private Transform aiHitTargetTransform;
    private Transform playerTransform;
    public float ballTiming;
    private int ballSizeIndex;
    public float ballSidelineAimMin;
    public float ballSidelineAimMax;
    public float ballDepthAimMin;
    public float ballDepthAimMax;
    public int ballSpeedIndex;
    public int ballShotIndex;
    public bool alternateSides;
    public bool forceForehand;
    public bool forceBackhand;
    public bool forceAggressive;
    public int aggressiveIndex;
    public int courtHalfIndex;
    public bool randomShots;
    private string tennisBallString;
    private string tennisBallBigString;
    private float ballSpeedGoal;
    private bool topspinHit;
    private bool lobHit;
    private bool dropshotHit;
    private float topspin;
    private float sidespin;
    private float zDistanceToTravel;
    private float xDistanceToTravel;
    private float yDistanceToTravel;
    private float initBallXvelocity;
    private float initBallYvelocity;
    private float initBallZvelocity;
    private float ballTimeInAirGoal;
    private Vector3 targetPosition;
    private matchControlScript matchController;
    private strokeControl playerStrokeScript;
    private trainingControl trainingControlScript;
    private int matchIndex;

    public ballMachineScript()
    {
        ballTiming = 4;
    }

    /// <summary>
    /// matchIndex is read once here; any value above 1000 makes Start look up the trainingControl
    /// and makes fireOffBall notify it for each ball.
    /// </summary>
    public virtual void Awake() => matchIndex = PlayerPrefs.GetInt("matchIndex");

    public virtual void Start()
    {
        aiHitTargetTransform = GameObject.FindWithTag("aiHitTarget").transform;
        matchController = (matchControlScript)GameObject.FindWithTag("matchController").GetComponent<matchControlScript>();
        ballSizeIndex = matchController.ballSizeIndex;
        playerStrokeScript = (strokeControl)GameObject.FindWithTag("playerStrokes").GetComponent<strokeControl>();

        if (matchIndex > 1000)
        {
            trainingControlScript = (trainingControl)GameObject.FindWithTag("trainingControl").GetComponent<trainingControl>();
        }

        // Resource names of the two ball prefabs, chosen between by ballSizeIndex in fireOffBall.
        tennisBallString = "Tennis_Ball".ToString();
        tennisBallBigString = "Tennis_Ball_Bigger".ToString();
    }

    public virtual void fireOffBall()
    {
        if (matchIndex > 1000)
        {
            trainingControlScript.newBall();
        }

        // Asks for an aim reminder once balls fired exceed prop hits by 4, or by 3 once
        // aimReminderDone is set, then resets both counters; e.g. 5 fired and 1 hit gives 4 and
        // triggers it.
        if (!matchController.aimReminderDone)
        {
            if ((matchController.ballMachineCount - matchController.propHitCount) >= 4)
            {
                matchController.needAimReminder();
                matchController.propHitCount = 0;
                matchController.ballMachineCount = 0;
            }
        }
        else
        {
            if ((matchController.ballMachineCount - matchController.propHitCount) >= 3)
            {
                matchController.needAimReminder();
                matchController.propHitCount = 0;
                matchController.ballMachineCount = 0;
            }
        }

        matchController.destroyBalls();

        if (randomShots)
        {
            // Integer Range excludes its upper bound, so this yields 0, 1 or 2: topspin, lob or
            // dropshot below.
            ballShotIndex = UnityEngine.Random.Range(0, 3);
        }

        // These flags are cleared and then set here, so only the current shot type is active for
        // this ball.
        topspinHit = false;
        lobHit = false;
        dropshotHit = false;

        if (ballShotIndex == 0)
        {
            topspinHit = true;
        }
        else
        {
            if (ballShotIndex == 1)
            {
                lobHit = true;
            }
            else
            {
                if (ballShotIndex == 2)
                {
                    dropshotHit = true;
                }
            }
        }

        // Index 0 loads the normal ball and 1 the bigger one, placed at startPositionTransform
        // with no rotation.
        if (matchController.ballSizeIndex == 0)
        {
            tennisBall = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(tennisBallString), startPositionTransform.position, Quaternion.Euler(0f, 0f, 0f));
        }
        else
        {
            if (matchController.ballSizeIndex == 1)
            {
                tennisBall = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(tennisBallBigString), startPositionTransform.position, Quaternion.Euler(0f, 0f, 0f));
            }
        }

        tennisBallTransform = tennisBall.transform;

        if (alternateSides)
        {
            // The half toggles before aiming, so if courtHalfIndex starts at 0 the first ball goes
            // to half 1 and later balls alternate. Half 0 takes x between ballSidelineAimMin and
            // ballSidelineAimMax, half 1 the negated range; depth is drawn between
            // -ballDepthAimMax and -ballDepthAimMin.
            courtHalfIndex++;

            if (courtHalfIndex > 1)
            {
                courtHalfIndex = 0;
            }

            if (courtHalfIndex == 0)
            {
                targetPosition = new Vector3(UnityEngine.Random.Range(ballSidelineAimMin, ballSidelineAimMax), 0f, UnityEngine.Random.Range((-ballDepthAimMax), (-ballDepthAimMin)));
            }
            else
            {
                if (courtHalfIndex == 1)
                {
                    targetPosition = new Vector3(UnityEngine.Random.Range((-ballSidelineAimMax), (-ballSidelineAimMin)), 0f, UnityEngine.Random.Range((-ballDepthAimMax), (-ballDepthAimMin)));
                }
            }
        }
        else
        {
            if (forceForehand)
            {
                if (playerStrokeScript.isRightHanded)
                {
                    // Right-handed players get a ball 0.5 to 2 units to the +x side of them,
                    // left-handed players the mirror; the backhand branch below swaps the sides.
                    targetPosition = new Vector3(UnityEngine.Random.Range((playerTransform.position.x + 0.5f), (playerTransform.position.x + 2f)), 0f, UnityEngine.Random.Range((-ballDepthAimMax), (-ballDepthAimMin)));
                }
                else
                {
                    targetPosition = new Vector3(UnityEngine.Random.Range((playerTransform.position.x - 2f), (playerTransform.position.x - 0.5f)), 0f, UnityEngine.Random.Range((-ballDepthAimMax), (-ballDepthAimMin)));
                }

                // Keeps the landing point within x ±4.1; e.g. a right-handed player at x 3.5 gives
                // a range of 4.0 to 5.5, clamped to at most 4.1.
                targetPosition.x = Mathf.Clamp(targetPosition.x, -4.1f, 4.1f);
            }
            else
            {
                if (forceBackhand)
                {
                    if (!playerStrokeScript.isRightHanded)
                    {
                        targetPosition = new Vector3(UnityEngine.Random.Range((playerTransform.position.x + 0.5f), (playerTransform.position.x + 2f)), 0f, UnityEngine.Random.Range((-ballDepthAimMax), (-ballDepthAimMin)));
                    }
                    else
                    {
                        targetPosition = new Vector3(UnityEngine.Random.Range((playerTransform.position.x - 2f), (playerTransform.position.x - 0.5f)), 0f, UnityEngine.Random.Range((-ballDepthAimMax), (-ballDepthAimMin)));
                    }

                    targetPosition.x = Mathf.Clamp(targetPosition.x, -4.1f, 4.1f);
                }
                else
                {
                    if (forceAggressive)
                    {
                        // Aims across the court, away from the player's side: at x >= 0 the ball
                        // lands 3.1 to 4 units toward -x (index 0) or 3.5 to 4.5 (index 1),
                        // otherwise the same distances toward +x.
                        if (aggressiveIndex == 0)
                        {
                            if (playerTransform.position.x >= 0)
                            {
                                targetPosition = new Vector3(UnityEngine.Random.Range((playerTransform.position.x - 4f), (playerTransform.position.x - 3.1f)), 0f, UnityEngine.Random.Range((-ballDepthAimMax), (-ballDepthAimMin)));
                            }
                            else
                            {
                                targetPosition = new Vector3(UnityEngine.Random.Range((playerTransform.position.x + 3.1f), (playerTransform.position.x + 4f)), 0f, UnityEngine.Random.Range((-ballDepthAimMax), (-ballDepthAimMin)));
                            }
                        }
                        else
                        {
                            if (aggressiveIndex == 1)
                            {
                                if (playerTransform.position.x >= 0)
                                {
                                    targetPosition = new Vector3(UnityEngine.Random.Range((playerTransform.position.x - 4.5f), (playerTransform.position.x - 3.5f)), 0f, UnityEngine.Random.Range((-ballDepthAimMax), (-ballDepthAimMin)));
                                }
                                else
                                {
                                    targetPosition = new Vector3(UnityEngine.Random.Range((playerTransform.position.x + 3.5f), (playerTransform.position.x + 4.5f)), 0f, UnityEngine.Random.Range((-ballDepthAimMax), (-ballDepthAimMin)));
                                }
                            }
                        }

                        targetPosition.x = Mathf.Clamp(targetPosition.x, -4.1f, 4.1f);
                    }
                    else
                    {
                        // Without alternating or forcing, courtHalfIndex is used as it stands, so
                        // every ball goes to the same half.
                        if (courtHalfIndex == 0)
                        {
                            targetPosition = new Vector3(UnityEngine.Random.Range(ballSidelineAimMin, ballSidelineAimMax), 0f, UnityEngine.Random.Range((-ballDepthAimMax), (-ballDepthAimMin)));
                        }
                        else
                        {
                            if (courtHalfIndex == 1)
                            {
                                targetPosition = new Vector3(UnityEngine.Random.Range((-ballSidelineAimMax), (-ballSidelineAimMin)), 0f, UnityEngine.Random.Range((-ballDepthAimMax), (-ballDepthAimMin)));
                            }
                        }
                    }
                }
            }
        }

        // The aiHitTarget is moved before power is chosen; getPower sets ballSpeedGoal, which the
        // dropshot and lob branches may then replace.
        aiHitTargetTransform.position = targetPosition;
        getPower();
        // The controller must hold and count the new ball, because the next call's reminder check
        // reads ballMachineCount.
        matchController.tennisBall = tennisBall;
        matchController.assignBall();
        matchController.ballMachineCount = matchController.ballMachineCount + 1;
        float topspinForce = 0;
        float dropshotSpin = 0;
        float dropshotForceZ;
        float dropshotDistance;
        float lobDepth = 0;
        float lobSpin = 0;
        float lobForceY;
        float topspinForceY;
        float sidespinForce;
        float sidespinForceX;

        // Topspin scales with speed from 15 to 24: at 19.5, topspin is 0.5, topspinForce 3.25 and
        // the constant vertical force -0.195. The force vector is copied, edited and written back
        // because Vector3 is a value type.
        if (topspinHit)
        {
            topspin = Mathf.Clamp((ballSpeedGoal - 15f) / 9f, 0f, 1f);
            topspinForce = topspin * 6.5f;
            topspinForceY = (-topspinForce) * 0.06f;
            Vector3 constantForceForce = tennisBall.GetComponent<ConstantForce>().force;
            constantForceForce.y = topspinForceY;
            tennisBall.GetComponent<ConstantForce>().force = constantForceForce;
        }
        else
        {
            if (dropshotHit)
            {
                // Spin grows with the ball's distance from z = 0 and stays within 0.5 to 8: a
                // start at z 10 gives 7, negated to -7, and a z force of +0.42.
                dropshotSpin = Mathf.Clamp(Mathf.Abs(tennisBallTransform.position.z * 0.7f), 0.5f, 8f);
                dropshotSpin = -dropshotSpin;
                dropshotForceZ = (-dropshotSpin) * 0.06f;
                Vector3 constantForceForce2 = tennisBall.GetComponent<ConstantForce>().force;
                constantForceForce2.z = dropshotForceZ;
                tennisBall.GetComponent<ConstantForce>().force = constantForceForce2;
                dropshotDistance = Vector3.Distance(targetPosition, tennisBallTransform.position);
                // Dropshot speed replaces getPower's: with 15 units to the target, 5 of them
                // sideways, 0.8 × (15 − 2) gives 10.4, held within 3 to 12.
                ballSpeedGoal = Mathf.Clamp(0.8f * (dropshotDistance - (Mathf.Abs(targetPosition.x - tennisBallTransform.position.x) * 0.4f)), 3f, 12f);
                sidespin = 0;
            }
            else
            {
                if (lobHit)
                {
                    // Launch points farther from z = 0 give faster lobs: |z| 11 gives 12, 5.5
                    // gives 8.5, and 0 would give 5 but is raised to 7.
                    lobDepth = Mathf.Clamp(Mathf.Abs(tennisBallTransform.position.z), 0f, 11f);
                    ballSpeedGoal = Mathf.Clamp(12f - 7f * (1 - (lobDepth / 11f)), 7f, 12f);
                    lobSpin = 0.6f;
                    lobForceY = (-lobSpin) * 0.06f;
                    Vector3 constantForceForce3 = tennisBall.GetComponent<ConstantForce>().force;
                    constantForceForce3.y = lobForceY;
                    tennisBall.GetComponent<ConstantForce>().force = constantForceForce3;
                }
            }
        }

        // The only value this class gives sidespin is zero, so the x force is written as 0 on each
        // ball and the x launch term has no spin correction.
        sidespinForce = sidespin * 1.9f;
        sidespinForceX = sidespinForce * 0.06f;
        Vector3 constantForceForce4 = tennisBall.GetComponent<ConstantForce>().force;
        constantForceForce4.x = sidespinForceX;
        tennisBall.GetComponent<ConstantForce>().force = constantForceForce4;
        // Flight time is straight-line distance over the speed goal, e.g. 20 units at 20 gives 1
        // second; dropshots divide only the z distance.
        float distanceToTarget = Vector3.Distance(targetPosition, tennisBallTransform.position);
        zDistanceToTravel = targetPosition.z - tennisBallTransform.position.z;
        xDistanceToTravel = targetPosition.x - tennisBallTransform.position.x;
        yDistanceToTravel = tennisBallTransform.position.y - targetPosition.y;
        ballTimeInAirGoal = Mathf.Abs(distanceToTarget / ballSpeedGoal);

        if (dropshotHit)
        {
            ballTimeInAirGoal = Mathf.Abs(zDistanceToTravel / ballSpeedGoal);
        }

        // Each launch component solves d = v·t + a·t²/2 for v using the planned flight time; x
        // takes sidespinForce as its acceleration, and the dropshot z takes −dropshotSpin.
        initBallXvelocity = (-(-xDistanceToTravel - ((-sidespinForce * (ballTimeInAirGoal * ballTimeInAirGoal)) / 2f))) / ballTimeInAirGoal;

        if (dropshotHit)
        {
            initBallZvelocity = (-(-zDistanceToTravel - ((dropshotSpin) * (ballTimeInAirGoal * ballTimeInAirGoal)) / 2f)) / ballTimeInAirGoal;
        }
        else
        {
            initBallZvelocity = zDistanceToTravel / ballTimeInAirGoal;
        }

        // yDistanceToTravel is the drop from ball to target, so the vertical acceleration used is
        // −(9.81 + spin); for a 1 unit drop, t = 1 and topspinForce 6.5: (−1 + 16.31/2) / 1 ≈ 7.16
        // upward.
        if (topspinHit)
        {
            initBallYvelocity = ((-yDistanceToTravel - ((-(9.81f + topspinForce) * (ballTimeInAirGoal * ballTimeInAirGoal)) / 2f))) / ballTimeInAirGoal;
        }
        else
        {
            if (dropshotHit)
            {
                initBallYvelocity = ((-yDistanceToTravel - ((-9.81f * (ballTimeInAirGoal * ballTimeInAirGoal)) / 2f))) / ballTimeInAirGoal;
            }
            else
            {
                if (lobHit)
                {
                    initBallYvelocity = ((-yDistanceToTravel - ((-(9.81f + lobSpin) * (ballTimeInAirGoal * ballTimeInAirGoal)) / 2f))) / ballTimeInAirGoal;
                }
            }
        }

        // Velocity is set directly on the Rigidbody so the ball leaves on the solved path at once.
        tennisBall.GetComponent<Rigidbody>().velocity = new Vector3(initBallXvelocity, initBallYvelocity, initBallZvelocity);
        StartCoroutine(createBallMarker());

        if (dropshotHit)
        {
            // This class only sets getDropshot and never clears it.
            playerStrokeScript.getDropshot = true;
        }

        // The stroke script gets the ball's start position and the solved vertical launch speed
        // before the turn passes to the player.
        playerStrokeScript.getInitialBallPosition();
        playerStrokeScript.initBallVelocityY = initBallYvelocity;
        playerStrokeScript.isPlayerTurn = true;
    }

    public virtual void getPower()
    {
        // Index 1 gives 21 to 25 and 2 gives 23 to 29; 0 or any other value keeps 15 to 20. Float
        // Range includes both ends.
        float speedMin = 15f;
        float speedMax = 20f;

        if (ballSpeedIndex == 1)
        {
            speedMin = 21f;
            speedMax = 25f;
        }

        if (ballSpeedIndex == 2)
        {
            speedMin = 23f;
            speedMax = 29f;
        }

        ballSpeedGoal = UnityEngine.Random.Range(speedMin, speedMax);
    }

    public virtual IEnumerator createBallMarker()
    {
        // Old markers are searched for after one frame, and the new one is placed a frame later,
        // after Destroy, which takes effect at the end of a frame, has removed them.
        yield return 0;
        var markersToDestroy = GameObject.FindGameObjectsWithTag("ballMarker");
        int i = 0;
        int length = markersToDestroy.Length;

        for (; i < length; i++)
        {
            UnityEngine.Object.Destroy(markersToDestroy[i]);
        }

        yield return 0;

        // The marker sits 0.05 above the landing point.
        ballMarkerGO = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("ballMarkerPS"), targetPosition + new Vector3(0f, 0.05f, 0f), Quaternion.Euler(0f, 0f, 0f));
    }

    public virtual void getPlayerTransform() => playerTransform = GameObject.FindWithTag("Player").transform;
}
