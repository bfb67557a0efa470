// Job 10: the player creator's arrows and saveAndExit, with hairControl and hairAccessory.
using UnityEngine;
using Xunit;

public class PlayerCreatorTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so Engine.Fresh runs before each one.
	/// </summary>
	public PlayerCreatorTests() { Engine.Fresh(); }

	/// <summary>
	/// Builds one hair slot: a rendered object whose hairAccessory points myHair back at the hair
	/// itself and holds a child cap as prop1, which the accessory arrow is later checked against.
	/// </summary>
	static GameObject Hair(string name)
	{
		GameObject hair = new GameObject(name, typeof(MeshRenderer));
		hairAccessory accessory = hair.AddComponent<hairAccessory>();
		accessory.myHair = hair;
		accessory.prop1 = new GameObject(name + "Cap", typeof(MeshRenderer));
		accessory.prop1.transform.parent = hair.transform;
		return hair;
	}

	// The creator screen: both bodies, five hairs with their accessories, labels and the FSM.
	static playerCreatorControl Creator()
	{
		// The creator is declared outside the lambda so the scene callback can hand the built
		// component back; the fields after Engine.Scene are set once that callback has run.
		playerCreatorControl creator = null;
		Engine.Scene(() =>
		{
			creator = new GameObject("PlayerCreator").AddComponent<playerCreatorControl>();
			creator.playerTshirtObject = new GameObject("Tshirt", typeof(SkinnedMeshRenderer));
			creator.playerTankObject = new GameObject("Tank", typeof(SkinnedMeshRenderer));
			creator.hair1 = Hair("hair1"); creator.hair2 = Hair("hair2"); creator.hair3 = Hair("hair3");
			creator.hair4 = Hair("hair4"); creator.hair5 = Hair("hair5");
			creator.playerTankParent = new GameObject("TankParent", typeof(Animator));
			creator.playerTshirtParent = new GameObject("TshirtParent", typeof(Animator));
			MatchScene.Wire(creator);
		});
		creator.playerName = "Ann";
		// A fresh controller instance, so the increaseHand assertion can match this exact object
		// on the tank Animator.
		creator.actionAnimatorLH1H = new RuntimeAnimatorController();
		// Each texture is one an assertion expects by name: Skin1_Green after increaseColor,
		// Short_Blonde_Green after increaseHair and Skin2_Green as the saved player1skin after
		// increaseSkin.
		foreach (string texture in new[] { "Skin1_Green", "Short_Blonde_Green", "Skin2_Green" })
			Resources.Register(texture, new Texture2D { name = texture });
		return creator;
	}

	[Fact]
	public void Player_creator_arrows_cycle_the_options_and_saveAndExit_writes_player1()
	{
		playerCreatorControl creator = Creator();
		creator.SendMessage("increaseColor");
		Assert.Equal("color2", creator.colorLabel.key);
		Assert.Equal("Skin1_Green", creator.playerTshirtObject.GetComponent<Renderer>().material.mainTexture.name);
		creator.SendMessage("increaseHair");
		Assert.True(creator.hair1.activeSelf);
		Assert.False(creator.hair5.activeSelf);
		Assert.Equal("Short_Blonde_Green", creator.hair1.GetComponent<Renderer>().material.mainTexture.name);
		creator.SendMessage("increaseAccessory");
		Assert.True(creator.hair1.GetComponent<hairAccessory>().prop1.activeSelf);
		creator.SendMessage("increaseModel");
		Host.Frame();
		Assert.False(creator.playerTshirtObject.activeSelf);
		Assert.Equal(creator.tankDudeHeadTOP, creator.overallHairParent.transform.parent);
		// This single increaseHand step is also what saveAndExit later writes as
		// player1RightOrLeft 2.
		creator.SendMessage("increaseHand");
		Assert.Equal(creator.actionAnimatorLH1H, creator.playerTankParent.GetComponent<Animator>().runtimeAnimatorController);
		Assert.Equal(creator.tankDudeLeftWrist, creator.racquet.transform.parent);
		// The racquet goes with the model shown.
		creator.SendMessage("decreaseModel");
		Host.Frame();
		Assert.Same(creator.tshirtDudeLeftWrist, creator.racquet.transform.parent);
		// Switching back to the tank leaves model 2 as the saved value; like each model switch
		// here, it is followed by a frame.
		creator.SendMessage("increaseModel");
		Host.Frame();
		creator.SendMessage("decreaseFlag");
		creator.SendMessage("increaseSkin");
		// One hair step gives player1hair 1 and one accessory step gives player1accessory 1; the
		// flag key is read from flagSprite, so whatever decreaseFlag chose is what must be saved.
		creator.SendMessage("saveAndExit");

		Assert.Equal("Skin2_Green", PlayerPrefs.GetString("player1skin"));
		// The expected white name is the chosen skin's name with _Green replaced by _White.
		Assert.Equal("Skin2_White", PlayerPrefs.GetString("player1skin_white"));
		Assert.Equal(2, PlayerPrefs.GetInt("player1model"));
		Assert.Equal(1, PlayerPrefs.GetInt("player1hair"));
		Assert.Equal(1, PlayerPrefs.GetInt("player1accessory"));
		Assert.Equal(2, PlayerPrefs.GetInt("player1RightOrLeft"));
		Assert.Equal("Ann", PlayerPrefs.GetString("player1name"));
		Assert.Equal(creator.flagSprite.spriteName, PlayerPrefs.GetString("player1flag"));
		Assert.NotEqual("", PlayerPrefs.GetString("player1hairColor_white"));
		Assert.Equal(22222, PlayerPrefs.GetInt("player1createdYet"));
		Assert.Equal(new[] { "exitNow" }, creator.playerCreatorFSM.events);
		Engine.NoErrors();

		// A standalone hairControl, wired apart from the creator: enableHair(3) must make hair3
		// the active hair and hide hair1.
		hairControl hair = new GameObject("HairStuff").AddComponent<hairControl>();
		MatchScene.Wire(hair);
		hair.enableHair(3);
		Assert.Equal(hair.hair3, hair.activeHair);
		Assert.False(hair.hair1.activeSelf);
	}
}
