/*
 * Previews AI opponents one at a time. It reads per-opponent settings from PlayerPrefsX string
 * arrays and spawns the current opponent's prefab at a spawn point. It then dresses the model with
 * textures and a head prop, puts a racquet on the wrist that matches its handedness, and fills UI
 * labels with its stats. Two private indices pick what is shown: aiIndex picks the opponent and
 * aiModelTypeIndex picks one of five model variants. nextModel and lastModel step these indices,
 * destroy the current model, then run instanceAI and after it instanceRacquet. The racquet step
 * depends on the handedness flag and the wrist-tagged bones that instanceAI's model provides.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class testAIcontrol : MonoBehaviour {
	
	public Transform spawnPointTransform;
	
	public GameObject aiObject;
	public GameObject aiRacquet;
	
	public RuntimeAnimatorController playerIdle;
	
	/// <summary>
	/// Selects the opponent; every PlayerPrefsX array in instanceAI and instanceRacquet is indexed
	/// by it, so each array needs an entry at this index.
	/// </summary>
	private int aiIndex = 0;
	/// <summary>
	/// Model variant from 0 to 4: game model LOD0, game model LOD1, match-up model, walk-in model,
	/// and game model with the white outfit.
	/// </summary>
	private int aiModelTypeIndex = 0;

	public int minAIindex = 0;
	public int maxAIindex;
	
	private string aiName;
	
	/// <summary>
	/// Set by instanceAI and read by instanceRacquet and the stats text; it keeps its old value
	/// when an opponent's entry is neither "r" nor "l".
	/// </summary>
	private bool isRightHandedAI;
	private bool isOneHandBackhandAI;

	public UISprite aiFlagSprite;
	public UILabel aiNameLabel;
	public UILabel modelTypeLabel;
	public UILabel statsLabel;
	public UILabel statsLabel2;

	/// <summary>
	/// Mathf.Clamp(value, min, max) clamps the constant 0 into the inspector range. With min 3 and
	/// max 40 the start index is 3, and with min 0 it is 0.
	/// </summary>
	void Awake(){
		
		aiIndex = Mathf.Clamp( 0, minAIindex, maxAIindex);
		
	}
	
	/// <summary>
	/// Runs the two coroutines in sequence, so the racquet is only built after the model and the
	/// handedness flag exist.
	/// </summary>
	IEnumerator Start () {
				
		yield return StartCoroutine(instanceAI());
		
		yield return StartCoroutine(instanceRacquet());
		
	}
	
	/// <summary>
	/// Steps forward through the variants and rolls over to the next opponent after the last one.
	/// For example, aiIndex 5 with variant 4 becomes aiIndex 6 with variant 0.
	/// </summary>
	IEnumerator nextModel(){
		
		Destroy(aiObject);

		aiModelTypeIndex++;
		
		if( aiModelTypeIndex>4 ){
			
			aiIndex++;
			
			aiModelTypeIndex = 0;
			
		}
		
		// Opponents with index 10 or below skip the LOD1 variant: going forward from variant 0
		// lands on 2. This check runs before the wrap below; a wrap only happens after the variant
		// was reset to 0, so the skip is not affected by it.
		if( aiIndex <= 10 && aiModelTypeIndex == 1) aiModelTypeIndex = 2;
			
		// Past the last opponent the index returns to minAIindex, so browsing loops.
		if( aiIndex > maxAIindex ){
			
			aiIndex = minAIindex;
			
		}
		
		// Label text follows the variant numbering used by instanceAI; values outside 0 to 4 leave
		// the label unchanged.
		if( aiModelTypeIndex == 0 ) modelTypeLabel.text = "Game LOD0";
		else if( aiModelTypeIndex == 1 ) modelTypeLabel.text = "Game LOD1";
		else if( aiModelTypeIndex == 2 ) modelTypeLabel.text = "Match Up";
		else if( aiModelTypeIndex == 3 ) modelTypeLabel.text = "Walk In";
		else if( aiModelTypeIndex == 4 ) modelTypeLabel.text = "White Outfit";
		
		// Waits for the new model to be fully built before the racquet is handled, because
		// instanceRacquet looks up wrist bones on the new model by tag.
		yield return StartCoroutine(instanceAI());
		
		Destroy(aiRacquet);
		
		// The walk-in variant is shown without a racquet.
		if( aiModelTypeIndex != 3 ) yield return StartCoroutine(instanceRacquet());

	}
	
	/// <summary>
	/// Mirror of nextModel. For example, aiIndex 6 with variant 0 becomes aiIndex 5 with variant 4.
	/// </summary>
	IEnumerator lastModel(){
		
		Destroy(aiObject);
		
		aiModelTypeIndex--;
		
		if( aiModelTypeIndex < 0 ){
			
			aiIndex--;
			
			aiModelTypeIndex = 4;
			
		}
		
		// Going backward, opponents with index 10 or below skip LOD1 by dropping to variant 0
		// instead.
		if( aiIndex <= 10 && aiModelTypeIndex == 1) aiModelTypeIndex = 0;
			
		// Below minAIindex the index wraps to maxAIindex, so browsing loops backward as well.
		if( aiIndex < minAIindex ){

			aiIndex = maxAIindex;
			
		}
		
		if( aiModelTypeIndex == 0 ) modelTypeLabel.text = "Game LOD0";
		else if( aiModelTypeIndex == 1 ) modelTypeLabel.text = "Game LOD1";
		else if( aiModelTypeIndex == 2 ) modelTypeLabel.text = "Match Up";
		else if( aiModelTypeIndex == 3 ) modelTypeLabel.text = "Walk In";
		else if( aiModelTypeIndex == 4 ) modelTypeLabel.text = "White Outfit";
		
		yield return StartCoroutine(instanceAI());
		
		Destroy(aiRacquet);
		
		if( aiModelTypeIndex != 3 ) yield return StartCoroutine(instanceRacquet());

	}
	
	/// <summary>
	/// Builds the current opponent and its UI text. It reads every data array, spawns the prefab
	/// for the variant, and sets the LOD state and lighting. It then applies animator settings,
	/// textures and the head prop, and writes two stats labels.
	/// </summary>
	IEnumerator instanceAI(){
		
		// Waiting one frame lets a preceding Destroy of the old model take effect, so the tag
		// searches below find only the new model's objects.
		yield return null;
		
		// Each list is fetched with the default value "empty" and default size 41. Numeric fields
		// are later read with int.Parse, which throws a FormatException on a non-numeric entry
		// such as "empty".
		string[] namesArray = PlayerPrefsX.GetStringArray("aiNames", "empty", 41);
		
		string[] rightOrLeftArray = PlayerPrefsX.GetStringArray("aiRightOrLeft", "empty", 41);
		string[] oneOrTwoArray = PlayerPrefsX.GetStringArray("aiOneOrTwoHand", "empty", 41);
		
		string[] charMaterialArray = PlayerPrefsX.GetStringArray("aiCharacterMaterial", "empty", 41);
		string[] aiPrefabArray = PlayerPrefsX.GetStringArray("aiPrefabGame", "empty", 41);
		
		string[] headPropArray = PlayerPrefsX.GetStringArray("aiPrefabHeadProp", "empty", 41);
		string[] propMaterialArray = PlayerPrefsX.GetStringArray("aiHeadPropMaterial", "empty", 41);
		string[] propScaleXArray = PlayerPrefsX.GetStringArray("aiPropScaleX", "empty", 41);
		string[] propScaleYArray = PlayerPrefsX.GetStringArray("aiPropScaleY", "empty", 41);
		string[] propScaleZArray = PlayerPrefsX.GetStringArray("aiPropScaleZ", "empty", 41);
		string[] propPosXArray = PlayerPrefsX.GetStringArray("aiPropPosX", "empty", 41);
		string[] propPosYArray = PlayerPrefsX.GetStringArray("aiPropPosY", "empty", 41);
		string[] propPosZArray = PlayerPrefsX.GetStringArray("aiPropPosZ", "empty", 41);
		string[] propAngleXArray = PlayerPrefsX.GetStringArray("aiPropAngleX", "empty", 41);
		string[] propAngleYArray = PlayerPrefsX.GetStringArray("aiPropAngleY", "empty", 41);
		string[] propAngleZArray = PlayerPrefsX.GetStringArray("aiPropAngleZ", "empty", 41);
		
		string[] countryArray = PlayerPrefsX.GetStringArray("aiCountry", "empty", 41);
		string[] rankArray = PlayerPrefsX.GetStringArray("aiRank", "empty", 41);
		string[] descriptionArray = PlayerPrefsX.GetStringArray("aiShortDesc", "empty", 41);
		
		string[] aiServePowerSkillArray = PlayerPrefsX.GetStringArray("aiServePowerSkill", "empty", 41);
		string[] aiNetAwarenessSkillArray = PlayerPrefsX.GetStringArray("aiNetAwarenessSkill", "empty", 41);
		string[] aiWagSkillArray = PlayerPrefsX.GetStringArray("aiWagSkill", "empty", 41);
		string[] aiwagProbabilityArray = PlayerPrefsX.GetStringArray("aiwagProbability", "empty", 41);
		string[] aiReturnSkillArray = PlayerPrefsX.GetStringArray("aiReturnSkill", "empty", 41);
		string[] aiSpeedSkillArray = PlayerPrefsX.GetStringArray("aiSpeedSkill", "empty", 41);
		string[] aiTopspinSkillArray = PlayerPrefsX.GetStringArray("aiTopspinSkill", "empty", 41);
		string[] aiOverheadSkillArray = PlayerPrefsX.GetStringArray("aiOverheadSkill", "empty", 41);
		string[] aiLobSkillArray = PlayerPrefsX.GetStringArray("aiLobSkill", "empty", 41);
		string[] aiDropshotSkillSkillArray = PlayerPrefsX.GetStringArray("aiDropshotSkill", "empty", 41);
		string[] aiPowerSkill_fhArray = PlayerPrefsX.GetStringArray("aiPowerSkill_fh", "empty", 41);
		string[] aiPowerSkill_bhArray = PlayerPrefsX.GetStringArray("aiPowerSkill_bh", "empty", 41);
		string[] aiPassingShotSkillArray = PlayerPrefsX.GetStringArray("aiPassingShotSkill", "empty", 41);
		string[] aiAccuracySkill_fhArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_fh", "empty", 41);
		string[] aiAccuracySkill_bhArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_bh", "empty", 41);
		string[] aiAccuracySkill_overheadArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_overhead", "empty", 41);
		string[] aiAccuracySkill_volleyArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_volley", "empty", 41);
		string[] aiAccuracySkill_lungeArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_lunge", "empty", 41);
		string[] aiAccuracySkill_dropshotArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_dropshot", "empty", 41);
		string[] aiAccuracySkill_lobArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_lob", "empty", 41);
		string[] aiAccuracySkill_defenseArray = PlayerPrefsX.GetStringArray("aiAccuracySkill_defense", "empty", 41);
		string[] aiPowerHandlingSkillArray = PlayerPrefsX.GetStringArray("aiPowerHandlingSkill", "empty", 41);
		string[] aiReactTimeSkillArray = PlayerPrefsX.GetStringArray("aiReactTimeSkill", "empty", 41);
		
		string[] aiStayAtNetFactorArray = PlayerPrefsX.GetStringArray("aiStayAtNetFactor", "empty", 41);
		string[] aiServeVolleyFactorArray = PlayerPrefsX.GetStringArray("aiServeVolleyFactor", "empty", 41);
		string[] aiTopspinOrSliceArray = PlayerPrefsX.GetStringArray("aiTopspinOrSlice", "empty", 41);
		string[] aiDropshotFactorArray = PlayerPrefsX.GetStringArray("aiDropshotFactor", "empty", 41);
		string[] aiAimAwayFactorArray = PlayerPrefsX.GetStringArray("aiAimAwayFactor", "empty", 41);
		string[] aiLobFactorArray = PlayerPrefsX.GetStringArray("aiLobFactor", "empty", 41);
		string[] aiPassOrLobArray = PlayerPrefsX.GetStringArray("aiPassOrLob", "empty", 41);
		string[] aiChipOrTopspinApproachArray = PlayerPrefsX.GetStringArray("aiChipOrTopspinApproach", "empty", 41);
		string[] aiDropshotChargeFactorArray = PlayerPrefsX.GetStringArray("aiDropshotChargeFactor", "empty", 41);
		string[] aiDropVolleyFactorArray = PlayerPrefsX.GetStringArray("aiDropVolleyFactor", "empty", 41);
		string[] aiPlayNetFactorArray = PlayerPrefsX.GetStringArray("aiPlayNetFactor", "empty", 41);
		
		string[] aiMatchupPrefabArray = PlayerPrefsX.GetStringArray("aiPrefabMatchup", "empty", 41);
		string[] aiWalkInPrefabArray = PlayerPrefsX.GetStringArray("aiPrefabWalkin", "empty", 41);
		
		string[] aiRankArray = PlayerPrefsX.GetStringArray("aiRank", "empty", 41);
		
		string[] aiWhiteOutfit = PlayerPrefsX.GetStringArray("aiWhiteOutfitTexture", "empty", 41);
		string[] aiWhiteAccessory = PlayerPrefsX.GetStringArray("aiWhiteHeadOutfitTexture", "empty", 41);

		aiName = namesArray[aiIndex];
		// Shows the index with the name, for example "7 - " followed by the name.
		aiNameLabel.text = aiIndex + " - " + aiName;
		
		if( rightOrLeftArray[aiIndex] == "r" ) isRightHandedAI = true;
		else if( rightOrLeftArray[aiIndex] == "l" ) isRightHandedAI = false;
		else Debug.LogWarning("no right or left hand specified");
		
		// "1h" and "2h" set the backhand flag; any other value logs a warning and keeps the
		// previous opponent's setting.
		if( oneOrTwoArray[aiIndex] == "1h" ) isOneHandBackhandAI = true;
		else if( oneOrTwoArray[aiIndex] == "2h" ) isOneHandBackhandAI = false;
		else Debug.LogWarning("no backhand specified");
		
		// Variants 0, 1 and 4 share the game prefab and face 180 degrees about Y. Variant 2 uses
		// the match-up prefab, and variant 3 uses the walk-in prefab turned to 270 degrees.
		if(aiModelTypeIndex==0 || aiModelTypeIndex==1 || aiModelTypeIndex==4){
			
			aiObject = Instantiate(Resources.Load(aiPrefabArray[aiIndex]), spawnPointTransform.position, Quaternion.Euler(0, 180, 0)) as GameObject;
			
			// For LOD1, every object tagged manageLODs is told to switch to its low LOD.
			// DontRequireReceiver keeps objects without a matching method from raising an error.
			if(aiModelTypeIndex==1){
				
				GameObject[] LOD_objects = GameObject.FindGameObjectsWithTag("manageLODs");
				for(int i=0, j=LOD_objects.Length; i<j; i++){
					
					LOD_objects[i].BroadcastMessage("lowLOD", SendMessageOptions.DontRequireReceiver);
					
				}
				
				Light playerLightControl = (Light)GameObject.FindWithTag("playerLight").GetComponent(typeof(Light));
				playerLightControl.intensity = 1.3f;
				
			}
			
		}else if(aiModelTypeIndex==2){
			
			aiObject = Instantiate(Resources.Load(aiMatchupPrefabArray[aiIndex]), spawnPointTransform.position, Quaternion.Euler(0, 180, 0)) as GameObject;
			
		}else if(aiModelTypeIndex==3){
			
			aiObject = Instantiate(Resources.Load(aiWalkInPrefabArray[aiIndex]), spawnPointTransform.position, Quaternion.Euler(0, 270, 0)) as GameObject;
			
		}
		
		// Every other variant switches all manageLODs objects back to high LOD. This way a model
		// shown after LOD1 returns to full detail. The light is set to 1.3 in both branches.
		if(aiModelTypeIndex != 1){
			
			GameObject[] LOD_objects = GameObject.FindGameObjectsWithTag("manageLODs");
			for(int i=0, j=LOD_objects.Length; i<j; i++){
				
				LOD_objects[i].BroadcastMessage("highLOD", SendMessageOptions.DontRequireReceiver);
				
			}
			
			Light playerLightControl = (Light)GameObject.FindWithTag("playerLight").GetComponent(typeof(Light));
			playerLightControl.intensity = 1.3f;
			
		}
		
		// Resets scale to unit size regardless of the prefab's stored scale.
		aiObject.transform.localScale = new Vector3(1, 1, 1);

		Animator anim = (Animator)aiObject.GetComponent(typeof(Animator));
		
		// Walk-in turns root motion off so its animation does not move the model away from the
		// spawn point. The match-up prefab keeps its own controller. The other variants get the
		// playerIdle controller.
		if(aiModelTypeIndex==3) anim.applyRootMotion = false;
		else if( aiModelTypeIndex!=2 )	anim.runtimeAnimatorController = playerIdle;

		// Only the LOD0 variant aims its look target at the main camera; this needs an
		// AnimatorIKControl component on the game prefab.
		if(aiModelTypeIndex==0){

			AnimatorIKControl ikControl = (AnimatorIKControl)aiObject.GetComponent(typeof(AnimatorIKControl));

			Transform cameraTransform = GameObject.FindWithTag("MainCamera").transform;
			
			ikControl.setLookPosition( cameraTransform );

		}
		
		// For game prefabs the texture is set on both the high and low LOD materials held by
		// manageLOD, so switching LOD keeps the same skin. The white-outfit variant uses the
		// aiWhiteOutfit texture instead. The value "No" keeps the prefab's own texture.
		if(aiModelTypeIndex==0 || aiModelTypeIndex==1 || aiModelTypeIndex==4){
			
			if(charMaterialArray[aiIndex] != "No"){

				manageLOD LODmanagerScript = (manageLOD)aiObject.GetComponentInChildren(typeof(manageLOD));

				Material material1 = LODmanagerScript.highLOD_material;
				if(aiModelTypeIndex==0 || aiModelTypeIndex==1) material1.mainTexture =  (Resources.Load(charMaterialArray[aiIndex]) as Texture);
				else if( aiModelTypeIndex==4 ) material1.mainTexture =  (Resources.Load(aiWhiteOutfit[aiIndex]) as Texture);
				
				Material material2 = LODmanagerScript.lowLOD_material;
				if(aiModelTypeIndex==0 || aiModelTypeIndex==1) material2.mainTexture =  (Resources.Load(charMaterialArray[aiIndex]) as Texture);
				else if( aiModelTypeIndex==4 ) material2.mainTexture =  (Resources.Load(aiWhiteOutfit[aiIndex]) as Texture);
				
			}
			
		}else if(charMaterialArray[aiIndex] != "No"){
			
			// Match-up and walk-in models get the character texture on the root Renderer if
			// present, otherwise on every SkinnedMeshRenderer in their children.
			if(aiObject.GetComponent<Renderer>() != null)		aiObject.GetComponent<Renderer>().material.mainTexture =  (Resources.Load(charMaterialArray[aiIndex]) as Texture);
			else{
				
				Component[] skinRenderers = null;
				
				skinRenderers = aiObject.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
				
				foreach(SkinnedMeshRenderer skinRenderer in skinRenderers)
				{
				
					skinRenderer.material.mainTexture =  (Resources.Load(charMaterialArray[aiIndex]) as Texture);
					
				}
				
			}
			
		}
		
		// "No" means the opponent has no head prop.
		if(headPropArray[aiIndex] != "No"){
			
			// Spawned at a temporary spot and then moved; its final place is set through its
			// parent below.
			GameObject headProp = Instantiate(Resources.Load(headPropArray[aiIndex]), transform.position-new Vector3(0,0,4), Quaternion.Euler(0, 180, 0)) as GameObject;
			
			Transform aiHeadTransform = null;
			// The walk-in model uses a different head tag from all other variants.
			if(aiModelTypeIndex!=3) aiHeadTransform = GameObject.FindWithTag("aiHead").transform;
			else aiHeadTransform = GameObject.FindWithTag("aiHeadWalkIn").transform;
			
			// The prop has no parent yet, so its local position equals the world position of the
			// head.
			headProp.transform.localPosition = aiHeadTransform.position;
			
			headProp.transform.parent = transform;
			
			float propScaleFactor = 1000;
			
			// Prop scale is stored as whole thousandths. For example, "1250" becomes 1.25 and
			// "1000" gives unit scale.
			int scaleX = int.Parse(propScaleXArray[aiIndex]);
			float scaleXfloat = (float)scaleX;
			scaleXfloat /= propScaleFactor;
			
			int scaleY = int.Parse(propScaleYArray[aiIndex]);
			float scaleYfloat = (float)scaleY;
			scaleYfloat /= propScaleFactor;
			
			int scaleZ = int.Parse(propScaleZArray[aiIndex]);
			float scaleZfloat = (float)scaleZ;
			scaleZfloat /= propScaleFactor;
			
			headProp.transform.localScale = new Vector3(scaleXfloat, scaleYfloat, scaleZfloat);
			
			float propPositionFactor = 1000;
			
			// Offsets use the same thousandths encoding. For example, "-20" becomes -0.02 units.
			int posX = int.Parse(propPosXArray[aiIndex]);
			float posXfloat = (float)posX;
			posXfloat /= propPositionFactor;
			
			int posY = int.Parse(propPosYArray[aiIndex]);
			float posYfloat = (float)posY;
			posYfloat /= propPositionFactor;
			
			int posZ = int.Parse(propPosZArray[aiIndex]);
			float posZfloat = (float)posZ;
			posZfloat /= propPositionFactor;
			  
			// The prop is reparented to the head so the offset and rotation below are relative to
			// the head bone and follow its animation.
			headProp.transform.parent = aiHeadTransform;
			
			headProp.transform.localPosition = new Vector3(posXfloat, posYfloat, posZfloat);
	
			// Angles are whole degrees and are not scaled.
			int angleX = int.Parse(propAngleXArray[aiIndex]);
			float angleXfloat = (float)angleX;
			
			int angleY = int.Parse(propAngleYArray[aiIndex]);
			float angleYfloat = (float)angleY;
			
			int angleZ = int.Parse(propAngleZArray[aiIndex]);
			float angleZfloat = (float)angleZ;
			
			headProp.transform.localRotation = Quaternion.Euler(angleXfloat, angleYfloat, angleZfloat);
			
			// The prop texture goes to the root Renderer if present, otherwise to every
			// MeshRenderer in the prop's children. The white-outfit variant uses the
			// aiWhiteAccessory texture instead.
			if(propMaterialArray[aiIndex] != "No"){
				
				if(headProp.GetComponent<Renderer>() != null){
					 
					if(aiModelTypeIndex!=4)headProp.GetComponent<Renderer>().material.mainTexture =  Resources.Load(propMaterialArray[aiIndex]) as Texture;
					else headProp.GetComponent<Renderer>().material.mainTexture =  Resources.Load(aiWhiteAccessory[aiIndex]) as Texture;
					
				}
				else {
					
					Component[] propRenderers = null;
					
					propRenderers = headProp.GetComponentsInChildren(typeof(MeshRenderer));
					
					foreach(MeshRenderer propRenderer in propRenderers)
					{
						
						if(aiModelTypeIndex!=4)((MeshRenderer)propRenderer).GetComponent<Renderer>().material.mainTexture =  Resources.Load(propMaterialArray[aiIndex]) as Texture;
						else ((MeshRenderer)propRenderer).GetComponent<Renderer>().material.mainTexture =  Resources.Load(aiWhiteAccessory[aiIndex]) as Texture;
						
					}
					
				}
				
			}
			
		}
		
		aiFlagSprite.spriteName = "lock-6";
		
		// The country string is used directly as a sprite name in the flag atlas.
		aiFlagSprite.spriteName = countryArray[aiIndex];
		
		string statsString;
		// Rank and skills are parsed to ints before display, so a non-numeric entry throws instead
		// of being shown.
		if(isRightHandedAI) statsString = ("RANK = " + int.Parse(aiRankArray[aiIndex] )) + ", right-hand" ;
		else statsString = ("RANK = " + int.Parse( aiRankArray[aiIndex] )) + ", left-hand";
		if(isOneHandBackhandAI) statsString += ("\nOne-Hand Backhand");
		else statsString += ("\nTwo-Hand Backhand");
		
		statsString += ("\nserve power = " + int.Parse( aiServePowerSkillArray[aiIndex] ));
		statsString += ("\nnet awareness = " + int.Parse( aiNetAwarenessSkillArray[aiIndex] ));
		statsString += ("\nWAG skill = " + int.Parse( aiWagSkillArray[aiIndex] ));
		// The WAG probability is stored in thousandths and shown as a fraction. For example, "250"
		// shows as 0.25.
		int aiWagProb = int.Parse(aiwagProbabilityArray[aiIndex]);
		float aiWagProbFloat = (float)aiWagProb;
		aiWagProbFloat /= 1000;
		statsString += ("\nWAG % = " + aiWagProbFloat );
		statsString += ("\n serve return skill = " + int.Parse(aiReturnSkillArray[aiIndex]) );
		statsString += ("\n topspin skill = " + int.Parse( aiTopspinSkillArray[aiIndex] ));
		statsString += ("\n overhead skill = " + int.Parse( aiOverheadSkillArray[aiIndex] ));
		statsString += ("\n lob skill = " + int.Parse( aiLobSkillArray[aiIndex]) );
		statsString += ("\n dropshot skill = " + int.Parse( aiDropshotSkillSkillArray[aiIndex] ));
		statsString += ("\n power_fh skill = " + int.Parse( aiPowerSkill_fhArray[aiIndex]) );
		statsString += ("\n power_bh skill = " + int.Parse( aiPowerSkill_bhArray[aiIndex] ));
		statsString += ("\n passing shot skill = " + int.Parse( aiPassingShotSkillArray[aiIndex] ));
		statsString += ("\n accuracy_fh skill = " + int.Parse( aiAccuracySkill_fhArray[aiIndex]) );
		statsString += ("\n accuracy_bh skill = " + int.Parse( aiAccuracySkill_bhArray[aiIndex] ));
		statsString += ("\n accuracy_overhead skill = " + int.Parse( aiAccuracySkill_overheadArray[aiIndex] ));
		statsString += ("\n accuracy_volley skill = " + int.Parse( aiAccuracySkill_volleyArray[aiIndex] ));
		statsString += ("\n accuracy_lunge skill = " + int.Parse( aiAccuracySkill_lungeArray[aiIndex] ));
		statsString += ("\n accuracy_dropshot skill = " + int.Parse( aiAccuracySkill_dropshotArray[aiIndex] ));
		statsString += ("\n accuracy_lob skill = " + int.Parse( aiAccuracySkill_lobArray[aiIndex] ));
		statsString += ("\n accuracy_defense skill = " + int.Parse( aiAccuracySkill_defenseArray[aiIndex]));
		statsString += ("\n powerHandling skill = " + int.Parse( aiPowerHandlingSkillArray[aiIndex] ));
		statsString += ("\n reactTime skill = " + int.Parse( aiReactTimeSkillArray[aiIndex] ));
		
		statsLabel.text = statsString;
		
		string statsString2;
		
		// Each tactical factor is stored in thousandths and shown as a fraction despite the "%"
		// label. For example, "600" shows as 0.6.
		int stayAtNet = int.Parse(aiStayAtNetFactorArray[aiIndex]);
		float stayAtNetFloat = (float)stayAtNet;
		stayAtNetFloat /= 1000;
		statsString2 = " stay at net % = " + stayAtNetFloat;
		
		int serveVolley = int.Parse(aiServeVolleyFactorArray[aiIndex]);
		float serveVolleyFloat = (float)serveVolley;
		serveVolleyFloat /= 1000;
		statsString2 += ("\n serve 'n volley % = " + serveVolleyFloat);
		
		int tsOrSl = int.Parse(aiTopspinOrSliceArray[aiIndex]);
		float tsOrSlFloat = (float)tsOrSl;
		tsOrSlFloat /= 1000;
		statsString2 += ("\n topspin or slice % = " + tsOrSlFloat);
		
		int dropShot = int.Parse(aiDropshotFactorArray[aiIndex]);
		float dropShotFloat = (float)dropShot;
		dropShotFloat /= 1000;
		statsString2 += ("\n dropshot % = " + dropShotFloat);
		
		int aimAway = int.Parse(aiAimAwayFactorArray[aiIndex]);
		float aimAwayFloat = (float)aimAway;
		aimAwayFloat /= 1000;
		statsString2 += ("\n aim away % = " + aimAwayFloat);
												
		int lob = int.Parse(aiLobFactorArray[aiIndex]);
		float lobFloat = (float)lob;
		lobFloat /= 1000;
		statsString2 += ("\n lob % = " + lobFloat);
																		
		int passOrLob = int.Parse(aiPassOrLobArray[aiIndex]);
		float passOrLobFloat = (float)passOrLob;
		passOrLobFloat /= 1000;
		statsString2 += ("\n pass or lob % = " + passOrLobFloat );
																						
		int chipOrTs = int.Parse(aiChipOrTopspinApproachArray[aiIndex]);
		float chipOrTsFloat = (float)chipOrTs;
		chipOrTsFloat /= 1000;
		statsString2 += ("\n chip or ts charge % = " + chipOrTsFloat ); 
																								
		int dsCharge = int.Parse(aiDropshotChargeFactorArray[aiIndex]);
		float dsChargeFloat = (float)dsCharge;
		dsChargeFloat /= 1000;
		statsString2 += ("\n dropshot charge % = " + dsChargeFloat ); 
																														
		int dropVolley = int.Parse(aiDropVolleyFactorArray[aiIndex]);
		float dropVolleyFloat = (float)dropVolley;
		dropVolleyFloat /= 1000;
		statsString2 += ("\n drop volley % = " + dropVolleyFloat ); 
																																
		int playNet = int.Parse(aiPlayNetFactorArray[aiIndex]);
		float playNetFloat = (float)playNet;
		playNetFloat /= 1000;
		statsString2 += ("\n play net % = " + playNetFloat); 
		// The second label holds only these tactical factors; rank and skills are in statsLabel.
		statsLabel2.text = statsString2;

	}
	
	/// <summary>
	/// Attaches a new Racket_AI instance to the current model's wrist. The position and rotation
	/// come from the opponent's racquet data, and the wrist is chosen by the handedness flag that
	/// instanceAI set.
	/// </summary>
	IEnumerator instanceRacquet(){
		
		// The one-frame wait lets the model spawned by instanceAI settle before its wrist bones
		// are searched by tag.
		yield return null;
		
		string[] racquetPosXArray = PlayerPrefsX.GetStringArray("aiRacquetPosX", "empty", 41);
		string[] racquetPosYArray = PlayerPrefsX.GetStringArray("aiRacquetPosY", "empty", 41);
		string[] racquetPosZArray = PlayerPrefsX.GetStringArray("aiRacquetPosZ", "empty", 41);
		string[] racquetAngleXArray = PlayerPrefsX.GetStringArray("aiRacquetAngleX", "empty", 41);
		string[] racquetAngleYArray = PlayerPrefsX.GetStringArray("aiRacquetAngleY", "empty", 41);
		string[] racquetAngleZArray = PlayerPrefsX.GetStringArray("aiRacquetAngleZ", "empty", 41);
		
		Transform rightWristTransform = null;
		Transform leftWristTransform = null;
		
		// Both wrists are looked up even though only one is used. FindWithTag returns null when no
		// active object has the tag, and reading .transform on that null throws.
		rightWristTransform = GameObject.FindWithTag("rightWristAI").transform;
		leftWristTransform = GameObject.FindWithTag("leftWristAI").transform;
		
		// Created at the origin with no rotation; its final pose comes from the parent assignment
		// and the local values below.
		aiRacquet = Instantiate(Resources.Load("Racket_AI"), new Vector3(0,0,0), Quaternion.Euler(0, 0, 0)) as GameObject;
		
		Transform aiRacquetTransform = aiRacquet.transform;
		
		float racquetPositionFactor = 1000;
		
		// Racquet offsets are whole thousandths relative to the wrist. For example, "35" becomes
		// 0.035 units.
		int posX = int.Parse(racquetPosXArray[aiIndex]);
		float posXfloat = (float)posX;
		posXfloat /= racquetPositionFactor;
		
		int posY = int.Parse(racquetPosYArray[aiIndex]);
		float posYfloat = (float)posY;
		posYfloat /= racquetPositionFactor;
		
		int posZ = int.Parse(racquetPosZArray[aiIndex]);
		float posZfloat = (float)posZ;
		posZfloat /= racquetPositionFactor;

		// Racquet angles are whole degrees, used as Euler angles local to the wrist.
		int angleX = int.Parse(racquetAngleXArray[aiIndex]);
		float angleXfloat = (float)angleX;

		int angleY = int.Parse(racquetAngleYArray[aiIndex]);
		float angleYfloat = (float)angleY;

		int angleZ = int.Parse(racquetAngleZArray[aiIndex]);
		float angleZfloat = (float)angleZ;
		
		// Both hands use the same stored offsets and angles; only the parent bone changes with
		// handedness.
		if(isRightHandedAI){
			
			aiRacquetTransform.parent = rightWristTransform;
			aiRacquetTransform.localPosition = new Vector3(posXfloat, posYfloat, posZfloat);
			aiRacquetTransform.localRotation = Quaternion.Euler(angleXfloat, angleYfloat, angleZfloat);
			
		}else{
			
			aiRacquetTransform.parent = leftWristTransform;
			aiRacquetTransform.localPosition = new Vector3(posXfloat, posYfloat, posZfloat);
			aiRacquetTransform.localRotation = Quaternion.Euler(angleXfloat, angleYfloat, angleZfloat);
			
		}
		
	}
	
}
