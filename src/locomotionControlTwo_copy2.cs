/*
 * Drives the player's Animator either from the stick fields analogX and analogY or, when
 * strokeOverride is set, from the distance and bearing to an object tagged runTarget. Each Update
 * turns the input into a signed speed and a direction between -1 and 1, and stores both in ring
 * buffers whose averages coroutines recompute a frame later. It compares those lagging averages
 * with the current input to pulse one-shot animator bools, which further coroutines clear again.
 * Awake resolves tagged scene objects and parameter hashes and Start caches buffer lengths, so
 * both must run before Update.
 */
using UnityEngine;

[System.Serializable]
public class locomotionControlTwo_copy2 : MonoBehaviour
{
    private Animator anim;

    private GameObject playerObject;

    private Transform playerTransform;

    private Transform runTargetTransform;

    private Transform playerForwardTransform;

    private int speedParameter;

    private int directionParameter;

    private int stopParameter;

    private int flipBackParameter;

    private int plantRightParameter;

    private int plantLeftParameter;

    private int wrongFootRightParameter;

    private int wrongFootLeftParameter;

    private int idleIntensityParameter;

    private int plantRightEndTransition;

    private int plantLeftEndTransition;

    private int wrongFootRightEndTransition;

    private int wrongFootLeftEndTransition;

    private int flipBackRightEndTransition;

    private int flipBackLeftEndTransition;

    private int locoRightState;

    private int locoLeftState;

    private int idleState;

    private AnimatorTransitionInfo baseLayerTransition;

    private AnimatorStateInfo baseLayerState;

    /// <summary>
    /// Divisor that turns target distance into speed in stroke mode: a distance of 1.2 gives 0.6,
    /// and the result is clamped to 0.1..1 in magnitude.
    /// </summary>
    private float slowDownFactor = 2;

    private float playerSpeed;

    private float angleToTarget;

    private float playerDirection;

    /// <summary>
    /// Distance to the run target at which stroke mode starts moving; once the target has been met,
    /// the distance must reach twice this (1.0) before movement resumes, so the player does not
    /// flicker between idle and run near the target.
    /// </summary>
    private float runThreshold = 0.5f;

    /// <summary>
    /// Ring buffer of recent speed samples, sized in the inspector; it needs at least one element
    /// because Update writes into it every frame and the average divides by its length.
    /// </summary>
    public float[] speedArray;

    /// <summary>
    /// Cached once in Start, so resizing speedArray afterwards leaves this value out of step with
    /// the array.
    /// </summary>
    private int speedArrayLength;

    private int speedArrayCount = 0;

    /// <summary>
    /// Mean of every slot in speedArray, written a frame late by getSpeedAverage; unfilled slots
    /// count as zero, so ten slots holding three samples of 1 average to 0.3.
    /// </summary>
    private float playerSpeedAverage;

    public float[] directionArray;

    private int directionArrayLength;

    private int directionArrayCount = 0;

    private float playerDirectionAverage;

    private strokeControl strokesScript;

    public bool strokeOverride;

    /// <summary>
    /// Set when stroke mode reaches the target and cleared on every stick-mode frame; while set,
    /// the restart distance is doubled.
    /// </summary>
    public bool metTarget;

    private float distanceToTarget;

    private float angleToRunTarget;

    private float idleCalc;

    public GameObject debugOnScreen2;

    public PlayMakerFSM footSqueakFSM;

    public bool stopUpdating;

    /// <summary>
    /// Cleared whenever the base layer is in a plant, wrong-foot or flip-back end transition; while
    /// both stopUpdating and calcedYet are true, stroke mode stops writing speed and direction to
    /// the animator.
    /// </summary>
    public bool calcedYet;

    public bool returningIdle;

    /// <summary>
    /// When true, every Animator parameter write in this class is skipped while the calculations
    /// still run.
    /// </summary>
    public bool disableAnimatorUpdates;

    public float analogX;

    public float analogY;

    /// <summary>
    /// FindWithTag returns null when no object carries the tag, so each missing tag throws on the
    /// dereference in the same statement; the names are hashed once so Update compares integers.
    /// </summary>
    public virtual void Awake ()
    {
        playerObject = GameObject.FindWithTag("Player");
        anim = (Animator) playerObject.GetComponent(typeof(Animator));
        playerTransform = playerObject.transform;
        runTargetTransform = GameObject.FindWithTag("runTarget").transform;
        playerForwardTransform = GameObject.FindWithTag("playerForward").transform;
        // playerForward copies the player's rotation only here; Update moves it with the player
        // but never rotates it, so its forward axis stays the reference for stroke-mode direction.
        playerForwardTransform.localEulerAngles = playerTransform.localEulerAngles;
        speedParameter = Animator.StringToHash("speed");
        directionParameter = Animator.StringToHash("direction");
        stopParameter = Animator.StringToHash("stop");
        flipBackParameter = Animator.StringToHash("flipBack");
        plantRightParameter = Animator.StringToHash("plantRight");
        plantLeftParameter = Animator.StringToHash("plantLeft");
        wrongFootRightParameter = Animator.StringToHash("wrongFootRight");
        wrongFootLeftParameter = Animator.StringToHash("wrongFootLeft");
        idleIntensityParameter = Animator.StringToHash("idleSetting");
        // Full-path transition hashes, compared with the base layer's current transition in stroke
        // mode to detect the end of a plant, wrong-foot or flip-back move.
        plantRightEndTransition = Animator.StringToHash("Base Layer.plantsRight -> Base Layer.LocomotionLeft");
        plantLeftEndTransition = Animator.StringToHash("Base Layer.plantsLeft -> Base Layer.LocomotionRight");
        wrongFootRightEndTransition = Animator.StringToHash("Base Layer.wrongFootRight -> Base Layer.LocomotionRight");
        wrongFootLeftEndTransition = Animator.StringToHash("Base Layer.wrongFootLeft -> Base Layer.LocomotionLeft");
        flipBackRightEndTransition = Animator.StringToHash("Base Layer.flipBackRight -> Base Layer.LocomotionRight");
        flipBackLeftEndTransition = Animator.StringToHash("Base Layer.flipBackLeft -> Base Layer.LocomotionLeft");
        locoRightState = Animator.StringToHash("Base Layer.LocomotionRight");
        locoLeftState = Animator.StringToHash("Base Layer.LocomotionLeft");
        idleState = Animator.StringToHash("Base Layer.idle");
        strokesScript = (strokeControl) GameObject.FindWithTag("playerStrokes").GetComponent(typeof(strokeControl));
    }

    /// <summary>
    /// Placing the run target on the player makes stroke mode start at distance zero, which is the
    /// idle branch.
    /// </summary>
    public virtual void Start ()
    {
        speedArrayLength = speedArray.Length;
        directionArrayLength = directionArray.Length;
        runTargetTransform.position = playerTransform.position;
    }

    /// <summary>
    /// a holds the stick magnitude and stays 0 outside the moving-stick branch, which decides the
    /// foot-squeak test at the end.
    /// </summary>
    public virtual void Update ()
    {
        playerForwardTransform.position = playerTransform.position;
        float a = default(float);
        if (!strokeOverride)
        {
            metTarget = false;
            if (analogX == 0 && analogY == 0)
            {
                // getIdle writes idleCalc only after a one-frame wait, so the value sent on the
                // following lines is the one computed in an earlier frame.
                StartCoroutine(getIdle());
                if (!disableAnimatorUpdates)
                {
                    anim.SetFloat(idleIntensityParameter, idleCalc);
                    anim.SetBool(stopParameter, true);
                }
                // Zeroing the averages stops the plant and flip-back tests from firing as soon as
                // the stick moves again; the buffers keep their samples, and the last playerSpeed
                // and playerDirection are still written below.
                playerDirectionAverage = 0;
                playerSpeedAverage = 0;
            }
            else
            {
                if (!disableAnimatorUpdates)
                    anim.SetBool(stopParameter, false);
                // Speed is the stick's length, negative when the stick points down: (0.6, -0.8)
                // has length 1 and gives speed -1.
                a = new Vector2(analogX, analogY).magnitude;
                if (analogY >= 0)
                    playerSpeed = a;
                else
                    playerSpeed = -a;
                // The angle from stick-up (0 to 180 degrees) is folded so straight up and straight
                // down both give 0 and fully sideways gives 1, with the sign taken from analogX.
                // For (0.6, -0.8) the angle is about 143.1, so direction is (180 - 143.1) / 90,
                // about 0.41.
                angleToTarget = Vector3.Angle(new Vector3(0, 1, 0), new Vector3(analogX, analogY, 0));
                if (analogX >= 0)
                {
                    if (angleToTarget <= 90)
                        playerDirection = angleToTarget / 90;
                    else
                        playerDirection = (180 - angleToTarget) / 90;
                    // A stick exactly on the vertical axis gets a tiny non-zero direction instead
                    // of 0.
                    if (analogX == 0)
                        playerDirection = 0.01f;
                }
                else
                {
                    if (angleToTarget <= 90)
                        playerDirection = -(angleToTarget / 90);
                    else
                        playerDirection = -(180 - angleToTarget) / 90;
                    if (analogX == 0)
                        playerDirection = -0.01f;
                }
                // The averages come from earlier frames, so these tests set history against the
                // current stick. Running forward on average and then pulling down within 0.6 of
                // straight pulses flipBack. A direction average on one side with the stick now on
                // the other pulses the plant named for the old side.
                if (playerSpeedAverage > 0.3f)
                {
                    if (analogY <= 0 && playerDirectionAverage <= 0.6f && playerDirectionAverage >= -0.6f)
                    {
                        if (!disableAnimatorUpdates)
                            anim.SetBool(flipBackParameter, true);
                        // flipBack is cleared one frame later and the plant bools two frames
                        // later; because a new pulse starts every frame the condition holds, the
                        // bool stays set for as long as it holds.
                        StartCoroutine(resetTurnAround());
                    }
                    if (playerDirectionAverage > 0 && analogX < 0)
                    {
                        if (!disableAnimatorUpdates)
                            anim.SetBool(plantRightParameter, true);
                        StartCoroutine(resetPlantRight());
                    }
                    if (playerDirectionAverage < 0 && analogX > 0)
                    {
                        if (!disableAnimatorUpdates)
                            anim.SetBool(plantLeftParameter, true);
                        StartCoroutine(resetPlantLeft());
                    }
                }
                // Running backward on average allows only the plant moves, not flipBack.
                if (playerSpeedAverage < -0.3f)
                {
                    if (playerDirectionAverage > 0 && analogX < 0)
                    {
                        if (!disableAnimatorUpdates)
                            anim.SetBool(plantRightParameter, true);
                        StartCoroutine(resetPlantRight());
                    }
                    if (playerDirectionAverage < 0 && analogX > 0)
                    {
                        if (!disableAnimatorUpdates)
                            anim.SetBool(plantLeftParameter, true);
                        StartCoroutine(resetPlantLeft());
                    }
                }
            }
            // Ring-buffer write: store, advance, and wrap to 0 at the cached length, so the oldest
            // sample is overwritten; the average coroutine then reads the whole buffer a frame
            // later.
            speedArray[speedArrayCount] = playerSpeed;
            speedArrayCount++;
            if (speedArrayCount >= speedArrayLength)
                speedArrayCount = 0;
            StartCoroutine(getSpeedAverage());
            directionArray[directionArrayCount] = playerDirection;
            directionArrayCount++;
            if (directionArrayCount >= directionArrayLength)
                directionArrayCount = 0;
            StartCoroutine(getDirectionAverage());
            if (!disableAnimatorUpdates)
            {
                anim.SetFloat(speedParameter, playerSpeed);
                anim.SetFloat(directionParameter, playerDirection);
            }
        }
        else
        {
            distanceToTarget = Vector3.Distance(playerForwardTransform.position, runTargetTransform.position);
            // With runThreshold 0.5, a distance of 0.7 starts movement before the target is met
            // but not after, when 1.0 is needed.
            if ((distanceToTarget >= runThreshold && !metTarget) || (distanceToTarget >= 2 * runThreshold && metTarget))
            {
                if (!disableAnimatorUpdates)
                    anim.SetBool(stopParameter, false);
                // getSpeedAndDirection fixes the sign; these lines rebuild the magnitude from
                // distance and keep that sign: distance 3 gives 1.5, clamped to 1, and distance
                // 0.6 gives 0.3.
                getSpeedAndDirection();
                if (playerSpeed > 0)
                    playerSpeed = Mathf.Clamp(distanceToTarget / slowDownFactor, 0.1f, 1);
                else
                    playerSpeed = Mathf.Clamp((-1 * (distanceToTarget / slowDownFactor)), -1, -0.1f);
                speedArray[speedArrayCount] = playerSpeed;
                speedArrayCount++;
                if (speedArrayCount >= speedArrayLength)
                    speedArrayCount = 0;
                StartCoroutine(getSpeedAverage());
                directionArray[directionArrayCount] = playerDirection;
                directionArrayCount++;
                if (directionArrayCount >= directionArrayLength)
                    directionArrayCount = 0;
                StartCoroutine(getDirectionAverage());
                // If the average direction is beyond 0.5 on one side while the current one is
                // beyond 0.5 on the other, and speed exceeds 0.3 either way, the wrong-foot bool
                // for the new side pulses for two frames.
                if (playerDirectionAverage < -0.5f && playerDirection > 0.5f)
                    if (playerSpeed > 0.3f || playerSpeed < -0.3f)
                    {
                        if (!disableAnimatorUpdates)
                            anim.SetBool(wrongFootRightParameter, true);
                        StartCoroutine(resetWrongFootRight());
                    }
                if (playerDirectionAverage > 0.5f && playerDirection < -0.5f)
                    if (playerSpeed > 0.3f || playerSpeed < -0.3f)
                    {
                        if (!disableAnimatorUpdates)
                            anim.SetBool(wrongFootLeftParameter, true);
                        StartCoroutine(resetWrongFootLeft());
                    }
                // Speed and direction reach the animator only while the base layer is idle or in a
                // locomotion state, so special moves play out unchanged; here the direction sent
                // is the smoothed average.
                baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
                if (baseLayerState.nameHash == idleState || baseLayerState.nameHash == locoRightState || baseLayerState.nameHash == locoLeftState)
                    if (!stopUpdating || !calcedYet)
                        if (!disableAnimatorUpdates)
                        {
                            anim.SetFloat(speedParameter, playerSpeed);
                            anim.SetFloat(directionParameter, playerDirectionAverage);
                        }
                // This runs on every frame the base layer spends in one of these end transitions;
                // clearing calcedYet lets the gated writes above resume.
                baseLayerTransition = anim.GetAnimatorTransitionInfo(0);
                if (baseLayerTransition.nameHash == plantRightEndTransition || baseLayerTransition.nameHash == plantLeftEndTransition || baseLayerTransition.nameHash == wrongFootRightEndTransition || baseLayerTransition.nameHash == wrongFootLeftEndTransition || baseLayerTransition.nameHash == flipBackRightEndTransition || baseLayerTransition.nameHash == flipBackLeftEndTransition)
                {
                    calcedYet = false;
                    StartCoroutine(strokesScript.resetStroke());
                }
            }
            else
            {
                // Inside the threshold the player idles and metTarget doubles the distance needed
                // to start again.
                StartCoroutine(getIdle());
                if (!disableAnimatorUpdates)
                {
                    anim.SetFloat(idleIntensityParameter, idleCalc);
                    anim.SetBool(stopParameter, true);
                }
                metTarget = true;
            }
        }
        // a is only set from the stick magnitude, so the squeak fires only in stick mode, while
        // layer 0 is transitioning and the stick is pushed past 0.5.
        if (anim.IsInTransition(0) && !(a <= 0.5f))
            StartCoroutine(footSqueak());
        StartCoroutine(footstepAudio());
        strokesScript.analogX = analogX;
        strokesScript.analogY = analogY;
    }

    /// <summary>
    /// Needs a Rigidbody on the player and an AudioSource on this object. Above 1.1 units per
    /// second the sound plays with pitch 0.6 times speed clamped to 0.8..1.5 and volume 0.1 times
    /// speed clamped to 0..0.4: speed 2 gives 1.2 and 0.2, speed 5 gives 1.5 and 0.4; slower, it
    /// pauses.
    /// </summary>
    public virtual System.Collections.IEnumerator footstepAudio ()
    {
        yield return null;
        float playerVelocity = playerObject.GetComponent<Rigidbody>().velocity.magnitude;
        if (playerVelocity > 1.1f)
        {
            if (!GetComponent<AudioSource>().isPlaying)
                GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().pitch = Mathf.Clamp(playerVelocity * 0.6f, 0.8f, 1.5f);
            GetComponent<AudioSource>().volume = Mathf.Clamp(playerVelocity * 0.1f, 0, 0.4f);
        }
        else
            GetComponent<AudioSource>().Pause();
    }

    /// <summary>
    /// After one frame, idleCalc is 1 while returningIdle, otherwise 0.5 within 8 units of the
    /// origin along z and 0 further out.
    /// </summary>
    public virtual System.Collections.IEnumerator getIdle ()
    {
        yield return null;
        if (!returningIdle)
            if (Mathf.Abs(playerForwardTransform.position.z) < 8)
                idleCalc = 0.5f;
            else
                idleCalc = 0;
        else
            idleCalc = 1;
    }

    /// <summary>
    /// For player z below 1, a target at smaller z makes speed negative; otherwise z is at least 1,
    /// the second test always holds, and a target at larger z is negative. Direction uses the stick
    /// mode's folded-angle rule between playerForward's forward axis and the vector to the target,
    /// signed by the target's x.
    /// </summary>
    public virtual void getSpeedAndDirection ()
    {
        playerSpeed = Mathf.Clamp(distanceToTarget / slowDownFactor, 0.1f, 1);
        if (playerTransform.position.z < 1)
        {
            if (runTargetTransform.position.z < playerForwardTransform.position.z)
                playerSpeed = playerSpeed * -1;
        }
        else if (playerTransform.position.z > -1)
            if (runTargetTransform.position.z > playerForwardTransform.position.z)
                playerSpeed = playerSpeed * -1;
        Vector3 runTargetForward = (runTargetTransform.position - playerForwardTransform.position);
        angleToRunTarget = Vector3.Angle(playerForwardTransform.forward, runTargetForward);
        if (runTargetTransform.position.x >= playerForwardTransform.position.x)
        {
            if (angleToRunTarget <= 90)
                playerDirection = angleToRunTarget / 90;
            else
                playerDirection = (180 - angleToRunTarget) / 90;
        }
        else
        {
            if (angleToRunTarget <= 90)
                playerDirection = -(angleToRunTarget / 90);
            else
                playerDirection = -(180 - angleToRunTarget) / 90;
        }
    }

    /// <summary>
    /// Sends the randomSqueak event to the assigned PlayMaker FSM one frame after being started.
    /// </summary>
    public virtual System.Collections.IEnumerator footSqueak ()
    {
        yield return null;
        footSqueakFSM.Fsm.Event("randomSqueak");
    }

    /// <summary>
    /// Sums every slot and divides by the cached length, one frame after being started.
    /// </summary>
    public virtual System.Collections.IEnumerator getSpeedAverage ()
    {
        yield return null;
        int i = 0;
        float sum = 0;
        for (i = 0; i < speedArrayLength; i++)
            sum = speedArray[i] + sum;
        playerSpeedAverage = sum / speedArrayLength;
    }

    /// <summary>
    /// Clears flipBack one frame after Update set it.
    /// </summary>
    public virtual System.Collections.IEnumerator resetTurnAround ()
    {
        yield return null;
        if (!disableAnimatorUpdates)
            anim.SetBool(flipBackParameter, false);
    }

    /// <summary>
    /// Waits two frames so the animator sees plantRight for at least one update before it is
    /// cleared.
    /// </summary>
    public virtual System.Collections.IEnumerator resetPlantRight ()
    {
        yield return null;
        yield return null;
        if (!disableAnimatorUpdates)
            anim.SetBool(plantRightParameter, false);
    }

    public virtual System.Collections.IEnumerator resetPlantLeft ()
    {
        yield return null;
        yield return null;
        if (!disableAnimatorUpdates)
            anim.SetBool(plantLeftParameter, false);
    }

    public virtual System.Collections.IEnumerator resetWrongFootRight ()
    {
        yield return null;
        yield return null;
        if (!disableAnimatorUpdates)
            anim.SetBool(wrongFootRightParameter, false);
    }

    public virtual System.Collections.IEnumerator resetWrongFootLeft ()
    {
        yield return null;
        yield return null;
        if (!disableAnimatorUpdates)
            anim.SetBool(wrongFootLeftParameter, false);
    }

    public virtual System.Collections.IEnumerator getDirectionAverage ()
    {
        yield return null;
        int i = 0;
        float sum = 0;
        for (i = 0; i < directionArrayLength; i++)
            sum = directionArray[i] + sum;
        playerDirectionAverage = sum / directionArrayLength;
    }

    /// <summary>
    /// Zeroes both buffers and both averages so the plant, flip-back and wrong-foot tests see no
    /// history.
    /// </summary>
    public virtual void resetArrays ()
    {
        int i = 0;
        for (i = 0; i < directionArrayLength; i++)
            directionArray[i] = 0;
        for (i = 0; i < speedArrayLength; i++)
            speedArray[i] = 0;
        playerDirectionAverage = 0;
        playerSpeedAverage = 0;
    }

    /// <summary>
    /// Sets stop without touching speed or direction.
    /// </summary>
    public virtual void idlePlayer ()
    {
        if (!disableAnimatorUpdates)
            anim.SetBool(stopParameter, true);
    }

    public virtual void debug ()
    {
        // Shows the current speed average on the assigned GUIText.
        debugOnScreen2.GetComponent<GUIText>().text = playerSpeedAverage.ToString();
    }
}
