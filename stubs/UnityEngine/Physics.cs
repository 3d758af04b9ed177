// Stand-in for the Unity engine: colliders, raycasts and the camera.
using System;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin { get; set; }
		Vector3 dir;
		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public abstract class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public Vector3 center { get; set; }
		/// <summary>Distance along the local ray (origin o, direction d) to the shape, or -1; origin inside: -1.</summary>
		internal abstract float LocalHit(Vector3 o, Vector3 d);
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
		internal override float LocalHit(Vector3 o, Vector3 d)
		{
			Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
				if (Math.Abs(di) < 1e-9f) { if (oi < lo || oi > hi) return -1; continue; }
				float a = (lo - oi) / di, b = (hi - oi) / di;
				tmin = Math.Max(tmin, Math.Min(a, b));
				tmax = Math.Min(tmax, Math.Max(a, b));
			}
			return tmin > 0 && tmin <= tmax ? tmin : -1;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		internal override float LocalHit(Vector3 o, Vector3 d)
		{
			Vector3 oc = o - center;
			float b = Vector3.Dot(oc, d), c = Vector3.Dot(oc, oc) - radius * radius;
			if (c <= 0) return -1;
			float disc = b * b - Vector3.Dot(d, d) * c;
			if (disc < 0) return -1;
			float t = (-b - (float)Math.Sqrt(disc)) / Vector3.Dot(d, d);
			return t > 0 ? t : -1;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			Vector3 dir = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider col in Host.Objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.GetComponents<Collider>()))
			{
				if (!col.enabled) continue;
				Matrix4x4 w2l = col.transform.worldToLocalMatrix;
				Vector3 lo = w2l.MultiplyPoint3x4(origin), ld = w2l.MultiplyVector(dir);
				float t = col.LocalHit(lo, ld);
				if (t < 0) continue;
				Vector3 p = col.transform.localToWorldMatrix.MultiplyPoint3x4(lo + ld * t);
				float dist = Vector3.Distance(origin, p);
				if (dist > best) continue;
				best = dist; found = true;
				hitInfo = new RaycastHit { point = p, distance = dist, collider = col };
			}
			return found;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public static Camera main
		{
			get { return Host.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		float TanHalf { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return (float)pixelWidth / pixelHeight; } }

		/// <summary>
		/// In this stub the ray starts at the camera's position, whereas Unity's ScreenPointToRay
		/// starts it on the camera's near clip plane.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 local = new Vector3((pos.x / pixelWidth * 2f - 1f) * TanHalf * Aspect, (pos.y / pixelHeight * 2f - 1f) * TanHalf, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / local.z / (TanHalf * Aspect) + 1f) * 0.5f * pixelWidth, (local.y / local.z / TanHalf + 1f) * 0.5f * pixelHeight, local.z);
		}
	}

}
