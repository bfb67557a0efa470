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
	public class Shader : Object { }
	public class Mesh : Object { }
	public class AudioClip : Object { }
	public class RuntimeAnimatorController : Object { }
	public class PhysicMaterial : Object { public float bounciness, dynamicFriction, staticFriction; }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Shader shader;
		public Material() { }
		public Material(Material source) { mainTexture = source.mainTexture; color = source.color; shader = source.shader; name = source.name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		[NonSerialized] bool instanced;
		public bool castShadows, receiveShadows;
		// As in Unity, reading material gives this renderer its own copy.
		public Material material
		{
			get { if (!instanced) { sharedMaterial = new Material(sharedMaterial); instanced = true; } return sharedMaterial; }
			set { sharedMaterial = value; instanced = true; }
		}
		public Material[] materials
		{
			get { return new Material[] { material }; }
			set { if (value.Length > 0) material = value[0]; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			// The one change of velocity that needs no simulation: an impulse or velocity change.
			if (mode == ForceMode.Impulse) velocity += force / mass;
			else if (mode == ForceMode.VelocityChange) velocity += force;
		}
		public void AddTorque(Vector3 torque) { }
		public void Sleep() { }
		public void WakeUp() { }
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force, relativeForce, torque, relativeTorque;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public PhysicMaterial material, sharedMaterial;
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
	}
	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2f; }
	public class MeshCollider : Collider { }

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	// What the physics hands to OnCollisionEnter: the host makes it.
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.GetComponent<Rigidbody>(); } }
		public Collision() { }
		public Collision(Collider collider) { this.collider = collider; }
	}

	public class Light : Behaviour { public float intensity = 1f, shadowStrength = 1f; public Color color = Color.white; }
	public class AudioListener : Behaviour { public static float volume = 1f; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake = true, isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public int emitted;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Emit(int count) { emitted += count; }
	}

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
		public int nameHash, tagHash;
		public float normalizedTime, length;
		public bool loop;
		public bool IsName(string name) { return Animator.StringToHash(name) == nameHash; }
		public bool IsTag(string tag) { return Animator.StringToHash(tag) == tagHash; }
	}

	public struct AnimatorTransitionInfo
	{
		public int nameHash, userNameHash;
		public float normalizedTime;
		public bool IsName(string name) { return Animator.StringToHash(name) == nameHash; }
		public bool IsUserName(string name) { return Animator.StringToHash(name) == userNameHash; }
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		public bool applyRootMotion;
		// The parameters the scripts set, by hash, and the IK goals.
		public readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		public readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
		public readonly Dictionary<AvatarIKGoal, float> ikWeights = new Dictionary<AvatarIKGoal, float>();
		public readonly List<string> played = new List<string>();
		// The state and transition the animation graph is in: default, unless the host says otherwise.
		public AnimatorStateInfo currentState;
		public AnimatorTransitionInfo currentTransition;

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
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { parameters[StringToHash(name)] = value; }
		public void SetFloat(int id, float value, float dampTime, float deltaTime) { parameters[id] = value; }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { object v = Get(id); return v is float ? (float)v : 0f; }
		public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { parameters[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { object v = Get(id); return v is bool && (bool)v; }
		public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { parameters[id] = value; }
		public int GetInteger(string name) { object v = Get(StringToHash(name)); return v is int ? (int)v : 0; }
		public int GetInteger(int id) { object v = Get(id); return v is int ? (int)v : 0; }
		public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }
		public void ResetTrigger(string name) { parameters.Remove(StringToHash(name)); }
		public void Play(string state) { played.Add(state); }
		public void Play(string state, int layer, float normalizedTime) { played.Add(state); }
		public void CrossFade(string state, float time) { played.Add(state); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return layer == 0 ? currentState : new AnimatorStateInfo(); }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layer) { return layer == 0 ? currentTransition : new AnimatorTransitionInfo(); }
		public bool IsInTransition(int layer) { return false; }
		public void SetLayerWeight(int layer, float weight) { }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 p) { ikPositions[goal] = p; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float w) { ikWeights[goal] = w; }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion q) { }
		public void SetIKRotationWeight(AvatarIKGoal goal, float w) { }
		public bool isMatchingTarget;
		public void MatchTarget(Vector3 position, Quaternion rotation, AvatarTarget target, MatchTargetWeightMask mask, float startTime, float targetTime) { isMatchingTarget = true; }
		public void InterruptMatchTarget(bool completeMatch) { isMatchingTarget = false; }
		public void SetLookAtPosition(Vector3 p) { }
		public void SetLookAtWeight(float w) { }
	}
}
