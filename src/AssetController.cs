/*
 * Builds the two tennis characters for a scene and hands them to the other game scripts. Awake
 * caches the match, stroke, serve, locomotion, camera and AI controllers found through tagged
 * scene objects; Start reads the match and tournament indexes from PlayerPrefs and decides whether
 * the human side uses the character stored under the "player1..." keys or a roster entry. The
 * instance coroutines then load prefabs, textures, head props, skill values and animator
 * controllers from PlayerPrefs and Resources, split over several frames, and their wrapper
 * coroutines raise events on this object's PlayMakerFSM when they finish. Separate register
 * methods copy the names and handedness those coroutines store into the cached controllers, and a
 * few helpers clear the walk-in scene objects and switch on the crowd.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// MonoBehaviour that expects a PlayMakerFSM on its own GameObject; the name, handedness and index
/// fields below are written by the instance coroutines and read by the register methods, so a
/// register method run before its coroutine passes default values.
/// </summary>
[System.Serializable]
public class assetController : MonoBehaviour
{
	/// <summary>
	/// Indexes read from PlayerPrefs: playerIndex and aiIndex select the row in each per-character
	/// string array, while matchIndex and tournamentIndex, set in Start, decide which character
	/// source and which texture keys are used.
	/// </summary>
	int playerIndex, aiIndex, matchIndex, tournamentIndex;
	
	/// <summary>
	/// Receives the completion events sent by the wrapper coroutines.
	/// </summary>
	PlayMakerFSM assetControlFSM;
	
	/// <summary>
	/// Filled by instancePlayer and instanceAI; the register methods copy them into the match,
	/// stroke and serve controllers.
	/// </summary>
	string playerName, aiName;
	/// <summary>
	/// False until an instance coroutine assigns them; a hand or backhand value the coroutines do
	/// not recognise leaves the previous value in place.
	/// </summary>
	bool isRightHanded, isOneHandBackhand, isRightHandedAI, isOneHandBackhandAI;
	
	/// <summary>
	/// Set in Start from the stored creation flag and used there, together with matchIndex, to
	/// derive usePlayer1Character.
	/// </summary>
	bool player1Created;
	/// <summary>
	/// When true, the player coroutines take model, skin, hair and, in the match version, name,
	/// handedness and skills from the "player1..." PlayerPrefs keys instead of the roster arrays at
	/// playerIndex.
	/// </summary>
	bool usePlayer1Character;
	
	/// <summary>
	/// Intro screen widgets: the flag sprites get a sprite name from the country data, the labels
	/// get the character names.
	/// </summary>
	public UISprite aiFlagIntro, playerFlagIntro;
	public UILabel aiNameIntro, playerNameIntro;
	
	//scripts
	matchControlScript matchController;
	
	//player scripts
	strokeControl playerStrokeController;
	/// <summary>
	/// Player-side controllers; the stroke controller receives most skill values and the chosen
	/// animator controller, the serve controller only the serve power and handedness.
	/// </summary>
	serveControl playerServeController;
	locomotionControlTwo playerLocomotion;
	smoothCameraFollow mainCameraScript;
	
	//ai scripts
	aiStrokeControl aiStrokeController;
	/// <summary>
	/// AI-side controllers, found the same way; aiStrokeControl also receives the AI tactic
	/// factors.
	/// </summary>
	aiServeControl aiServeController;
	aiLocomotionControl aiLocomotion;
	
	//***********************************************************
	//MAIN GAME SCRIPT, INSTANCE PREFABS, ETC*********************
	//***********************************************************
	
	void Awake()
	{
		// Each controller is reached through a tagged scene object whose result is used directly,
		// so every one of these tags must be present in the scene when Awake runs.
		assetControlFSM = GetComponent(typeof(PlayMakerFSM)) as PlayMakerFSM;
		
		//player scripts
		matchController = GameObject.FindWithTag("matchController").GetComponent(typeof(matchControlScript)) as matchControlScript;
		playerStrokeController = GameObject.FindWithTag("playerStrokes").GetComponent(typeof(strokeControl)) as strokeControl;
		playerServeController = GameObject.FindWithTag("serveControl").GetComponent(typeof(serveControl)) as serveControl;
		playerLocomotion = GameObject.FindWithTag("playerLocomotion").GetComponent(typeof(locomotionControlTwo)) as locomotionControlTwo;
		mainCameraScript = GameObject.FindWithTag("MainCamera").GetComponent(typeof(smoothCameraFollow)) as smoothCameraFollow;
		
		//ai scripts
		aiStrokeController = GameObject.FindWithTag("aiStrokes").GetComponent(typeof(aiStrokeControl)) as aiStrokeControl;
		aiServeController =  GameObject.FindWithTag("aiServeControl").GetComponent(typeof(aiServeControl)) as aiServeControl;
		aiLocomotion = GameObject.FindWithTag("aiLocomotion").GetComponent(typeof(aiLocomotionControl)) as aiLocomotionControl;
	}
	
	void Start()
	{		
		// The coroutines below depend on matchIndex, tournamentIndex and usePlayer1Character as
		// set here, so they must not start before Start has run.
		matchIndex = PlayerPrefs.GetInt("matchIndex");
		tournamentIndex = PlayerPrefs.GetInt("player1currentTournament");
		
		// The creation flag counts only when the stored int equals exactly 22222; a missing key
		// reads as 0 and so counts as not created.
		if(PlayerPrefs.GetInt("player1createdYet") == 22222)
			player1Created = true;
		else
			player1Created = false;
		
		// Example: matchIndex 50 with the flag set gives true, matchIndex 50 without it gives
		// false, matchIndex 1500 gives true whether or not the flag is set, and matchIndex 10 or
		// below, including the default 0, gives false.
		if(matchIndex > 10 && matchIndex <= 1000 && player1Created)
			usePlayer1Character = true;
		else if(matchIndex >= 1001)
			usePlayer1Character = true;
		else
			usePlayer1Character = false;
	}
	
	/// <summary>
	/// Coroutine that builds the match version of the player: it reads every roster array, then in
	/// order sets name and handedness, instantiates the body, textures it, attaches a head prop,
	/// copies skills into the stroke and serve controllers and picks an animator controller from
	/// speed and handedness, with one-frame yields between the stages.
	/// </summary>
	public IEnumerator instancePlayer() //player/assets controller instances self
	{
		GameObject playerObject = null; //the actual player!
		hairAccessory hairAccesoryScript = null;
		int playerServePowerSkill, playerNetAwarenessSkill, playerReturnSkill, playerOverheadSkill, playerLobSkill, playerDropshotSkill;
		
		// Row selector for every roster array read below.
		playerIndex = PlayerPrefs.GetInt("currentPlayerCharacter");
			
		// Each roster property is a parallel string array; numbers are stored as text and parsed
		// with int.Parse later, so a non-integer entry at the chosen row throws and stops the
		// coroutine at that point.
		string[] namesArray = PlayerPrefsX.GetStringArray("playerNames", "empty",41);
		string[] rightOrLeftArray = PlayerPrefsX.GetStringArray("playerRightOrLeft", "empty",41);
		string[] oneOrTwoArray = PlayerPrefsX.GetStringArray("playerOneOrTwoHand", "empty",41);
		string[] charMaterialArray = PlayerPrefsX.GetStringArray("playerCharacterMaterial", "empty",41);
		string[] playerPrefabArray = PlayerPrefsX.GetStringArray("playerPrefabGame", "empty",41);
		string[] headPropArray = PlayerPrefsX.GetStringArray("playerPrefabHeadProp", "empty",41);
		string[] propMaterialArray = PlayerPrefsX.GetStringArray("playerHeadPropMaterial", "empty",41);
		string[] propScaleXArray = PlayerPrefsX.GetStringArray("playerPropScaleX", "empty",41);
		string[] propScaleYArray = PlayerPrefsX.GetStringArray("playerPropScaleY", "empty",41);
		string[] propScaleZArray = PlayerPrefsX.GetStringArray("playerPropScaleZ", "empty",41);
		string[] propPosXArray = PlayerPrefsX.GetStringArray("playerPropPosX", "empty",41);
		string[] propPosYArray = PlayerPrefsX.GetStringArray("playerPropPosY", "empty",41);
		string[] propPosZArray = PlayerPrefsX.GetStringArray("playerPropPosZ", "empty",41);
		string[] propAngleXArray = PlayerPrefsX.GetStringArray("playerPropAngleX", "empty",41);
		string[] propAngleYArray = PlayerPrefsX.GetStringArray("playerPropAngleY", "empty",41);
		string[] propAngleZArray = PlayerPrefsX.GetStringArray("playerPropAngleZ", "empty",41);
		
		// Country entries are sprite names for the intro flag.
		string[] countryArray = PlayerPrefsX.GetStringArray("playerCountry", "empty",41);
		string[] rankArray = PlayerPrefsX.GetStringArray("playerRank", "empty",41);
		string[] descriptionArray = PlayerPrefsX.GetStringArray("playerShortDesc", "empty",41);
		
		string[] playerServePowerSkillArray = PlayerPrefsX.GetStringArray("playerServePowerSKill", "empty",41);
		string[] playerNetAwarenessSkillArray = PlayerPrefsX.GetStringArray("playerNetAwarenessSKill", "empty",41);
		string[] playerReturnSkillArray = PlayerPrefsX.GetStringArray("playerReturnSkill", "empty",41);
		string[] playerSpeedSkillArray = PlayerPrefsX.GetStringArray("playerSpeedSkill", "empty",41);
		
		string[] playerTopspinSkill_fhArray = PlayerPrefsX.GetStringArray("playerTopspinSkill_fh", "empty",41);
		string[] playerTopspinSkill_bhArray = PlayerPrefsX.GetStringArray("playerTopspinSkill_bh", "empty",41);
		string[] playerOverheadSkillArray = PlayerPrefsX.GetStringArray("playerOverheadSKill", "empty",41);
		string[] playerLobSkillArray = PlayerPrefsX.GetStringArray("playerLobSkill", "empty",41);
		string[] playerDropshotSkillSkillArray = PlayerPrefsX.GetStringArray("playerDropshotSkill", "empty",41);
		
		string[] playerPowerSkill_fhArray = PlayerPrefsX.GetStringArray("playerPowerSkill_fh", "empty",41);
		string[] playerPowerSkill_bhArray = PlayerPrefsX.GetStringArray("playerPowerSkill_bh", "empty",41);
		string[] playerPassingShotSkillArray = PlayerPrefsX.GetStringArray("playerPassingShotSkill", "empty",41);
		
		string[] playerAccuracySkill_fhArray = PlayerPrefsX.GetStringArray("playerAccuracySKill_fh", "empty",41);
		string[] playerAccuracySkill_bhArray = PlayerPrefsX.GetStringArray("playerAccuracySKill_bh", "empty",41);
		string[] playerAccuracySkill_overheadArray = PlayerPrefsX.GetStringArray("playerAccuracySKill_overhead", "empty",41);
		string[] playerAccuracySkill_volleyArray = PlayerPrefsX.GetStringArray("playerAccuracySKill_volley", "empty",41);
		string[] playerAccuracySkill_lungeArray = PlayerPrefsX.GetStringArray("playerAccuracySKill_lunge", "empty",41);
		string[] playerAccuracySkill_dropshotArray = PlayerPrefsX.GetStringArray("playerAccuracySKill_dropshot", "empty",41);
		string[] playerAccuracySkill_lobArray = PlayerPrefsX.GetStringArray("playerAccuracySKill_lob", "empty",41);
		string[] playerAccuracySkill_defenseArray = PlayerPrefsX.GetStringArray("playerAccuracySKill_defense", "empty",41);
		
		string[] playerPowerHandlingSkillArray = PlayerPrefsX.GetStringArray("playerPowerhandlingSKill", "empty",41);
		string[] playerPowerSkill_volleyArray = PlayerPrefsX.GetStringArray("playerPowerSkill_volley", "empty",41);
		
		//get name from tournprefs or player prefs
		if(usePlayer1Character)
			playerName = PlayerPrefs.GetString("player1name");
		else
			playerName = namesArray[playerIndex];
			
		// The name comes from the "player1name" key for the player1 character, otherwise from the
		// roster row; it is shown on the intro label now and later passed on by
		// registerPlayerToMatchController.
		playerNameIntro.text = playerName;
		
		//RIGHTY/LEFTY/PLAYERPREFS OR TOURNPREFS
		if(usePlayer1Character)
		{
			// The player1 character stores handedness as an int, 1 for right and 2 for left; any
			// other value leaves isRightHanded unchanged and logs nothing, while the roster path
			// uses "r" and "l" and warns on anything else.
			int getIndex = PlayerPrefs.GetInt("player1RightOrLeft");
			
			if(getIndex == 1)
				isRightHanded = true;
			else if(getIndex == 2)
				isRightHanded = false;
		}
		else if(rightOrLeftArray[playerIndex] == "r")
			isRightHanded = true;
		else if(rightOrLeftArray[playerIndex] == "l")
			isRightHanded = false;
		else
			Debug.LogWarning("no right or left hand specified");
		
		//ONEHAND/TWOHAND OR PLAYERPREFS/TOURNPREFS
		if(usePlayer1Character)
		{
			// Same scheme for the backhand: 1 or "1h" means one-handed, 2 or "2h" two-handed.
			int getIndex = PlayerPrefs.GetInt("player1OneOrTwoHand");
			
			if(getIndex == 1)
				isOneHandBackhand = true;
			else if(getIndex == 2)
				isOneHandBackhand = false;
		}
		else if(oneOrTwoArray[playerIndex] == "1h")
			isOneHandBackhand = true;
		else if(oneOrTwoArray[playerIndex] == "2h")
			isOneHandBackhand = false;
		else
			Debug.LogWarning("no backhand specified");
		
		
		//INSTANCE PLAYER
		if(usePlayer1Character)
		{
			// Defaults to 1 when the key is missing, so an unset model picks the first prefab.
			int getIndex = PlayerPrefs.GetInt("player1model", 1);
			
			
			// Values 1 and 2 each load a fixed Resources prefab, the roster path loads the prefab
			// named at playerIndex; all spawn at world (0, 0, -100) with no rotation.
			if(getIndex == 1)
				playerObject = Instantiate(Resources.Load("GarnonoTshirt_singleMat_game"), new Vector3(0,0, -100), Quaternion.Euler(0,0,0)) as GameObject; 
			else if(getIndex == 2)
				playerObject = Instantiate(Resources.Load("GarnonoTankTop_singleMat"), new Vector3(0,0, -100), Quaternion.Euler(0,0,0)) as GameObject; 

		}
		else
		    playerObject = Instantiate(Resources.Load(playerPrefabArray[playerIndex]), new Vector3(0,0, -100), Quaternion.Euler(0,0,0)) as GameObject; 

		// Forces unit scale on the spawned root whatever scale the prefab stores.
		playerObject.transform.localScale = new Vector3(1,1,1);
		
		// The coroutine resumes on the next frame, so the body has been through a frame before its
		// materials are touched.
		yield return null;
		
		//CHARACTER MATERIAL
		if(charMaterialArray[playerIndex] != "No" ||usePlayer1Character )
		{
			// Runs for a roster entry whose material is not "No", or for the player1 character.
			// The manageLOD component found in the body's children supplies a high and a low LOD
			// material, and both receive the texture chosen below.
			manageLOD LODmanagerScript = playerObject.GetComponentInChildren(typeof(manageLOD)) as manageLOD;
			
			Material material1 = LODmanagerScript.highLOD_material;
			
			if(usePlayer1Character)
			{
				// Key choice: matchIndex 100 with tournamentIndex 8 or 14 uses
				// "player1skin_white", every other combination uses "player1skin"; e.g. matchIndex
				// 100 with tournament 3 falls through to "player1skin". The stored string is a
				// Resources path loaded and cast to Texture.
				if(matchIndex == 100)
				{
					if(tournamentIndex == 8 || tournamentIndex == 14)
					{
						material1.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin_white")) as Texture;
					}
					else
						material1.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin")) as Texture;
				}
				else
					material1.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin")) as Texture;
			}
			else
				material1.mainTexture = Resources.Load(charMaterialArray[playerIndex]) as Texture;
			
			// Repeats the same key choice for the low LOD material so both detail levels show the
			// same texture.
			Material material2 = LODmanagerScript.lowLOD_material;
			
			if(usePlayer1Character)
			{
				if(matchIndex == 100)
				{
					if(tournamentIndex == 8 || tournamentIndex == 14)
					{
						material2.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin_white")) as Texture;
					}
					else
						material2.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin")) as Texture;
				}
				else
					material2.mainTexture =Resources.Load(PlayerPrefs.GetString("player1skin")) as Texture;
			}
			else
				material2.mainTexture = Resources.Load(charMaterialArray[playerIndex]) as Texture;
		}
		
		// Two further single-frame yields before the head prop stage.
		yield return null;
		
		yield return null;
		
		//HEAD PROPS
		
		if(headPropArray[playerIndex] != "No" || usePlayer1Character)
		{		
			// Runs for a roster entry whose prop is not "No", and for the player1 character in
			// every case, since its hair is attached through this path.
			GameObject headProp = null; 
			
			// The head is looked up by tag only after the body exists, so a tagged head inside the
			// newly spawned body can be found.
			Transform playerHeadTransform = GameObject.FindWithTag("playerHead").transform;
			
			//INSTANCE HAIR PREFAB THEN ENABLE
			if(usePlayer1Character)
			{
				int hairType = PlayerPrefs.GetInt("player1hair");
				
				// For player1 the prop is a hair container spawned at this object's position:
				// enableHair switches on the stored hair style, then the hairAccessory on the
				// resulting activeHair applies the stored accessory through updateProp. The
				// accessory script is kept for the hair colour step further down.
				headProp = Instantiate (Resources.Load("hairStuffParent"), transform.position - new Vector3(0,0,0), Quaternion.Euler(0,0,0)) as GameObject;
				
				hairControl hairControlScript = headProp.GetComponent(typeof(hairControl)) as hairControl;
				
				hairControlScript.enableHair(hairType);
				
				hairAccesoryScript = hairControlScript.activeHair.GetComponent(typeof(hairAccessory)) as hairAccessory;
				
				int accessoryType = PlayerPrefs.GetInt("player1accessory");
				
				hairAccesoryScript.updateProp(accessoryType);
			}
			else
				headProp = Instantiate (Resources.Load(headPropArray[playerIndex]),  transform.position - new Vector3(0,0,4), Quaternion.Euler(0,180,0)) as GameObject;

			//Instance
			headProp.transform.localPosition = playerHeadTransform.position; //must first within instanciate just so we know
			
			//Parent me!
			headProp.transform.parent = transform;
			
			// Assigning Transform.parent keeps the world pose, so the placement at the head's
			// world position survives each reparent until the local values set afterwards
			// overwrite it. Player1 hair ends up exactly on the head with zero local offset and
			// rotation.
			if(usePlayer1Character)
			{
				headProp.transform.parent = playerHeadTransform; 
				headProp.transform.localPosition = new Vector3(0,0, 0);
				headProp.transform.localEulerAngles = new Vector3(0, 0, 0);
			}
			else
			{
				// Roster props store scale in thousandths as integer strings. Each int is moved
				// into a float before dividing, so fractions survive: "1000" gives 1.0 and "250"
				// gives 0.25, where integer division would give 0.
				float propScaleFactor = 1000f;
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
				
				// Position offsets use the same thousandths encoding, e.g. "35" becomes 0.035
				// along that axis.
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
				
				// Parenting to the head comes before the local position is set, so the decoded
				// offset is measured in the head's space.
				headProp.transform.parent = playerHeadTransform; 
				headProp.transform.localPosition = new Vector3(posXfloat, posYfloat, posZfloat);
				
				// Angles are stored as whole degrees and used without scaling, e.g. "180" turns
				// the prop half a turn about that axis in head space.
				int angleX = int.Parse(propAngleXArray[playerIndex]);
				float angleXfloat = angleX;
				
				int angleY = int.Parse(propAngleYArray[playerIndex]);
				float angleYfloat = angleY;
				
				int angleZ = int.Parse(propAngleZArray[playerIndex]);
				float angleZfloat = angleZ;
				
				headProp.transform.localEulerAngles = new Vector3(angleXfloat, angleYfloat, angleZfloat);
				
			}
			
			//PROP MATERIAL
			if(propMaterialArray[playerIndex] != "No" || usePlayer1Character)
			{
				// Player1 hair colour follows the skin rule: "player1hairColor_white" for
				// matchIndex 100 with tournament 8 or 14, "player1hairColor" otherwise.
				if(usePlayer1Character)
				{
					Texture hairTexture = null;
					
					if(matchIndex == 100)
					{
						if(tournamentIndex == 8 || tournamentIndex == 14)
						{
							hairTexture = Resources.Load(PlayerPrefs.GetString("player1hairColor_white")) as Texture;
						}
						else
							hairTexture = Resources.Load(PlayerPrefs.GetString("player1hairColor")) as Texture;
					}
					else
						hairTexture = Resources.Load(PlayerPrefs.GetString("player1hairColor")) as Texture;
					
					// Resources.Load gives null when no asset exists at the path, and the cast to
					// Texture gives null for a non-texture asset; either way the hair keeps its
					// prefab texture. myHair is textured only when present, prop1 in every case.
					if(hairTexture != null)
					{
						if(hairAccesoryScript.myHair != null)
							hairAccesoryScript.myHair.GetComponent<Renderer>().material.mainTexture = hairTexture;
						hairAccesoryScript.prop1.GetComponent<Renderer>().material.mainTexture = hairTexture; 
					}
					
				}
				else if(headProp.GetComponent<Renderer>() != null)
				    headProp.GetComponent<Renderer>().material.mainTexture =  Resources.Load(propMaterialArray[playerIndex]) as Texture;
				else //multiple items probs
				{
					// Reached when the prop root has no Renderer of its own: every MeshRenderer
					// under it gets the same roster texture. Reading .material gives each renderer
					// its own material instance, so the shared material asset is left as it was.
					Component[] propRenderers = null;
			
					propRenderers = headProp.GetComponentsInChildren(typeof(MeshRenderer));
			
					foreach(MeshRenderer thisRenderer in propRenderers)
					{
						thisRenderer.GetComponent<Renderer>().material.mainTexture = Resources.Load(propMaterialArray[playerIndex]) as Texture;
					}
				}
			}
			
		}	
		
		// One more frame before the skill stage.
		yield return null;

		//STROKES
		int speedSkill;
		
		// Skills come either from individual "player1..." int keys, which read 0 when missing, or
		// from the roster arrays parsed as ints; both branches fill the same stroke controller
		// fields and set the serve power and speed locals used after the branch.
		if(usePlayer1Character)
		{
			playerServePowerSkill = PlayerPrefs.GetInt("player1servePowerSkill");
			playerNetAwarenessSkill = PlayerPrefs.GetInt("player1netAwarenessSkill");
			playerReturnSkill = PlayerPrefs.GetInt("player1returnSkill");
			playerOverheadSkill = PlayerPrefs.GetInt("player1overheadPowerSkill");
			playerLobSkill = PlayerPrefs.GetInt("player1lobSkill");
			playerDropshotSkill = PlayerPrefs.GetInt("player1dropshotSkill");
			
			playerStrokeController.netAwarenessSkill = playerNetAwarenessSkill;
			playerStrokeController.returnSkill = playerReturnSkill;
			playerStrokeController.topspinSkill_fh = PlayerPrefs.GetInt("player1topspinSkill_fh");
			playerStrokeController.topspinSkill_bh = PlayerPrefs.GetInt("player1topspinSkill_bh");
			playerStrokeController.overheadSkill = playerOverheadSkill;
			playerStrokeController.lobSkill = playerLobSkill;
			playerStrokeController.dropshotSkill = playerDropshotSkill;
			playerStrokeController.powerSkill_fh = PlayerPrefs.GetInt("player1powerSkill_fh");
			playerStrokeController.powerSkill_bh = PlayerPrefs.GetInt("player1powerSkill_bh");
			playerStrokeController.passingShotSkill = PlayerPrefs.GetInt("player1passingShotSkill");
			
			playerStrokeController.accuracySkill_fh = PlayerPrefs.GetInt("player1accuracySkill_fh");
			playerStrokeController.accuracySkill_bh = PlayerPrefs.GetInt("player1accuracySkill_bh");
			playerStrokeController.accuracySkill_overhead = PlayerPrefs.GetInt("player1accuracySkill_overhead");
			playerStrokeController.accuracySkill_volley = PlayerPrefs.GetInt("player1accuracySkill_volley");
			playerStrokeController.accuracySkill_lunge = PlayerPrefs.GetInt("player1accuracySkill_lunge");
			playerStrokeController.accuracySkill_dropshot = PlayerPrefs.GetInt("player1accuracySkill_dropshot");
			playerStrokeController.accuracySkill_lob = PlayerPrefs.GetInt("player1accuracySkill_lob");
			playerStrokeController.accuracySkill_defense = PlayerPrefs.GetInt("player1accuracySkill_defense");
			playerStrokeController.powerSkill_volley = PlayerPrefs.GetInt("player1powerSkill_volley");
			playerStrokeController.powerHandlingSkill = PlayerPrefs.GetInt("player1powerHandlingSkill");
			
			// speedSkill is not sent to any controller; it only selects the animator controller
			// below.
			speedSkill = PlayerPrefs.GetInt("player1speedSkill");
			
		}
		else
		{
			// Roster path: each entry at playerIndex goes through int.Parse, which throws on any
			// entry that is not an integer.
			playerServePowerSkill = int.Parse(playerServePowerSkillArray[playerIndex]);
			playerNetAwarenessSkill = int.Parse(playerNetAwarenessSkillArray[playerIndex]);
			playerReturnSkill = int.Parse(playerReturnSkillArray[playerIndex]);
			playerOverheadSkill = int.Parse(playerOverheadSkillArray[playerIndex]);
			playerLobSkill = int.Parse(playerLobSkillArray[playerIndex]);
			playerDropshotSkill = int.Parse(playerDropshotSkillSkillArray[playerIndex]);
			
			playerStrokeController.netAwarenessSkill = playerNetAwarenessSkill;
			playerStrokeController.returnSkill = playerReturnSkill;
			playerStrokeController.topspinSkill_fh = int.Parse(playerTopspinSkill_fhArray[playerIndex]);
			playerStrokeController.topspinSkill_bh = int.Parse(playerTopspinSkill_bhArray[playerIndex]);
			playerStrokeController.overheadSkill = playerOverheadSkill;
			playerStrokeController.lobSkill = playerLobSkill;
			playerStrokeController.dropshotSkill = playerDropshotSkill;
			playerStrokeController.powerSkill_fh = int.Parse(playerPowerSkill_fhArray[playerIndex]);
			playerStrokeController.powerSkill_bh = int.Parse(playerPowerSkill_bhArray[playerIndex]);
			playerStrokeController.passingShotSkill = int.Parse(playerPassingShotSkillArray[playerIndex]);
			
			playerStrokeController.accuracySkill_fh = int.Parse(playerAccuracySkill_fhArray[playerIndex]);
			playerStrokeController.accuracySkill_bh = int.Parse(playerAccuracySkill_bhArray[playerIndex]);
			playerStrokeController.accuracySkill_overhead = int.Parse(playerAccuracySkill_overheadArray[playerIndex]);
			playerStrokeController.accuracySkill_volley = int.Parse(playerAccuracySkill_volleyArray[playerIndex]);
			playerStrokeController.accuracySkill_lunge = int.Parse(playerAccuracySkill_lungeArray[playerIndex]);
			playerStrokeController.accuracySkill_dropshot = int.Parse(playerAccuracySkill_dropshotArray[playerIndex]);
			playerStrokeController.accuracySkill_lob = int.Parse(playerAccuracySkill_lobArray[playerIndex]);
			playerStrokeController.accuracySkill_defense = int.Parse(playerAccuracySkill_defenseArray[playerIndex]);
			playerStrokeController.powerHandlingSkill = int.Parse(playerPowerHandlingSkillArray[playerIndex]);
			playerStrokeController.powerSkill_volley = int.Parse(playerPowerSkill_volleyArray[playerIndex]);
			
			// In both branches serve power is handed to the serve controller after this, and the
			// intro flag sprite comes from "player1flag" or the country array under the same
			// split.
			speedSkill = int.Parse(playerSpeedSkillArray[playerIndex]);
		}
		
		//SERVE
		playerServeController.servePowerSkill = playerServePowerSkill;
		
		//FLAGS AND COUNTRIES
		if(usePlayer1Character)
			playerFlagIntro.spriteName = PlayerPrefs.GetString("player1flag");
		else
			playerFlagIntro.spriteName = countryArray[playerIndex];
		
		//ANIMATOR CONTROLLER
		RuntimeAnimatorController playerAnimatorController = null;
		
		// The controller name is "playerMovementTwo" plus the speed digit, with "_lefty" appended
		// for a left-handed character; e.g. speedSkill 2 and left-handed loads
		// "playerMovementTwo2_lefty". Only speeds 0, 1 and 2 are mapped to a name.
		if(isRightHanded)
		{
			if(speedSkill == 0)
				playerAnimatorController = Resources.Load("playerMovementTwo0") as  RuntimeAnimatorController;
			else if(speedSkill == 1)
				playerAnimatorController = Resources.Load("playerMovementTwo1") as  RuntimeAnimatorController;
			else if(speedSkill == 2)
				playerAnimatorController = Resources.Load("playerMovementTwo2") as  RuntimeAnimatorController;
		}
		else //lefty
		{
			if(speedSkill == 0)
				playerAnimatorController = Resources.Load("playerMovementTwo0_lefty") as  RuntimeAnimatorController;
			else if(speedSkill == 1)
				playerAnimatorController = Resources.Load("playerMovementTwo1_lefty") as  RuntimeAnimatorController;
			else if(speedSkill == 2)
				playerAnimatorController = Resources.Load("playerMovementTwo2_lefty") as  RuntimeAnimatorController;
		}
		
		// The same controller is stored on the stroke controller and set on the body's Animator,
		// which is looked up on the spawned root only, since GetComponent does not search
		// children.
		playerStrokeController.playerController = playerAnimatorController;
		
		Animator playerAnim = playerObject.GetComponent(typeof(Animator)) as Animator;
				
		playerAnim.runtimeAnimatorController = playerAnimatorController;
		
		// Final one-frame yield before the coroutine ends.
		yield return null;
	}
	
	/// <summary>
	/// The FSM gets "playerInstanced" only after every stage of instancePlayer has finished.
	/// </summary>
	public IEnumerator instancePlayerCoroutine() //for co-routine
	{
		yield return StartCoroutine(instancePlayer());
		assetControlFSM.Fsm.Event("playerInstanced");
	}
	
	
	/// <summary>
	/// Pushes the name set by instancePlayer to the match controller, then has it register the
	/// player; before instancePlayer runs, playerName is still null.
	/// </summary>
	public void registerPlayerToMatchController()
	{
		matchController.playerNameString = playerName;
		matchController.registerPlayer();
	}
	
	/// <summary>
	/// Handedness goes to the stroke controller as two flags, with the backhand inverted: a
	/// one-handed player gets twoHandBackhand false, a two-handed one true. Both are in place
	/// before registerPlayer is called.
	/// </summary>
	public void registerPlayerToStrokeController()
	{
		playerStrokeController.isRightHanded = isRightHanded;
		playerStrokeController.twoHandBackhand = !isOneHandBackhand;
		playerStrokeController.registerPlayer();
	}
	
	/// <summary>
	/// The serve controller takes only handedness from this class before registering.
	/// </summary>
	public void registerPlayerToServeController()
	{
		playerServeController.isRightHanded = isRightHanded;
		playerServeController.registerPlayer();
	}
	
	/// <summary>
	/// Locomotion, camera and the two AI controllers register the player without any data passed
	/// from this class.
	/// </summary>
	public void registerPlayerToLocomotion()
	{
		playerLocomotion.registerPlayer();
	}
	
	public void registerPlayerToMainCam()
	{
		mainCameraScript.registerPlayer();
	}
	
	public void registerPlayerToAIstrokes()
	{
		aiStrokeController.registerPlayer();
	}
	
	public void registerPlayerToAIserve()
	{
		aiServeController.registerPlayer();
	}
	
	//AI
	
	public IEnumerator instanceAI() //player/assets controller instances self
	{
		// Builds the match version of the AI opponent. Unlike instancePlayer it has a single
		// source, the roster arrays at aiIndex, and it adds tactic factors and alternative outfit
		// textures picked by matchIndex and tournamentIndex.
		GameObject aiObject = null; //the actual AI!
		
		// Tactic factors are floats because they hold the thousandths-scaled values computed in
		// the skill stage.
		float aiStayAtNetFactor, aiServeVolleyFactor, aiTopspinOrSlice, aiDropshotFactor, aiAimAwayFactor, aiLobFactor, aiPassOrLob, aiChipOrTopspinApproach, aiDropshotChargeFactor, aiDropVolleyFactor, aiPlayNetFactor, aiCrossCourtFactor;
		
		// Row selector for every AI roster array read below.
		aiIndex = PlayerPrefs.GetInt("currentAIcharacter");
		
		string[] namesArray = PlayerPrefsX.GetStringArray("aiNames", "empty",41);
		string[] rightOrLeftArray = PlayerPrefsX.GetStringArray("aiRightOrLeft", "empty",41);
		string[] oneOrTwoArray = PlayerPrefsX.GetStringArray("aiOneOrTwoHand", "empty",41);
		string[] charMaterialArray = PlayerPrefsX.GetStringArray("aiCharacterMaterial", "empty",41);
		string[] aiPrefabArray = PlayerPrefsX.GetStringArray("aiPrefabGame", "empty",41);
		string[] headPropArray = PlayerPrefsX.GetStringArray("aiPrefabHeadProp", "empty",41);
		string[] propMaterialArray = PlayerPrefsX.GetStringArray("aiHeadPropMaterial", "empty",41);
		string[] propScaleXArray = PlayerPrefsX.GetStringArray("aiPropScaleX", "empty",41);
		string[] propScaleYArray = PlayerPrefsX.GetStringArray("aiPropScaleY", "empty",41);
		string[] propScaleZArray = PlayerPrefsX.GetStringArray("aiPropScaleZ", "empty",41);
		string[] propPosXArray = PlayerPrefsX.GetStringArray("aiPropPosX", "empty",41);
		string[] propPosYArray = PlayerPrefsX.GetStringArray("aiPropPosY", "empty",41);
		string[] propPosZArray = PlayerPrefsX.GetStringArray("aiPropPosZ", "empty",41);
		string[] propAngleXArray = PlayerPrefsX.GetStringArray("aiPropAngleX", "empty",41);
		string[] propAngleYArray = PlayerPrefsX.GetStringArray("aiPropAngleY", "empty",41);
		string[] propAngleZArray = PlayerPrefsX.GetStringArray("aiPropAngleZ", "empty",41);
		
		string[] countryArray = PlayerPrefsX.GetStringArray("aiCountry", "empty",41);
		string[] rankArray = PlayerPrefsX.GetStringArray("aiRank", "empty",41);
		string[] descriptionArray = PlayerPrefsX.GetStringArray("aiShortDesc", "empty",41);
		
		string[] aiServePowerSkillArray = PlayerPrefsX.GetStringArray("aiServePowerSkill", "empty",41);
		string[] aiNetAwarenessSkillArray = PlayerPrefsX.GetStringArray("aiNetAwarenessSkill", "empty",41);
		string[] aiWagSkillArray = PlayerPrefsX.GetStringArray("aiWagSkill", "empty",41);
		string[] aiwagProbabilityArray = PlayerPrefsX.GetStringArray("aiwagProbability", "empty",41);
		string[] aiReturnSkillArray = PlayerPrefsX.GetStringArray("aiReturnSkill", "empty",41);
		string[] aiSpeedSkillArray = PlayerPrefsX.GetStringArray("aiSpeedSkill", "empty",41);
		
		string[] aiTopspinSkillArray = PlayerPrefsX.GetStringArray("aiTopspinSkill", "empty",41);
		string[] aiOverheadSkillArray = PlayerPrefsX.GetStringArray("aiOverheadSkill", "empty",41);
		string[] aiLobSkillArray = PlayerPrefsX.GetStringArray("aiLobSkill", "empty",41);
		string[] aiDropshotSkillSkillArray = PlayerPrefsX.GetStringArray("aiDropshotSkill", "empty",41);
		
		string[] aiPowerSkill_fhArray = PlayerPrefsX.GetStringArray("aiPowerSkill_fh", "empty",41);
		string[] aiPowerSkill_bhArray = PlayerPrefsX.GetStringArray("aiPowerSkill_bh", "empty",41);
		string[] aiPassingShotSkillArray = PlayerPrefsX.GetStringArray("aiPassingShotSkill", "empty",41);
		
		string[] aiAccuracySkill_fhArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_fh", "empty",41);
		string[] aiAccuracySkill_bhArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_bh", "empty",41);
		string[] aiAccuracySkill_overheadArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_overhead", "empty",41);
		string[] aiAccuracySkill_volleyArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_volley", "empty",41);
		string[] aiAccuracySkill_lungeArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_lunge", "empty",41);
		string[] aiAccuracySkill_dropshotArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_dropshot", "empty",41);
		string[] aiAccuracySkill_lobArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_lob", "empty",41);
		string[] aiAccuracySkill_defenseArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_defense", "empty",41);
		
		string[] aiPowerHandlingSkillArray = PlayerPrefsX.GetStringArray("aiPowerHandlingSkill", "empty",41);
		
		string[] aiReactTimeSkillArray = PlayerPrefsX.GetStringArray("aiReactTimeSkill", "empty",41);
		
		string[] aiStayAtNetFactorArray = PlayerPrefsX.GetStringArray("aiStayAtNetFactor", "empty",41);
		string[] aiServeVolleyFactorArray = PlayerPrefsX.GetStringArray("aiServeVolleyFactor", "empty",41);
		string[] aiTopspinOrSliceArray = PlayerPrefsX.GetStringArray("aiTopspinOrSlice", "empty",41);
		string[] aiDropshotFactorArray = PlayerPrefsX.GetStringArray("aiDropshotFactor", "empty",41);
		string[] aiAimAwayFactorArray = PlayerPrefsX.GetStringArray("aiAimAwayFactor", "empty",41);
		string[] aiLobFactorArray = PlayerPrefsX.GetStringArray("aiLobFactor", "empty",41);
		string[] aiPassOrLobArray = PlayerPrefsX.GetStringArray("aiPassOrLob", "empty",41);
		string[] aiChipOrTopspinApproachArray = PlayerPrefsX.GetStringArray("aiChipOrTopspinApproach", "empty",41);
		string[] aiDropshotChargeFactorArray = PlayerPrefsX.GetStringArray("aiDropshotChargeFactor", "empty",41);
		string[] aiDropVolleyFactorArray = PlayerPrefsX.GetStringArray("aiDropVolleyFactor", "empty",41);
		string[] aiPlayNetFactorArray = PlayerPrefsX.GetStringArray("aiPlayNetFactor", "empty",41);
		string[] aiCrossCourtArray = PlayerPrefsX.GetStringArray("aiCrossCourtFactor", "empty",41);
		
		// Return power is a separate roster column for the AI; the player side has no counterpart.
		string[] aiReturnPowerSkillArray = PlayerPrefsX.GetStringArray("aiReturnPowerSkill", "empty",41);
		
		// Alternative body and head prop texture paths per AI, used instead of the normal ones
		// when matchIndex is 100 and tournamentIndex is 8 or 14.
		string[] aiWhiteOutfit = PlayerPrefsX.GetStringArray("aiWhiteOutfitTexture", "empty",41);
		string[] aiWhiteAccessory = PlayerPrefsX.GetStringArray("aiWhiteHeadOutfitTexture", "empty",41);
		
		aiName = namesArray[aiIndex];
			
		aiNameIntro.text = aiName;
		
		// Same "r"/"l" and "1h"/"2h" decoding as the player's roster path; an unrecognised value
		// logs a warning and leaves the flag unchanged.
		if(rightOrLeftArray[aiIndex] == "r")
			isRightHandedAI = true;
		else if(rightOrLeftArray[aiIndex] == "l")
			isRightHandedAI = false;
		else
			Debug.LogWarning("no right or left hand specified");
			
		if(oneOrTwoArray[aiIndex] == "1h")
			isOneHandBackhandAI = true;
		else if(oneOrTwoArray[aiIndex] == "2h")
			isOneHandBackhandAI = false;
		else
			Debug.LogWarning("no backhand specified");
			
		// The AI spawns at world (0, 0, 100) turned 180 degrees about y, while the player spawns
		// at z -100 with no rotation.
		aiObject = Instantiate(Resources.Load(aiPrefabArray[aiIndex]), new Vector3(0,0, 100), Quaternion.Euler(0,180,0)) as GameObject; 
		
		aiObject.transform.localScale = new Vector3(1,1,1);
		
		yield return null;
		
		// Both LOD materials receive the same texture, switched between aiWhiteOutfit and
		// charMaterialArray by the matchIndex and tournamentIndex rule.
		if(charMaterialArray[aiIndex] != "No")
		{
			manageLOD LODmanagerScript = aiObject.GetComponentInChildren(typeof(manageLOD)) as manageLOD;
			
			Material material1 = LODmanagerScript.highLOD_material;
			
			Material material2 = LODmanagerScript.lowLOD_material;
			
			if(matchIndex == 100)
			{
				if(tournamentIndex == 8 || tournamentIndex == 14)
				{
					material1.mainTexture = Resources.Load(aiWhiteOutfit[aiIndex]) as Texture;
					material2.mainTexture = Resources.Load(aiWhiteOutfit[aiIndex]) as Texture;
				}
				else
				{
					material1.mainTexture = Resources.Load(charMaterialArray[aiIndex]) as Texture;
					material2.mainTexture = Resources.Load(charMaterialArray[aiIndex]) as Texture;
				}
			}
			else
			{
				material1.mainTexture = Resources.Load(charMaterialArray[aiIndex]) as Texture;
				material2.mainTexture = Resources.Load(charMaterialArray[aiIndex]) as Texture;
			}
		}
		
		yield return null;
		
		yield return null; //that's a loooong instance;
		
		//HEAD PROPS, SETUP SAME AS PLAYER SO I CAN PARENT OBJECT TO AI ROOT GAMEOBJECT
		if(headPropArray[aiIndex] != "No")
		{
			// AI head props always use the roster placement data, with no hair-container path as
			// for player1; the prop is placed at the "aiHead" object's world position, parented to
			// this object, then to the head with the decoded local values.
			GameObject headProp = Instantiate (Resources.Load(headPropArray[aiIndex]),  transform.position - new Vector3(0,0,4), Quaternion.Euler(0,180,0)) as GameObject;
			
			Transform aiHeadTransform = GameObject.FindWithTag("aiHead").transform;
			
			headProp.transform.localPosition = aiHeadTransform.position; //must do it first within instanciate just so we know
			
			//Parent me!
			headProp.transform.parent = transform;
				
			// Same thousandths decoding as the player, e.g. scale "1200" gives 1.2 on that axis.
			float propScaleFactor = 1000f;
			int scaleX = int.Parse(propScaleXArray[aiIndex]);
			float scaleXfloat = scaleX;
			scaleXfloat /= propScaleFactor;
			
			int scaleY = int.Parse(propScaleYArray[aiIndex]);
			float scaleYfloat = scaleY;
			scaleYfloat /= propScaleFactor;
				
			int scaleZ = int.Parse(propScaleZArray[aiIndex]);
			float scaleZfloat = scaleZ;
			scaleZfloat /= propScaleFactor;
				
			headProp.transform.localScale = new Vector3(scaleXfloat, scaleYfloat, scaleZfloat);
			
			float propPositionFactor = 1000;
			int posX = int.Parse(propPosXArray[aiIndex]);
			float posXfloat = posX;
			posXfloat /= propPositionFactor;
			
			int posY = int.Parse(propPosYArray[aiIndex]);
			float posYfloat = posY;
			posYfloat /= propPositionFactor;
				
			int posZ = int.Parse(propPosZArray[aiIndex]);
			float posZfloat = posZ;
			posZfloat /= propPositionFactor;
			
			// Parented to the AI head before the local offset is applied, so the offset is in head
			// space.
			headProp.transform.parent = aiHeadTransform; 
			headProp.transform.localPosition = new Vector3(posXfloat, posYfloat, posZfloat);
			
			int angleX = int.Parse(propAngleXArray[aiIndex]);
			float angleXfloat = angleX;
			
			int angleY = int.Parse(propAngleYArray[aiIndex]);
			float angleYfloat = angleY;
				
			int angleZ = int.Parse(propAngleZArray[aiIndex]);
			float angleZfloat = angleZ;
			
			headProp.transform.localEulerAngles = new Vector3(angleXfloat, angleYfloat, angleZfloat);
			
			//PROP MATERIAL
			if(propMaterialArray[aiIndex] != "No")
				if(headProp.GetComponent<Renderer>() != null)
				{
					// The else further down pairs with this Renderer check, not with the "No"
					// test, because the outer if has no braces; a "No" material skips both
					// branches. With a root Renderer, aiWhiteAccessory or the normal prop texture
					// is chosen by the usual matchIndex and tournamentIndex rule.
					if(matchIndex == 100)
					{
						if(tournamentIndex == 8 || tournamentIndex == 14)
						{
							headProp.GetComponent<Renderer>().material.mainTexture =  Resources.Load(aiWhiteAccessory[aiIndex]) as Texture;
						}
						else
				            headProp.GetComponent<Renderer>().material.mainTexture =  Resources.Load(propMaterialArray[aiIndex]) as Texture;
					}
					else
				        headProp.GetComponent<Renderer>().material.mainTexture =  Resources.Load(propMaterialArray[aiIndex]) as Texture;
				}
			    else //multiple items probs
				{
					// Root without a Renderer: each MeshRenderer under the prop gets the texture,
					// with the outfit rule evaluated again for every renderer.
					Component[] propRenderers = null;
			
					propRenderers = headProp.GetComponentsInChildren(typeof(MeshRenderer));
			
					foreach(MeshRenderer thisRenderer in propRenderers)
					{
						if(matchIndex == 100)
						{
							if(tournamentIndex == 8 || tournamentIndex == 14)
							{
								thisRenderer.GetComponent<Renderer>().material.mainTexture = Resources.Load(aiWhiteAccessory[aiIndex]) as Texture;
							}
							else
							    thisRenderer.GetComponent<Renderer>().material.mainTexture = Resources.Load(propMaterialArray[aiIndex]) as Texture;
						}
						else
						    thisRenderer.GetComponent<Renderer>().material.mainTexture = Resources.Load(propMaterialArray[aiIndex]) as Texture;
					}
				}
			}
			
		// One frame passes before the skill stage.
		yield return null;
		
		//STROKES
		
		int speedSkill = 0;
		
		// Every AI skill is an integer parsed from the roster row; serve power goes to the serve
		// controller and the rest to the AI stroke controller. Any non-integer entry makes
		// int.Parse throw.
		aiServeController.servePowerSkill = int.Parse(aiServePowerSkillArray[aiIndex]);
		aiStrokeController.netAwarenessSkill = int.Parse(aiNetAwarenessSkillArray[aiIndex]);
		aiStrokeController.wagSkill = int.Parse(aiWagSkillArray[aiIndex]);
		aiStrokeController.serveReturnSkill = int.Parse(aiReturnSkillArray[aiIndex]);
		aiStrokeController.returnPowerSkill = int.Parse(aiReturnPowerSkillArray[aiIndex]);
		
		aiStrokeController.topspinSkill = int.Parse(aiTopspinSkillArray[aiIndex]);
		aiStrokeController.overheadSkill = int.Parse(aiOverheadSkillArray[aiIndex]);
		aiStrokeController.lobSkill = int.Parse(aiLobSkillArray[aiIndex]);
		aiStrokeController.dropshotSkill = int.Parse(aiDropshotSkillSkillArray[aiIndex]);
		
		aiStrokeController.powerSkill_fh = int.Parse(aiPowerSkill_fhArray[aiIndex]);
		aiStrokeController.powerSkill_bh = int.Parse(aiPowerSkill_bhArray[aiIndex]);
		
		aiStrokeController.passingShotSkill = int.Parse(aiPassingShotSkillArray[aiIndex]);
		
		aiStrokeController.accuracySkill_fh = int.Parse(aiAccuracySkill_fhArray[aiIndex]);
		aiStrokeController.accuracySkill_bh = int.Parse(aiAccuracySkill_bhArray[aiIndex]);
		aiStrokeController.accuracySkill_overhead = int.Parse(aiAccuracySkill_overheadArray[aiIndex]);
		aiStrokeController.accuracySkill_volley = int.Parse(aiAccuracySkill_volleyArray[aiIndex]);
		aiStrokeController.accuracySkill_lunge = int.Parse(aiAccuracySkill_lungeArray[aiIndex]);
		aiStrokeController.accuracySkill_dropshot = int.Parse(aiAccuracySkill_dropshotArray[aiIndex]);
		aiStrokeController.accuracySkill_lob = int.Parse(aiAccuracySkill_lobArray[aiIndex]);
		aiStrokeController.accuracySkill_defense = int.Parse(aiAccuracySkill_defenseArray[aiIndex]);
		aiStrokeController.powerHandlingSkill = int.Parse(aiPowerHandlingSkillArray[aiIndex]);

		// Reaction time is set only for the AI; the player stroke controller gets no such value
		// here.
		aiStrokeController.reactTimeSkill = int.Parse(aiReactTimeSkillArray[aiIndex]);
		
		
		// Tactic factors are stored in thousandths: the int from int.Parse becomes a float on
		// assignment, so /= 1000 divides in floating point; e.g. "750" gives 0.75 and "0" gives 0.
		aiStayAtNetFactor = int.Parse(aiStayAtNetFactorArray[aiIndex]);
		aiStayAtNetFactor /= 1000;
		aiStrokeController.stayAtNetFactor = aiStayAtNetFactor;
		
		aiServeVolleyFactor = int.Parse(aiServeVolleyFactorArray[aiIndex]);
		aiServeVolleyFactor /= 1000;
		aiStrokeController.serveVolleyFactor = aiServeVolleyFactor;
		
		aiTopspinOrSlice = int.Parse(aiTopspinOrSliceArray[aiIndex]);
		aiTopspinOrSlice /= 1000;
		aiStrokeController.topspinOrSlice = aiTopspinOrSlice;
		
		aiDropshotFactor = int.Parse(aiDropshotFactorArray[aiIndex]);
		aiDropshotFactor /= 1000;
		aiStrokeController.dropshotFactor = aiDropshotFactor;
		
		aiAimAwayFactor = int.Parse(aiAimAwayFactorArray[aiIndex]);
		aiAimAwayFactor /= 1000;
		aiStrokeController.aimAwayFactor = aiAimAwayFactor;
		
		aiLobFactor = int.Parse(aiLobFactorArray[aiIndex]);
		aiLobFactor /= 1000;
		aiStrokeController.lobFactor = aiLobFactor;
		
		aiPassOrLob = int.Parse(aiPassOrLobArray[aiIndex]);
		aiPassOrLob /= 1000;
		aiStrokeController.passOrLob = aiPassOrLob;
		
		aiChipOrTopspinApproach = int.Parse(aiChipOrTopspinApproachArray[aiIndex]);
		aiChipOrTopspinApproach /= 1000;
		aiStrokeController.chipOrTopspinApproach = aiChipOrTopspinApproach;
		
		aiDropshotChargeFactor = int.Parse(aiDropshotChargeFactorArray[aiIndex]);
		aiDropshotChargeFactor /= 1000;
		aiStrokeController.dropshotChargeFactor = aiDropshotChargeFactor;
		
		aiDropVolleyFactor = int.Parse(aiDropVolleyFactorArray[aiIndex]);
		aiDropVolleyFactor /= 1000;
		aiStrokeController.dropVolleyFactor = aiDropVolleyFactor;
		
		aiPlayNetFactor = int.Parse(aiPlayNetFactorArray[aiIndex]);
		aiPlayNetFactor /= 1000;
		aiStrokeController.playNetFactor = aiPlayNetFactor;
		
		aiCrossCourtFactor = int.Parse(aiCrossCourtArray[aiIndex]);
		aiCrossCourtFactor /= 1000;
		aiStrokeController.crossCourtFactor = aiCrossCourtFactor;
		
		
		// As for the player, speedSkill only picks the animator controller.
		speedSkill = int.Parse(aiSpeedSkillArray[aiIndex]);
		
		
		//FLAG AND COUNTRY
		aiFlagIntro.spriteName = countryArray[aiIndex];
		
		//ANIM CONTROLLER
		RuntimeAnimatorController aiAnimatorController = null;
		
		// Same name scheme as the player's animator choice, keyed by the AI's handedness; e.g.
		// right-handed with speedSkill 0 loads "playerMovementTwo0".
		if(isRightHandedAI)
		{
			if(speedSkill == 0)
				aiAnimatorController = Resources.Load("playerMovementTwo0") as  RuntimeAnimatorController;
			else if(speedSkill == 1)
				aiAnimatorController = Resources.Load("playerMovementTwo1") as  RuntimeAnimatorController;
			else if(speedSkill == 2)
				aiAnimatorController = Resources.Load("playerMovementTwo2") as  RuntimeAnimatorController;
		}
		else
		{
			if(speedSkill == 0)
				aiAnimatorController = Resources.Load("playerMovementTwo0_lefty") as  RuntimeAnimatorController;
			else if(speedSkill == 1)
				aiAnimatorController = Resources.Load("playerMovementTwo1_lefty") as  RuntimeAnimatorController;
			else if(speedSkill == 2)
				aiAnimatorController = Resources.Load("playerMovementTwo2_lefty") as  RuntimeAnimatorController;
		}
		
		// Stored on the AI stroke controller and set on the Animator of the spawned AI root.
		aiStrokeController.aiController = aiAnimatorController;
		
		Animator aiAnim = aiObject.GetComponent(typeof(Animator)) as Animator;
				
		aiAnim.runtimeAnimatorController = aiAnimatorController;
		
		yield return null;
	}
	
	/// <summary>
	/// The FSM gets "aiInstanced" only after instanceAI has finished.
	/// </summary>
	public IEnumerator instanceAIcoroutine() //for co-routine
	{
		yield return StartCoroutine(instanceAI());
		assetControlFSM.Fsm.Event("aiInstanced");
	}
	
	
	/// <summary>
	/// Uses aiName from instanceAI, so it belongs after that coroutine just as the player's
	/// registration follows instancePlayer.
	/// </summary>
	public void registerAItoMatchController()
	{
		matchController.aiNameString = aiName;
		matchController.registerAI();
	}
	
	/// <summary>
	/// The AI backhand flag is inverted the same way as the player's before registerAI is called.
	/// </summary>
	public void registerAItoAIstrokeController()
	{
		aiStrokeController.isRightHanded = isRightHandedAI;
		aiStrokeController.twoHandBackhand = !isOneHandBackhandAI;
		aiStrokeController.registerAI();
	}
	
	/// <summary>
	/// The AI serve controller takes only handedness from this class.
	/// </summary>
	public void registerAItoAIserveController()
	{
		aiServeController.isRightHanded = isRightHandedAI;
		aiServeController.registerAI();
	}
	
	public void registerAItoAIlocomotion()
	{
		aiLocomotion.registerAI();
	}
	
	/// <summary>
	/// The only method that registers the AI with the player-side stroke and serve controllers.
	/// </summary>
	public void registerAItoPlayerServe()
	{
		playerStrokeController.registerAI();
		playerServeController.registerAI();
	}
	
	/// <summary>
	/// Both start methods hand straight off to the match controller; this class keeps no record of
	/// which mode was started.
	/// </summary>
	public void startMatch()
	{
		matchController.startMatch();
	}
	
	public void startTraining()
	{
		matchController.startTraining();
	}
	
	/// <summary>
	/// Clears the walk-in set: every object tagged "destroyMe" is destroyed, which Unity carries
	/// out at the end of the current frame, tennis bag renderers are switched on, and the back
	/// crowd is shown. Each "tennisBag" object needs a Renderer on itself, since GetComponent does
	/// not search children.
	/// </summary>
	public void destroyWalkInStuff()
	{
		GameObject[] stuffToDestroyArray = GameObject.FindGameObjectsWithTag("destroyMe");
		
		foreach(GameObject stuffToDestroy in stuffToDestroyArray)
			Destroy(stuffToDestroy);
		
		GameObject[] tennisBagsArray = GameObject.FindGameObjectsWithTag("tennisBag");
		foreach(GameObject tennisBag in tennisBagsArray)
			tennisBag.GetComponent<Renderer>().enabled = true;
			
		//render main back crowd
		renderBackCrowd();
	}
	
	/// <summary>
	/// Removes the walk-in camera found by tag, shows the back crowd and switches the main camera
	/// to its walk-in zoom.
	/// </summary>
	public void destroyWalkInCamera()
	{
		GameObject walkInCam = GameObject.FindWithTag("walkInCamera");
		Destroy(walkInCam);
		
		//render main back crowd
		renderBackCrowd();
		
		mainCameraScript.zoomWalkInEnabled(); 
		
	}
	
	/// <summary>
	/// Enables the Renderer on every object tagged "renderMe"; both walk-in teardown methods call
	/// it, and enabling a renderer that is already on changes nothing.
	/// </summary>
	public void renderBackCrowd()
	{
		GameObject[] playerCrowdToRenderArray = GameObject.FindGameObjectsWithTag("renderMe");
		
		foreach(GameObject characterToRender in playerCrowdToRenderArray)
			characterToRender.GetComponent<Renderer>().enabled = true;
	} 
	
	/// <summary>
	/// Builds the walk-in version of the player: a separate prefab at a fixed spot, textured and
	/// given a head prop as in instancePlayer, but with no name, skills or animator setup.
	/// </summary>
	public IEnumerator instancePlayerWalkin() //player/assets controller instances self
	{
		GameObject playerObject = null; //the actual player!
		hairAccessory hairAccesoryScript = null;
		
		playerIndex = PlayerPrefs.GetInt("currentPlayerCharacter");
		
		// Only the arrays needed for appearance are read; the walk-in character gets no skills.
		string[] charMaterialArray = PlayerPrefsX.GetStringArray("playerCharacterMaterial", "empty",41);
		string[] playerWalkinPrefabArray = PlayerPrefsX.GetStringArray("playerPrefabWalkin", "empty",41);
		string[] headPropArray = PlayerPrefsX.GetStringArray("playerPrefabHeadProp", "empty",41);
		string[] propMaterialArray = PlayerPrefsX.GetStringArray("playerHeadPropMaterial", "empty",41);
		string[] propScaleXArray = PlayerPrefsX.GetStringArray("playerPropScaleX", "empty",41);
		string[] propScaleYArray = PlayerPrefsX.GetStringArray("playerPropScaleY", "empty",41);
		string[] propScaleZArray = PlayerPrefsX.GetStringArray("playerPropScaleZ", "empty",41);
		string[] propPosXArray = PlayerPrefsX.GetStringArray("playerPropPosX", "empty",41);
		string[] propPosYArray = PlayerPrefsX.GetStringArray("playerPropPosY", "empty",41);
		string[] propPosZArray = PlayerPrefsX.GetStringArray("playerPropPosZ", "empty",41);
		string[] propAngleXArray = PlayerPrefsX.GetStringArray("playerPropAngleX", "empty",41);
		string[] propAngleYArray = PlayerPrefsX.GetStringArray("playerPropAngleY", "empty",41);
		string[] propAngleZArray = PlayerPrefsX.GetStringArray("playerPropAngleZ", "empty",41);
		
		//------------INSTANTIATE HERE-----------
		
		if(usePlayer1Character)
		{
			// player1 picks one of two fixed walk-in prefabs by model value 1 or 2, the roster
			// path the walk-in prefab at playerIndex; all spawn at (8.39, 0, 19.2) turned 220.35
			// degrees about y.
			int getIndex = PlayerPrefs.GetInt("player1model", 1);
			
			if(getIndex == 1)
				playerObject = Instantiate(Resources.Load("GarnonoTshirt_walkin"), new Vector3(8.39f,0, 19.2f), Quaternion.Euler(0, 220.35f, 0)) as GameObject; 
			else if(getIndex == 2)
				playerObject = Instantiate(Resources.Load("GarnonoTank_walkIn"), new Vector3(8.39f,0, 19.2f), Quaternion.Euler(0, 220.35f, 0)) as GameObject; 
		}
		else
		    playerObject = Instantiate(Resources.Load(playerWalkinPrefabArray[playerIndex]), new Vector3(8.39f,0, 19.2f), Quaternion.Euler(0, 220.35f, 0)) as GameObject; 

		// Unit scale and a one-frame wait, as in the match version.
		playerObject.transform.localScale = new Vector3(1,1,1);
		
		yield return null; //0
		
		//CHARACTER MATERIAL
		if(charMaterialArray[playerIndex] != "No" || usePlayer1Character)
			if(playerObject.GetComponent<Renderer>() != null)
			{
				// Root Renderer case: the texture uses the same player1skin or player1skin_white
				// rule as the match body, or the roster material.
				if(usePlayer1Character)
				{
					if(matchIndex == 100)
					{
					    if(tournamentIndex == 8 || tournamentIndex == 14)
						{
							playerObject.GetComponent<Renderer>().material.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin_white")) as Texture;
						}
						else
							playerObject.GetComponent<Renderer>().material.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin")) as Texture;
					}
					else
				        playerObject.GetComponent<Renderer>().material.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin")) as Texture;
				}
				else
				    playerObject.GetComponent<Renderer>().material.mainTexture =  Resources.Load(charMaterialArray[playerIndex]) as Texture;
			}
		    else
			{
				// No root Renderer: every SkinnedMeshRenderer under the body gets the texture.
				// This else belongs to the Renderer check, so a roster "No" without the player1
				// character skips texturing entirely.
				Component[] skinRenderers = null;
			
				skinRenderers = playerObject.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
			
				foreach(SkinnedMeshRenderer thisRenderer in skinRenderers)
				{
					if(usePlayer1Character)
					{
						if(matchIndex == 100)
						{
							if(tournamentIndex == 8 || tournamentIndex == 14)
							{
								thisRenderer.material.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin_white")) as Texture;
							}
							else
							   thisRenderer.material.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin")) as Texture;
						}
						else
						    thisRenderer.material.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin")) as Texture;
					}
					else
				        thisRenderer.material.mainTexture = Resources.Load(charMaterialArray[playerIndex]) as Texture;
				}
			}
		
		// Two frames pass before the head prop stage, as in the match version.
		yield return null;
		
		yield return null;
		
		//HEAD PROPS
		
		if(headPropArray[playerIndex] != "No" || usePlayer1Character)
		{		
			GameObject headProp = null; 
			
			// The walk-in head has its own tag, so the match body's "playerHead" object is not
			// used here.
			Transform playerHeadTransform = GameObject.FindWithTag("playerHeadWalkIn").transform;
			
			//INSTANCE HAIR PREFAB THEN ENABLE
			if(usePlayer1Character)
			{
				int hairType = PlayerPrefs.GetInt("player1hair");
				
				// Hair container path identical to the match version: hair style first, then
				// accessory, with the accessory script kept for colouring.
				headProp = Instantiate (Resources.Load("hairStuffParent"), transform.position - new Vector3(0,0,0), Quaternion.Euler(0,0,0)) as GameObject; 
				
				
				hairControl hairControlScript = headProp.GetComponent(typeof(hairControl)) as hairControl;
				
				hairControlScript.enableHair(hairType);
				
				hairAccesoryScript = hairControlScript.activeHair.GetComponent(typeof(hairAccessory)) as hairAccessory;
				
				int accessoryType = PlayerPrefs.GetInt("player1accessory");
				
				hairAccesoryScript.updateProp(accessoryType);
			}
			else
				headProp = Instantiate (Resources.Load(headPropArray[playerIndex]),  transform.position - new Vector3(0,0,4), Quaternion.Euler(0,180,0)) as GameObject; 
			
			//Instance
			headProp.transform.localPosition = playerHeadTransform.position; //must do it first within instanciate just so we know
			
			//Parent me!
			headProp.transform.parent = transform;
			
			// Placement mirrors instancePlayer: zero local offset and rotation for player1 hair,
			// thousandths-scaled roster values otherwise.
			if(usePlayer1Character)
			{
				headProp.transform.parent = playerHeadTransform; 
				headProp.transform.localPosition = new Vector3(0,0, 0);
				headProp.transform.localEulerAngles = new Vector3(0, 0, 0);
			}
			else
			{
				//local values
				float propScaleFactor = 1000f;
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
				
				// Parented to the walk-in head before the decoded offset is applied, so the offset
				// is in head space.
				headProp.transform.parent = playerHeadTransform; 
				headProp.transform.localPosition = new Vector3(posXfloat, posYfloat, posZfloat);
				
				int angleX = int.Parse(propAngleXArray[playerIndex]);
				float angleXfloat = angleX;
				
				int angleY = int.Parse(propAngleYArray[playerIndex]);
				float angleYfloat = angleY;
				
				int angleZ = int.Parse(propAngleZArray[playerIndex]);
				float angleZfloat = angleZ;
				
				headProp.transform.localEulerAngles = new Vector3(angleXfloat, angleYfloat, angleZfloat);
				
			}
			
			//PROP MATERIAL
			if(propMaterialArray[playerIndex] != "No" || usePlayer1Character)
			{
				// Hair colour and roster prop textures follow the same key rule and null handling
				// as in instancePlayer.
				if(usePlayer1Character)
				{
					Texture hairTexture = null;
					
					if(matchIndex == 100)
					{
						if(tournamentIndex == 8 || tournamentIndex == 14)
						{
							hairTexture = Resources.Load(PlayerPrefs.GetString("player1hairColor_white")) as Texture;
						}
						else
							hairTexture = Resources.Load(PlayerPrefs.GetString("player1hairColor")) as Texture;
					}
					else
						hairTexture = Resources.Load(PlayerPrefs.GetString("player1hairColor")) as Texture;
					
					if(hairTexture != null)
					{
						if(hairAccesoryScript.myHair != null)
							hairAccesoryScript.myHair.GetComponent<Renderer>().material.mainTexture = hairTexture;
						hairAccesoryScript.prop1.GetComponent<Renderer>().material.mainTexture = hairTexture; 
					}
					
				}
				else if(headProp.GetComponent<Renderer>() != null)
				    headProp.GetComponent<Renderer>().material.mainTexture =  Resources.Load(propMaterialArray[playerIndex]) as Texture;
				else //multiple items probs
				{
					Component[] propRenderers = null;
			
					propRenderers = headProp.GetComponentsInChildren(typeof(MeshRenderer));
			
					foreach(MeshRenderer thisRenderer in propRenderers)
					{
						thisRenderer.GetComponent<Renderer>().material.mainTexture = Resources.Load(propMaterialArray[playerIndex]) as Texture;
					}
				}
			}
		
		}	
		
		// Final one-frame yield before the coroutine ends.
		yield return null;

	}
	
	
	/// <summary>
	/// The FSM gets "playerWalkInInstanced" once instancePlayerWalkin has finished.
	/// </summary>
	public IEnumerator instancePlayerWalkInCoroutine()
	{
		yield return StartCoroutine(instancePlayerWalkin());
		assetControlFSM.Fsm.Event("playerWalkInInstanced");
	}
	
	/// <summary>
	/// Walk-in AI: roster prefab at (7.032524, 0, 20.81574) turned 223.9867 degrees about y, then
	/// outfit and head prop textured by the same white or normal rule as instanceAI.
	/// </summary>
	public IEnumerator instanceAIwalkIn() //player/assets controller instances self
	{
		GameObject aiObject; //the actual AI!
		
		aiIndex = PlayerPrefs.GetInt("currentAIcharacter");
		
		// Only appearance arrays plus the two alternative texture arrays are read; the walk-in AI
		// gets no skills.
		string[] charMaterialArray = PlayerPrefsX.GetStringArray("aiCharacterMaterial", "empty",41);
		string[] aiWalkInPrefabArray = PlayerPrefsX.GetStringArray("aiPrefabWalkin", "empty",41);
		string[] headPropArray = PlayerPrefsX.GetStringArray("aiPrefabHeadProp", "empty",41);
		string[] propMaterialArray = PlayerPrefsX.GetStringArray("aiHeadPropMaterial", "empty",41);
		string[] propScaleXArray = PlayerPrefsX.GetStringArray("aiPropScaleX", "empty",41);
		string[] propScaleYArray = PlayerPrefsX.GetStringArray("aiPropScaleY", "empty",41);
		string[] propScaleZArray = PlayerPrefsX.GetStringArray("aiPropScaleZ", "empty",41);
		string[] propPosXArray = PlayerPrefsX.GetStringArray("aiPropPosX", "empty",41);
		string[] propPosYArray = PlayerPrefsX.GetStringArray("aiPropPosY", "empty",41);
		string[] propPosZArray = PlayerPrefsX.GetStringArray("aiPropPosZ", "empty",41);
		string[] propAngleXArray = PlayerPrefsX.GetStringArray("aiPropAngleX", "empty",41);
		string[] propAngleYArray = PlayerPrefsX.GetStringArray("aiPropAngleY", "empty",41);
		string[] propAngleZArray = PlayerPrefsX.GetStringArray("aiPropAngleZ", "empty",41);
		
		string[] aiWhiteOutfit = PlayerPrefsX.GetStringArray("aiWhiteOutfitTexture", "empty",41);
		string[] aiWhiteAccessory = PlayerPrefsX.GetStringArray("aiWhiteHeadOutfitTexture", "empty",41);
		
		//------------INSTANTIATE CHARACTER HERE-----------
		
		aiObject = Instantiate(Resources.Load(aiWalkInPrefabArray[aiIndex]) as GameObject, new Vector3(7.032524f,0, 20.81574f), Quaternion.Euler(0, 223.9867f, 0)) as GameObject; 
		
		
		// Unit scale and a one-frame wait before texturing, as in the other builders.
		aiObject.transform.localScale = new Vector3(1,1,1);
		
		yield return null;
		
		// The else further down pairs with the Renderer check; a "No" material skips texturing.
		if(charMaterialArray[aiIndex] != "No")
			if(aiObject.GetComponent<Renderer>() != null)
			{
				if(matchIndex == 100)
				{
					if(tournamentIndex == 8 || tournamentIndex == 14)
					{
						aiObject.GetComponent<Renderer>().material.mainTexture =  Resources.Load(aiWhiteOutfit[aiIndex]) as Texture;
					}
					else
				        aiObject.GetComponent<Renderer>().material.mainTexture =  Resources.Load(charMaterialArray[aiIndex]) as Texture;
				}
				else
				    aiObject.GetComponent<Renderer>().material.mainTexture =  Resources.Load(charMaterialArray[aiIndex]) as Texture;
			}
		    else
			{
				// No root Renderer: each SkinnedMeshRenderer under the body gets aiWhiteOutfit or
				// the normal material by the matchIndex and tournamentIndex rule.
				Component[] skinRenderers = null;
			
				skinRenderers = aiObject.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
			
				foreach(SkinnedMeshRenderer thisRenderer in skinRenderers)
				{
					if(matchIndex == 100)
					{
						if(tournamentIndex == 8 || tournamentIndex == 14)
						{
							thisRenderer.material.mainTexture =  Resources.Load(aiWhiteOutfit[aiIndex]) as Texture;
						}
						else
							thisRenderer.material.mainTexture =  Resources.Load(charMaterialArray[aiIndex]) as Texture;
					}
					else
				        thisRenderer.material.mainTexture =  Resources.Load(charMaterialArray[aiIndex]) as Texture;
				}
			}
		
		// Two frames pass before the head prop stage.
		yield return null;
		
		yield return null;
		
		//HEAD PROPS, SETUP SAME AS PLAYER SO I CAN PARENT OBJECT TO AI ROOT GAMEOBJECT
		if(headPropArray[aiIndex] != "No")
		{
			GameObject headProp = Instantiate(Resources.Load(headPropArray[aiIndex]),  transform.position - new Vector3(0,0,4), Quaternion.Euler(0,180,0)) as GameObject;
			
			// Uses the "aiHeadWalkIn" tag rather than the match "aiHead" tag.
			Transform aiHeadTransform = GameObject.FindWithTag("aiHeadWalkIn").transform;
			
			// Placed at the head's world position before any parenting, then parented to this
			// object and finally to the head with the decoded local values, as in instanceAI.
			headProp.transform.localPosition = aiHeadTransform.position;
			
			//Parent me!
			headProp.transform.parent = transform;
			
			float propScaleFactor = 1000f;
			int scaleX = int.Parse(propScaleXArray[aiIndex]);
			float scaleXfloat = scaleX;
			scaleXfloat /= propScaleFactor;
			
			int scaleY = int.Parse(propScaleYArray[aiIndex]);
			float scaleYfloat = scaleY;
			scaleYfloat /= propScaleFactor;
				
			int scaleZ = int.Parse(propScaleZArray[aiIndex]);
			float scaleZfloat = scaleZ;
			scaleZfloat /= propScaleFactor;
				
			headProp.transform.localScale = new Vector3(scaleXfloat, scaleYfloat, scaleZfloat);
			
			float propPositionFactor = 1000;
			int posX = int.Parse(propPosXArray[aiIndex]);
			float posXfloat = posX;
			posXfloat /= propPositionFactor;
			
			int posY = int.Parse(propPosYArray[aiIndex]);
			float posYfloat = posY;
			posYfloat /= propPositionFactor;
				
			int posZ = int.Parse(propPosZArray[aiIndex]);
			float posZfloat = posZ;
			posZfloat /= propPositionFactor;
			
			// Parented to the walk-in AI head before the local offset is applied.
			headProp.transform.parent = aiHeadTransform; 
			headProp.transform.localPosition = new Vector3(posXfloat, posYfloat, posZfloat);
			
			int angleX = int.Parse(propAngleXArray[aiIndex]);
			float angleXfloat = angleX;
			
			int angleY = int.Parse(propAngleYArray[aiIndex]);
			float angleYfloat = angleY;
				
			int angleZ = int.Parse(propAngleZArray[aiIndex]);
			float angleZfloat = angleZ;
			
			headProp.transform.localEulerAngles = new Vector3(angleXfloat, angleYfloat, angleZfloat);
			
			//PROP MATERIAL
			if(propMaterialArray[aiIndex] != "No")
				if(headProp.GetComponent<Renderer>() != null)
				{
					// With a root Renderer, aiWhiteAccessory or the normal prop texture is chosen
					// by the outfit rule.
					if(matchIndex == 100)
					{
						if(tournamentIndex == 8 || tournamentIndex == 14)
						{
							headProp.GetComponent<Renderer>().material.mainTexture =  Resources.Load(aiWhiteAccessory[aiIndex]) as Texture;
						}
						else
							headProp.GetComponent<Renderer>().material.mainTexture =  Resources.Load(propMaterialArray[aiIndex]) as Texture;
					}
					else
				        headProp.GetComponent<Renderer>().material.mainTexture =  Resources.Load(propMaterialArray[aiIndex]) as Texture;
				}
			    else //multiple items probs
				{
					// Root without a Renderer: each MeshRenderer under the prop gets the texture
					// chosen by the same rule.
					Component[] propRenderers = null;
			
					propRenderers = headProp.GetComponentsInChildren(typeof(MeshRenderer));
			
					foreach(MeshRenderer thisRenderer in propRenderers)
					{
						if(matchIndex == 100)
						{
							if(tournamentIndex == 8 || tournamentIndex == 14)
							{
								thisRenderer.GetComponent<Renderer>().material.mainTexture =  Resources.Load(aiWhiteAccessory[aiIndex]) as Texture;
							}
							else
						       thisRenderer.GetComponent<Renderer>().material.mainTexture = Resources.Load(propMaterialArray[aiIndex]) as Texture;
						}
						else
						    thisRenderer.GetComponent<Renderer>().material.mainTexture = Resources.Load(propMaterialArray[aiIndex]) as Texture;
					}
				}
			}
		
		// Final one-frame yield before the coroutine ends.
		yield return null;

	}
	
	
	/// <summary>
	/// The FSM gets "aiWalkInInstanced" once instanceAIwalkIn has finished.
	/// </summary>
	public IEnumerator instanceAIWalkInCoroutine()
	{
		yield return StartCoroutine(instanceAIwalkIn());
		assetControlFSM.Fsm.Event("aiWalkInInstanced");
	}
	
	/// <summary>
	/// Switches the main camera to walk-in zoom without removing the walk-in camera or showing the
	/// crowd, unlike destroyWalkInCamera.
	/// </summary>
	public void setMainCamera()
	{
		mainCameraScript.zoomWalkInEnabled();
	}
}
