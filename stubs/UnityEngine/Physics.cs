// Stand-in for the Unity engine's ray casts and cameras: Physics.Raycast tests a ray against the world
// bounds of the active box colliders, honouring the layer mask; Camera.ScreenPointToRay for an
// orthographic or a perspective camera. There is no simulation.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string name) { return -1; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.GetComponent<Rigidbody>(); } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hit, distance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			bool found = false;
			float best = distance;
			foreach (GameObject go in Host.Objects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.GetComponents(typeof(BoxCollider)))
				{
					BoxCollider box = (BoxCollider)c;
					if (!box.enabled) continue;
					float d;
					if (HitBox(ray, box, out d) && d <= best) { best = d; found = true; hit = new RaycastHit { collider = box, distance = d, point = ray.GetPoint(d) }; }
				}
			}
			return found;
		}

		// The slab test against the box's axis-aligned world bounds.
		static bool HitBox(Ray ray, BoxCollider box, out float distance)
		{
			Vector3 centre = box.transform.TransformPoint(box.center), half = Vector3.zero;
			for (int axis = 0; axis < 3; axis++)
			{
				Vector3 e = Vector3.zero; e[axis] = box.size[axis] * 0.5f;
				Vector3 w = box.transform.TransformPoint(box.center + e) - centre;
				half.x += Math.Abs(w.x); half.y += Math.Abs(w.y); half.z += Math.Abs(w.z);
			}
			float tmin = 0f, tmax = float.PositiveInfinity;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], lo = centre[i] - half[i], hi = centre[i] + half[i];
				if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			distance = tmin;
			return true;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f, fieldOfView = 60f, depth, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public int cullingMask = -1;
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main { get { GameObject go = GameObject.FindWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
			if (orthographic)
			{
				Vector3 origin = transform.TransformPoint(Vector3.zero) + transform.right * (nx * orthographicSize * aspect) + transform.up * (ny * orthographicSize);
				return new Ray(origin, transform.forward);
			}
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 dir = transform.forward + transform.right * (nx * h * aspect) + transform.up * (ny * h);
			return new Ray(transform.position, dir);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float sx, sy;
			if (orthographic) { sx = local.x / (orthographicSize * aspect); sy = local.y / orthographicSize; }
			else { float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); sx = local.x / (local.z * h * aspect); sy = local.y / (local.z * h); }
			return new Vector3((sx + 1f) * 0.5f * Screen.width, (sy + 1f) * 0.5f * Screen.height, local.z);
		}
	}
}
