// What a match scene and its prefabs hold, for the tests: the tagged objects that matchControlScript,
// AssetController and the controllers look up, the court lines, the net, both players, and the
// prefabs that Resources.Load asks for, as blank placeholders with the children and components the
// scripts read. Inspector references that a scene would set are wired to plain objects.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class MatchScene
{
	/// <summary>
	/// Layer index given to the net object; Build turns it into the match's mask as 1 &lt;&lt; 8,
	/// which is 256, so only the net's layer bit is set.
	/// </summary>
	public const int NetLayer = 8;

	/// <summary>
	/// Creates an object whose name and tag are both the given tag, with the listed components
	/// added at construction, so a lookup by either name or tag finds it.
	/// </summary>
	public static GameObject Tagged(string tag, params Type[] components)
	{
		GameObject go = new GameObject(tag, components);
		go.tag = tag;
		return go;
	}

	/// <summary>
	/// Same as Tagged, then puts the new object under the parent's transform; Model relies on this
	/// so the wrists and head sit under the player model.
	/// </summary>
	public static GameObject Child(GameObject parent, string tag, params Type[] components)
	{
		GameObject go = Tagged(tag, components);
		go.transform.parent = parent.transform;
		return go;
	}

	// The inspector: every reference a component leaves empty gets a plain object of its own, but the
	// ball, which the game hands on itself.
	public static T Wire<T>(T component) where T : Component
	{
		// Only public instance fields are visited, and a field already holding a Unity object is
		// kept; fields of any other type, such as numbers or arrays, match no branch below and
		// stay as they are.
		foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(component) as UnityEngine.Object != null || f.Name == "tennisBall") continue;
			Type t = f.FieldType;
			if (t == typeof(GameObject)) f.SetValue(component, new GameObject(f.Name));
			else if (t == typeof(Transform)) f.SetValue(component, new GameObject(f.Name).transform);
			else if (typeof(Component).IsAssignableFrom(t) && t.Assembly != typeof(matchControlScript).Assembly)
			{
				GameObject go = new GameObject(f.Name);
				if (t == typeof(UILocalize)) go.AddComponent<UILabel>();
				f.SetValue(component, go.AddComponent(t));
			}
		}
		return component;
	}

	/// <summary>
	/// A court line at (x, 0, z), thinned to 0.05 along x; for example, alleyLinePosX sits at x
	/// 4.115.
	/// </summary>
	static GameObject Line(string tag, float x, float z)
	{
		GameObject line = Tagged(tag);
		line.transform.localPosition = new Vector3(x, 0, z);
		line.transform.localScale = new Vector3(0.05f, 1, 1);
		return line;
	}

	// A player's model: Animator, IK, wrists, head and racquet.
	static GameObject Model(string tag, string suffix)
	{
		// The suffix picks the child tags: "" gives leftWrist, rightWrist and playerHead, while
		// "AI" gives leftWristAI, rightWristAI and aiHead; the wrists sit 0.3 either side of
		// centre at height 1.2.
		GameObject model = Tagged(tag, typeof(Animator), typeof(AnimatorIKControl), typeof(Rigidbody));
		Child(model, "leftWrist" + suffix).transform.localPosition = new Vector3(-0.3f, 1.2f, 0);
		Child(model, "rightWrist" + suffix).transform.localPosition = new Vector3(0.3f, 1.2f, 0);
		Child(model, suffix == "" ? "playerHead" : "aiHead");
		return model;
	}

	public static GameObject Ball()
	{
		GameObject ball = Tagged("tennisBall", typeof(Rigidbody), typeof(ConstantForce), typeof(SphereCollider), typeof(MeshRenderer), typeof(ballBounce));
		ball.name = "Tennis_Ball";
		return ball;
	}

	// The match scene with matchIndex as the prefs give it; Awake and Start run in the first frame.
	public static matchControlScript Build() { return Build(true); }

	/// <summary>
	/// With withPlayers false no player models are made, so the asset controller's instancing has
	/// to supply them, as MatchTests.SetUp does. Every object is made inside the Host.Build
	/// callback, which also catches the match reference; the reference is returned after one
	/// Host.Frame.
	/// </summary>
	public static matchControlScript Build(bool withPlayers)
	{
		matchControlScript match = null;
		Host.Build(() =>
		{
			Resources.Register("Tennis_Ball", Prefab(Ball()));
			Resources.Register("Tennis_Ball_Bigger", Prefab(Ball()));
			foreach (string name in new[] { "ballMarkerPS", "skidMarkPS", "powerMeterPS" }) Resources.Register(name, Prefab(new GameObject(name, typeof(ParticleSystem))));

			GameObject camera = Tagged("MainCamera", typeof(Camera), typeof(AudioListener));
			Wire(camera.AddComponent<smoothCameraFollow>());
			Wire(Tagged("assetControl", typeof(PlayMakerFSM)).AddComponent<assetController>());
			foreach (string tag in new[] { "audioHits", "cheeringAudio", "pressTiming" }) Tagged(tag, typeof(PlayMakerFSM));
			Wire(Tagged("chairUmp", typeof(PlayMakerFSM)).AddComponent<chairUmpire>());
			Tagged("playerLight", typeof(Light));
			foreach (string tag in new[] { "containerDeuce0", "containerAd0", "containerDeuce1", "containerAd1", "joystickControls", "pauseScreen",
				"gameScreen", "messageUI", "joystickDummy", "runTarget", "playerForward", "aiForward", "aiRunTarget", "aiHitTarget", "playerHitTarget",
				"lookAtMe", "playerHitCollider", "aiHitCollider" })
				Tagged(tag);
			foreach (string tag in new[] { "debug1", "debug2", "debug3" }) Tagged(tag, typeof(GUIText));
			Line("alleyLinePosX", 4.115f, 0); Line("alleyLineNegX", -4.115f, 0);
			Line("baseLinePosZ", 0, 11.885f); Line("baseLineNegZ", 0, -11.885f);
			Line("serveLinePosZ", 0, 6.4f); Line("serveLineNegZ", 0, -6.4f);
			Line("serveLineCenter", 0, 0);
			// The net is untagged and found by its layer. Its box is 1.07 high and centred at y
			// 0.535, half that height, so its bottom rests at y 0; it spans x from -6.4 to 6.4
			// across the z 0 plane.
			GameObject net = new GameObject("net", typeof(BoxCollider));
			net.layer = NetLayer;
			net.GetComponent<BoxCollider>().size = new Vector3(12.8f, 1.07f, 0.1f);
			net.transform.position = new Vector3(0, 0.535f, 0);
			Tagged("netCord1"); Tagged("netCord2");

			Tagged("playerRacquet", typeof(FS_ShadowSimple), typeof(MeshRenderer));
			Tagged("aiRacquet", typeof(MeshRenderer));
			if (withPlayers)
			{
				// The player and the AI stand at z -12 and z 12, just behind the baselines at plus
				// and minus 11.885.
				Model("Player", "").transform.position = new Vector3(0, 0, -12);
				Model("AI", "AI").transform.position = new Vector3(0, 0, 12);
			}

			match = Wire(Tagged("matchController").AddComponent<matchControlScript>());
			match.layerMaskNet = 1 << NetLayer;
			// Forty entries falling by 25 each: index 0 is 1000, index 1 is 975 and index 39 is
			// 25.
			match.playerLevelArray = Enumerable.Range(0, 40).Select(level => 1000 - 25 * level).ToArray();
			foreach (GameObject debug in new[] { match.debugOnScreen, match.debugOnScreen2, match.debugOnScreen3 }) debug.AddComponent<GUIText>();
			// Thirty slots each, the same count as the before and after bounce objects given to
			// the challenge replay in MatchTests.
			match.beforeBouncePosArray = new Vector3[30];
			match.afterBouncePosArray = new Vector3[30];
			match.arrangedBeforePosArray = new Vector3[30];
			// The serve spots are mirrored through the court centre: deuce 0 at (1, 0, -12)
			// against deuce 1 at (-1, 0, 12).
			match.servePositionDeuce0 = new Vector3(1, 0, -12);
			match.servePositionAd0 = new Vector3(-1, 0, -12);
			match.servePositionDeuce1 = new Vector3(-1, 0, 12);
			match.servePositionAd1 = new Vector3(1, 0, 12);
			strokeControl strokes = Wire(Tagged("playerStrokes").AddComponent<strokeControl>());
			strokes.runTargetArray = new Vector3[10];
			strokes.aimArray = new Vector2[10];
			Wire(Tagged("aiStrokes").AddComponent<aiStrokeControl>()).runTargetArray = new Vector3[10];
			locomotionControlTwo locomotion = Wire(Tagged("playerLocomotion", typeof(AudioSource)).AddComponent<locomotionControlTwo>());
			locomotion.speedArray = new float[10];
			locomotion.directionArray = new float[10];
			locomotion.joystickControl.AddComponent<VCAnalogJoystickPlaymakerUpdater>();
			locomotion.dpadControl.AddComponent<VCAnalogJoystickPlaymakerUpdater>();
			Wire(Tagged("aiLocomotion", typeof(AudioSource)).AddComponent<aiLocomotionControl>()).speedArray = new float[10];
			Tagged("serveControl", typeof(serveControl));
			Tagged("aiServeControl", typeof(aiServeControl));
			Wire(Tagged("resizeButtons").AddComponent<setButtonPositions>());
		});
		Host.Frame();
		return match;
	}

	// What the assetControl FSM does once both players are in the scene: each register call, in turn.
	public static void Register()
	{
		// Twelve messages go out in a fixed order, the seven player registrations before the five
		// AI ones. SendMessage without options requires a receiver, so a name that nothing on
		// assetControl answers logs an error.
		GameObject assets = GameObject.FindWithTag("assetControl");
		foreach (string call in new[] { "registerPlayerToMatchController", "registerPlayerToStrokeController", "registerPlayerToServeController",
			"registerPlayerToLocomotion", "registerPlayerToMainCam", "registerPlayerToAIstrokes", "registerPlayerToAIserve",
			"registerAItoMatchController", "registerAItoAIstrokeController", "registerAItoAIserveController", "registerAItoAIlocomotion", "registerAItoPlayerServe" })
			assets.SendMessage(call);
	}

	public static GameObject Prefab(GameObject template)
	{
		return Host.Prefab(template);
	}
}
