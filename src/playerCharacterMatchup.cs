/*
 * Builds and animates the character shown on a pre-match screen. On Start a coroutine reads saved
 * preferences and decides whether to show the user's own created character or an entry from the
 * stored roster arrays. It then instantiates that model under this object, applies skin and head
 * prop or hair, fills the name, rank, description and flag widgets, attaches the shared racquet to
 * a wrist and picks an animator controller by handedness. When the build finishes it sets
 * enableAnimations and needNewAnim, and Update then alternates warm-up swings with random idle
 * blends. increaseInstantMatch and decreaseInstantMatch destroy the model and rerun the same
 * build, guarded by instancingNewPlayer.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[System.SerializableAttribute()]
public class playerCharacterMatchup : MonoBehaviour
{
    /// <summary>
    /// Row used in every roster array, so one value addresses the same character in all of them;
    /// instancePlayer reads it back from the saved preferences on every build.
    /// </summary>
    private int playerIndex;


    /// <summary>
    /// Chooses the animator controller and the wrist that takes the racquet; an unrecognised saved
    /// or roster value leaves the previous value in place.
    /// </summary>
    private bool isRightHanded;


    /// <summary>
    /// Chooses swingIndex 2 rather than 3 when switchAnimation picks the non-default swing.
    /// </summary>
    private bool isOneHandBackhand;


    private Animator anim;


    private GameObject playerObject;


    private Transform rightWristTransform;


    private Transform leftWristTransform;


    /// <summary>
    /// Found once in Awake and reused across rebuilds; each build parents it to a wrist of the new
    /// model, and the match-change coroutines detach and hide it before destroying the model.
    /// </summary>
    private Transform playerRacquetTransform;


    public UISprite flagScript;


    public UILabel nameScript;


    public UILabel rankScript;


    public UILabel descScript;


    public UILocalize descLocalize;


    /// <summary>
    /// The three hashes are only computed near the end of instancePlayer, so they stay zero until
    /// the first build completes; enableAnimations keeps Update from using them before then.
    /// </summary>
    private int idleBlendParameter;


    private int warmupAnimParameter;


    private int idleState;


    /// <summary>
    /// Refreshed each frame by Update while anim exists, and compared against idleState to tell
    /// whether the base layer is idling.
    /// </summary>
    private AnimatorStateInfo baseLayerState;


    /// <summary>
    /// Loaded in Awake; decides between the created character and the roster, and drives the
    /// playerIndex chosen by the match-change coroutines.
    /// </summary>
    public int matchIndex;


    /// <summary>
    /// Only assigned on the created-character path; roster ranks are shown straight from the rank
    /// array.
    /// </summary>
    public int playerRank;


    /// <summary>
    /// Trigger for one warm-up swing: Update starts it once the base layer is idle and then clears
    /// the flag. Within this file it is only set true at the end of a build.
    /// </summary>
    public bool needNewAnim;


    /// <summary>
    /// Set when switchAnimation finishes and consumed by Update once the base layer has left the
    /// idle state.
    /// </summary>
    private bool needNewIdle;


    private bool player1Created;


    /// <summary>
    /// True only when matchIndex is in 11..1000 and a created character exists; for example
    /// matchIndex 12 with the marker set shows the user's character, and matchIndex 5 shows a
    /// roster entry.
    /// </summary>
    private bool usePlayer1Character;


    /// <summary>
    /// Gates Update; it is false while a model is being built or torn down.
    /// </summary>
    private bool enableAnimations;


    /// <summary>
    /// Re-entry guard: set by the match-change coroutines and cleared at the end of the build they
    /// start. While set, the build also skips its three-second wait.
    /// </summary>
    private bool instancingNewPlayer;


    /// <summary>
    /// Receives the "randomTimer" event each time Update starts a swing.
    /// </summary>
    private PlayMakerFSM timerFSM;


    public string playerName;

    /// <summary>
    /// The scene must already contain an object tagged playerRacquet, because .transform is read
    /// straight from the tag lookup.
    /// </summary>
    public virtual void Awake()
    {
        playerRacquetTransform = GameObject.FindWithTag("playerRacquet").transform;
        timerFSM = (PlayMakerFSM)GetComponent(typeof(PlayMakerFSM));
        matchIndex = PlayerPrefs.GetInt("matchIndex");
    }

    public virtual void Start()
    {
        StartCoroutine(instancePlayerCoroutine());
    }

    /// <summary>
    /// Wraps instancePlayer so the first build and every rebuild start the same way.
    /// </summary>
    public virtual IEnumerator instancePlayerCoroutine()
    {
        yield return StartCoroutine(instancePlayer());
    }

    public virtual IEnumerator instancePlayer()
    {
        string[] namesArray;
        string[] rightOrLeftArray;
        string[] oneOrTwoArray;
        string[] charMaterialArray;
        string[] hiResPrefabArray;
        string[] headPropArray;
        string[] propMaterialArray;
        string[] propScaleXArray;
        string[] propScaleYArray;
        string[] propScaleZArray;
        string[] propPosXArray;
        string[] propPosYArray;
        string[] propPosZArray;
        string[] propAngleXArray;
        string[] propAngleYArray;
        string[] propAngleZArray;
        string[] countryArray;
        string[] rankArray;
        string[] descriptionArray;
        int getIndex;
        int getIndex2;
        // A created character counts only when the saved marker equals this exact value; any other
        // value, including a missing key, means none exists.
        if ((PlayerPrefs.GetInt("player1createdYet") == 22222))
        {
            player1Created = true;
        }
        else
        {
            player1Created = false;
        }
        if (((matchIndex > 10) && (matchIndex <= 1000)) && player1Created)
        {
            usePlayer1Character = true;
        }
        else
        {
            usePlayer1Character = false;
        }
        int gameLevel = PlayerPrefs.GetInt("player1gameLevel");
        playerIndex = PlayerPrefs.GetInt("currentPlayerCharacter");
        // Every roster table is read as a string array of the same shape and indexed by
        // playerIndex. Several are still indexed on the created-character path, so playerIndex
        // must be in range for both paths.
        namesArray = PlayerPrefsX.GetStringArray("playerNames", "empty", 41);
        rightOrLeftArray = PlayerPrefsX.GetStringArray("playerRightOrLeft", "empty", 41);
        oneOrTwoArray = PlayerPrefsX.GetStringArray("playerOneOrTwoHand", "empty", 41);
        charMaterialArray = PlayerPrefsX.GetStringArray("playerCharacterMaterial", "empty", 41);
        hiResPrefabArray = PlayerPrefsX.GetStringArray("playerPrefabMatchup", "empty", 41);
        headPropArray = PlayerPrefsX.GetStringArray("playerPrefabHeadProp", "empty", 41);
        propMaterialArray = PlayerPrefsX.GetStringArray("playerHeadPropMaterial", "empty", 41);
        propScaleXArray = PlayerPrefsX.GetStringArray("playerPropScaleX", "empty", 41);
        propScaleYArray = PlayerPrefsX.GetStringArray("playerPropScaleY", "empty", 41);
        propScaleZArray = PlayerPrefsX.GetStringArray("playerPropScaleZ", "empty", 41);
        propPosXArray = PlayerPrefsX.GetStringArray("playerPropPosX", "empty", 41);
        propPosYArray = PlayerPrefsX.GetStringArray("playerPropPosY", "empty", 41);
        propPosZArray = PlayerPrefsX.GetStringArray("playerPropPosZ", "empty", 41);
        propAngleXArray = PlayerPrefsX.GetStringArray("playerPropAngleX", "empty", 41);
        propAngleYArray = PlayerPrefsX.GetStringArray("playerPropAngleY", "empty", 41);
        propAngleZArray = PlayerPrefsX.GetStringArray("playerPropAngleZ", "empty", 41);
        countryArray = PlayerPrefsX.GetStringArray("playerCountry", "empty", 41);
        rankArray = PlayerPrefsX.GetStringArray("playerRank", "empty", 41);
        descriptionArray = PlayerPrefsX.GetStringArray("playerShortDesc", "empty", 41);
        if (usePlayer1Character)
        {
            playerName = PlayerPrefs.GetString("player1name");
        }
        else
        {
            playerName = namesArray[playerIndex];
        }
        nameScript.text = playerName;
        if (usePlayer1Character)
        {
            // Saved code 1 means right-handed and 2 left-handed; the roster uses "r" and "l"
            // instead.
            getIndex = PlayerPrefs.GetInt("player1RightOrLeft");
            if ((getIndex == 1))
            {
                isRightHanded = true;
            }
            else if ((getIndex == 2))
            {
                isRightHanded = false;
            }
        }
        else if ((rightOrLeftArray[playerIndex] == "r"))
        {
            isRightHanded = true;
        }
        else if ((rightOrLeftArray[playerIndex] == "l"))
        {
            isRightHanded = false;
        }
        else
        {
            Debug.LogWarning("no right or left hand specified");
        }
        if (usePlayer1Character)
        {
            // Saved code 1 means a one-handed backhand and 2 two-handed; the roster uses "1h" and
            // "2h".
            getIndex2 = PlayerPrefs.GetInt("player1OneOrTwoHand");
            if ((getIndex2 == 1))
            {
                isOneHandBackhand = true;
            }
            else if ((getIndex2 == 2))
            {
                isOneHandBackhand = false;
            }
        }
        else if ((oneOrTwoArray[playerIndex] == "1h"))
        {
            isOneHandBackhand = true;
        }
        else if ((oneOrTwoArray[playerIndex] == "2h"))
        {
            isOneHandBackhand = false;
        }
        else
        {
            Debug.LogWarning("no backhand specified");
        }
        int getModel;
        if (usePlayer1Character)
        {
            // A missing key defaults to model 1. Saved values other than 1 or 2 instantiate no
            // model.
            getModel = PlayerPrefs.GetInt("player1model", 1);
            if ((getModel == 1))
            {
                playerObject = (GameObject)Instantiate(Resources.Load("MichaelTshirt_matchUp"), transform.position - new Vector3(((float)0), ((float)0), ((float)4)), Quaternion.Euler(((float)10), ((float)180), ((float)0)));
            }
            else if ((getModel == 2))
            {
                playerObject = (GameObject)Instantiate(Resources.Load("MichaelTank_matchUp"), transform.position - new Vector3(((float)0), ((float)0), ((float)4)), Quaternion.Euler(((float)10), ((float)180), ((float)0)));
            }
        }
        else
        {
            playerObject = (GameObject)Instantiate(Resources.Load(hiResPrefabArray[playerIndex]), transform.position - new Vector3(((float)0), ((float)0), ((float)4)), Quaternion.Euler(((float)10), ((float)180), ((float)0)));
        }
        // After parenting, the scale is reset to one and the local offset to (0,0,-4), so the
        // model sits relative to this object whatever its own scale.
        playerObject.transform.parent = transform;
        playerObject.transform.localScale = new Vector3(((float)1), ((float)1), ((float)1));
        playerObject.transform.localPosition = new Vector3(((float)0), ((float)0), ((float)(-4)));
        // The Animator on the model root is used later for the controller, parameters and state
        // checks.
        anim = (Animator)playerObject.GetComponent(typeof(Animator));
        // One frame passes before the materials are touched.
        yield return null;
        // A roster entry of "No" keeps the prefab's own texture; the created character always gets
        // its saved skin.
        if (((charMaterialArray[playerIndex] != "No") || usePlayer1Character))
        {
            // If the root has no renderer, every SkinnedMeshRenderer under the model gets the same
            // texture. Reading .material gives each renderer its own material instance.
            if (playerObject.GetComponent<Renderer>() != null)
            {
                if (usePlayer1Character)
                {
                    playerObject.GetComponent<Renderer>().material.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin")) as Texture;
                }
                else
                {
                    playerObject.GetComponent<Renderer>().material.mainTexture = Resources.Load(charMaterialArray[playerIndex]) as Texture;
                }
            }
            else
            {
                Component[] skinRenderers = null;
                skinRenderers = playerObject.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
                {
                    int i = 0;
                    Component[] tempArray = skinRenderers;
                    int tempLength = skinRenderers.Length;
                    for (;(i < tempLength);i++)
                    {
                        if (usePlayer1Character)
                        {
                            ((Renderer)((SkinnedMeshRenderer)tempArray[i])).material.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin")) as Texture;
                        }
                        else
                        {
                            ((Renderer)((SkinnedMeshRenderer)tempArray[i])).material.mainTexture = Resources.Load(charMaterialArray[playerIndex]) as Texture;
                        }
                    }
                }
            }
        }
        yield return null;
        yield return null;
        // A roster entry of "No" means no head prop; the created character always gets the hair
        // object.
        if ((((headPropArray[playerIndex] != "No") || usePlayer1Character)))
        {
            GameObject headProp = null;
            hairAccessory hairParentScript = null;
            // The head is found by tag in the scene after the model has had time to initialise.
            Transform playerHeadTransform = GameObject.FindWithTag("playerHead").transform;
            if (usePlayer1Character)
            {
                // The hair object enables the saved hair style, and its active hair's
                // hairAccessory component shows the saved accessory type. hairParentScript is kept
                // for the colouring step below.
                int hairType = PlayerPrefs.GetInt("player1hair");
                headProp = (GameObject)Instantiate(Resources.Load("hairStuffParentNGUI"), transform.position - new Vector3(((float)0), ((float)0), ((float)0)), Quaternion.Euler(((float)0), ((float)0), ((float)0)));
                var script = (hairControl)headProp.GetComponent(typeof(hairControl));
                script.enableHair(hairType);
                hairParentScript = (hairAccessory)script.activeHair.GetComponent(typeof(hairAccessory));
                int accessoryType = PlayerPrefs.GetInt("player1accessory");
                hairParentScript.updateProp(accessoryType);
            }
            else
            {
                headProp = (GameObject)Instantiate(Resources.Load(headPropArray[playerIndex]), transform.position - new Vector3(((float)0), ((float)0), ((float)4)), Quaternion.Euler(((float)0), ((float)180), ((float)0)));
            }
            headProp.transform.localPosition = playerHeadTransform.position;
            headProp.transform.parent = transform;
            if (usePlayer1Character)
            {
                // For hair, the prop is snapped onto the head with zero local offset, zero
                // rotation and unit scale.
                headProp.transform.parent = playerHeadTransform;
                headProp.transform.localPosition = new Vector3(((float)0), ((float)0), ((float)0));
                headProp.transform.localEulerAngles = new Vector3(((float)0), ((float)0), ((float)0));
                headProp.transform.localScale = new Vector3(((float)1), ((float)1), ((float)1));
            }
            else
            {
                // Roster scale and position are stored as integers in thousandths, so an entry of
                // 1250 becomes 1.25. int.Parse throws FormatException on text that is not an
                // integer.
                float propScaleFactor = 1000;
                int scaleX = int.Parse(propScaleXArray[playerIndex]);
                float scaleXfloat = scaleX;
                scaleXfloat /= propScaleFactor;
                int scaleY = int.Parse(propScaleYArray[playerIndex]);
                float scaleYfloat = scaleY;
                scaleYfloat /= propScaleFactor;
                int scaleZ = int.Parse(propScaleZArray[playerIndex]);
                float scaleZfloat = scaleZ;
                scaleZfloat /= propScaleFactor;
                headProp.transform.localScale = new Vector3(scaleXfloat, scaleYfloat, scaleZfloat);
                float propPositionFactor = 1000;
                int posX = int.Parse(propPosXArray[playerIndex]);
                float posXfloat = posX;
                posXfloat /= propPositionFactor;
                int posY = int.Parse(propPosYArray[playerIndex]);
                float posYfloat = posY;
                posYfloat /= propPositionFactor;
                int posZ = int.Parse(propPosZArray[playerIndex]);
                float posZfloat = posZ;
                posZfloat /= propPositionFactor;
                // The prop is parented to the head before its local position is set, so the
                // offsets are relative to the head.
                headProp.transform.parent = playerHeadTransform;
                headProp.transform.localPosition = new Vector3(posXfloat, posYfloat, posZfloat);
                // Angles are whole degrees and are used without scaling.
                int angleX = int.Parse(propAngleXArray[playerIndex]);
                float angleXfloat = angleX;
                int angleY = int.Parse(propAngleYArray[playerIndex]);
                float angleYfloat = angleY;
                int angleZ = int.Parse(propAngleZArray[playerIndex]);
                float angleZfloat = angleZ;
                headProp.transform.localEulerAngles = new Vector3(angleXfloat, angleYfloat, angleZfloat);
            }
            // Two frames pass before the prop is coloured.
            yield return null;
            yield return null;
            if (((propMaterialArray[playerIndex] != "No") || usePlayer1Character))
            {
                if (usePlayer1Character)
                {
                    // For the created character, the saved hair-colour texture goes on myHair when
                    // present and always on prop1. Nothing changes if the texture fails to load.
                    Texture hairTexture = (Texture)Resources.Load(PlayerPrefs.GetString("player1hairColor"));
                    if (hairTexture != null)
                    {
                        if (hairParentScript.myHair != null)
                        {
                            hairParentScript.myHair.GetComponent<Renderer>().material.mainTexture = hairTexture;
                        }
                        hairParentScript.prop1.GetComponent<Renderer>().material.mainTexture = hairTexture;
                    }
                }
                else
                {
                    if (headProp.GetComponent<Renderer>() != null)
                    {
                        headProp.GetComponent<Renderer>().material.mainTexture = Resources.Load(propMaterialArray[playerIndex]) as Texture;
                    }
                    else
                    {
                        // A roster prop with no root renderer has the texture applied to every
                        // MeshRenderer beneath it.
                        Component[] propRenderers = null;
                        propRenderers = headProp.GetComponentsInChildren(typeof(MeshRenderer));
                        {
                            int i = 0;
                            Component[] tempArray = propRenderers;
                            int tempLength = propRenderers.Length;
                            for (;(i < tempLength);i++)
                            {
                                ((Component)((MeshRenderer)tempArray[i])).GetComponent<Renderer>().material.mainTexture = Resources.Load(propMaterialArray[playerIndex]) as Texture;
                            }
                        }
                    }
                }
            }
        }
        yield return null;
        // The rank label prefix follows the saved language; a language not listed leaves the label
        // unchanged.
        if (usePlayer1Character)
        {
            playerRank = PlayerPrefs.GetInt("player1ranking");
            if ((PlayerPrefs.GetString("Language") == "English"))
            {
                rankScript.text = RuntimeServices.op_Addition("Rank: ", playerRank).ToString();
            }
            else if ((PlayerPrefs.GetString("Language") == "French"))
            {
                rankScript.text = RuntimeServices.op_Addition("Classement: ", playerRank).ToString();
            }
            else if ((PlayerPrefs.GetString("Language") == "Italian"))
            {
                rankScript.text = RuntimeServices.op_Addition("Classifica: ", playerRank).ToString();
            }
            else if ((PlayerPrefs.GetString("Language") == "Spanish"))
            {
                rankScript.text = RuntimeServices.op_Addition("Ranking: ", playerRank).ToString();
            }
            else if ((PlayerPrefs.GetString("Language") == "German"))
            {
                rankScript.text = RuntimeServices.op_Addition("Platzierung: ", playerRank).ToString();
            }
            else if ((PlayerPrefs.GetString("Language") == "Japanese"))
            {
                rankScript.text = RuntimeServices.op_Addition("現在のランク: ", playerRank).ToString();
            }
            else if ((PlayerPrefs.GetString("Language") == "Korean"))
            {
                rankScript.text = RuntimeServices.op_Addition("현재 순위: ", playerRank).ToString();
            }
            else if ((PlayerPrefs.GetString("Language") == "Chinese"))
            {
                rankScript.text = RuntimeServices.op_Addition("当前排名: ", playerRank).ToString();
            }
            else if ((PlayerPrefs.GetString("Language") == "Arabic"))
            {
                // In Arabic the number comes before the text.
                rankScript.text = RuntimeServices.op_Addition(playerRank, ": التصنيف الحالي").ToString();
            }
            else if ((PlayerPrefs.GetString("Language") == "Russian"))
            {
                rankScript.text = RuntimeServices.op_Addition("Текущий уровень: ", playerRank).ToString();
            }
        }
        else if ((PlayerPrefs.GetString("Language") == "English"))
        {
            rankScript.text = RuntimeServices.op_Addition("Rank: ", rankArray[playerIndex]).ToString();
        }
        else if ((PlayerPrefs.GetString("Language") == "French"))
        {
            rankScript.text = RuntimeServices.op_Addition("Classement: ", rankArray[playerIndex]).ToString();
        }
        else if ((PlayerPrefs.GetString("Language") == "Italian"))
        {
            rankScript.text = RuntimeServices.op_Addition("Classifica: ", rankArray[playerIndex]).ToString();
        }
        else if ((PlayerPrefs.GetString("Language") == "Spanish"))
        {
            rankScript.text = RuntimeServices.op_Addition("Ranking: ", rankArray[playerIndex]).ToString();
        }
        else if ((PlayerPrefs.GetString("Language") == "German"))
        {
            rankScript.text = RuntimeServices.op_Addition("Platzierung: ", rankArray[playerIndex]).ToString();
        }
        else if ((PlayerPrefs.GetString("Language") == "Japanese"))
        {
            rankScript.text = RuntimeServices.op_Addition("現在のランク: ", rankArray[playerIndex]).ToString();
        }
        else if ((PlayerPrefs.GetString("Language") == "Korean"))
        {
            rankScript.text = RuntimeServices.op_Addition("현재 순위: ", rankArray[playerIndex]).ToString();
        }
        else if ((PlayerPrefs.GetString("Language") == "Chinese"))
        {
            rankScript.text = RuntimeServices.op_Addition("当前排名: ", rankArray[playerIndex]).ToString();
        }
        else if ((PlayerPrefs.GetString("Language") == "Arabic"))
        {
            rankScript.text = RuntimeServices.op_Addition(rankArray[playerIndex], ": التصنيف الحالي").ToString();
        }
        else if ((PlayerPrefs.GetString("Language") == "Russian"))
        {
            rankScript.text = RuntimeServices.op_Addition("Текущий уровень: ", rankArray[playerIndex]).ToString();
        }
        if (usePlayer1Character)
        {
            // The created character's description key follows gameLevel: 33 or more gives
            // "superStar", 9–32 "pro", 3–8 "challenger" and below 3 "futures"; for example level 9
            // gives "pro" and level 8 "challenger".
            if ((gameLevel >= 33))
            {
                descLocalize.key = "superStar";
                descLocalize.Localize();
            }
            else if ((gameLevel >= 9))
            {
                descLocalize.key = "pro";
                descLocalize.Localize();
            }
            else if ((gameLevel >= 3))
            {
                descLocalize.key = "challenger";
                descLocalize.Localize();
            }
            else
            {
                descLocalize.key = "futures";
                descLocalize.Localize();
            }
        }
        else
        {
            // For roster characters, the stored short description is used directly as the
            // localization key.
            descLocalize.key = descriptionArray[playerIndex];
            descLocalize.Localize();
        }
        if (isRightHanded)
        {
            anim.runtimeAnimatorController = Resources.Load("preMatchIdle") as RuntimeAnimatorController;
        }
        else
        {
            anim.runtimeAnimatorController = Resources.Load("preMatchIdleLefty") as RuntimeAnimatorController;
        }
        // The wrists are looked up by tag only now, after the new model exists.
        rightWristTransform = GameObject.FindWithTag("rightWrist").transform;
        leftWristTransform = GameObject.FindWithTag("leftWrist").transform;
        if (isRightHanded)
        {
            // Each hand has its own fixed local offset and rotation for the racquet.
            playerRacquetTransform.parent = rightWristTransform;
            playerRacquetTransform.localPosition = new Vector3(((float)-0.0111), ((float)-0.0334), ((float)0.0167));
            playerRacquetTransform.localEulerAngles = new Vector3(((float)74.3447), ((float)267.7811), ((float)108.7473));
        }
        else
        {
            playerRacquetTransform.parent = leftWristTransform;
            playerRacquetTransform.localPosition = new Vector3(((float)0.006601599), ((float)-0.03436792), ((float)0.06457594));
            playerRacquetTransform.localEulerAngles = new Vector3(((float)64.19289), ((float)86.82415), ((float)244.8844));
        }
        // Re-enabled here because the match-change coroutines hide the racquet before a rebuild.
        playerRacquetTransform.GetComponent<Renderer>().enabled = true;
        if (usePlayer1Character)
        {
            flagScript.spriteName = PlayerPrefs.GetString("player1flag");
        }
        else
        {
            flagScript.spriteName = countryArray[playerIndex];
        }
        // Parameter and state hashes used by Update, switchAnimation and getRandomIdle.
        idleBlendParameter = Animator.StringToHash("casualIdle");
        warmupAnimParameter = Animator.StringToHash("swingIndex");
        idleState = Animator.StringToHash("Base Layer.casualIdle");
        // Random.value lies in 0..1, so the starting idle blend is 1 when the value is at most 0.5
        // and 0.666 otherwise, roughly half the time each.
        if (!(UnityEngine.Random.value <= 0.5f))
        {
            anim.SetFloat(idleBlendParameter, 0.6660f);
        }
        else
        {
            anim.SetFloat(idleBlendParameter, ((float)1));
        }
        // The first warm-up swing is queued by setting swingIndex to 1 before animations are
        // enabled.
        anim.SetInteger(warmupAnimParameter, 1);
        // The first build waits three seconds before animating; a rebuild skips the wait.
        if (!instancingNewPlayer)
        {
            yield return new WaitForSeconds(((float)3));
        }
        // Setting needNewAnim and enableAnimations last means Update only starts swinging once the
        // model, racquet and controller are all in place.
        needNewAnim = true;
        enableAnimations = true;
        instancingNewPlayer = false;
    }

    public virtual void Update()
    {
        // Runs the swing and idle cycle: a swing starts only while idling, and a new idle blend is
        // chosen only after the swing has moved the base layer out of idle.
        if (enableAnimations)
        {
            if (anim != null)
            {
                baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
            }
            // Checked against the idle state so a swing never starts mid-swing.
            if ((needNewAnim && (baseLayerState.nameHash == idleState)))
            {
                StartCoroutine(switchAnimation());
                needNewAnim = false;
                timerFSM.Fsm.Event("randomTimer");
            }
            if ((baseLayerState.nameHash != idleState))
            {
                // The new blend is set while still out of idle, so it takes effect on the next
                // return to the idle state.
                if (needNewIdle)
                {
                    getRandomIdle();
                }
            }
        }
    }

    public virtual IEnumerator switchAnimation()
    {
        // The integer Range excludes its maximum, so randomInt is 0 or 1 with equal chance. 0
        // gives swingIndex 1; 1 gives 2 for a one-handed backhand and 3 otherwise.
        int randomInt = UnityEngine.Random.Range(0, 2);
        if ((randomInt == 0))
        {
            if (anim != null)
            {
                anim.SetInteger(warmupAnimParameter, 1);
            }
        }
        else if (anim != null)
        {
            if (isOneHandBackhand)
            {
                anim.SetInteger(warmupAnimParameter, 2);
            }
            else
            {
                anim.SetInteger(warmupAnimParameter, 3);
            }
        }
        // The swing value is held for three frames and then reset to 0. needNewIdle is only set
        // after the reset.
        yield return null;
        yield return null;
        yield return null;
        if (anim != null)
        {
            anim.SetInteger(warmupAnimParameter, 0);
        }
        needNewIdle = true;
    }

    public virtual void getRandomIdle()
    {
        // Range(0,4) returns 0–3, giving idle blends of 0, 0.33, 0.66 or 1 with equal chance.
        int randomIdle = UnityEngine.Random.Range(0, 4);
        if ((randomIdle == 0))
        {
            anim.SetFloat(idleBlendParameter, ((float)0));
        }
        else if ((randomIdle == 1))
        {
            anim.SetFloat(idleBlendParameter, ((float)0.3300f));
        }
        else if ((randomIdle == 2))
        {
            anim.SetFloat(idleBlendParameter, ((float)0.6600f));
        }
        else if ((randomIdle == 3))
        {
            anim.SetFloat(idleBlendParameter, ((float)1));
        }
        needNewIdle = false;
    }

    public virtual IEnumerator increaseInstantMatch()
    {
        // The guard ignores calls while a rebuild is already running.
        if (!instancingNewPlayer)
        {
            instancingNewPlayer = true;
            enableAnimations = false;
            yield return null;
            // Maps matchIndex to a roster row: 1–2 (or less) gives 1, 3–4 gives 2, exactly 5 gives
            // 3, and above 5 keeps the current playerIndex.
            if ((matchIndex <= 2))
            {
                playerIndex = 1;
            }
            else if ((matchIndex <= 4))
            {
                playerIndex = 2;
            }
            else if ((matchIndex == 5))
            {
                playerIndex = 3;
            }
            // Saved because instancePlayer reads playerIndex back from this preference, not from
            // the field.
            PlayerPrefs.SetInt("currentPlayerCharacter", playerIndex);
            yield return null;
            yield return null;
            {
                // The racquet is parented under the model's wrist, so it is detached and hidden
                // first; otherwise Destroy would remove it along with the model.
                playerRacquetTransform.parent = null;
                playerRacquetTransform.GetComponent<Renderer>().enabled = false;
                Destroy(playerObject);
            }
            yield return null;
            // The new build starts with instancingNewPlayer still set, so it skips the
            // three-second wait and clears the guard when it finishes.
            StartCoroutine(instancePlayerCoroutine());
        }
    }

    public virtual IEnumerator decreaseInstantMatch()
    {
        // Performs the same guarded steps as increaseInstantMatch: the same matchIndex mapping,
        // the same teardown and the same rebuild.
        if (!instancingNewPlayer)
        {
            instancingNewPlayer = true;
            enableAnimations = false;
            yield return null;
            if ((matchIndex <= 2))
            {
                playerIndex = 1;
            }
            else if ((matchIndex <= 4))
            {
                playerIndex = 2;
            }
            else if ((matchIndex == 5))
            {
                playerIndex = 3;
            }
            PlayerPrefs.SetInt("currentPlayerCharacter", playerIndex);
            yield return null;
            yield return null;
            {
                playerRacquetTransform.parent = null;
                playerRacquetTransform.GetComponent<Renderer>().enabled = false;
                Destroy(playerObject);
            }
            yield return null;
            StartCoroutine(instancePlayerCoroutine());
        }
    }

    public virtual void Main()
    {
    }
}
