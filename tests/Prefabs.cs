// What the build's Resources folder holds, for the tests: blank placeholders with just the children
// and components the scripts look up (models with head, wrists and renderers, head props, hair, the
// ball and markers), textures and animator controllers under the names the scripts load.
using UnityEngine;

public static class Prefabs
{
	// A character: the root (tagged Player or AI in a match), an Animator, renderers, head and wrists.
	public static GameObject Character(string name, string rootTag, string side)
	{
		// Every character gets the same four components whatever its name; a null rootTag leaves
		// the tag unset.
		GameObject model = new GameObject(name, typeof(Animator), typeof(AnimatorIKControl), typeof(Rigidbody), typeof(SkinnedMeshRenderer));
		if (rootTag != null) model.tag = rootTag;
		// Any side other than "player" takes the AI suffix: side "ai" yields aiHead, aiHeadWalkIn,
		// leftWristAI and rightWristAI, while "player" yields playerHead, playerHeadWalkIn,
		// leftWrist and rightWrist.
		string suffix = side == "player" ? "" : "AI";
		MatchScene.Child(model, side + "Head");
		MatchScene.Child(model, side + "HeadWalkIn");
		// In the root's local space the wrists sit at x -0.3 and +0.3, both 1.2 up.
		MatchScene.Child(model, "leftWrist" + suffix).transform.localPosition = new Vector3(-0.3f, 1.2f, 0);
		MatchScene.Child(model, "rightWrist" + suffix).transform.localPosition = new Vector3(0.3f, 1.2f, 0);
		// Only player-side models get the extra career-home wrist.
		if (side == "player") MatchScene.Child(model, "wristRightCareerHome");
		// The LOD child carries a manageLOD whose high and low parents both have renderers, so
		// each model has renderers on its root and on both LOD parents.
		GameObject lod = new GameObject("LOD");
		lod.transform.parent = model.transform;
		manageLOD manager = lod.AddComponent<manageLOD>();
		manager.highLOD_parent = new GameObject("high", typeof(SkinnedMeshRenderer));
		manager.lowLOD_parent = new GameObject("low", typeof(SkinnedMeshRenderer));
		// The assignment runs right to left: lowLOD_parent is parented first, and the assigned
		// value, lod.transform, then goes to highLOD_parent too.
		manager.highLOD_parent.transform.parent = manager.lowLOD_parent.transform.parent = lod.transform;
		return MatchScene.Prefab(model);
	}

	static GameObject Hair()
	{
		// Five hairs named hair1 to hair5, each a child of the parent with a hairAccessory that
		// points at its own hair and owns a child cap; index i becomes name and field hair(i+1).
		GameObject parent = new GameObject("hairStuffParent");
		hairControl control = parent.AddComponent<hairControl>();
		GameObject[] hairs = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			hairs[i] = new GameObject("hair" + (i + 1), typeof(MeshRenderer));
			hairs[i].transform.parent = parent.transform;
			hairAccessory accessory = hairs[i].AddComponent<hairAccessory>();
			accessory.myHair = hairs[i];
			accessory.prop1 = new GameObject("cap", typeof(MeshRenderer));
			accessory.prop1.transform.parent = hairs[i].transform;
		}
		control.hair1 = hairs[0]; control.hair2 = hairs[1]; control.hair3 = hairs[2]; control.hair4 = hairs[3]; control.hair5 = hairs[4];
		return MatchScene.Prefab(parent);
	}

	public static void Register()
	{
		Host.Build(RegisterAll);
	}

	static void RegisterAll()
	{
		// Each side registers three models under keys such as playerCharacterGame or
		// aiCharacterMatchup; only the Game model is tagged, Player or AI, while Matchup and
		// Walkin stay untagged.
		foreach (string side in new[] { "player", "ai" })
		{
			string rootTag = side == "player" ? "Player" : "AI";
			Resources.Register(side + "CharacterMatchup", Character(side + "CharacterMatchup", null, side));
			Resources.Register(side + "CharacterGame", Character(side + "CharacterGame", rootTag, side));
			Resources.Register(side + "CharacterWalkin", Character(side + "CharacterWalkin", null, side));
		}
		// All the named models below use player-side children; of them, only the two game models
		// are tagged Player.
		foreach (string name in new[] { "MichaelTshirt_matchUp", "MichaelTank_matchUp" })
			Resources.Register(name, Character(name, null, "player"));
		foreach (string name in new[] { "GarnonoTshirt_singleMat_game", "GarnonoTankTop_singleMat" })
			Resources.Register(name, Character(name, "Player", "player"));
		foreach (string name in new[] { "MichaelTshirt_walkin", "MichaelTank_walkIn", "GarnonoTshirt_walkin", "GarnonoTank_walkIn" })
			Resources.Register(name, Character(name, null, "player"));
		Resources.Register("headProp", MatchScene.Prefab(new GameObject("headProp", typeof(MeshRenderer))));
		// Hair() is called once per key, so the two keys hold separate objects.
		Resources.Register("hairStuffParent", Hair());
		Resources.Register("hairStuffParentNGUI", Hair());
		foreach (string trophy in new[] { "trophyFutures", "trophyChallengers", "trophyPro1", "trophySlams" })
			Resources.Register(trophy, MatchScene.Prefab(new GameObject(trophy, typeof(MeshRenderer))));
		Resources.Register("Racket_AI", MatchScene.Prefab(new GameObject("Racket_AI", typeof(MeshRenderer))));
		// Every texture and controller is named after its own key, so an asset loaded by key
		// carries that key as its name.
		foreach (string texture in new[] { "characterSkin", "characterSkinWhite", "headPropSkin", "headPropSkinWhite", "Skin1_Blue", "Skin1_White", "Short_Blonde_Blue" })
			Resources.Register(texture, new Texture2D { name = texture });
		foreach (string controller in new[] { "preMatchIdle", "preMatchIdleLefty", "playerMovementTwo0", "playerMovementTwo1", "playerMovementTwo2",
			"playerMovementTwo0_lefty", "playerMovementTwo1_lefty", "playerMovementTwo2_lefty", "careerHomeRaiseTrophy", "careerHomeJumpingJack",
			"careerHomeJog", "careerHomeCurls", "careerHomeBenchPress", "gameEnd", "trophyPresent" })
			Resources.Register(controller, new RuntimeAnimatorController { name = controller });
	}
}
