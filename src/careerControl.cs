/*
 * Builds the career home screen from saved PlayerPrefs progress. It spawns the player model with
 * its saved skin, hair and accessory, then plays either a random workout animation or, when a
 * trophy flag is set, a trophy-raise pose. It also fills the tournament bracket, surface and
 * location labels. Start launches updateText, which writes a localized status message and can set
 * gameEndScene; Start then waits a few frames before reading that flag, so the order of those
 * yields matters. A PlayMaker FSM on the same object receives every screen transition.
 * trainingBought, loadMatch and the ticker coroutines are not started by this class's own methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using System.Runtime.CompilerServices;

/// <summary>
/// MonoBehaviour whose Start coroutine sets up the scene. It keeps the spawned model's transforms
/// in fields so that Update can keep animating props after setup.
/// </summary>
[System.Serializable]
public class careerControl : MonoBehaviour
{
	/// <summary>
	/// Animator of the spawned player model. Its controller is swapped per variant: one of four
	/// workouts, the trophy raise, or the game-end sequence.
	/// </summary>
	private Animator anim;
	/// <summary>
	/// Fetched from this GameObject in Start after the first frame. Every scene transition, from
	/// Start, Update and loadMatch, is sent as a named event through its Fsm.
	/// </summary>
	private PlayMakerFSM careerControlFSM;
	/// <summary>
	/// Receives the whole message that updateText builds, either a chain of appended sentences or
	/// one replacing text.
	/// </summary>
	public UILabel consoleLabel;
	/// <summary>
	/// Ticker labels on this line and the three below are filled together by updateTickerText and
	/// blanked together by clearTickerText.
	/// </summary>
	public UILabel rankLabel;
	public UILabel creditsLabel;
	public UILabel tournamentLabel;
	public UILabel statusLabel;
	/// <summary>
	/// Shows the stored training credit count. Only the English text switches between singular and
	/// plural.
	/// </summary>
	public UILabel trainingCreditsLabel2;
	public bool newTrainingAvailable;
	/// <summary>
	/// Skill selector read by trainingBought. Values 1001 to 1020 each map to one "_bought" key;
	/// any other value records no skill, though the credit and first-visit updates below it still
	/// run.
	/// </summary>
	public int currentTrainingIndex;
	/// <summary>
	/// Snapshot of the stored credit count taken in Awake. trainingBought writes this value minus
	/// one instead of re-reading PlayerPrefs, so the snapshot must be current whenever a purchase
	/// is made.
	/// </summary>
	public int trainingCreditsAvailable;
	/// <summary>
	/// When true, trainingBought still writes the skill flag but leaves the credit count unchanged.
	/// </summary>
	public bool alreadyPurchased;

	/// <summary>
	/// First-round bracket of eight slots. Slot five holds the player's name and the other seven
	/// hold AI names looked up by index.
	/// </summary>
	public UILabel round1_AI1_label;
	public UILabel round1_AI2_label;
	public UILabel round1_AI3_label;
	public UILabel round1_AI4_label;
	public UILabel round1_player_label;
	public UILabel round1_AI6_label;
	public UILabel round1_AI7_label;
	public UILabel round1_AI8_label;

	/// <summary>
	/// Second-round slots, written only when the saved round is above 1. Slot three is the player.
	/// </summary>
	public UILabel round2_AI1_label;
	public UILabel round2_AI2_label;
	public UILabel round2_player_label;
	public UILabel round2_AI4_label;
	/// <summary>
	/// Final-round pair, written only when the saved round is above 2.
	/// </summary>
	public UILabel round3_AI1_label;
	public UILabel round3_player_label;
	
	
	/// <summary>
	/// Tournament display name for the saved tournament index. Start assigns it, and updateText
	/// inserts it into the console message.
	/// </summary>
	public string tournamentName;
	
	/// <summary>
	/// Sprite name and location text both come from the same flag array entry.
	/// </summary>
	public UISprite tournamentFlag;
	public UILabel tournamentNameLabel;
	public UILabel tournamentSurface;
	public UILabel tournamentLocation;
	/// <summary>
	/// Same value as tournamentName. updateTickerText reads this copy for its tournament label.
	/// </summary>
	public string tournamentNameString;
	
	/// <summary>
	/// Weights that Update moves along with the right wrist while the bench-press workout is
	/// playing.
	/// </summary>
	private Transform benchWeightTransform;
	/// <summary>
	/// Anchor bone found by tag. Workouts 2 and 3 use the career-home wrist tag; the trophy variant
	/// uses a different "rightWrist" tag.
	/// </summary>
	private Transform rightWristTransform;
	/// <summary>
	/// Workout chosen in Start, from 1 to 4. It stays 0 when the trophy variant runs.
	/// </summary>
	private int randomWorkout;
	
	/// <summary>
	/// Set by updateText when the level first reaches 33. Start reads it to play the game-end
	/// sequence, and updateTickerText reads it to replace the ticker text.
	/// </summary>
	private bool gameEndScene;
	
	/// <summary>
	/// Set only by workout 2. It makes Update pin the weights to the wrist every frame.
	/// </summary>
	private bool benchPress;
	
	/// <summary>
	/// Dumbbell prop, reparented to the wrist only by the curls workout.
	/// </summary>
	private Transform dumbbellTransform;

	/// <summary>
	/// Caches the credit count and two tagged props before Start runs. Both tagged objects must
	/// exist in the scene, because .transform is read directly from the lookup result.
	/// </summary>
	public virtual void Awake()
	{
		trainingCreditsAvailable = PlayerPrefs.GetInt("player1trainingCredits");
		benchWeightTransform = GameObject.FindWithTag("benchWeights").transform;
		
		dumbbellTransform = GameObject.FindWithTag("dumbbell").transform;
	}

	/// <summary>
	/// Scene setup coroutine. It runs over several frames: model and appearance first, then the
	/// animation variant, then the labels. It ends by sending an FSM event that tweens the screen
	/// in.
	/// </summary>
	public virtual IEnumerator Start() //Control behavior through a Finite State Maschine
	{
		// Defers the setup by one frame, so every other Awake and Start in the scene has already
		// run.
		yield return null;
		
		bool showTrophy = false;
		
		// The trophy variant runs only when the stored value is exactly 22222; any other value,
		// including a missing key read as 0, gives the workout variant.
		if (PlayerPrefs.GetInt("player1showTrophy") == 22222)
			showTrophy = true;
		
		// Integer Random.Range excludes its upper bound, so this picks 1, 2, 3 or 4, one for each
		// workout branch below.
		if (!showTrophy)
			randomWorkout = UnityEngine.Random.Range(1, 5);
		
		this.careerControlFSM = (PlayMakerFSM)this.GetComponent(typeof(PlayMakerFSM));
		
		GameObject playerObject = null;
		// Values 1 and 2 choose between two prefabs, loaded from the walk-in set or the match-up
		// set depending on the variant. playerObject is used without a null check below, so the
		// stored model must be 1 or 2.
		int getIndex3 = PlayerPrefs.GetInt("player1model");
		
		if (!showTrophy)
		{
			if (getIndex3 == 1)
				playerObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("MichaelTshirt_walkin"), new Vector3(-2.651437f, 0.1466541f, -6.215578f), Quaternion.Euler(0f, 0f, 0f));
			else if (getIndex3 == 2)
				playerObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("MichaelTank_walkIn"), new Vector3(-2.651437f, 0.1466541f, -6.215578f), Quaternion.Euler(0f, 0f, 0f));
		}
		else
		{
			if (getIndex3 == 1)
				playerObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("MichaelTshirt_matchUp"), new Vector3(-2.651437f, 0.1466541f, -6.215578f), Quaternion.Euler(0f, 0f, 0f));
			else if (getIndex3 == 2)
				playerObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("MichaelTank_matchUp"), new Vector3(-2.651437f, 0.1466541f, -6.215578f), Quaternion.Euler(0f, 0f, 0f));

			// Only in the trophy variant, every "skin"-tagged object is moved to layer 0 (Unity's
			// Default layer). Cameras that render that layer will then draw them.
			GameObject[] skins = GameObject.FindGameObjectsWithTag("skin");
			
			foreach (var skin in skins)
				skin.layer = 0;
		}
		
		
		
		// Resets the spawned model to unit scale before any positioning.
		playerObject.transform.localScale = new Vector3(1f, 1f, 1f);
		
		this.anim = (Animator)playerObject.GetComponent(typeof(Animator));
		// Root motion is off, so the workout animations cannot move the transform away from the
		// fixed positions set below. The trophy and game-end branches turn it back on.
		this.anim.applyRootMotion = false;
		
		// Removes the tagged camera and bag left from the walk-in setup before the workout is
		// staged.
		GameObject killCamera = GameObject.FindWithTag("walkInCamera");
		UnityEngine.Object.Destroy(killCamera);
		
		GameObject killBag = GameObject.FindWithTag("tennisBag");
		UnityEngine.Object.Destroy(killBag);
		
		// Waits one frame between spawning the model and changing its textures.
		yield return null;
		
		// If the model's root has a Renderer, only that one is re-textured. Otherwise every
		// SkinnedMeshRenderer under it gets the texture loaded from the "player1skin" resource
		// path. Reading .material gives each renderer its own material instance, so the shared
		// asset is not changed.
		if (playerObject.GetComponent<Renderer>() != null)
			playerObject.GetComponent<Renderer>().material.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin")) as Texture;
		else
		{
			Component[] skinRenderers = null;
			skinRenderers = playerObject.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
			
			foreach (SkinnedMeshRenderer r in skinRenderers)
				r.material.mainTexture = Resources.Load(PlayerPrefs.GetString("player1skin")) as Texture;
		}
		
		yield return null;
		
		GameObject headProp = null;
		
		Transform playerHeadTransform = null;
		
		// The head bone tag differs between the walk-in and match-up prefabs, so the lookup
		// follows the same showTrophy choice made when the model was spawned.
		if (!showTrophy)
			playerHeadTransform = GameObject.FindWithTag("playerHeadWalkIn").transform;
		else
			playerHeadTransform = GameObject.FindWithTag("playerHead").transform;
		
		
		int hairType = PlayerPrefs.GetInt("player1hair");
		
		// Subtracting a zero vector leaves this object's position unchanged. The spawn point does
		// not matter anyway, because the prop is re-parented and zeroed below.
		headProp = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("hairStuffParent"), this.transform.position - new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
		hairControl hairControlScript = (hairControl)headProp.GetComponent(typeof(hairControl));
		// Activates the hair style stored under "player1hair" on the spawned hairControl.
		hairControlScript.enableHair(hairType);
		
		// One frame passes after enableHair before activeHair is read from hairControl.
		yield return null;
		
		hairAccessory hairAccesoryScript = (hairAccessory)hairControlScript.activeHair.GetComponent(typeof(hairAccessory));
		// Applies the stored accessory index to the hair that is now active.
		hairAccesoryScript.updateProp(PlayerPrefs.GetInt("player1accessory"));
		
		// The world position and the first parent assignment are overwritten by the next three
		// lines. What counts is the final parent, the head bone, with zero local position and
		// rotation, which seats the prop exactly on the head.
		headProp.transform.localPosition = playerHeadTransform.position;
		headProp.transform.parent = this.transform;
		headProp.transform.parent = playerHeadTransform;
		headProp.transform.localPosition = new Vector3(0f, 0f, 0f);
		headProp.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		
		// Assigning a parent keeps world scale by changing local scale. Resetting local scale to 1
		// makes the prop inherit the head bone's scale.
		headProp.transform.localScale = new Vector3(1f, 1f, 1f);
		
		// Resources.Load returns null when the stored path has no asset, and then the colour step
		// is skipped. The explicit cast requires any asset found to be a Texture.
		Texture hairTexture = (Texture)Resources.Load(PlayerPrefs.GetString("player1hairColor"));
		
		if (hairTexture != null)
		{
			// myHair may be null, and then only the accessory prop is recoloured. prop1 is
			// recoloured without that check.
			if (hairAccesoryScript.myHair != null)
				hairAccesoryScript.myHair.GetComponent<Renderer>().material.mainTexture = hairTexture;
			
			hairAccesoryScript.prop1.GetComponent<Renderer>().material.mainTexture = hairTexture;
		}
		
		
		
		// Workout variant: each value loads a controller and, except for jogging, moves the model
		// to that exercise's fixed spot and facing.
		if (!showTrophy)
		{
			// Jogging keeps the model at its spawn point.
			if (randomWorkout == 1)
				anim.runtimeAnimatorController = Resources.Load("careerHomeJog") as RuntimeAnimatorController;
			else if (randomWorkout == 2)
			{
				// Bench press: the model lies at the bench turned -90 degrees, and benchPress
				// hands the weights over to Update.
				anim.runtimeAnimatorController = Resources.Load("careerHomeBenchPress") as RuntimeAnimatorController;
				
				playerObject.transform.position = new Vector3(2.342358f, -0.01371381f, -6.099891f);
				playerObject.transform.localEulerAngles = new Vector3(0f, -90f, 0f);
				
				rightWristTransform = GameObject.FindWithTag("wristRightCareerHome").transform;
				
				benchPress = true;
			}
			else if (randomWorkout == 3)
			{
				// Curls: the dumbbell becomes a child of the wrist with a fixed local offset and
				// rotation, so it follows the hand without per-frame code.
				anim.runtimeAnimatorController = Resources.Load("careerHomeCurls") as RuntimeAnimatorController;
				
				playerObject.transform.position = new Vector3(-0.9536207f, 0.0622611f, -4.715756f);
				playerObject.transform.localEulerAngles = new Vector3(0f, 147.043f, 0f);
				
				rightWristTransform = GameObject.FindWithTag("wristRightCareerHome").transform;
				
				dumbbellTransform.parent = rightWristTransform;
				dumbbellTransform.localPosition = new Vector3(0.001350187f, -0.0273222f, 0.0913084f);
				dumbbellTransform.localEulerAngles = new Vector3(333.0502f, 19.56301f, 339.2744f);
			}
			else if (randomWorkout == 4)
			{
				// Jumping jacks need only a position and a heading.
				anim.runtimeAnimatorController = Resources.Load("careerHomeJumpingJack") as RuntimeAnimatorController;
				playerObject.transform.position = new Vector3(-0.2955434f, 0f, -6.058082f);
				playerObject.transform.localEulerAngles = new Vector3(0f, 50.39091f, 0f);
			}
		}
		else
		{
			// Trophy variant: root motion is on, so the raise animation may move the model from
			// this start point.
			anim.runtimeAnimatorController = Resources.Load("careerHomeRaiseTrophy") as RuntimeAnimatorController;
			playerObject.transform.position = new Vector3(-0.4222056f, 0.01963854f, -6.006013f);
			playerObject.transform.localEulerAngles = new Vector3(0f, 180.4f, 0f);
			anim.applyRootMotion = true;
			GameObject newTrophy = null;
			// The trophy prefab is loaded by the name stored in "lastTrophyWon", so that key must
			// name a Resources prefab.
			newTrophy = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(PlayerPrefs.GetString("lastTrophyWon")), new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
			newTrophy.layer = 0;
			Component[] trophyChildren = null;
			// GetComponentsInChildren includes the root's own Transform, so the loop below also
			// covers newTrophy itself and puts the whole hierarchy on layer 0.
			trophyChildren = newTrophy.GetComponentsInChildren(typeof(Transform));
			
			foreach (Transform child in trophyChildren)
				child.gameObject.layer = 0;
			
			// Attached to the "rightWrist" bone of the match-up model with a fixed offset, so it
			// moves with the hand during the raise.
			rightWristTransform = GameObject.FindWithTag("rightWrist").transform;
			newTrophy.transform.parent = rightWristTransform;
			newTrophy.transform.localPosition = new Vector3(-0.0238f, -0.148f, 0.1737f);
			newTrophy.transform.localEulerAngles = new Vector3(3.01f, 33.108f, 50.789f);
		}

		// StartCoroutine runs updateText only up to its first yield here. The rest runs on a later
		// frame, after the lines below have set tournamentName, because Start does not yield again
		// until the label setup is finished.
		StartCoroutine(updateText());
		
		// tournamentIndex selects one entry from every tournament array below. tournamentRound
		// controls how much of the bracket is filled.
		int tournamentIndex = PlayerPrefs.GetInt("player1currentTournament");
		int tournamentRound = PlayerPrefs.GetInt("player1currentRound");
		
		// Each array is read from PlayerPrefsX under its key and indexed by tournamentIndex. Only
		// the name, location, surface and flag arrays are read in this method.
		string[] tournamentNameArray = PlayerPrefsX.GetStringArray("tournamentNames", "empty", 31);
		string[] tournamentLocationArray = PlayerPrefsX.GetStringArray("tournamentLocation", "empty", 31);
		string[] tournamentSurfaceArray = PlayerPrefsX.GetStringArray("tournamentSurface", "empty", 31);
		string[] tournamentFlagArray = PlayerPrefsX.GetStringArray("tournamentFlag", "empty", 31);
		string[] tournamentTypeArray = PlayerPrefsX.GetStringArray("tournamentType", "empty", 31);
		string[] tournamentEarlySceneArray = PlayerPrefsX.GetStringArray("tournamentEarlyScene", "empty", 31);
		string[] tournamentFinalSceneArray = PlayerPrefsX.GetStringArray("tournamentFinalScene", "empty", 31);
		// AI display names. The bracket stores indices into this array, not names.
		string[] aiNamesArray = PlayerPrefsX.GetStringArray("aiNames", "empty", 51);
		
		tournamentName = tournamentNameArray[tournamentIndex];
		
		tournamentFlag.spriteName = tournamentFlagArray[tournamentIndex];
		
		// Each stored AI index picks a name. For example, a stored index of 7 shows
		// aiNamesArray[7] in that slot.
		round1_AI1_label.text = aiNamesArray[PlayerPrefs.GetInt("player1tournament_AI1")];
		round1_AI2_label.text = aiNamesArray[PlayerPrefs.GetInt("player1tournament_AI2")];
		round1_AI3_label.text = aiNamesArray[PlayerPrefs.GetInt("player1tournament_AI3")];
		round1_AI4_label.text = aiNamesArray[PlayerPrefs.GetInt("player1tournament_AI4")];
		round1_player_label.text = PlayerPrefs.GetString("player1name");
		round1_AI6_label.text = aiNamesArray[PlayerPrefs.GetInt("player1tournament_AI6")];
		round1_AI7_label.text = aiNamesArray[PlayerPrefs.GetInt("player1tournament_AI7")];
		round1_AI8_label.text = aiNamesArray[PlayerPrefs.GetInt("player1tournament_AI8")];
		
		// Bracket labels for later rounds keep their scene text until the saved round reaches
		// them. At round 3 both blocks run.
		if (tournamentRound > 1)
		{
			round2_AI1_label.text = aiNamesArray[PlayerPrefs.GetInt("player1_Round2_AI1")];
			round2_AI2_label.text = aiNamesArray[PlayerPrefs.GetInt("player1_Round2_AI2")];
			round2_player_label.text = PlayerPrefs.GetString("player1name");
			round2_AI4_label.text = aiNamesArray[PlayerPrefs.GetInt("player1_Round2_AI4")];
		}
		
		if (tournamentRound > 2)
		{
			round3_AI1_label.text = aiNamesArray[PlayerPrefs.GetInt("player1_Round3_AI1")];
			round3_player_label.text = PlayerPrefs.GetString("player1name");
		}
		
		tournamentNameString = tournamentNameArray[tournamentIndex];
		tournamentNameLabel.text = tournamentNameString;
		
		// The prefix stays null for a language not listed. In that case the surface branches below
		// also match no language and leave the label as it was.
		string surfaceString = null;
		
		if (PlayerPrefs.GetString("Language") == "English")
			surfaceString = "Surface: " + "";
		else if (PlayerPrefs.GetString("Language") == "French")
			surfaceString = "Type de surface: " + "";
		else if (PlayerPrefs.GetString("Language") == "Italian")
			surfaceString = "Superficie: " + "";
		else if (PlayerPrefs.GetString("Language") == "Spanish")
			surfaceString = "Superficie: " + "";
		else if (PlayerPrefs.GetString("Language") == "German")
			surfaceString = "Belag: " + "";
		else if (PlayerPrefs.GetString("Language") == "Japanese")
			surfaceString = "表面: " + "";
		else if (PlayerPrefs.GetString("Language") == "Korean")
			surfaceString = "표면: " + "";
		else if (PlayerPrefs.GetString("Language") == "Chinese")
			surfaceString = "场地: " + "";
		else if (PlayerPrefs.GetString("Language") == "Arabic")
			surfaceString = " :السطح " + "";
		else if (PlayerPrefs.GetString("Language") == "Russian")
			surfaceString = "Поверхность: " + "";
		
		// Surface keys are matched exactly as "Hard", "Clay" and "Grass"; any other value leaves
		// the surface label unchanged.
		if (tournamentSurfaceArray[tournamentIndex] == "Hard")
		{
			if (PlayerPrefs.GetString("Language") == "English")
				tournamentSurface.text = surfaceString + "Hard";
			else if (PlayerPrefs.GetString("Language") == "French")
				tournamentSurface.text = surfaceString + "Dure";
			else if (PlayerPrefs.GetString("Language") == "Italian")
				tournamentSurface.text = surfaceString + "Terra battuta";
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				tournamentSurface.text = surfaceString + "Dura";
			else if (PlayerPrefs.GetString("Language") == "German")
				tournamentSurface.text = surfaceString + "Hart";
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				tournamentSurface.text = surfaceString + "ハード";
			else if (PlayerPrefs.GetString("Language") == "Korean")
				tournamentSurface.text = surfaceString + "하드";
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				tournamentSurface.text = surfaceString + "硬地";
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				tournamentSurface.text = "صلبة" + surfaceString;
			else if (PlayerPrefs.GetString("Language") == "Russian")
				tournamentSurface.text = surfaceString + "Хард";
		}
		else if (tournamentSurfaceArray[tournamentIndex] == "Clay")
		{
			if (PlayerPrefs.GetString("Language") == "English")
				tournamentSurface.text = surfaceString + "Clay";
			else if (PlayerPrefs.GetString("Language") == "French")
				tournamentSurface.text = surfaceString + "Terre battue";
			else if (PlayerPrefs.GetString("Language") == "Italian")
				tournamentSurface.text = surfaceString + "Terra rossa";
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				tournamentSurface.text = surfaceString + "Tierra batida";
			else if (PlayerPrefs.GetString("Language") == "German")
				tournamentSurface.text = surfaceString + "Sand";
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				tournamentSurface.text = surfaceString + "クレー";
			else if (PlayerPrefs.GetString("Language") == "Korean")
				tournamentSurface.text = surfaceString + "클레이";
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				tournamentSurface.text = surfaceString + "红土";
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				tournamentSurface.text = "طفلية" + surfaceString;
			else if (PlayerPrefs.GetString("Language") == "Russian")
				tournamentSurface.text = surfaceString + "Грунт";
		}
		else if (tournamentSurfaceArray[tournamentIndex] == "Grass")
		{
			if (PlayerPrefs.GetString("Language") == "English")
				tournamentSurface.text = surfaceString + "Grass";
			else if (PlayerPrefs.GetString("Language") == "French")
				tournamentSurface.text = surfaceString + "Pelouse";
			else if (PlayerPrefs.GetString("Language") == "Italian")
				tournamentSurface.text = surfaceString + "Erba";
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				tournamentSurface.text = surfaceString + "Césped";
			else if (PlayerPrefs.GetString("Language") == "German")
				tournamentSurface.text = surfaceString + "Gras";
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				tournamentSurface.text = surfaceString + "芝";
			else if (PlayerPrefs.GetString("Language") == "Korean")
				tournamentSurface.text = surfaceString + "잔디";
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				tournamentSurface.text = surfaceString + "草地";
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				tournamentSurface.text = "عشبية" + surfaceString;
			else if (PlayerPrefs.GetString("Language") == "Russian")
				tournamentSurface.text = surfaceString + "Газон";
		}
		
		// Maps the flag sprite key to a country name. Keys are case-sensitive and mix styles (for
		// example "USA" and "canada"). An unmatched key leaves null, which concatenates as empty,
		// so the label ends in ", ".
		string locationString = null;
		
		if (tournamentFlagArray[tournamentIndex] == "USA")
			locationString = "USA" + "";
		else if (tournamentFlagArray[tournamentIndex] == "Australia")
			locationString = "Australia" + "";
		else if (tournamentFlagArray[tournamentIndex] == "canada")
			locationString = "Canada" + "";
		else if (tournamentFlagArray[tournamentIndex] == "china")
			locationString = "China" + "";
		else if (tournamentFlagArray[tournamentIndex] == "french")
			locationString = "France" + "";
		else if (tournamentFlagArray[tournamentIndex] == "german")
			locationString = "Germany" + "";
		else if (tournamentFlagArray[tournamentIndex] == "italy")
			locationString = "Italy" + "";
		else if (tournamentFlagArray[tournamentIndex] == "japan")
			locationString = "Japan" + "";
		else if (tournamentFlagArray[tournamentIndex] == "southKorea")
			locationString = "South Korea" + "";
		else if (tournamentFlagArray[tournamentIndex] == "spain")
			locationString = "Spain" + "";
		else if (tournamentFlagArray[tournamentIndex] == "UK")
			locationString = "UK" + "";
		else if (tournamentFlagArray[tournamentIndex] == "serbia")
			locationString = "Serbia" + "";
		else if (tournamentFlagArray[tournamentIndex] == "switzerland")
			locationString = "Switzerland" + "";
		else if (tournamentFlagArray[tournamentIndex] == "czech")
			locationString = "Czech Republic" + "";
		else if (tournamentFlagArray[tournamentIndex] == "india")
			locationString = "India" + "";
		else if (tournamentFlagArray[tournamentIndex] == "UAE")
			locationString = "UAE" + "";
		else if (tournamentFlagArray[tournamentIndex] == "monaco")
			locationString = "Monaco" + "";
		
		
		// City from the location array plus the mapped country. For example, location "Paris" with
		// flag "french" gives "Paris, France".
		tournamentLocation.text = tournamentLocationArray[tournamentIndex] + ", " + locationString;
		
		// By these four frames updateText has resumed and finished, since its body has no further
		// yields. gameEndScene therefore reflects this visit before it is read.
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		
		if (gameEndScene)
		{
			// Game-end sequence: the FSM rolls credits while the model plays the end animation
			// with root motion from a fixed start, and setup waits four seconds before continuing.
			careerControlFSM.Fsm.Event("rollCredits");
			
			anim.runtimeAnimatorController = Resources.Load("gameEnd") as RuntimeAnimatorController;
			
			anim.applyRootMotion = true;
			
			playerObject.transform.position = new Vector3(-0.06534615f, 0.01963854f, -6.855836f);
			
			yield return new WaitForSeconds(4f);
		}
		
		// Every path ends here: a half-second pause, then the event that brings the career home
		// screen in.
		yield return new WaitForSeconds(0.5f);
		
		careerControlFSM.Fsm.Event("tweenInCareerHome");
	}

	/// <summary>
	/// Runs every frame, independently of Start's progress.
	/// </summary>
	public virtual void Update()
	{
		// Bench-press weights are not parented, so they are moved each frame to the wrist position
		// plus a fixed world offset.
		if (benchPress)
			benchWeightTransform.position = rightWristTransform.position + new Vector3(-0.05f, 0.125f, -0.4f);
		
		// Escape (the Android back button in Unity) is handed to the FSM as a back event.
		if (Input.GetKeyUp(KeyCode.Escape))
			careerControlFSM.Fsm.Event("goBackOnce");
	}

	/// <summary>
	/// Builds the console message in a fixed order of sections, each appending to consoleText. The
	/// welcome and level-33 sections replace the text instead, and the later one wins. It then
	/// writes the credit count label.
	/// </summary>
	public virtual IEnumerator updateText()
	{
		yield return null;
		
		string consoleText = string.Empty;
		
		// Progress is compared as current level against the level stored at the last visit and the
		// highest level reached. Each milestone fires only when the current level exceeds both.
		int tournamentRound = PlayerPrefs.GetInt("player1currentRound");
		
		int player1Level = PlayerPrefs.GetInt("player1gameLevel");
		int player1lastLevel = PlayerPrefs.GetInt("player1lastGameLevel");
		int player1highestLevel = PlayerPrefs.GetInt("player1highestGameLevel");
				
		// The training message shows once: the key is rewritten to 11111 right after, so the next
		// visit fails the 22222 check.
		if (PlayerPrefs.GetInt("player1passedTraining") == 22222)
		{
			if (PlayerPrefs.GetString("Language") == "English")
				consoleText = consoleText + "Great job! Your skills have improved.\n";
			else if (PlayerPrefs.GetString("Language") == "French")
				consoleText = consoleText + "Bien joué! Vous vous êtes amélioré.\n";
			else if (PlayerPrefs.GetString("Language") == "Italian")
				consoleText = consoleText + "Ottimo lavoro! Sei migliorato.\n";
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				consoleText = consoleText + "¡Bien hecho! Tu destreza ha mejorado.\n";
			else if (PlayerPrefs.GetString("Language") == "German")
				consoleText = consoleText + "Toll gemacht! Deine Fähigkeiten haben sich verbessert.\n";
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				consoleText = consoleText + "良く出来ました！あなたの技術は上達しました。\n";
			else if (PlayerPrefs.GetString("Language") == "Korean")
				consoleText = consoleText + "잘 하셨어요! 실력이 향상되었습니다.\n";
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				consoleText = consoleText + "打得好！你的技能已提高。\n";
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				consoleText = consoleText + ".رائع! لقد تحسنت مهاراتك.\n";
			else if (PlayerPrefs.GetString("Language") == "Russian")
				consoleText = consoleText + "Отличная работа!! Ваши навыки улучшились.\n";
	
			PlayerPrefs.SetInt("player1passedTraining", 11111);
		}
			
		
		// Level 3 is excluded here; that rise is announced by the Challenger message further down.
		// For example, last level 2 and current level 3 gives no "won your match" line.
		if ((player1Level > player1lastLevel) && (player1Level != 3))
		{
			if (PlayerPrefs.GetString("Language") == "English")
				consoleText = consoleText + "Congratulations on winning your match!\n";
			else if (PlayerPrefs.GetString("Language") == "French")
				consoleText = consoleText + "Félicitations pour votre victoire!\n";
			else if (PlayerPrefs.GetString("Language") == "Italian")
				consoleText = consoleText + "Congratulazioni per aver vinto la partita!\n";
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				consoleText = consoleText + "¡Felicidades por ganar el partido!\n";
			else if (PlayerPrefs.GetString("Language") == "German")
				consoleText = consoleText + "Glückwunsch zum gewonnenen Spiel!\n";
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				consoleText = consoleText + "試合での勝利おめでとうございます！\n";
			else if (PlayerPrefs.GetString("Language") == "Korean")
				consoleText = consoleText + "경기 승리를 축하합니다!\n";
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				consoleText = consoleText + "恭喜你赢得比赛！\n";
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				consoleText = consoleText + "!تهانينا على فوزك في المباراة\n";
			else if (PlayerPrefs.GetString("Language") == "Russian")
				consoleText = consoleText + "Поздравляем с победой в матче!\n";
		}
		
		
		// Shot unlock hints. The lob hint needs no previous highest level and a current level of
		// 1. Because of else-if, the dropshot hint can run only when the highest level is exactly
		// 2 and the current level is 3.
		if (player1highestLevel == 0)
		{
			if (player1Level == 1)
			{
				if (PlayerPrefs.GetString("Language") == "English")
					consoleText = consoleText + "A new shot is available. Double-tap [ffff00]T[-] to hit a lob.\n";
				else if (PlayerPrefs.GetString("Language") == "French")
					consoleText = consoleText + "Un nouveau coup est disponible. Appuyez deux fois [ffff00]T[-] pour effectuer un lob.\n";
				else if (PlayerPrefs.GetString("Language") == "Italian")
					consoleText = consoleText + "Nuovo tiro disponibile. Tocca due volte [ffff00]T[-] per eseguire un pallonetto.\n";
				else if (PlayerPrefs.GetString("Language") == "Spanish")
					consoleText = consoleText + "Hay un tiro nuevo disponible. Toca [ffff00]T[-] dos veces para lanzar un globo.\n";
				else if (PlayerPrefs.GetString("Language") == "German")
					consoleText = consoleText + "Ein neuer Versuch ist verfügbar. Tippe [ffff00]T[-] zweimal an, um einen Lob zu spielen.\n";
				else if (PlayerPrefs.GetString("Language") == "Japanese")
					consoleText = consoleText + "新しいショットがご利用できます。 [ffff00]T[-]をダブルタップしてロブを打つ。\n";
				else if (PlayerPrefs.GetString("Language") == "Korean")
					consoleText = consoleText + "새로운 샷이 가능합니다. [ffff00]T[-]를 두 번 탭하여 로브를 치세요.\n";
				else if (PlayerPrefs.GetString("Language") == "Chinese")
					consoleText = consoleText + "有一次新击球。双击[ffff00]T[-]可打一个吊高球\n";
				else if (PlayerPrefs.GetString("Language") == "Arabic")
					consoleText = consoleText + ".اضغط ضغطًا مزدوجًا على [ffff00]T[-] لإطلاق ضربة مقوسة. تتوفر ضربة جديدة\n";
				else if (PlayerPrefs.GetString("Language") == "Russian")
					consoleText = consoleText + "Доступен новый удар. Коснитесь дважды [ffff00]T[-], чтобы сделать свечу.\n";
			}
		}
		else if (player1highestLevel == 2 && player1Level == 3)
		{
			if (PlayerPrefs.GetString("Language") == "English")
				consoleText = consoleText + "A new shot is available. Double-tap [ffff00]S[-] to hit a dropshot.\n";
			else if (PlayerPrefs.GetString("Language") == "French")
				consoleText = consoleText + "Un nouveau coup est disponible. Appuyez deux fois [ffff00]S[-] pour effectuer un amorti.\n";
			else if (PlayerPrefs.GetString("Language") == "Italian")
				consoleText = consoleText + "Nuovo tiro disponibile. Tocca due volte [ffff00]S[-] per eseguire una palla corta.\n";
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				consoleText = consoleText + "Hay un tiro nuevo disponible. Toca [ffff00]S[-] dos veces para lanzar una dejada.\n";
			else if (PlayerPrefs.GetString("Language") == "German")
				consoleText = consoleText + "Ein neuer Versuch ist verfügbar. Tippe [ffff00]S[-] zweimal an, um einen Stoppball zu spielen.\n";
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				consoleText = consoleText + "新しいショットがご利用できます。[ffff00]S[-]をダブルタップしてドロップショットを打つ。\n";
			else if (PlayerPrefs.GetString("Language") == "Korean")
				consoleText = consoleText + "새로운 샷이 가능합니다. [ffff00]S[-]를 두 번 탭하여 드롭샷을 치세요.\n";
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				consoleText = consoleText + "有一次新击球。双击[ffff00]S[-]可打一个吊小球。\n";
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				consoleText = consoleText + ".اضغط ضغطًا مزدوجًا على [ffff00]S[-] لإطلاق ضربة قصيرة. تتوفر ضربة جديدة\n";
			else if (PlayerPrefs.GetString("Language") == "Russian")
				consoleText = consoleText + "Доступен новый удар. Коснитесь дважды [ffff00]S[-], чтобы  сделать укорченный удар.\n";
		}
		
		// Tier milestones at levels 3, 9 and 27. Each fires only on a first arrival above both the
		// highest and the last level.
		if (player1Level == 3 && (player1Level > player1highestLevel) && (player1Level > player1lastLevel))
		{
			if (PlayerPrefs.GetString("Language") == "English")
				consoleText = consoleText + "You have reached Challenger status!\n";
			else if (PlayerPrefs.GetString("Language") == "French")
				consoleText = consoleText + "Vous avez atteint le niveau d’aspirant!\n";
			else if (PlayerPrefs.GetString("Language") == "Italian")
				consoleText = consoleText + "Hai raggiunto il livello di Sfidante!\n";
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				consoleText = consoleText + "¡Has alcanzado el estado de Retador!\n";
			else if (PlayerPrefs.GetString("Language") == "German")
				consoleText = consoleText + "Du hast Herausfordererstatus erreicht!\n";
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				consoleText = consoleText + "挑戦者の地位に達しました！\n";
			else if (PlayerPrefs.GetString("Language") == "Korean")
				consoleText = consoleText + "도전자 지위를 얻었습니다!\n";
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				consoleText = consoleText + "你已获得了挑战者身份\n";
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				consoleText = consoleText + "!لقد بلغت وضعية المتحدي\n";
			else if (PlayerPrefs.GetString("Language") == "Russian")
				consoleText = consoleText + "Вы достигли статуса Челленджера!\n";
		
		}
		
		if (player1Level == 9 && (player1Level > player1highestLevel) && (player1Level > player1lastLevel))
		{
			if (PlayerPrefs.GetString("Language") == "English")
				consoleText = consoleText + "You have reached Pro status!\n";
			else if (PlayerPrefs.GetString("Language") == "French")
				consoleText = consoleText + "Vous avez atteint le statut Pro!\n";
			else if (PlayerPrefs.GetString("Language") == "Italian")
				consoleText = consoleText + "Hai raggiunto il livello di Pro!\n";
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				consoleText = consoleText + "¡Has alcanzado el estado de Profesional!\n";
			else if (PlayerPrefs.GetString("Language") == "German")
				consoleText = consoleText + "Du hast Profistatus erreicht!\n";
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				consoleText = consoleText + "プロの地位に達しました！\n";
			else if (PlayerPrefs.GetString("Language") == "Korean")
				consoleText = consoleText + "프로 지위를 얻었습니다!\n";
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				consoleText = consoleText + "你已获得了职业球员身份！\n";
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				consoleText = consoleText + "!لقد بلغت وضعية المحترف\n";
			else if (PlayerPrefs.GetString("Language") == "Russian")
				consoleText = consoleText + "Вы достигли статуса Про!\n";
		}
		
		if (player1Level == 27 && (player1Level > player1highestLevel) && (player1Level > player1lastLevel))
		{
			if (PlayerPrefs.GetString("Language") == "English")
				consoleText = consoleText + "You are in the [ffff00]top 10![-]\n";
			else if (PlayerPrefs.GetString("Language") == "French")
				consoleText = consoleText + "Vous êtes dans le top 10!\n";
			else if (PlayerPrefs.GetString("Language") == "Italian")
				consoleText = consoleText + "Sei tra i primi 10!\n";
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				consoleText = consoleText + "¡Estás entre los 10 mejores!\n";
			else if (PlayerPrefs.GetString("Language") == "German")
				consoleText = consoleText + "Du bist in den Top 10!\n";
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				consoleText = consoleText + "トップ10入りしました！\n";
			else if (PlayerPrefs.GetString("Language") == "Korean")
				consoleText = consoleText + "상위 10위입니다!\n";
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				consoleText = consoleText + "你位居前10！\n";
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				consoleText = consoleText + "!أنت الآن بين العشرة الأوائل\n";
			else if (PlayerPrefs.GetString("Language") == "Russian")
				consoleText = consoleText + "Вы находитесь в 10 лучших!\n";
		}
		
		
		// A stored match-in-progress value of 22222 only names the current tournament. Otherwise
		// the qualification line (in round 1 only) and the menu prompt (only when the level did
		// not rise) may be added.
		if (PlayerPrefs.GetInt("matchInProgress") == 22222)
		{
			if (PlayerPrefs.GetString("Language") == "English")
				consoleText = consoleText + "Your current tournament is [ffff00]" + tournamentName + "[-].";
			else if (PlayerPrefs.GetString("Language") == "French")
				consoleText = consoleText + "Votre tournoi actuel est le [ffff00]" + tournamentName + "[-].";
			else if (PlayerPrefs.GetString("Language") == "Italian")
				consoleText = consoleText + "Il tuo torneo attuale č [ffff00]" + tournamentName + "[-].";
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				consoleText = consoleText + "Tu torneo actual es [ffff00]" + tournamentName + "[-].";
			else if (PlayerPrefs.GetString("Language") == "German")
				consoleText = consoleText + "Dein aktuelles Turnier ist [ffff00]" + tournamentName + "[-].";
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				consoleText = consoleText + "現在のトーナメントは [ffff00]" + tournamentName + "[-] です。";
			else if (PlayerPrefs.GetString("Language") == "Korean")
				consoleText = consoleText + "현재 토너먼트는 [ffff00]" + tournamentName + "[-] 입니다.";
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				consoleText = consoleText + "你的当前锦标赛是 [ffff00]" + tournamentName + "[-].";
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				consoleText = consoleText + " .[ffff00]" + tournamentName + "[-] دورتك الحالية هي \n";
			else if (PlayerPrefs.GetString("Language") == "Russian")
				consoleText = consoleText + "Ваш текущий турнир [ffff00]" + tournamentName + "[-].";
		}
		else
		{
			if (tournamentRound == 1)
			{
				if (PlayerPrefs.GetString("Language") == "English")
					consoleText = consoleText + "You have qualified for the [ffff00]" + tournamentName + "[-] tournament.\n";
				
				else if (PlayerPrefs.GetString("Language") == "French")
					consoleText = consoleText + "Vous vous êtes qualifié pour le tournoi [ffff00]" + tournamentName + "[-].\n";
				
				else if (PlayerPrefs.GetString("Language") == "Italian")
					consoleText = consoleText + "Ti sei qualificato per il torneo [ffff00]" + tournamentName + "[-].\n";
				
				else if (PlayerPrefs.GetString("Language") == "Spanish")
					consoleText = consoleText + "Te has clasificado para el torneo [ffff00]" + tournamentName + "[-].\n";
				
				else if (PlayerPrefs.GetString("Language") == "German")
					consoleText = consoleText + "Du hast dich für das [ffff00]" + tournamentName + "[-]  Turnier qualifiziert.\n";
				
				else if (PlayerPrefs.GetString("Language") == "Japanese")
					consoleText = consoleText + "[ffff00]" + tournamentName + "[-] トーナメントの出場資格を得ました。\n";
				
				else if (PlayerPrefs.GetString("Language") == "Korean")
					consoleText = consoleText + "[ffff00]" + tournamentName + "[-] 토너먼트의 참가 자격을 얻었습니다.\n";
				
				else if (PlayerPrefs.GetString("Language") == "Chinese")
					consoleText = consoleText + "你已获得参加[ffff00]" + tournamentName + "[-]锦标赛资格。\n";
				
				else if (PlayerPrefs.GetString("Language") == "Arabic")
					consoleText = consoleText + ".[ffff00]" + tournamentName + "[-]لقد تأهلت لدورة \n";
				
				else if (PlayerPrefs.GetString("Language") == "Russian")
					consoleText = consoleText + "Вы получили право на [ffff00]" + tournamentName + "[-] турнир.\n";
			}
			
			if (player1Level <= player1lastLevel)
			{
				if (PlayerPrefs.GetString("Language") == "English")
					consoleText = consoleText + "Press [ffff00]Training[-] to improve your player, or [ffff00]Tournament[-] to play a new match.";
				
				else if (PlayerPrefs.GetString("Language") == "French")
					consoleText = consoleText + "Appuyez sur [ffff00]Entraînement[-] pour améliorer les compétences de votre joueur ou sur [ffff00]Tournoi[-] pour jouer un nouveau match.";
				
				else if (PlayerPrefs.GetString("Language") == "Italian")
					consoleText = consoleText + "Premi [ffff00]Allenamento[-] per potenziare il tuo giocatore, o [ffff00]Torneo[-] per giocare una nuova partita.";
				
				else if (PlayerPrefs.GetString("Language") == "Spanish")
					consoleText = consoleText + "Pulsa [ffff00]Practicar [-] para que tu jugador mejore o [ffff00]Torneo[-] para jugar un partido nuevo.";
				
				else if (PlayerPrefs.GetString("Language") == "German")
					consoleText = consoleText + "Drücke [ffff00]Training[-], um deinen Spieler zu verbessern, oder [ffff00]Turnier[-], um ein neues Match zu spielen.";
				
				else if (PlayerPrefs.GetString("Language") == "Japanese")
					consoleText = consoleText + "[ffff00]特訓[-]を押してあなたのプレイヤーを上達させる、もしくは[ffff00]トーナメント[-]を押すと新しいマッチがプレイできます。";
				
				else if (PlayerPrefs.GetString("Language") == "Korean")
					consoleText = consoleText + "[ffff00]연습[-]을 눌러 플레이어의 실력을 향상시키거나, [ffff00]토너먼트[-]를 눌러 새로운 경기를 플레이하세요.";
				
				else if (PlayerPrefs.GetString("Language") == "Chinese")
					consoleText = consoleText + "按[ffff00]训练[-]可提高你的球员的水平，按[ffff00]锦标赛 [-]可打一场新比赛。";
				
				else if (PlayerPrefs.GetString("Language") == "Arabic")
					consoleText = consoleText + ".اضغط على تدريب لتحسين لاعبك أو البطولة للعب مباراة جديدة";
				
				else if (PlayerPrefs.GetString("Language") == "Russian")
					consoleText = consoleText + "Нажмите [ffff00]Тренировка[-], чтобы улучшить своего игрока, или [ffff00]Турнир[-], чтобы  сыграть новый матч.";
			}
		}

		// New training unlocks at every third level from 3 through 24 on first arrival. For
		// example, level 6 passes (6 % 3 == 0) and level 27 fails the < 27 test, so level 3 gets
		// both the Challenger line and this one.
		if ((player1Level > player1highestLevel) && (player1Level > player1lastLevel) && ((player1Level % 3) == 0) && (player1Level < 27))
		{
			if (PlayerPrefs.GetString("Language") == "English")
				consoleText = consoleText + " New training is available.";
			
			else if (PlayerPrefs.GetString("Language") == "French")
				consoleText = consoleText + " Un nouvel entraînement est disponible.";
			
			else if (PlayerPrefs.GetString("Language") == "Italian")
				consoleText = consoleText + " Nuovo allenamento disponibile.";
			
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				consoleText = consoleText + " Hay una práctica nueva disponible.";
			
			else if (PlayerPrefs.GetString("Language") == "German")
				consoleText = consoleText + " Es gibt ein neues Training.";
			
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				consoleText = consoleText + " 新しい特訓がご利用できます。";
			
			else if (PlayerPrefs.GetString("Language") == "Korean")
				consoleText = consoleText + " 새로운 연습이 있습니다.";
			
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				consoleText = consoleText + " 有新训练。";
			
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				consoleText = consoleText + " .يتوفر تدريب جديد";
			
			else if (PlayerPrefs.GetString("Language") == "Russian")
				consoleText = consoleText + " Доступна новая тренировка.";
		}
		
		// A rise in the stored training credit count compared to the stored
		// "player1lastTrainingCredits" value adds the new credit line.
		if(PlayerPrefs.GetInt("player1trainingCredits") > PlayerPrefs.GetInt("player1lastTrainingCredits"))
		{
			if (PlayerPrefs.GetString("Language") == "English")
				consoleText = consoleText + " You have a new training credit.";
			
			else if (PlayerPrefs.GetString("Language") == "French")
				consoleText = consoleText + " Vous avez reçu un nouveau crédit d’entraînement.";
			
			else if (PlayerPrefs.GetString("Language") == "Italian")
				consoleText = consoleText + " Hai un nuovo credito di allenamento.";
			
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				consoleText = consoleText + " Tienes un crédito nuevo de entrenamiento.";
			
			else if (PlayerPrefs.GetString("Language") == "German")
				consoleText = consoleText + " Du hast einen neuen Trainingspunkt.";
			
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				consoleText = consoleText + " 新しいトレーニングクレジットがあります。";
			
			else if (PlayerPrefs.GetString("Language") == "Korean")
				consoleText = consoleText + " 새로운 연습 크레딧이 있습니다.";
			
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				consoleText = consoleText + " 你有一个新的训练积分。";
			
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				consoleText = consoleText + ".لديك وحدة تدريب جديدة ";
			
			else if (PlayerPrefs.GetString("Language") == "Russian")
				consoleText = consoleText + " У вас есть новый кредит на обучение.";
		}
		
		// While the first-visit value is 11111, all text built so far is replaced by the welcome
		// message. trainingBought changes it to 22222, which ends this.
		if (PlayerPrefs.GetInt("player1careerOpenedYet") == 11111)
		{
			if (PlayerPrefs.GetString("Language") == "English")
				consoleText = "Welcome to your career home screen.  Here you will find your ranking and tournament progress." +
					"  You can begin with some " + "[ffff00]"+"training"+"[-]" + " or begin the next " + "[ffff00]"+"tournament" + "[-]" + ".";
			
			else if (PlayerPrefs.GetString("Language") == "French")
				consoleText = "Bienvenue sur l’écran d’accueil de vos statistiques de carrière. Vous trouverez ici l’évolution de vos performances en tournoi et de votre classement. Vous pouvez débuter avec un peu d’entraînement ou commencer tout de suite le prochain tournoi.";
			
			else if (PlayerPrefs.GetString("Language") == "Italian")
				consoleText = "Benvenuto nella tua schermata personale della carriera.  Qui troverai la tua classifica e il tuo progresso nel torneo." +
					"  Puoi iniziare con un po' di allenamento o iniziare il torneo successivo.";
			
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				consoleText = "Bienvenido a la pantalla de inicio de tu carrera. Aquí encontrarás tu clasificación y progreso de torneos. Puedes empezar entrenando o con el próximo torneo.";
			
			else if (PlayerPrefs.GetString("Language") == "German")
				consoleText = "Willkommen auf deinem Karriere-Startbildschirm. Hier findest du deine Platzierung und Turnierentwicklung. Du kannst jetzt mit einem Training oder dem nächsten Turnier beginnen.";
			
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				consoleText = "成績ホーム画面へようこそ。" + 
					"  ここでランキングとトーナメントの進行を見ることが出来ます。  トレーニングを始めたり次のトーナメントを開始することが出来ます。"; 
			
			else if (PlayerPrefs.GetString("Language") == "Korean")
				consoleText = "경기 기록 홈 화면에 오신 것을 환영합니다. 여기서 내 순위와 토너먼트 진행 상황을 보실 수 있습니다. 연습을 시작하거나 다음 토너먼트를 시작하실 수 있습니다.";
			
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				consoleText = "欢迎来到你的职业生涯主屏幕。在这里可查看你的排名和锦标赛进度。可开始一些训练或开始下一个锦标赛。";
			
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				consoleText = ".أهلاً بك علىال شاشة الرئيسية لمسيرتك المهنية. ستجد هنا تصنيفك وتقدّمك في الدورات. بإمكانك البدء ببعض التدريب أو بدءالدورة المقبلة";
			
			else if (PlayerPrefs.GetString("Language") == "Russian")
				consoleText = "Добро пожаловать на ваш домашний экран карьеры.  Здесь вы найдете свой рейтинг и прогресс турнира." +
					"  Вы можете начать с некоторого обучения или начать следующий турнир.";
		}
		
		// Level 33 on first arrival replaces everything, the welcome text included, because it
		// comes last. It also sets gameEndScene, which Start reads after its four-frame wait.
		if (player1Level == 33 && (player1Level > player1highestLevel) && (player1Level > player1lastLevel))
		{
			if (PlayerPrefs.GetString("Language") == "English")
				consoleText = "You have become the number 1 player in the world!  You are a " + "[ffff00]" + 
					"Super Star!"+"[-]. Thankyou for playing Cross Court Tennis 2! If you enjoyed playing the game please give us a 5 star review. A special thanks to our testers!";
			
			else if (PlayerPrefs.GetString("Language") == "French")
				consoleText = " Vous êtes devenu numéro 1 mondial! Vous êtes une super star! Merci d’avoir joué à Cross Court Tennis 2! Si vous avez apprécié le jeu, n’hésitez pas à nous accorder une note de 5 étoiles. Un merci particulier à nos évaluateurs!";
			
			else if (PlayerPrefs.GetString("Language") == "Italian")
				consoleText = "Sei diventato il giocatore numero 1 al mondo!  Sei una Super Star! Grazie per aver giocato a Cross Court Tennis 2! Se ti è piaciuto vota 5 stelle. Un ringraziamento speciale ai nostri testatori!";
			
			else if (PlayerPrefs.GetString("Language") == "Spanish")
				consoleText = "¡Te has convertido en el mejor jugador del mundo! ¡Eres una superestrella! ¡Gracias por jugar a Cross Court Tennis 2! Si te lo has pasado bien con este juego, pon 5 estrellas en tu reseña. Muchas gracias a los jugadores que probaron el juego.";
			
			else if (PlayerPrefs.GetString("Language") == "German")
				consoleText = "Du bist die Nummer 1 unter den Spielern weltweit! Du bist ein echter Superstar! Danke, dass du Cross Court Tennis 2 gespielt hast! Wenn dir das Spiel gefällt, bewerte uns doch bitte mit 5 Sternen in einer Rezension. Ein besonderer Dank geht an unsere Testspieler!";
			
			else if (PlayerPrefs.GetString("Language") == "Japanese")
				consoleText = "世界一のプレーヤーになりました！  あなたはスーパースターです！" + 
					" Cross Court Tennis 2をプレイして頂きありがとうございます！お楽しみ頂けたら、ゲームを5つ星で評価してください。" +
					" 当社のテスターに感謝しています！"; 
			
			else if (PlayerPrefs.GetString("Language") == "Korean")
				consoleText = "세계 1위의 플레이어가 되었습니다! 슈퍼스타입니다! Cross Court Tennis 2를 플레이해주셔서 감사합니다! 게임이 마음에 드시면 별 5개짜리 리뷰를 남겨주세요. 테스터들께 특별히 감사 드립니다! ";
			
			else if (PlayerPrefs.GetString("Language") == "Chinese")
				consoleText = "你已成为世界头号球员！你是一个超级明星！感谢您玩Cross Court Tennis 2！如果您喜欢此游戏，请给我们5星评分。 特别感谢我们的测试用户！";
			
			else if (PlayerPrefs.GetString("Language") == "Arabic")
				consoleText = "!لقد أصبحت اللاعب رقم واحد عالمياً! أنت نجم \n" + 
					"شكرًا لك على لعب Cross Court Tennis 2! إذا كنت قد استمتعت بهذه اللعبة، يرجى أن تعطينا تقييمًا بمقدار 5 نجوم. \n" +
					"شكر خاص للقائمين بالاختبار لدينا!";
			
			else if (PlayerPrefs.GetString("Language") == "Russian")
				consoleText = "Вы стали игроком номер 1 в мире! Вы суперзвезда! Спасибо, что играли в [Cross Court Tennis 2]! Если вам понравилось играть в игру, пожалуйста, дайте нам 5-звездочный отзыв. Особая благодарность нашим тестерам!";
			gameEndScene = true;
		}
		
		// The label gets the finished text in one write. Because it starts empty, no section
		// matching gives an empty console.
		consoleLabel.text = consoleText;
		
		// Read from PlayerPrefs again instead of using the Awake snapshot. In English, exactly 1
		// uses "credit"; every other count, including 0, uses "credits".
		int numCredits = PlayerPrefs.GetInt("player1trainingCredits");
		
		if (PlayerPrefs.GetString("Language") == "English")
		{
			if (numCredits != 1)
				trainingCreditsLabel2.text = "You have " + numCredits + " credits for training.";
				
			else
				trainingCreditsLabel2.text = "You have " + numCredits + " credit for training.";
				
		}
		else if (PlayerPrefs.GetString("Language") == "French")
			trainingCreditsLabel2.text = "Vous avez obtenu " + numCredits + " crédits pour l’entraînement.";
		
		else if (PlayerPrefs.GetString("Language") == "Italian")
			trainingCreditsLabel2.text = "Hai " + numCredits + " crediti per l'allenamento.";
		
		else if (PlayerPrefs.GetString("Language") == "Spanish")
			trainingCreditsLabel2.text = "Tienes " + numCredits + " créditos para entrenar.";
		
		else if (PlayerPrefs.GetString("Language") == "German")
			trainingCreditsLabel2.text = "Du hast " + numCredits + " Punkte für das Training.";
		
		else if (PlayerPrefs.GetString("Language") == "Japanese")
			trainingCreditsLabel2.text = "トレーニングのために" + numCredits + "クレジットあります。";
		
		else if (PlayerPrefs.GetString("Language") == "Korean")
			trainingCreditsLabel2.text = numCredits + "개의 연습 크레딧이 있습니다.";
		
		else if (PlayerPrefs.GetString("Language") == "Chinese")
			trainingCreditsLabel2.text = "你有" + numCredits + "个训练积分。";
		
		else if (PlayerPrefs.GetString("Language") == "Arabic")
			trainingCreditsLabel2.text = ".حدتان للتدريب" + numCredits + " لديك";
		
		else if (PlayerPrefs.GetString("Language") == "Russian")
			trainingCreditsLabel2.text = "У Вас есть " + numCredits + " кредита на обучение.";
	}

	/// <summary>
	/// Blanks all four ticker labels one frame after it starts.
	/// </summary>
	public virtual IEnumerator clearTickerText()
	{
		yield return null;
		
		rankLabel.text = string.Empty;
		creditsLabel.text = string.Empty;
		tournamentLabel.text = string.Empty;
		statusLabel.text = string.Empty;
	}

	/// <summary>
	/// Fills the ticker labels in the stored language. The status tier comes from ranking first,
	/// then the level.
	/// </summary>
	public virtual IEnumerator updateTickerText()
	{
		yield return null;
		
		// Tier rule: ranking 1 always shows the top status; otherwise a level below 3 is the first
		// tier, below 9 the second, and 9 or above the pro tier. For example, level 5 at ranking
		// 40 shows the Challenger status.
		int levelIndex = PlayerPrefs.GetInt("player1gameLevel");
		
		if (PlayerPrefs.GetString("Language") == "English")
		{
			rankLabel.text = "CURRENT RANK: " + PlayerPrefs.GetInt("player1ranking");
			creditsLabel.text = "TRAINING CREDITS: " + PlayerPrefs.GetInt("player1trainingCredits");
			tournamentLabel.text = "TOURNAMENT: " + tournamentNameString;
			
			if (PlayerPrefs.GetInt("player1ranking") == 1)
				statusLabel.text = "STATUS: SUPER STAR" + "";
			
			else if (levelIndex < 3)
				statusLabel.text = "STATUS: FUTURES" + "";
			
			else if (levelIndex < 9)
				statusLabel.text = "STATUS: CHALLENGERS" + "";
			
			else
				statusLabel.text = "STATUS: PRO" + "";
 		}
		else if (PlayerPrefs.GetString("Language") == "French")
		{
			rankLabel.text = "CLASSEMENT ACTUEL :" + PlayerPrefs.GetInt("player1ranking");
			creditsLabel.text = "CRÉDITS: " + PlayerPrefs.GetInt("player1trainingCredits");
			tournamentLabel.text = "TOURNAMENT: " + tournamentNameString;
			
			if (PlayerPrefs.GetInt("player1ranking") == 1)
				statusLabel.text = "SUPER STAR" + "";
			
			else if (levelIndex < 3)
				statusLabel.text = "FUTURS ADVERSAIRES" + "";
			
			else if (levelIndex < 9)
				statusLabel.text = "ASPIRANT" + "";
			
			else
				statusLabel.text = "JOUEUR PRO" + "";
		}
		else if (PlayerPrefs.GetString("Language") == "Italian")
		{
			rankLabel.text = "CLASSIFICA ATTUALE: " + PlayerPrefs.GetInt("player1ranking");
			creditsLabel.text = "CREDITI: " + PlayerPrefs.GetInt("player1trainingCredits");
			tournamentLabel.text = "TORNEO: " + tournamentNameString;
			
			if (PlayerPrefs.GetInt("player1ranking") == 1)
				statusLabel.text = "SUPER STAR" + "";
			
			else if (levelIndex < 3)
				statusLabel.text = "GIOCATORE FUTURE" + "";
			
			else if (levelIndex < 9)
				statusLabel.text = "SFIDANTE" + "";
			
			else
				statusLabel.text = "GIOCATORE PROFESSIONISTA" + "";
		}
		else if (PlayerPrefs.GetString("Language") == "Spanish")
		{
			rankLabel.text = "RANKING ACTUAL: " + PlayerPrefs.GetInt("player1ranking");
			creditsLabel.text = "CRÉDITOS: " + PlayerPrefs.GetInt("player1trainingCredits");
			tournamentLabel.text = "TORNEO: " + tournamentNameString;
			
			if (PlayerPrefs.GetInt("player1ranking") == 1)
				statusLabel.text = "SÚPER ESTRELLA" + "";
			
			else if (levelIndex < 3)
				statusLabel.text = "PROMESA" + "";
			
			else if (levelIndex < 9)
				statusLabel.text = "ASPIRANTE" + "";
			
			else
				statusLabel.text = "PROFESIONAL" + "";
		}
		else if (PlayerPrefs.GetString("Language") == "German")
		{
			rankLabel.text = "AKTUELLE RANGFOLGENPLATZIERUNG: " + PlayerPrefs.GetInt("player1ranking");
			creditsLabel.text = "PUNKTE: " + PlayerPrefs.GetInt("player1trainingCredits");
			tournamentLabel.text = "TURNIER: " + tournamentNameString;
			
			
			if (PlayerPrefs.GetInt("player1ranking") == 1)
				statusLabel.text = "SUPERSTAR" + "";
			
			else if (levelIndex < 3)
				statusLabel.text = "ZUKÜNFTIGER SPIELER" + "";
			
			else if (levelIndex < 9)
				statusLabel.text = "HERAUSFORDERER" + "";
			
			else
				statusLabel.text = "PROFISPIELER" + "";
		}
		else if (PlayerPrefs.GetString("Language") == "Japanese")
		{
			rankLabel.text = "現在のランク: " + PlayerPrefs.GetInt("player1ranking");
			
			creditsLabel.text = "クレジット: " + PlayerPrefs.GetInt("player1trainingCredits");
			
			tournamentLabel.text = "トーナメント: " + tournamentNameString;
			
			if (PlayerPrefs.GetInt("player1ranking") == 1)
				statusLabel.text = "スーパースター" + "";
			
			else if (levelIndex < 3)
				statusLabel.text = "未来のプレイヤー" + "";
			
			else if (levelIndex < 9)
				statusLabel.text = "挑戦者" + "";
			
			else
				statusLabel.text = "プロ選手" + "";
		}
		else if (PlayerPrefs.GetString("Language") == "Korean")
		{
			rankLabel.text = "현재 순위: " + PlayerPrefs.GetInt("player1ranking");
			creditsLabel.text = "크레딧: " + PlayerPrefs.GetInt("player1trainingCredits");
			tournamentLabel.text = "토너먼트: " + tournamentNameString;
			
			if (PlayerPrefs.GetInt("player1ranking") == 1)
				statusLabel.text = "슈퍼스타" + "";
			
			else if (levelIndex < 3)
				statusLabel.text = "퓨처스 대회 플레이어" + "";
			
			else if (levelIndex < 9)
				statusLabel.text = "도전자" + "";
			
			else
				statusLabel.text = "프로 플레이어" + "";
		}
		else if (PlayerPrefs.GetString("Language") == "Chinese")
		{
			rankLabel.text = "当前排名: " + PlayerPrefs.GetInt("player1ranking");
			creditsLabel.text = "训练积分: " + PlayerPrefs.GetInt("player1trainingCredits");
			tournamentLabel.text = "锦标赛: " + tournamentNameString;
			
			if (PlayerPrefs.GetInt("player1ranking") == 1)
				statusLabel.text = "超级明星" + "";
			
			else if (levelIndex < 3)
				statusLabel.text = "未来球员" + "";
			
			else if (levelIndex < 9)
				statusLabel.text = "挑战者" + "";
			
			else
				statusLabel.text = "职业球员" + "";
		}
		else if (PlayerPrefs.GetString("Language") == "Arabic")
		{
			// The Arabic labels place the number or name before the caption, the reverse of the
			// concatenation order used for the other languages.
			rankLabel.text = PlayerPrefs.GetInt("player1ranking") + " :التصنيف الحالي";			
			creditsLabel.text = PlayerPrefs.GetInt("player1trainingCredits") + " :حدتان";
			tournamentLabel.text = tournamentNameString + " :البطولة";
			
			if (PlayerPrefs.GetInt("player1ranking") == 1)
				statusLabel.text = "نجم بارز" + "";
			
			else if (levelIndex < 3)
				statusLabel.text = "لاعب مستقبلي" + "";
			
			else if (levelIndex < 9)
				statusLabel.text = "المتحدي" + "";
			
			else
				statusLabel.text = "لاعب محترف" + "";
		}
		else if (PlayerPrefs.GetString("Language") == "Russian")
		{
			rankLabel.text = "Текущий уровень: " + PlayerPrefs.GetInt("player1ranking");
			
			creditsLabel.text = "кредита: " + PlayerPrefs.GetInt("player1trainingCredits");
			
			tournamentLabel.text = "ТУРНИР: " + tournamentNameString;
			
			if (PlayerPrefs.GetInt("player1ranking") == 1)
				statusLabel.text = "Суперзвезда" + "";
			
			else if (levelIndex < 3)
				statusLabel.text = "Фьючерсы игрока" + "";
			
			else if (levelIndex < 9)
				statusLabel.text = "Челленджер" + "";
			
			else
				statusLabel.text = "Игрок Про" + "";
		}
		
		// After the level-33 ending, all four ticker labels are overwritten with fixed English
		// thank-you lines, whatever the language.
		if (gameEndScene)
		{
			rankLabel.text = "Thanks Alex!" + "";
			creditsLabel.text = "Thanks Sam!" + "";
			tournamentLabel.text = "Thanks Robin!" + "";
			statusLabel.text = "Thanks Casey!" + "";
		}
	}

	/// <summary>
	/// Records a purchase. The selected training index sets one skill's "_bought" key to 22222, a
	/// credit is spent unless the skill was already owned, and the first-visit welcome is closed.
	/// </summary>
	public virtual void trainingBought()
	{
		// Fixed mapping from 1001 to 1020, grouped by stroke: forehand, backhand, serve, speed,
		// volley, then single skills. The index has to match the order of these keys.
		if (currentTrainingIndex == 1001)
			PlayerPrefs.SetInt("player1power1Skill_fh_bought", 22222);
		else if (currentTrainingIndex == 1002)
			PlayerPrefs.SetInt("player1accuracySkill_fh_bought", 22222);
		else if (currentTrainingIndex == 1003)
			PlayerPrefs.SetInt("player1power2Skill_fh_bought", 22222);
		else if (currentTrainingIndex == 1004)
			PlayerPrefs.SetInt("player1power1Skill_bh_bought", 22222);
		else if (currentTrainingIndex == 1005)
			PlayerPrefs.SetInt("player1accuracySkill_bh_bought", 22222);
		else if (currentTrainingIndex == 1006)
			PlayerPrefs.SetInt("player1power2Skill_bh_bought", 22222);
		else if (currentTrainingIndex == 1007)
			PlayerPrefs.SetInt("player1servePowerSkill1_bought", 22222);
		else if (currentTrainingIndex == 1008)
			PlayerPrefs.SetInt("player1servePowerSkill2_bought", 22222);
		else if (currentTrainingIndex == 1009)
			PlayerPrefs.SetInt("player1speedSkill1_bought", 22222);
		else if (currentTrainingIndex == 1010)
			PlayerPrefs.SetInt("player1speedSkill2_bought", 22222);
		else if (currentTrainingIndex == 1011)
			PlayerPrefs.SetInt("player1power1Skill_volley_bought", 22222);
		else if (currentTrainingIndex == 1012)
			PlayerPrefs.SetInt("player1accuracySkill_volley_bought", 22222);
		else if (currentTrainingIndex == 1013)
			PlayerPrefs.SetInt("player1power2Skill_volley_bought", 22222);
		else if (currentTrainingIndex == 1014)
			PlayerPrefs.SetInt("player1returnSkill_bought", 22222);
		else if (currentTrainingIndex == 1015)
			PlayerPrefs.SetInt("player1passingShotSkill_bought", 22222);
		else if (currentTrainingIndex == 1016)
			PlayerPrefs.SetInt("player1accuracySkill_lunge_bought", 22222);
		else if (currentTrainingIndex == 1017)
			PlayerPrefs.SetInt("player1overheadPowerSkill_bought", 22222);
		else if (currentTrainingIndex == 1018)
			PlayerPrefs.SetInt("player1lobSkill_bought", 22222);
		else if (currentTrainingIndex == 1019)
			PlayerPrefs.SetInt("player1dropshotSkill_bought", 22222);
		else if (currentTrainingIndex == 1020)
			PlayerPrefs.SetInt("player1overheadAccuracySkill_bought", 22222);
		
		// Writes the Awake snapshot minus one. For example, a snapshot of 3 stores 2, even if the
		// stored count changed after Awake.
		if (!alreadyPurchased)
			PlayerPrefs.SetInt("player1trainingCredits", (trainingCreditsAvailable - 1));
		
		// The first purchase moves the first-visit value from 11111 to 22222, so updateText no
		// longer replaces its message with the welcome text.
		if (PlayerPrefs.GetInt("player1careerOpenedYet") == 11111)
			PlayerPrefs.SetInt("player1careerOpenedYet", 22222);
	}
	/// <summary>
	/// Picks the opponent for the saved round and stores it for the match scene, then asks the FSM
	/// to load the matchup scene a few frames later.
	/// </summary>
	public virtual IEnumerator loadMatch() //Control behavior through a Finite State Maschine
	{
		yield return null;
		int tournamentRound = PlayerPrefs.GetInt("player1currentRound");
		int aiIndex = 0;
		
		// The opponent is the slot paired with the player's bracket slot: slot six in round 1
		// (player in slot five), slot four in round 2 (player in slot three), slot one in round 3.
		// Any other round leaves index 0.
		if (tournamentRound == 1)
			aiIndex = PlayerPrefs.GetInt("player1tournament_AI6");
		else if (tournamentRound == 2)
			aiIndex = PlayerPrefs.GetInt("player1_Round2_AI4");
		else if (tournamentRound == 3)
			aiIndex = PlayerPrefs.GetInt("player1_Round3_AI1");

		yield return null;
		// The match scene gets the opponent only through this key, so it is written before the
		// load event below.
		PlayerPrefs.SetInt("currentAIcharacter", aiIndex);
		
		yield return null;
		yield return null;
		
		careerControlFSM.Fsm.Event("loadMatchupScene");
	}
	
	public virtual void Main()
	{
	}

}
