/*
 * Drives a character-creation screen: each pair of increase/decrease button handlers steps one
 * private integer choice up or down with wrap-around, then refreshes the localized labels and
 * whichever visuals that choice affects. The choices share state across methods: skin and shirt
 * color together pick the body texture, while hair style, hair color and shirt color together pick
 * the hair texture, so a color change must refresh both body and hair. Model changes run as
 * coroutines that swap the visible body, move the hair rig and racquet onto it, and retexture a
 * frame later. saveAndExit turns the current choices into texture and flag names, stores them with
 * PlayerPrefs and signals a PlayMaker state machine to leave the screen.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Scene references are set in the Inspector, and all selection state lives in private int fields
/// that start at the defaults below. This class has no startup method, so labels and visuals match
/// those defaults only after the refresh methods have been called.
/// </summary>
[System.Serializable]
public class playerCreatorControl : MonoBehaviour 
{
	//BUILD TOOLS //
	//BUILD TOOLS //
	//BUILD TOOLS //

	//models & visuals
	public GameObject playerTankObject;
	/// <summary>
	/// These are the two body models. updateModel keeps only one active, and updateTexture picks
	/// the renderer by modelType: 1 for this T-shirt object, 2 for the tank object.
	/// </summary>
	public GameObject playerTshirtObject;

	/// <summary>
	/// These parents hold the Animator components. actionAnimations and idleAnimations set
	/// controllers on both, whichever body is showing.
	/// </summary>
	public GameObject playerTankParent;
	public GameObject playerTshirtParent;
	
	/// <summary>
	/// Ranges 1 to 4 through the skin buttons; together with colorType it chooses names such as
	/// Skin2_Red.
	/// </summary>
	private int skinType = 1;
	/// <summary>
	/// 1 shows the T-shirt body and 2 the tank body; the buttons alternate between the two.
	/// </summary>
	private int modelType = 1;
	/// <summary>
	/// Ranges 1 to 5, matching the Blue, Green, Purple, Red and Yellow texture suffixes; it feeds
	/// both the body and the hair texture names.
	/// </summary>
	private int colorType = 1;
	/// <summary>
	/// Ranges 1 to 5 and selects which of hair1 to hair5 is active; it starts at 5, whose textures
	/// are the Cap_ set.
	/// </summary>
	private int hairType = 5;
	/// <summary>
	/// The accessory buttons cycle this between 1 and 2, and updateHair passes it to the active
	/// hair object's hairAccessory component.
	/// </summary>
	private int accessoryType = 2; //2 is cap & chaisadoo
	/// <summary>
	/// Ranges 1 to 3 and selects Blonde, Brown or Black hair texture names; it is ignored when
	/// hairType is 5.
	/// </summary>
	private int hairColorType = 1;
	
	//labels
	public UILocalize skinLabel;
	/// <summary>
	/// Each label gets a key built from its choice number in updateLabels; for example, colorType 3
	/// gives color3.
	/// </summary>
	public UILocalize modelLabel;
	public UILocalize colorLabel;
	public UILocalize hairLabel;
	public UILocalize accessoryLabel;
	public UILocalize hairColorLabel;
	
	//hair & variations
	public GameObject hair1;	
	/// <summary>
	/// Only the hair object whose number equals hairType stays active. updateHair reads a
	/// hairAccessory component from whichever one that is.
	/// </summary>
	public GameObject hair2;
	public GameObject hair3;
	public GameObject hair4;
	public GameObject hair5;

	/// <summary>
	/// This is the root of the hair rig; updateModel reparents it to the head transform of the body
	/// being shown.
	/// </summary>
	public GameObject overallHairParent;
	
	//animation & anims
	public Transform tankDudeHeadTOP;
	/// <summary>
	/// Attach points for the hair rig, one per body.
	/// </summary>
	public Transform tshirtDudeHeadTOP;
	
	/// <summary>
	/// This idle controller is shared by both bodies. The four action controllers are picked by
	/// hand (RH or LH) and grip (1H or 2H).
	/// </summary>
	public RuntimeAnimatorController idleAnimator;
	public RuntimeAnimatorController actionAnimatorRH1H;
	public RuntimeAnimatorController actionAnimatorRH2H;
	public RuntimeAnimatorController actionAnimatorLH1H;
	public RuntimeAnimatorController actionAnimatorLH2H;
	public GameObject racquet;
	/// <summary>
	/// The racquet is parented to one of these wrists. actionAnimations picks one from hand and
	/// model, and updateModel swaps to the matching wrist on the other body.
	/// </summary>
	public Transform tankDudeRightWrist;
	public Transform tankDudeLeftWrist;
	public Transform tshirtDudeRightWrist;
	public Transform tshirtDudeLeftWrist;

	//labels
	public UILocalize rightOrLeftLabel;
	/// <summary>
	/// These show the hand and grip choices through the keys rightOrLeft1/2 and oneOrTwo1/2.
	/// </summary>
	public UILocalize oneOrTwoLabel;
	
	//rightOrLeft
	private int rightHandOrLeft = 1; //1 = right, 2 = left
	/// <summary>
	/// Both hand fields select the action controller; the hand choice also selects the racquet
	/// wrist.
	/// </summary>
	private int oneOrTwoHand = 1; //1 = one, 2 = two
	

	//name and country
	public string playerName;
	/// <summary>
	/// flagSprite shows the sprite name and flagLabel the readable country name for the current
	/// flagIndex.
	/// </summary>
	public UISprite flagSprite;
	public UILabel flagLabel;
	/// <summary>
	/// Ranges 1 to 19. The same index drives updateFlag and getFlagName, so the two tables must
	/// list countries in the same order.
	/// </summary>
	private int flagIndex = 1;
	
	//player creator control
	public PlayMakerFSM playerCreatorFSM;
		
	//OTHER //
	public string hairColorStringForWhite;



	//BUTTON SKIN VARIANCY .. 
	public void increaseSkin()
	{
		// Wraps past the last skin back to the first, so 4 becomes 1. Skin only changes the body
		// texture, so hair is not refreshed.
		skinType ++;
		if(skinType > 4) skinType = 1;
		
		updateLabels();
		updateTexture();
	}
	
	/// <summary>
	/// Steps down with wrap-around, so 1 becomes 4, then refreshes the label and the body texture.
	/// </summary>
	public void decreaseSkin()
	{
		skinType --;
		if(skinType < 1) skinType = 4;
		
		updateLabels();
		updateTexture();
	}


	//LABEL CHANGING .. 
	public void updateLabels()
	{
		//update skin label
		if(skinType == 1)
			skinLabel.key = "skin1";
		else if(skinType == 2)
			skinLabel.key = "skin2";
		else if(skinType == 3)
			skinLabel.key = "skin3";
		else if(skinType == 4)
			skinLabel.key = "skin4";
		// Localize applies the key just set; without it the label would keep showing the previous
		// choice's text.
		skinLabel.Localize();
		
		//update model label
		if(modelType == 1)
			modelLabel.key = "model1";
		else if(modelType == 2)
			modelLabel.key = "model2";
		modelLabel.Localize();
		
		//update color label
		if(colorType == 1)
			colorLabel.key = "color1";
		else if(colorType == 2)
			colorLabel.key = "color2";
		else if(colorType == 3)
			colorLabel.key = "color3";
		else if(colorType == 4)
			colorLabel.key = "color4";
		else if(colorType == 5)
			colorLabel.key = "color5";
		colorLabel.Localize();
		
		//update hair label
		if(hairType == 1)
			hairLabel.key = "hair1";
		else if(hairType == 2)
			hairLabel.key = "hair2";
		else if(hairType == 3)
			hairLabel.key = "hair3";
		else if(hairType == 4)
			hairLabel.key = "hair4";
		else if(hairType == 5)
			hairLabel.key = "hair5";
		hairLabel.Localize();
		
		//update accessory label
		if(accessoryType == 1)
			accessoryLabel.key = "accessory1";
		else if(accessoryType == 2)
			accessoryLabel.key = "accessory2";
		else if(accessoryType == 3)
			accessoryLabel.key = "accessory3";
		else if(accessoryType == 4)
			accessoryLabel.key = "accessory4";
		accessoryLabel.Localize();
		
		//hair color
		if(hairColorType == 1)
			hairColorLabel.key = "hairColor1";
		else if(hairColorType == 2)
			hairColorLabel.key = "hairColor2";
		else if(hairColorType == 3)
			hairColorLabel.key = "hairColor3";
		hairColorLabel.Localize();
		
		//RH & LH
		//rightOrLeft
		if(rightHandOrLeft == 1)
			rightOrLeftLabel.key = "rightOrLeft1";
		else if(rightHandOrLeft == 2)
			rightOrLeftLabel.key = "rightOrLeft2";
		// Hand and grip labels are refreshed here too, so every selector can call this one method
		// after changing any field.
		rightOrLeftLabel.Localize();
		
		//one or two
		if(oneOrTwoHand == 1)
			oneOrTwoLabel.key = "oneOrTwo1";
		else if(oneOrTwoHand == 2)
			oneOrTwoLabel.key = "oneOrTwo2";
		oneOrTwoLabel.Localize();
	}

	//TEXTURE //
	public void updateTexture()
	{
		//our player model
		GameObject theSkinnedObject = null;
		// modelType picks the renderer, and the texture goes only on that body, so when the model
		// changes updateModel must finish first; increaseModel and decreaseModel arrange that
		// order. The loaded result is assigned as is. By contrast, updateHair keeps the old
		// texture when nothing is found.
		if(modelType == 1) theSkinnedObject = playerTshirtObject;
		else if(modelType == 2) theSkinnedObject = playerTankObject;
		
		//our object
		string desiredMatName = getSkinTextureName();
		((Renderer) theSkinnedObject.GetComponent<Renderer>()).material.mainTexture = Resources.Load(desiredMatName) as Texture;
	}

	//MODEL //
	public IEnumerator increaseModel()
	{
		// This runs as a coroutine: calling it without StartCoroutine only builds the iterator and
		// changes nothing. The label updates at once, and the model swap, including its one-frame
		// wait, completes before the new body is textured.
		modelType ++;
		if(modelType > 2) modelType = 1;
		
		updateLabels();
		yield return StartCoroutine(updateModel());
		updateTexture();
	}
	
	/// <summary>
	/// Same as increaseModel but steps down; with two models, both directions alternate between 1
	/// and 2.
	/// </summary>
	public IEnumerator decreaseModel()
	{
		modelType --;
		if(modelType < 1) modelType = 2;
		
		updateLabels();
		yield return StartCoroutine(updateModel());
		updateTexture();
	}	

	//change our model .. 
	public IEnumerator updateModel()
	{
		//set models in place
		if(modelType == 1)
		{			
			// The tank body is hidden before the T-shirt one is shown, so only one body is active.
			playerTankObject.SetActive(false);
			playerTshirtObject.SetActive(true);
			
			// The hair rig is parented to this body's head, and its local transform is zeroed so
			// it sits exactly at the head point at unit scale.
			overallHairParent.transform.parent = tshirtDudeHeadTOP;
			overallHairParent.transform.localScale = new Vector3(1,1,1);
			overallHairParent.transform.localPosition = new Vector3(0,0,0);
			overallHairParent.transform.localEulerAngles = new Vector3(0,0,0);
		}
		else if(modelType == 2)
		{
			// Mirrors the branch above for the tank body, including the same reset of the hair
			// rig's local transform.
			playerTshirtObject.SetActive(false);
			playerTankObject.SetActive(true);
			
			overallHairParent.transform.parent = tankDudeHeadTOP;
			overallHairParent.transform.localScale = new Vector3(1,1,1);
			overallHairParent.transform.localPosition = new Vector3(0,0,0);
			overallHairParent.transform.localEulerAngles = new Vector3(0,0,0);
		}
		//********
		// A racquet on a wrist moves to the same wrist of the model now shown, keeping its offsets.
		Transform wrist = racquet.transform.parent;
		// For example, if the racquet sits on tshirtDudeRightWrist and modelType is now 2, it
		// moves to tankDudeRightWrist. SetParent with false keeps the local position and rotation
		// that actionAnimations set. A racquet under any other parent is left where it is.
		if(wrist == tshirtDudeRightWrist || wrist == tankDudeRightWrist) racquet.transform.SetParent(modelType == 1 ? tshirtDudeRightWrist : tankDudeRightWrist, false);
		else if(wrist == tshirtDudeLeftWrist || wrist == tankDudeLeftWrist) racquet.transform.SetParent(modelType == 1 ? tshirtDudeLeftWrist : tankDudeLeftWrist, false);

		// Waits one frame before returning, so the caller's updateTexture runs on the next frame.
		yield return null;
	}
	
	//COLOR //
	public void increaseColor()
	{
		// Shirt color feeds both the body texture name and the hair texture name, so both visuals
		// are refreshed; 5 wraps to 1.
		colorType ++;
		if(colorType > 5) colorType = 1;
		
		updateLabels();
		updateTexture();
		updateHair();
	}
	
	/// <summary>
	/// 1 wraps to 5, with the same three refreshes as increaseColor.
	/// </summary>
	public void decreaseColor()
	{
		colorType --;
		if(colorType < 1) colorType = 5;
		
		updateLabels();
		updateTexture();
		updateHair();
	}



	
	//HAIR //
	public void increaseHair()
	{
		// Hair style changes only the hair, so the body texture is left alone; 5 wraps to 1.
		hairType ++;
		if(hairType > 5) hairType = 1;
		
		updateLabels();
		updateHair();
	}
	
	/// <summary>
	/// 1 wraps to 5, then only the label and hair are refreshed.
	/// </summary>
	public void decreaseHair()
	{
		hairType --;
		if(hairType < 1) hairType = 5;
		
		updateLabels();
		updateHair();
	}
	
	/// <summary>
	/// Cycles between 1 and 2; updateHair then hands the new value to the active hair object.
	/// </summary>
	public void increaseAccessory()
	{
		accessoryType ++;
		if(accessoryType > 2) accessoryType = 1;
		
		updateLabels();
		updateHair();
	}
	
	public void decreaseAccessory()
	{
		accessoryType --;
		if(accessoryType < 1) accessoryType = 2;
		
		updateLabels();
		updateHair();
	}

	//HAIR ReLATED METHODS//
	public void updateHair()
	{
		//turn off all hair necessities
		hair1.SetActive(false);
		// Every style is hidden first so that exactly one remains visible after the selection
		// below.
		hair2.SetActive(false);
		hair3.SetActive(false);
		hair4.SetActive(false);
		hair5.SetActive(false);
		
		//turn off all hairs, select proper hair
		GameObject hairObject = null;
		// This lookup depends on hairType staying within 1 to 5, which the wrapping in
		// increaseHair and decreaseHair maintains.
		if(hairType == 1) hairObject = hair1;
		else if(hairType == 2) hairObject = hair2;
		else if(hairType == 3) hairObject = hair3;
		else if(hairType == 4) hairObject = hair4;
		else if(hairType == 5) hairObject = hair5;
		hairObject.SetActive(true);
		//********
		
		//update accessory type,,
		hairAccessory haObject = (hairAccessory)hairObject.GetComponent(typeof(hairAccessory));
		// The same component also supplies myHair and prop1, the renderers that are retextured
		// below.
		haObject.updateProp(accessoryType);
		
		//update color type
		Texture desiredMainTexture = null;
		
		// The name is built from hairType, hairColorType and colorType, and the call also
		// refreshes hairColorStringForWhite as a side effect. If the load finds nothing, the
		// current hair materials are left unchanged.
		string nameOfDesiredMainTexture = getHairTextureName();
		desiredMainTexture = (Texture)Resources.Load(nameOfDesiredMainTexture);
		
		//********
		if(desiredMainTexture != null)
		{
			//for offline play model
			if(haObject.myHair != null)
				((Renderer) haObject.myHair.GetComponent<Renderer>()).material.mainTexture = desiredMainTexture;
			
			//for social play model
			((Renderer) haObject.prop1.GetComponent<Renderer>()).material.mainTexture = desiredMainTexture;
		}
	}

	/// <summary>
	/// Ranges 1 to 3 with wrap-around, and only the label and hair are refreshed.
	/// </summary>
	public void increaseHairColor()
	{
		hairColorType ++;
		if(hairColorType > 3) hairColorType = 1;
		
		updateLabels();
		updateHair();
	}
	
	/// <summary>
	/// 1 wraps to 3, then the label and hair are refreshed.
	/// </summary>
	public void decreaseHairColor()
	{
		hairColorType --;
		if(hairColorType < 1) hairColorType = 3;
		
		updateLabels();
		updateHair();
	}
	
	//ANIMATION RELATED THINGS
	public void actionAnimations()
	{
		//TANK GUy
		Animator animatorTank = (Animator)playerTankParent.GetComponent(typeof(Animator));
		// Both bodies get the same controller, so switching models later keeps the chosen
		// animation set. For example, the right hand with a two-handed grip uses
		// actionAnimatorRH2H.
		if(rightHandOrLeft == 1)
		{
			if(oneOrTwoHand == 1) animatorTank.runtimeAnimatorController = actionAnimatorRH1H;
			else if(oneOrTwoHand == 2) animatorTank.runtimeAnimatorController = actionAnimatorRH2H;
		}
		else if(rightHandOrLeft == 2)
		if(oneOrTwoHand == 1) animatorTank.runtimeAnimatorController = actionAnimatorLH1H;
		else if(oneOrTwoHand == 2) animatorTank.runtimeAnimatorController = actionAnimatorLH2H;
		
		//TSHIRT guy
		Animator animatorTshirt = (Animator)playerTshirtParent.GetComponent(typeof(Animator));
		// Same hand and grip selection, applied to the T-shirt body's Animator.
		if(rightHandOrLeft == 1)
		{
			if(oneOrTwoHand == 1) animatorTshirt.runtimeAnimatorController = actionAnimatorRH1H;
			else if(oneOrTwoHand == 2) animatorTshirt.runtimeAnimatorController = actionAnimatorRH2H;
		}
		else if(rightHandOrLeft == 2)
		if(oneOrTwoHand == 1) animatorTshirt.runtimeAnimatorController = actionAnimatorLH1H;
		else if(oneOrTwoHand == 2) animatorTshirt.runtimeAnimatorController = actionAnimatorLH2H;
		
		//racquet wrist position
		if(rightHandOrLeft == 1)
		{
			// The racquet goes to the right wrist of the visible body with a fixed local offset
			// and rotation; both bodies share the same right-hand values.
			if(modelType == 1)
			{
				//right hand, tshirt
				racquet.transform.parent = tshirtDudeRightWrist;
				racquet.transform.localPosition = new Vector3(-0.01111173f,-0.05193311f,0.01447231f);
				racquet.transform.localEulerAngles = new Vector3(288.0959f,140.8834f,199.9177f);
			}
			else if(modelType == 2)
			{
				//right hand, tank tpp
				racquet.transform.parent = tankDudeRightWrist;
				racquet.transform.localPosition = new Vector3(-0.01111173f,-0.05193311f,0.01447231f);
				racquet.transform.localEulerAngles = new Vector3(288.0959f,140.8834f,199.9177f);
			}
		}
		else if(rightHandOrLeft == 2)
		if(modelType == 1)
		{
			//Left hand, tshirt
			racquet.transform.parent = tshirtDudeLeftWrist;
			// Left-hand placement uses its own offset and rotation, again shared by both bodies.
			racquet.transform.localPosition = new Vector3(0.01108122f,-0.04445047f,0.04253265f);
			racquet.transform.localEulerAngles = new Vector3(-77.27258f,578.2184f,-196.8407f);
		}
		else if(modelType == 2)
		{
			//left hand, tank tpp
			racquet.transform.parent = tankDudeLeftWrist;
			racquet.transform.localPosition = new Vector3(0.01108122f,-0.04445047f,0.04253265f);
			racquet.transform.localEulerAngles = new Vector3(-77.27258f,578.2184f,-196.8407f);
		}
	}
	
	/// <summary>
	/// Puts both bodies back on the shared idle controller; the racquet's parent and placement are
	/// not touched.
	/// </summary>
	public void idleAnimations()
	{
		//TANK Guy
		Animator animatorTank = (Animator)playerTankParent.GetComponent(typeof(Animator));
		animatorTank.runtimeAnimatorController = idleAnimator;
		
		//TSHIRT Guy
		Animator animatorTshirt = (Animator)playerTshirtParent.GetComponent(typeof(Animator));
		animatorTshirt.runtimeAnimatorController = idleAnimator;
	}

	//HAND //
	public void increaseHand()
	{
		// The hand choice changes the controller and the racquet wrist, so actionAnimations is
		// called instead of the texture or hair refreshes; 2 wraps to 1.
		rightHandOrLeft ++;
		if(rightHandOrLeft > 2) rightHandOrLeft = 1;
		
		updateLabels();
		actionAnimations();
	}
	
	/// <summary>
	/// 1 wraps to 2, then the label, controller and racquet are refreshed.
	/// </summary>
	public void decreaseHand()
	{
		rightHandOrLeft --;
		if(rightHandOrLeft < 1) rightHandOrLeft = 2;
		
		updateLabels();
		actionAnimations();
	}
	
	//BACKHAND //
	public void increaseBackhand()
	{
		// The grip choice only changes which controller is chosen, but actionAnimations also
		// re-places the racquet on the current wrist.
		oneOrTwoHand ++;
		if(oneOrTwoHand > 2) oneOrTwoHand = 1;
		
		updateLabels();
		actionAnimations();
	}
	
	/// <summary>
	/// 1 wraps to 2, with the same refreshes as increaseBackhand.
	/// </summary>
	public void decreaseBackhand()
	{
		oneOrTwoHand --;
		if(oneOrTwoHand < 1) oneOrTwoHand = 2;
		
		updateLabels();
		actionAnimations();
	}
	
	//FLAG //
	public void increaseFlag()
	{
		// 19 wraps to 1. The flag uses plain sprite and text, not a localized key, so updateLabels
		// is not needed.
		flagIndex ++;
		if(flagIndex > 19) flagIndex = 1;
		
		updateFlag();
	}
	
	/// <summary>
	/// 1 wraps to 19.
	/// </summary>
	public void decreaseFlag()
	{
		flagIndex --;
		if(flagIndex < 1) flagIndex = 19;
		
		updateFlag();
	}
	
	/// <summary>
	/// Sprite names and display texts differ in spelling and case; for example, index 7 shows
	/// sprite french with text France. The sprite name, not the text, is what getFlagName returns
	/// for saving.
	/// </summary>
	public void updateFlag()
	{
		//sprite and label text
		if(flagIndex == 1)
		{
			flagSprite.spriteName = "USA".ToString();
			flagLabel.text = "USA".ToString();
		}
		else if(flagIndex == 2)
		{
			flagSprite.spriteName = "argentina".ToString();
			flagLabel.text = "Argentina".ToString();
		}
		else if(flagIndex == 3)
		{
			flagSprite.spriteName = "Australia".ToString();
			flagLabel.text = "Australia".ToString();
		}
		else if(flagIndex == 4)
		{
			flagSprite.spriteName = "canada".ToString();
			flagLabel.text = "Canada".ToString();
		}
		else if(flagIndex == 5)
		{
			flagSprite.spriteName = "china".ToString();
			flagLabel.text = "China".ToString();
		}
		else if(flagIndex == 6)
		{
			flagSprite.spriteName = "czech".ToString();
			flagLabel.text = "Czech Republic".ToString();
		}
		else if(flagIndex == 7)
		{
			flagSprite.spriteName = "french".ToString();
			flagLabel.text = "France".ToString();
		}
		else if(flagIndex == 8)
		{
			flagSprite.spriteName = "german".ToString();
			flagLabel.text = "Germany".ToString();
		}
		else if(flagIndex == 9)
		{
			flagSprite.spriteName = "india".ToString();
			flagLabel.text = "India".ToString();
		}
		else if(flagIndex == 10)
		{
			flagSprite.spriteName = "italy".ToString();
			flagLabel.text = "Italy".ToString();
		}
		else if(flagIndex == 11)
		{
			flagSprite.spriteName = "japan".ToString();
			flagLabel.text = "Japan".ToString();
		}
		else if(flagIndex == 12)
		{
			flagSprite.spriteName = "monaco".ToString();
			flagLabel.text = "Monaco".ToString();
		}
		else if(flagIndex == 13)
		{
			flagSprite.spriteName = "russia".ToString();
			flagLabel.text = "Russia".ToString();
		}
		else if(flagIndex == 14)
		{
			flagSprite.spriteName = "serbia".ToString();
			flagLabel.text = "Serbia".ToString();
		}
		else if(flagIndex == 15)
		{
			flagSprite.spriteName = "southKorea".ToString();
			flagLabel.text = "South Korea".ToString();
		}
		else if(flagIndex == 16)
		{
			flagSprite.spriteName = "spain".ToString();
			flagLabel.text = "Spain".ToString();
		}
		else if(flagIndex == 17)
		{
			flagSprite.spriteName = "switzerland".ToString();
			flagLabel.text = "Switzerland".ToString();
		}
		else if(flagIndex == 18)
		{
			flagSprite.spriteName = "UAE".ToString();
			flagLabel.text = "UAE".ToString();
		}
		else if(flagIndex == 19)
		{
			flagSprite.spriteName = "UK".ToString();
			flagLabel.text = "UK".ToString();
		}
	}

	
	//getter-methods .. 
	public string getSkinTextureName()
	{
		//set skin
		string desiredSkinName = null;
		
		//ST skin type options
		if(skinType == 1)
		{
			//1 color options
			if(colorType == 1)
				desiredSkinName = "Skin1_Blue".ToString();
			else if(colorType == 2)
				desiredSkinName = "Skin1_Green".ToString();
			else if(colorType == 3)
				desiredSkinName = "Skin1_Purple".ToString();
			else if(colorType == 4)
				desiredSkinName = "Skin1_Red".ToString();
			else if(colorType == 5)
				desiredSkinName = "Skin1_Yellow".ToString();
		}
		else if(skinType == 2)
		{
			//2 color options
			if(colorType == 1)
				desiredSkinName = "Skin2_Blue".ToString();
			else if(colorType == 2)
				desiredSkinName = "Skin2_Green".ToString();
			else if(colorType == 3)
				desiredSkinName = "Skin2_Purple".ToString();
			else if(colorType == 4)
				desiredSkinName = "Skin2_Red".ToString();
			else if(colorType == 5)
				desiredSkinName = "Skin2_Yellow".ToString();
		}		
		else if(skinType == 3)
		{
			//3 color options
			if(colorType == 1)
				desiredSkinName = "Skin3_Blue".ToString();
			else if(colorType == 2)
				desiredSkinName = "Skin3_Green".ToString();
			else if(colorType == 3)
				desiredSkinName = "Skin3_Purple".ToString();
			else if(colorType == 4)
				desiredSkinName = "Skin3_Red".ToString();
			else if(colorType == 5)
				desiredSkinName = "Skin3_Yellow".ToString();
		}
		else if(skinType == 4)
		//4 skin color options
		if(colorType == 1)	
			desiredSkinName = "Skin4_Blue".ToString();
		else if(colorType == 2)
			desiredSkinName = "Skin4_Green".ToString();
		else if(colorType == 3)
			desiredSkinName = "Skin4_Purple".ToString();
		else if(colorType == 4)
			desiredSkinName = "Skin4_Red".ToString();
		else if(colorType == 5)
			desiredSkinName = "Skin4_Yellow".ToString();
		
		// Combines skinType and colorType; for example, skinType 3 with colorType 4 gives
		// Skin3_Red. If either value is outside its range, the result is null.
		return desiredSkinName;
	}

	//get hair name
	public string getHairTextureName()
	{
		//set the hair texture name
		string desiredHairMatName = null;
		
		//hair type options
		if(hairType == 1 || hairType == 2)
		{
			//BLONDE ("short hair") ..
			if(hairColorType == 1)
			{
				// Hair types 1 and 2 share the Short textures. For example, hairType 2 with
				// hairColorType 3 and colorType 1 gives Short_Black_Blue and sets
				// hairColorStringForWhite to Short_Black_White.
				if(colorType == 1)
					desiredHairMatName = "Short_Blonde_Blue".ToString();
				else if(colorType == 2)
					desiredHairMatName = "Short_Blonde_Green".ToString();
				else if(colorType == 3)
					desiredHairMatName = "Short_Blonde_Purple".ToString();
				else if(colorType == 4)
					desiredHairMatName = "Short_Blonde_Red".ToString();
				else if(colorType == 5)
					desiredHairMatName = "Short_Blonde_Yellow".ToString();
				
				//for white/gold hairM
				hairColorStringForWhite = "Short_Blonde_White".ToString();
			}
			//BROWN ("short hair") ..
			else if(hairColorType == 2)
			{
				if(colorType == 1)
					desiredHairMatName = "Short_Brown_Blue".ToString();
				else if(colorType == 2)
					desiredHairMatName = "Short_Brown_Green".ToString();
				else if(colorType == 3)
					desiredHairMatName = "Short_Brown_Purple".ToString();
				else if(colorType == 4)
					desiredHairMatName = "Short_Brown_Red".ToString();
				else if(colorType == 5)
					desiredHairMatName = "Short_Brown_Yellow".ToString();
				
				//for white/gold hairM
				hairColorStringForWhite = "Short_Brown_White".ToString();
			}
			//BLACK ("short hair") ..
			else if(hairColorType == 3)
			{
				if(colorType == 1)
					desiredHairMatName = "Short_Black_Blue".ToString();
				else if(colorType == 2)
					desiredHairMatName = "Short_Black_Green".ToString();
				else if(colorType == 3)
					desiredHairMatName = "Short_Black_Purple".ToString();
				else if(colorType == 4)
					desiredHairMatName = "Short_Black_Red".ToString();
				else if(colorType == 5)
					desiredHairMatName = "Short_Black_Yellow".ToString();
				
				//for white/gold hairM
				hairColorStringForWhite = "Short_Black_White".ToString();
			}
		}
		else if(hairType == 3)
		{
			//BLONDE (whoremone hair) ..
			if(hairColorType == 1)
			{
				// Hair type 3 uses the Long set; for example, hairColorType 1 with colorType 5
				// gives Long_Blonde_Yellow.
				if(colorType == 1)
					desiredHairMatName = "Long_Blonde_Blue".ToString();
				else if(colorType == 2)
					desiredHairMatName = "Long_Blonde_Green".ToString();
				else if(colorType == 3)
					desiredHairMatName = "Long_Blonde_Purple".ToString();
				else if(colorType == 4)
					desiredHairMatName = "Long_Blonde_Red".ToString();
				else if(colorType == 5)
					desiredHairMatName = "Long_Blonde_Yellow".ToString();
				
				//for white/gold hairM
				hairColorStringForWhite = "Long_Blonde_White".ToString();
			}
			//BROWN (whoremone hair) ..
			else if(hairColorType == 2)
			{
				if(colorType == 1)
					desiredHairMatName = "Long_Brown_Blue".ToString();
				else if(colorType == 2)
					desiredHairMatName = "Long_Brown_Green".ToString();
				else if(colorType == 3)
					desiredHairMatName = "Long_Brown_Purple".ToString();
				else if(colorType == 4)
					desiredHairMatName = "Long_Brown_Red".ToString();
				else if(colorType == 5)
					desiredHairMatName = "Long_Brown_Yellow".ToString();
				
				//for white/gold hairM
				hairColorStringForWhite = "Long_Brown_White".ToString();
			}
			//BLACK (whoremone hair) ..
			else if(hairColorType == 3)
			{
				if(colorType == 1)
					desiredHairMatName = "Long_Black_Blue".ToString();
				else if(colorType == 2)
					desiredHairMatName = "Long_Black_Green".ToString();
				else if(colorType == 3)
					desiredHairMatName = "Long_Black_Purple".ToString();
				else if(colorType == 4)
					desiredHairMatName = "Long_Black_Red".ToString();
				else if(colorType == 5)
					desiredHairMatName = "Long_Black_Yellow".ToString();

				//for white/gold hairM
				hairColorStringForWhite = "Long_Black_White".ToString();
			}
		}
		else if(hairType == 4)
		{
			//BLONDE (ugly hair) ..
			if(hairColorType == 1)
			{
				// Hair type 4 uses the Ugly set with the same hair color and shirt color rules as
				// the other styles.
				if(colorType == 1)
					desiredHairMatName = "Ugly_Blonde_Blue".ToString();
				else if(colorType == 2)
					desiredHairMatName = "Ugly_Blonde_Green".ToString();
				else if(colorType == 3)
					desiredHairMatName = "Ugly_Blonde_Purple".ToString();
				else if(colorType == 4)
					desiredHairMatName = "Ugly_Blonde_Red".ToString();
				else if(colorType == 5)
					desiredHairMatName = "Ugly_Blonde_Yellow".ToString();
				
				//for white/gold hairM
				hairColorStringForWhite = "Ugly_Blonde_White".ToString();
			}
			//BROWN (ugly hair) ..
			else if(hairColorType == 2)
			{
				if(colorType == 1)
					desiredHairMatName = "Ugly_Brown_Blue".ToString();
				else if(colorType == 2)
					desiredHairMatName = "Ugly_Brown_Green".ToString();
				else if(colorType == 3)
					desiredHairMatName = "Ugly_Brown_Purple".ToString();
				else if(colorType == 4)
					desiredHairMatName = "Ugly_Brown_Red".ToString();
				else if(colorType == 5)
					desiredHairMatName = "Ugly_Brown_Yellow".ToString();
				
				//for white/gold hairM
				hairColorStringForWhite = "Ugly_Brown_White".ToString();
			}
			//BLACK (ugly hair) ..
			else if(hairColorType == 3)
			{
				if(colorType == 1)
					desiredHairMatName = "Ugly_Black_Blue".ToString();
				else if(colorType == 2)
					desiredHairMatName = "Ugly_Black_Green".ToString();
				else if(colorType == 3)
					desiredHairMatName = "Ugly_Black_Purple".ToString();
				else if(colorType == 4)
					desiredHairMatName = "Ugly_Black_Red".ToString();
				else if(colorType == 5)
					desiredHairMatName = "Ugly_Black_Yellow".ToString();
				
				//for white/gold hairM
				hairColorStringForWhite = "Ugly_Black_White".ToString();
			}
		}
		else if(hairType == 5)
		{
			//CAP ..
			if(colorType == 1)
				desiredHairMatName = "Cap_Blue".ToString();
			else if(colorType == 2)
				desiredHairMatName = "Cap_Green".ToString();
			else if(colorType == 3)
				desiredHairMatName = "Cap_Purple".ToString();
			else if(colorType == 4)
				desiredHairMatName = "Cap_Red".ToString();
			else if(colorType == 5)
				desiredHairMatName = "Cap_Yellow".ToString();
			
			//for white/gold hairM
			hairColorStringForWhite = "Cap_White".ToString();
		}
		
		// Cap textures ignore hairColorType, so colorType 2 gives Cap_Green with the white name
		// Cap_White. The white name is stored in a field rather than returned, so callers that
		// need it must call this method first.
		return desiredHairMatName;
	}

	//get flag name
	public string getFlagName()
	{
		//flagIndex name
		string desiredFlag = null;

		// Returns only the sprite name, matching the spriteName values in updateFlag; for example,
		// index 16 gives spain.
		if(flagIndex == 1) desiredFlag = "USA".ToString();
		else if(flagIndex == 2) desiredFlag = "argentina".ToString();
		else if(flagIndex == 3) desiredFlag = "Australia".ToString();
		else if(flagIndex == 4) desiredFlag = "canada".ToString();
		else if(flagIndex == 5) desiredFlag = "china".ToString();
		else if(flagIndex == 6) desiredFlag = "czech".ToString();
		else if(flagIndex == 7) desiredFlag = "french".ToString();
		else if(flagIndex == 8) desiredFlag = "german".ToString();
		else if(flagIndex == 9) desiredFlag = "india".ToString();
		else if(flagIndex == 10) desiredFlag = "italy".ToString();
		else if(flagIndex == 11) desiredFlag = "japan".ToString();
		else if(flagIndex == 12) desiredFlag = "monaco".ToString();
		else if(flagIndex == 13) desiredFlag = "russia".ToString();
		else if(flagIndex == 14) desiredFlag = "serbia".ToString();
		else if(flagIndex == 15) desiredFlag = "southKorea".ToString();
		else if(flagIndex == 16) desiredFlag = "spain".ToString();
		else if(flagIndex == 17) desiredFlag = "switzerland".ToString();
		else if(flagIndex == 18) desiredFlag = "UAE".ToString();
		else if(flagIndex == 19) desiredFlag = "UK".ToString();
		
		return desiredFlag;
	}
	
	
	//SAVE AND EXIT .. 
	public void saveAndExit ()
	{
		//TEXTURE stuff .. 
		string skinTextureName = getSkinTextureName();
		// The White variant of the chosen skin is stored alongside the colored one; for example,
		// skinType 2 saves Skin2_White whatever colorType is.
		if(skinType == 1) PlayerPrefs.SetString("player1skin_white","Skin1_White"); //skin white
		else if(skinType == 2) PlayerPrefs.SetString("player1skin_white","Skin2_White"); //skin white
		else if(skinType == 3) PlayerPrefs.SetString("player1skin_white","Skin3_White"); //skin white
		else if(skinType == 4) PlayerPrefs.SetString("player1skin_white","Skin4_White"); //skin white
		//********
		string hairTextureName = getHairTextureName();
		// This line depends on getHairTextureName running just before it, because that call sets
		// hairColorStringForWhite to match the current hair style and color.
		PlayerPrefs.SetString("player1hairColor_white",hairColorStringForWhite); //hair white
		//********
		string flagName = getFlagName();
		//********
		
		//set variables normally done in other scripts .. 
		PlayerPrefs.SetString("player1skin",skinTextureName);
		// Model, hair and accessory are saved as raw numbers, while skin and hair color are saved
		// as resource texture names.
		PlayerPrefs.SetInt("player1model",modelType);
		PlayerPrefs.SetInt("player1hair",hairType);
		PlayerPrefs.SetInt("player1accessory",accessoryType);
		PlayerPrefs.SetString("player1hairColor",hairTextureName);

		// Hand and grip are saved with the same 1 and 2 encoding that the fields use.
		PlayerPrefs.SetInt("player1RightOrLeft",rightHandOrLeft);
		PlayerPrefs.SetInt("player1OneOrTwoHand",oneOrTwoHand);

		
		//player name
		PlayerPrefs.SetString("player1name",playerName);
		//********
		
		//player flag
		PlayerPrefs.SetString("player1flag",flagName);
		//******** 
		
		//*******
		PlayerPrefs.SetInt("player1createdYet",22222);
		//*********
		
		//save  changes
		PlayerPrefs.Save();
		//********
		
		//exit normally after 
		playerCreatorFSM.Fsm.Event("exitNow");

	}
}
