// Stand-in for the Unity engine's built-in components and assets. Plain, with no simulation: rendering,
// materials, lights, audio and particles keep their values; the Animator keeps its parameters and its
// states read as default; Rigidbody and ConstantForce keep their values (the ball is not moved).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class RuntimeAnimatorController : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { mainTexture = source.mainTexture; name = source.name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		[NonSerialized] bool instanced;
		// As in Unity, reading material gives this renderer its own copy.
		public Material material
		{
			get { if (!instanced) { sharedMaterial = new Material(sharedMaterial); instanced = true; } return sharedMaterial; }
			set { sharedMaterial = value; instanced = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		// No simulation: a force changes nothing that the scripts read.
		public void AddForce(float x, float y, float z) { }
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public class SphereCollider : Collider { }

	// What the physics hands to OnCollisionEnter: the host makes it.
	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Collision() { }
		public Collision(Collider collider) { this.collider = collider; }
	}

	public class Light : Behaviour { public float intensity = 1f; }
	public class AudioListener : Behaviour { public static float volume = 1f; }

	public class AudioSource : Behaviour
	{
		public float volume = 1f, pitch = 1f;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public class ParticleSystem : Component { }

	public enum AvatarTarget { Root, Body, LeftFoot, RightFoot, LeftHand, RightHand }
	public struct MatchTargetWeightMask
	{
		public Vector3 positionXYZWeight;
		public float rotationWeight;
		public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight) { this.positionXYZWeight = positionXYZWeight; this.rotationWeight = rotationWeight; }
	}

	public class GUIText : Behaviour { public string text = ""; }

	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	public struct AnimatorTransitionInfo
	{
		public int nameHash;
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public bool applyRootMotion;
		// The state and transition the animation graph is in: default, unless the host says otherwise.
		public AnimatorStateInfo currentState;
		public AnimatorTransitionInfo currentTransition;
		// The parameters the scripts set, by hash.
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

		public static int StringToHash(string name)
		{
			// CRC-32 of the name, so that a hash is the same in every run.
			uint crc = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}
		object Get(int id) { object v; return parameters.TryGetValue(id, out v) ? v : null; }
		public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { parameters[id] = value; }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { object v = Get(id); return v is float ? (float)v : 0f; }
		public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { parameters[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { object v = Get(id); return v is bool && (bool)v; }
		public void SetInteger(int id, int value) { parameters[id] = value; }
		public int GetInteger(int id) { object v = Get(id); return v is int ? (int)v : 0; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return layer == 0 ? currentState : new AnimatorStateInfo(); }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layer) { return layer == 0 ? currentTransition : new AnimatorTransitionInfo(); }
		public bool IsInTransition(int layer) { return false; }
		public void SetLayerWeight(int layer, float weight) { }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 p) { }
		public void SetIKPositionWeight(AvatarIKGoal goal, float w) { }
		public bool isMatchingTarget;
		public void MatchTarget(Vector3 position, Quaternion rotation, AvatarTarget target, MatchTargetWeightMask mask, float startTime, float targetTime) { isMatchingTarget = true; }
		public void InterruptMatchTarget(bool completeMatch) { isMatchingTarget = false; }
		public void SetLookAtPosition(Vector3 p) { }
		public void SetLookAtWeight(float w) { }
	}
}
