/*
 * Drives the player's Animator from a joystick read every frame or, when strokeOverride is set,
 * from the distance and bearing to an object tagged runTarget. Each Update converts the input into
 * a signed speed and a direction between -1 and 1, writes them to the animator, and stores them in
 * ring buffers averaged by coroutines a frame later. pointOn picks the stick speed caps, and
 * stroke mode updates the animator only while the base layer is idle or in locomotion. Awake and
 * Start must run before Update because they resolve tagged objects and cache buffer lengths.
 */
using UnityEngine;

[System.Serializable]
public class locomotionControlTwo_copy3 : MonoBehaviour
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
    /// Stroke-mode divisor: distance 1.2 gives 0.5, clamped to 0.1..1 in magnitude.
    /// </summary>
    private float slowDownFactor = 2.4f;

    private float playerSpeed;

    private float angleToTarget;

    private float playerDirection;

    /// <summary>
    /// Start distance for stroke mode; after the target is met, 1.4 is needed before movement
    /// resumes.
    /// </summary>
    private float runThreshold = 0.7f;

    /// <summary>
    /// Ring buffer sized in the inspector; needs at least one element because Update writes to it
    /// every frame and the average divides by its length.
    /// </summary>
    public float[] speedArray;

    private int speedArrayLength;

    private int speedArrayCount = 0;

    /// <summary>
    /// Mean of every slot including unfilled zeros, written a frame late by getSpeedAverage.
    /// </summary>
    private float playerSpeedAverage;

    public float[] directionArray;

    private int directionArrayLength;

    private int directionArrayCount = 0;

    private float playerDirectionAverage;

    private strokeControl strokesScript;

    public bool strokeOverride;

    public bool metTarget;

    private float distanceToTarget;

    private float angleToRunTarget;

    private float idleCalc;

    public GameObject debugOnScreen2;

    public PlayMakerFSM footSqueakFSM;

    public bool stopUpdating;

    public bool calcedYet;

    public bool returningIdle;

    public bool disableAnimatorUpdates;

    /// <summary>
    /// When true, stick speed is 1.25 times stick length capped at 1 either way; when false,
    /// forward is capped at 0.7 and backward at -0.45.
    /// </summary>
    public bool pointOn;

    public bool preventJerkyTransitions;

    /// <summary>
    /// Overwritten from joystickScript at the start of every Update, so values set from elsewhere
    /// last only until then.
    /// </summary>
    public float analogX;

    public float analogY;

    /// <summary>
    /// Must be assigned, since Update reads its axis every frame.
    /// </summary>
    public VCAnalogJoystickPlaymakerUpdater joystickScript;

    /// <summary>
    /// Event name cached in Awake and sent by footSqueak.
    /// </summary>
    private string footSqueakString;

    public virtual void Awake ()
    {
        // FindWithTag returns null when no object carries the tag, so each missing tag throws on
        // the dereference in the same statement.
        playerObject = GameObject.FindWithTag("Player");
        anim = (Animator) playerObject.GetComponent(typeof(Animator));
        playerTransform = playerObject.transform;
        runTargetTransform = GameObject.FindWithTag("runTarget").transform;
        playerForwardTransform = GameObject.FindWithTag("playerForward").transform;
        // playerForward copies the player's rotation only here; Update moves it but never rotates
        // it, so its forward axis stays the stroke-mode direction reference.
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
        // Full-path hashes compared with the base layer's current transition to detect the end of
        // a special move.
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
        footSqueakString = "randomSqueak".ToString();
    }

    /// <summary>
    /// Lengths are cached once; placing the run target on the player makes stroke mode start at
    /// distance zero, the idle branch.
    /// </summary>
    public virtual void Start ()
    {
        speedArrayLength = speedArray.Length;
        directionArrayLength = directionArray.Length;
        runTargetTransform.position = playerTransform.position;
    }

    public virtual void Update ()
    {
        playerForwardTransform.position = playerTransform.position;
        analogX = joystickScript.axis.x;
        analogY = joystickScript.axis.y;
        // a is set only when the stick is off centre, so the foot-squeak test at the end fails in
        // every other case.
        float a = default(float);
        if (!strokeOverride)
        {
            metTarget = false;
            if (analogX == 0 && analogY == 0)
            {
                // getIdle writes idleCalc after a one-frame wait, so the value sent below comes
                // from an earlier frame.
                StartCoroutine(getIdle());
                if (!disableAnimatorUpdates)
                {
                    anim.SetFloat(idleIntensityParameter, idleCalc);
                    anim.SetBool(stopParameter, true);
                }
                // The buffers keep their samples, and the last playerSpeed and playerDirection are
                // still written to them and to the animator below.
                playerDirectionAverage = 0;
                playerSpeedAverage = 0;
            }
            else
            {
                if (!disableAnimatorUpdates)
                    anim.SetBool(stopParameter, false);
                a = new Vector2(analogX, analogY).magnitude;
                // Stick length 0.6 gives 0.75 with pointOn and 0.6 without; length 1 gives 1 or
                // 0.7, and pulled fully down gives -1 or -0.45.
                if (pointOn)
                {
                    if (analogY >= 0)
                        playerSpeed = Mathf.Clamp(1.25f * a, 0, 1);
                    else
                        playerSpeed = Mathf.Clamp(1.25f * (-a), -1, 0);
                }
                else
                {
                    if (analogY >= 0)
                        playerSpeed = Mathf.Clamp(a, 0, 0.7f);
                    else
                        playerSpeed = Mathf.Clamp((-a), -0.45f, 0);
                }
                // The angle from stick-up is folded so straight up or down gives 0 and fully
                // sideways gives 1, signed by analogX: (0.6, -0.8) gives about 143.1 degrees and
                // direction (180 - 143.1) / 90, about 0.41.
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
            }
            // Ring-buffer write: store, advance, wrap at the cached length, so the oldest sample
            // is replaced.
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
            // Stick mode sends the current unsmoothed speed and direction.
            if (!disableAnimatorUpdates)
            {
                anim.SetFloat(speedParameter, playerSpeed);
                anim.SetFloat(directionParameter, playerDirection);
            }
        }
        else
        {
            distanceToTarget = Vector3.Distance(playerForwardTransform.position, runTargetTransform.position);
            // With runThreshold 0.7, a distance of 1.0 moves the player before the target is met
            // but not after, when 1.4 is needed.
            if ((distanceToTarget >= runThreshold && !metTarget) || (distanceToTarget >= 2 * runThreshold && metTarget))
            {
                if (!disableAnimatorUpdates)
                    anim.SetBool(stopParameter, false);
                // getSpeedAndDirection fixes the sign; the magnitude is rebuilt from distance: 3
                // gives 1.25, clamped to 1, and 0.96 gives 0.4.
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
                // Speed and raw direction reach the animator only while the base layer is idle or
                // in a locomotion state, and only while stopUpdating or calcedYet is false.
                baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
                if (baseLayerState.nameHash == idleState || baseLayerState.nameHash == locoRightState || baseLayerState.nameHash == locoLeftState)
                    if (!stopUpdating || !calcedYet)
                        if (!disableAnimatorUpdates)
                        {
                            anim.SetFloat(speedParameter, playerSpeed);
                            anim.SetFloat(directionParameter, playerDirection);
                        }
                // This runs on every frame spent in one of these end transitions; clearing
                // calcedYet reopens the gated writes above.
                baseLayerTransition = anim.GetAnimatorTransitionInfo(0);
                if (baseLayerTransition.nameHash == plantRightEndTransition || baseLayerTransition.nameHash == plantLeftEndTransition || baseLayerTransition.nameHash == wrongFootRightEndTransition || baseLayerTransition.nameHash == wrongFootLeftEndTransition || baseLayerTransition.nameHash == flipBackRightEndTransition || baseLayerTransition.nameHash == flipBackLeftEndTransition)
                {
                    calcedYet = false;
                    StartCoroutine(strokesScript.resetStroke());
                }
            }
            else
            {
                // Inside the threshold the player idles and metTarget doubles the restart
                // distance.
                StartCoroutine(getIdle());
                if (!disableAnimatorUpdates)
                {
                    anim.SetFloat(idleIntensityParameter, idleCalc);
                    anim.SetBool(stopParameter, true);
                }
                metTarget = true;
            }
        }
        // The squeak fires only while layer 0 is transitioning and the stick length exceeds 0.5.
        if (anim.IsInTransition(0) && !(a <= 0.5f))
            StartCoroutine(footSqueak());
        StartCoroutine(footstepAudio());
        strokesScript.analogX = analogX;
        strokesScript.analogY = analogY;
    }

    /// <summary>
    /// Needs a Rigidbody on the player and an AudioSource here; above 1.1 units per second pitch is
    /// 0.6 times speed within 0.8..1.5 and volume 0.1 times speed within 0..0.4, so speed 2 gives
    /// 1.2 and 0.2; slower, the sound pauses.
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
        else if (returningIdle)
            idleCalc = 1;
    }

    /// <summary>
    /// For player z below 1, a target at smaller z makes speed negative; otherwise the second test
    /// always holds and a target at larger z is negative. Direction folds the angle between
    /// playerForward's forward axis and the vector to the target, signed by the target's x.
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

    public virtual System.Collections.IEnumerator footSqueak ()
    {
        yield return null;
        footSqueakFSM.Fsm.Event(footSqueakString);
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
    /// Clears flipBack one frame after being started.
    /// </summary>
    public virtual System.Collections.IEnumerator resetTurnAround ()
    {
        yield return null;
        if (!disableAnimatorUpdates)
            anim.SetBool(flipBackParameter, false);
    }

    /// <summary>
    /// Waits two frames before clearing the bool, so the animator sees it for at least one update.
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
    /// Zeroes both buffers and both averages.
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

    /// <summary>
    /// As an iterator it does nothing unless started with StartCoroutine; it then shows a fixed
    /// message for five seconds and clears it.
    /// </summary>
    public virtual System.Collections.IEnumerator debug ()
    {
        debugOnScreen2.GetComponent<GUIText>().text = "flip back transition".ToString();
        yield return new WaitForSeconds(5);
        debugOnScreen2.GetComponent<GUIText>().text = string.Empty.ToString();
    }
}
