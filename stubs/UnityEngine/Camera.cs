// Stand-in for the game engine's Camera (perspective projection from its transform), colliders and Physics.Raycast against box colliders.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Only Skybox is defined here; Unity's CameraClearFlags also has SolidColor, Depth and
	/// Nothing.
	/// </summary>
	public enum CameraClearFlags { Skybox = 1 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f;
		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float[] layerCullDistances = new float[32];

		public static Camera main
		{
			get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
		/// <summary>
		/// Read-only here and always the full screen's width over height, whereas Unity also lets
		/// aspect be set.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		float HalfHeight(float z) { return z * (float)Math.Tan(fieldOfView * Math.PI / 360.0); }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(d.z);
			return new Vector3(d.x / (h * aspect) * 0.5f + 0.5f, d.y / h * 0.5f + 0.5f, d.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			var local = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * local;
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			var v = new Vector3(position.x / Screen.width, position.y / Screen.height, nearClipPlane);
			Vector3 origin = ViewportToWorldPoint(v);
			return new Ray(origin, origin - transform.position);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++)
				{
					var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
					Vector3 p = transform.TransformPoint(center + Vector3.Scale(corner, size));
					min = Vector3.Min(min, p);
					max = Vector3.Max(max, p);
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		// Distance along the ray to the box, or -1; the ray is taken into the box's local space.
		internal float Hit(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center, d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float tmin = 0f, tmax = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, e = (i == 0 ? size.x : i == 1 ? size.y : size.z) * 0.5f;
				if (Math.Abs(di) < 1e-12f) { if (oi < -e || oi > e) return -1f; continue; }
				float t1 = (-e - oi) / di, t2 = (e - oi) / di;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return -1f;
			}
			// A ray starting inside the box does not hit it.
			return tmin > 0f ? tmin : -1f;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (GameObject g in Engine.objects)
			{
				if (g.dead || (layerMask & (1 << g.layer)) == 0 || !g.activeInHierarchy) continue;
				foreach (Component c in g.components)
				{
					// Only BoxCollider components are tested, so sphere, capsule, mesh and other
					// collider kinds that Unity's Raycast would hit are never found here.
					if (!(c is BoxCollider box) || !box.enabled || box.dead) continue;
					float t = box.Hit(ray);
					if (t >= 0f && t <= maxDistance && t < best)
					{
						best = t;
						hitInfo = new RaycastHit { point = ray.GetPoint(t), distance = t, collider = box };
					}
				}
			}
			return best < float.PositiveInfinity;
		}
	}
}
