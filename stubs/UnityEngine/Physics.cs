// Stand-in for the Unity engine's ray casts and cameras: Physics.Raycast tests a ray against the world
// bounds of the active box colliders, honouring the layer mask; Camera.ScreenPointToRay for an
// orthographic camera. There is no simulation.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			bool found = false;
			float best = distance;
			foreach (GameObject go in Host.Objects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (BoxCollider box in go.components.OfType<BoxCollider>())
				{
					if (!box.enabled || box.destroyed) continue;
					float d;
					if (HitBox(ray, box, out d) && d <= best) { best = d; found = true; hit = new RaycastHit { collider = box }; }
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
		public float orthographicSize = 5f, fieldOfView = 60f;

		// For an orthographic camera: the ray starts on the camera's plane under the screen point.
		public Ray ScreenPointToRay(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			float nx = p.x / Screen.width * 2f - 1f, ny = p.y / Screen.height * 2f - 1f;
			Vector3 origin = transform.position + transform.right * (nx * orthographicSize * aspect) + transform.up * (ny * orthographicSize);
			return new Ray(origin, transform.forward);
		}
	}
}
