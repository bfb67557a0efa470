/*
 * Builds the opponent shown before a match from per-character string arrays stored in PlayerPrefs,
 * then keeps its idle animation varied. Start runs instanceAI, which spawns the model for the
 * saved character index and applies its texture, head prop, rank and description labels, animator
 * controller, wrist racquet and flag, then plays a warmup swing. Update then watches the
 * animator's base layer: on each arrival in idle it starts switchAnimation and signals the
 * PlayMaker timer, and after the swing leaves idle it picks a new idle blend. increaseInstantMatch
 * and decreaseInstantMatch tear the model down and rerun instanceAI, with instancingNewAI blocking
 * overlapping rebuilds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class aiCharacterMatchup : MonoBehaviour {
	 /// <summary>
	 /// Index into every per-character array; read from PlayerPrefs in instanceAI and overwritten
	 /// by the instant-match coroutines before a rebuild.
	 /// </summary>
	 private int aiIndex;
	 private bool isRightHanded;
	 private bool isOneHandBackhand;
	 private Animator anim;
	 private GameObject aiObject;
	private Transform rightWristTransform;
	private Transform leftWristTransform;
	private Transform aiRacquetTransform;
	public UISprite flagScript;
	public UILabel nameScript;
	public UILabel rankScript;
	public UILabel descScript;
	 public UILocalize descLocalize;
	/// <summary>
	/// Animator hashes filled in instanceAI; they stay 0 until then, which is harmless because
	/// Update only reads them once enableAnimations is set.
	/// </summary>
	private int idleBlendParameter = 0;
	private int warmupAnimParameter = 0;
	private int idleState = 0;
	private AnimatorStateInfo baseLayerState;
	/// <summary>
	/// Read once in Awake; picks the replacement character in the instant-match coroutines.
	/// </summary>
	public int matchIndex;
	/// <summary>
	/// Within this class it is set true only at the end of instanceAI, and Update clears it when it
	/// starts switchAnimation.
	/// </summary>
	public bool needNewAnim;
	/// <summary>
	/// Set by switchAnimation after the swing value is cleared, and cleared by getRandomIdle.
	/// </summary>
	private bool needNewIdle;
	private bool enableAnimations;
	/// <summary>
	/// True while a rebuild is running: blocks a second rebuild and makes instanceAI skip its
	/// warmup waits; reset at the end of instanceAI.
	/// </summary>
	private bool instancingNewAI;
	private PlayMakerFSM timerFSM;
	public playerCharacterMatchup playerParentScript;
	public string aiName;

	public void Awake () {
		// The racquet is a scene object found by tag, not part of the character prefab, so each
		// build reparents it to a wrist.
		aiRacquetTransform = GameObject.FindWithTag("aiRacquet").transform;
		timerFSM = (PlayMakerFSM)GetComponent (typeof(PlayMakerFSM));
		matchIndex = PlayerPrefs.GetInt ("matchIndex");
	}
	public void Start () {
		StartCoroutine (instanceAIcoroutine ());
	}	

	/// <summary>
	/// Runs instanceAI as a nested coroutine; the instant-match rebuilds restart through this same
	/// entry.
	/// </summary>
	public IEnumerator instanceAIcoroutine () {
		yield return StartCoroutine (instanceAI());
	}

	public IEnumerator instanceAI () {
		aiIndex = PlayerPrefs.GetInt ("currentAIcharacter");
		
		// Every array is indexed by aiIndex, so each key needs an entry for every selectable
		// character or the lookups below throw.
		string[] namesArray = PlayerPrefsX.GetStringArray ("aiNames", "empty", 42);
		string[] rightOrLeftArray = PlayerPrefsX.GetStringArray ("aiRightOrLeft", "empty", 42);
		string[] oneOrTwoArray = PlayerPrefsX.GetStringArray ("aiOneOrTwoHand", "empty", 42);
		string[] charMaterialArray = PlayerPrefsX.GetStringArray ("aiCharacterMaterial", "empty", 42);
		
		string[] hiResPrefabArray = PlayerPrefsX.GetStringArray ("aiPrefabMatchup", "empty", 42);
		string[] headPropArray = PlayerPrefsX.GetStringArray ("aiPrefabHeadProp", "empty", 42);
		string[] propMaterialArray = PlayerPrefsX.GetStringArray ("aiHeadPropMaterial", "empty", 42);
		string[] propScaleXArray = PlayerPrefsX.GetStringArray ("aiPropScaleX", "empty", 42);
		string[] propScaleYArray = PlayerPrefsX.GetStringArray ("aiPropScaleY", "empty", 42);
		string[] propScaleZArray = PlayerPrefsX.GetStringArray ("aiPropScaleZ", "empty", 42);
		string[] propPosXArray = PlayerPrefsX.GetStringArray ("aiPropPosX", "empty", 42);
		string[] propPosYArray = PlayerPrefsX.GetStringArray ("aiPropPosY", "empty", 42);
		string[] propPosZArray = PlayerPrefsX.GetStringArray ("aiPropPosZ", "empty", 42);
		string[] propAngleXArray = PlayerPrefsX.GetStringArray ("aiPropAngleX", "empty", 42);
		string[] propAngleYArray = PlayerPrefsX.GetStringArray ("aiPropAngleY", "empty", 42);
		string[] propAngleZArray = PlayerPrefsX.GetStringArray ("aiPropAngleZ", "empty", 42);
		
		string[] countryArray = PlayerPrefsX.GetStringArray ("aiCountry", "empty", 42);
		string[] rankArray = PlayerPrefsX.GetStringArray ("aiRank", "empty", 42);
		string[] descriptionArray = PlayerPrefsX.GetStringArray ("aiShortDesc", "empty", 42);
		
		aiName = namesArray[aiIndex];
		nameScript.text = namesArray[aiIndex];
		
		// For any value other than "r" or "l" only a warning is logged and isRightHanded keeps its
		// old value: false on the first build, the previous character's value after a rebuild.
		if (rightOrLeftArray [aiIndex] == "r") {
			isRightHanded = true;
		} else if (rightOrLeftArray[aiIndex] == "l") {
			isRightHanded = false;
		} else {
			Debug.LogWarning ("no right or left hand specified");
		}
		
		if (oneOrTwoArray [aiIndex] == "1h") {
			isOneHandBackhand = true;
		} else if (oneOrTwoArray[aiIndex] == "2h") {
			isOneHandBackhand = false;
		} else {
			Debug.LogWarning ("no backhand specified");
		}
		
		
		// Spawned 4 units toward -z of this object, pitched 10° and turned 180° about Y; after
		// parenting, local scale and position are reset so it sits at (0,0,-4) in this object's
		// space.
		aiObject = (GameObject)Instantiate (Resources.Load(hiResPrefabArray[aiIndex]), transform.position - new Vector3 (0,0,4), Quaternion.Euler (10,180,0));
		aiObject.transform.parent = transform;
		aiObject.transform.localScale = new Vector3 (1,1,1);
		aiObject.transform.localPosition = new Vector3 (0,0,-4);
		anim = (Animator)aiObject.GetComponent (typeof(Animator));
		yield return null;
		//MATERIAL//
		if (charMaterialArray[aiIndex] != "No") {
			if(aiObject.GetComponent<Renderer> () != null) {
				aiObject.GetComponent<Renderer> ().material.mainTexture = Resources.Load(charMaterialArray[aiIndex]) as Texture;
			} else {
				Component[] skinRenderers = null;
				skinRenderers = aiObject.GetComponentsInChildren (typeof(SkinnedMeshRenderer));
				foreach (SkinnedMeshRenderer skinRenderer in skinRenderers) {
					skinRenderer.material.mainTexture = Resources.Load(charMaterialArray[aiIndex]) as Texture;
				}
			}
		}
		yield return null;
		yield return null;
		///////////////
		//HEAD PROPS
		if (headPropArray [aiIndex] != "No") {
			GameObject headProp = (GameObject)Instantiate (Resources.Load (headPropArray[aiIndex]), transform.position - new Vector3 (0,0,4), Quaternion.Euler (0,180,0));
			Transform aiHeadTransform = GameObject.FindWithTag ("aiHead").transform;
			// This placement at the head's world position is temporary; the prop is reparented to
			// the head and given a head-local position further down.
			headProp.transform.localPosition = aiHeadTransform.position;
			
			headProp.transform.parent = transform;
			
			// Stored values are whole numbers in thousandths: "1250" becomes 1.25 and "-35"
			// becomes -0.035. int.Parse throws on any text that is not an integer.
			float propScaleFactor = 1000;
			int scaleX = int.Parse (propScaleXArray[aiIndex]); 
			float scaleXfloat = scaleX;
			scaleXfloat /= propScaleFactor;
			int scaleY = int.Parse (propScaleYArray[aiIndex]);
			float scaleYfloat = scaleY;
			scaleYfloat /= propScaleFactor;
			int scaleZ = int.Parse (propScaleZArray[aiIndex]);
			float scaleZfloat = scaleZ;
			scaleZfloat /= propScaleFactor;
			
			// Scale is set while the prop is a child of this object; reparenting to the head keeps
			// the world scale, so this is effectively relative to this object, not the head.
			headProp.transform.localScale = new Vector3 (scaleXfloat, scaleYfloat, scaleZfloat);
			
			float propPositionFactor = 1000;
			int posX = int.Parse (propPosXArray[aiIndex]);
			float posXfloat = posX;
			posXfloat /= propPositionFactor;
			int posY = int.Parse (propPosYArray[aiIndex]);
			float posYfloat = posY;
			posYfloat /= propPositionFactor;
			int posZ = int.Parse (propPosZArray[aiIndex]);
			float posZfloat = posZ;
			posZfloat /= propPositionFactor;
			
			headProp.transform.parent = aiHeadTransform;
			// Position is set after reparenting, so it is relative to the head; angles below are
			// whole degrees with no divisor.
			headProp.transform.localPosition = new Vector3 (posXfloat, posYfloat, posZfloat);
			
			int angleX = int.Parse (propAngleXArray[aiIndex]); 
			float angleXfloat = angleX;
			int angleY = int.Parse (propAngleYArray[aiIndex]);
			float angleYfloat = angleY;
			int angleZ = int.Parse (propAngleZArray[aiIndex]);
			float angleZfloat = angleZ;
			
			headProp.transform.localEulerAngles = new Vector3 (angleXfloat, angleYfloat, angleZfloat); 
			
			// Same texture rule as the character, except the fallback targets MeshRenderers.
			if (propMaterialArray [aiIndex] != "No") {
				if (headProp.GetComponent<Renderer> () != null) {
					headProp.GetComponent<Renderer> ().material.mainTexture = Resources.Load (propMaterialArray [aiIndex]) as Texture;
				} else {
					Component[] propRenderers = null;
					propRenderers = headProp.GetComponentsInChildren (typeof(MeshRenderer));
					foreach (MeshRenderer propRenderer in propRenderers) {
						propRenderer.GetComponent<Renderer>().material.mainTexture = Resources.Load(propMaterialArray[aiIndex]) as Texture;
					}
					
				}
			}
		}		
		
		
		yield return null;
		////////////////
		//RANKS//
		int playerRank = PlayerPrefs.GetInt ("player1ranking");
		int aiRank = int.Parse (rankArray[aiIndex]);
		
		//Never same rank as player
		if (aiRank == playerRank) {
			// Example: player rank 5 and stored rank 5 display as 6.
			aiRank += 1;
		}
		// A language not listed here leaves rankScript's text unchanged.
		if (PlayerPrefs.GetString ("Language") == "English") {
			rankScript.text = "Rank: " + aiRank;
		} else if  (PlayerPrefs.GetString ("Language") == "French") {
			rankScript.text = "Classement: " + aiRank;
		} else if (PlayerPrefs.GetString ("Language") == "Italian") {
			rankScript.text = "Classifica: " + aiRank;
		} else if (PlayerPrefs.GetString ("Language") == "Spanish") {
			rankScript.text = "Ranking: " + aiRank;
		} else if (PlayerPrefs.GetString ("Language") == "German") {
			rankScript.text = "Platzierung: " + aiRank;
		} else if (PlayerPrefs.GetString("Language") == "Japanese") {
			rankScript.text = "現在のランク: " + aiRank;
		} else if (PlayerPrefs.GetString("Language") == "Korean") {
			rankScript.text = "현재 순위: " + aiRank;
		} else if (PlayerPrefs.GetString("Language") == "Chinese") {
			rankScript.text = "当前排名: " + aiRank;
		} else if (PlayerPrefs.GetString("Language") == "Arabic") {
			// Arabic puts the number before the label.
			rankScript.text = aiRank + ": " + "التصنيف الحالي";
		} else if (PlayerPrefs.GetString("Language") == "Russian") {
			rankScript.text = "Текущий уровень: " + aiRank;
		}
		
		
		
		///////////////
		descLocalize.key = descriptionArray[aiIndex];
		// The description key comes from the array, so the label is re-localized after each
		// rebuild.
		descLocalize.Localize();
		//ANIMATOR CONTROLLER//
		if (isRightHanded) {
			// The controller is chosen by handedness and loaded by name from Resources.
			anim.runtimeAnimatorController = Resources.Load("preMatchIdle") as RuntimeAnimatorController;
		} else {
			anim.runtimeAnimatorController = Resources.Load("preMatchIdleLefty") as RuntimeAnimatorController;
			}
		//WEAPONS//
		string[] racquetPosXArray = PlayerPrefsX.GetStringArray ("aiRacquetPosX", "empty", 41);
		// Racquet offsets use the same thousandths encoding, e.g. "120" becomes 0.12 units from
		// the wrist; angles are whole degrees.
		string[] racquetPosYArray = PlayerPrefsX.GetStringArray ("aiRacquetPosY", "empty", 41);
		string[] racquetPosZArray = PlayerPrefsX.GetStringArray ("aiRacquetPosZ", "empty", 41);
		string[] racquetAngleXArray = PlayerPrefsX.GetStringArray ("aiRacquetAngleX", "empty", 41);
		string[] racquetAngleYArray = PlayerPrefsX.GetStringArray ("aiRacquetAngleY", "empty", 41);
		string[] racquetAngleZArray = PlayerPrefsX.GetStringArray ("aiRacquetAngleZ", "empty", 41);
		
		Transform rightWristTransform = null;
		Transform leftWristTransform = null;
		rightWristTransform = GameObject.FindWithTag ("rightWristAI").transform;
		leftWristTransform = GameObject.FindWithTag ("leftWristAI").transform;
		float racquetPositionFactor = 1000; 
		int posX1 = int.Parse (racquetPosXArray[aiIndex]);
		float posX1float = posX1;
		posX1float /= racquetPositionFactor;
		int posY1 = int.Parse (racquetPosYArray[aiIndex]);
		float posY1float = posY1;
		posY1float /= racquetPositionFactor;
		int posZ1 = int.Parse (racquetPosZArray[aiIndex]);
		float posZ1float = posZ1;
		posZ1float /= racquetPositionFactor;
		int angleX1 = int.Parse (racquetAngleXArray[aiIndex]); 
		float angleX1float = angleX1;
		int angleY1 = int.Parse (racquetAngleYArray[aiIndex]);
		float angleY1float = angleY1;
		int angleZ1 = int.Parse (racquetAngleZArray[aiIndex]);
		float angleZ1float = angleZ1;
		// Parent first, then set position and angles, so both are relative to the playing hand's
		// wrist.
		if (isRightHanded) {
			aiRacquetTransform.parent = rightWristTransform;
			aiRacquetTransform.localPosition = new Vector3 (posX1float,posY1float,posZ1float);
			aiRacquetTransform.localEulerAngles = new Vector3 (angleX1float, angleY1float, angleZ1float);
		} else {
			aiRacquetTransform.parent = leftWristTransform;
			aiRacquetTransform.localPosition = new Vector3 (posX1float,posY1float,posZ1float);
			aiRacquetTransform.localEulerAngles = new Vector3 (angleX1float, angleY1float, angleZ1float);
		}
		// The instant-match coroutines hide the racquet before destroying the model, so it
		// reappears only once it is placed again.
		aiRacquetTransform.GetComponent<Renderer>().enabled = true;
		
		//FLAGS//
		flagScript.spriteName = countryArray[aiIndex];
		// Resizes the sprite to the chosen flag's native size.
		flagScript.MakePixelPerfect();
		
		//RANDOM BLEND//
		idleBlendParameter = Animator.StringToHash("casualIdle");
		warmupAnimParameter = Animator.StringToHash("swingIndex");
		idleState = Animator.StringToHash("Base Layer.casualIdle");
		// About half the time the starting idle blend is 1, otherwise 0.666.
		if (Random.value <= 0.5f) {
			anim.SetFloat (idleBlendParameter, 1f);
		} else {
			anim.SetFloat (idleBlendParameter, 0.666f);
		}
		
		//WARMUP ANIM//
		if (!instancingNewAI) {
			// First build: wait 1.2 s, set the warmup swing (2 for a one-handed backhand, 3 for
			// two-handed), then wait 1 s. During a rebuild both waits are skipped.
			yield return new WaitForSeconds (1.2f);
		}
		if (isOneHandBackhand) {
			anim.SetInteger (warmupAnimParameter, 2);
		} else {
			anim.SetInteger (warmupAnimParameter, 3);
		}
		if (!instancingNewAI) {
			yield return new WaitForSeconds (1f);
		}
		
		//ENABLE RANDOM//
		needNewAnim = true;
		// From here Update watches the animator; clearing instancingNewAI allows the next rebuild.
		enableAnimations = true;
		instancingNewAI = false;
		
	}
	
	/// <summary>
	/// Does nothing until instanceAI finishes; then it reads base layer 0 each frame to drive the
	/// swing and idle cycle.
	/// </summary>
	public void Update(){
		
		if (enableAnimations) {
			
			if (anim != null) {
				baseLayerState = anim.GetCurrentAnimatorStateInfo(0);
			}
			
			// needNewAnim lets only one switchAnimation start per arrival in idle; the
			// "randomTimer" event goes to the PlayMakerFSM on this object.
			if (needNewAnim && baseLayerState.nameHash == idleState) {
				StartCoroutine(switchAnimation());	
				needNewAnim = false;
				timerFSM.Fsm.Event("randomTimer");
			}
			// Once a swing has taken the animator out of idle, choose the idle blend it will
			// return to.
			if (baseLayerState.nameHash != idleState && needNewIdle) {
				getRandomIdle();
			}
		}
	}
	/// <summary>
	/// Picks swing value 1 or the backhand value (2 or 3) with equal odds, holds it for three
	/// frames, then resets it to 0 and requests a new idle.
	/// </summary>
	public IEnumerator switchAnimation(){
		// The integer upper bound is exclusive, so this yields 0 or 1.
		int randomInt = Random.Range (0, 2);
		if (randomInt == 0) {
			if (anim != null) {
				anim.SetInteger (warmupAnimParameter, 1);
			}
		} else {
			if (anim != null) {
				if (isOneHandBackhand) {
					anim.SetInteger (warmupAnimParameter, 2);
				} else {
					anim.SetInteger (warmupAnimParameter, 3);
				}
			}
		}
		yield return null;
		yield return null;
		yield return null;
		if (anim != null) {
			anim.SetInteger (warmupAnimParameter, 0);
		}
		needNewIdle = true;
	}
	public void getRandomIdle(){
		// 0 to 3 maps to one of four blend values: 0, 0.33, 0.66 or 1.
		int randomIdle = Random.Range (0, 4);
		if (randomIdle == 0) {
			anim.SetFloat (idleBlendParameter, 0f);
		} else if (randomIdle == 1) {
			anim.SetFloat (idleBlendParameter, 0.33f);
		} else if (randomIdle == 2) {
			anim.SetFloat (idleBlendParameter, 0.66f);
		} else if (randomIdle == 3) {
			anim.SetFloat (idleBlendParameter, 1f);
		}
		needNewIdle = false;
	}
	
	/// <summary>
	/// Ignored while a rebuild is running. matchIndex 1 to 5 maps to a fixed character index; any
	/// other value keeps the current one.
	/// </summary>
	public IEnumerator increaseInstantMatch () {
		if (!instancingNewAI) {
			instancingNewAI = true;
			enableAnimations = false;
			yield return null;
			
			if (matchIndex == 1) {
				aiIndex = 40;
			} else if (matchIndex == 2) {
				aiIndex = 32;
			} else if (matchIndex == 3) {
				aiIndex = 24;
			} else if (matchIndex == 4) {
				aiIndex = 15;
			} else if (matchIndex == 5) {
				aiIndex = 46;
			}
			// instanceAI reads the index from PlayerPrefs, so it must be saved before the rebuild
			// starts.
			PlayerPrefs.SetInt("currentAIcharacter", aiIndex);
			yield return null;
			yield return null;
			// The racquet hangs from a wrist inside the model, so it is unparented before Destroy;
			// otherwise it would be destroyed along with the model.
			aiRacquetTransform.parent = null;
			aiRacquetTransform.GetComponent<Renderer>().enabled = false;
			Destroy (aiObject);
			yield return null;
			// instancingNewAI is still true here, so the rebuilt character skips the warmup waits.
			StartCoroutine(instanceAIcoroutine());
		}
	}
	
	/// <summary>
	/// Same steps and matchIndex mapping as increaseInstantMatch.
	/// </summary>
	public IEnumerator decreaseInstantMatch () {
		if (!instancingNewAI) {
			instancingNewAI = true;
			enableAnimations = false;
			yield return null;
			
			if (matchIndex == 1) {
				aiIndex = 40;
			} else if (matchIndex == 2) {
				aiIndex = 32;
			} else if (matchIndex == 3) {
				aiIndex = 24;
			} else if (matchIndex == 4) {
				aiIndex = 15;
			} else if (matchIndex == 5) {
				aiIndex = 46;
			}
			PlayerPrefs.SetInt("currentAIcharacter", aiIndex);
			yield return null;
			yield return null;
			aiRacquetTransform.parent = null;
			aiRacquetTransform.GetComponent<Renderer>().enabled = false;
			Destroy (aiObject);
			yield return null;
			StartCoroutine(instanceAIcoroutine());
		}
	}	
	
}
