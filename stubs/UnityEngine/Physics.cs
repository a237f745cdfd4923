// Stand-in for the Unity engine's physics: colliders, rigidbodies and ray casts against box and mesh colliders.
// There is no simulation.
using System;

namespace UnityEngine {
	/// <summary>
	/// Ray casts test every enabled collider of active objects on a masked layer and keep the
	/// nearest hit; Rigidbody settings have no effect.
	/// </summary>
	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Vector3 point { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public abstract class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// Distance along the (world) ray to the nearest hit, or -1.
		internal abstract float Intersect(Ray ray, float maxDistance);
	}

	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = new Vector3(1, 1, 1);

		internal override float Intersect(Ray ray, float maxDistance) {
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 end = transform.InverseTransformPoint(ray.origin + ray.direction * maxDistance) - center;
			Vector3 d = end - o;
			float tmin = 0, tmax = 1;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(ds[i]) < 1e-9f) {
					if (Math.Abs(os[i]) > hs[i]) return -1;
					continue;
				}
				float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return -1;
			}
			// A ray that starts inside the box hits at distance 0 here, while Unity skips
			// colliders that contain the ray origin.
			return tmin * maxDistance;
		}
	}

	public class MeshCollider : Collider {
		public Mesh sharedMesh { get; set; }

		internal override float Intersect(Ray ray, float maxDistance) {
			if (!sharedMesh) return -1;
			Vector3[] v = sharedMesh.vertices;
			for (int i = 0; i < v.Length; i++) v[i] = transform.TransformPoint(v[i]);
			int[] t = sharedMesh.triangles;
			float best = -1;
			for (int i = 0; i + 2 < t.Length; i += 3) {
				float d = Triangle(ray, v[t[i]], v[t[i + 1]], v[t[i + 2]]);
				if (d >= 0 && d <= maxDistance && (best < 0 || d < best)) best = d;
			}
			return best;
		}

		static float Triangle(Ray ray, Vector3 a, Vector3 b, Vector3 c) {
			Vector3 e1 = b - a, e2 = c - a, p = Vector3.Cross(ray.direction, e2);
			float det = Vector3.Dot(e1, p);
			// Triangles are hit from both sides here; Unity's mesh colliders ignore back faces by
			// default.
			if (Math.Abs(det) < 1e-9f) return -1;
			Vector3 s = ray.origin - a;
			float u = Vector3.Dot(s, p) / det;
			if (u < 0 || u > 1) return -1;
			Vector3 q = Vector3.Cross(s, e1);
			float w = Vector3.Dot(ray.direction, q) / det;
			if (w < 0 || u + w > 1) return -1;
			return Vector3.Dot(e2, q) / det;
		}
	}

	public class SphereCollider : Collider {
		public float radius { get; set; } = 0.5f;
		/// <summary>
		/// Never hit in this stub, whereas Unity casts rays against spheres.
		/// </summary>
		internal override float Intersect(Ray ray, float maxDistance) { return -1; }
	}

	public class Rigidbody : Component {
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
	}

	public static class Physics {
		public const int DefaultRaycastLayers = -5;
		public static bool autoSyncTransforms { get; set; } = true;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) {
			return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		}

		// The nearest enabled collider of an active object on a layer of the mask.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = new RaycastHit();
			float best = -1;
			foreach (GameObject go in EngineLoop.objects.ToArray()) {
				if (!go || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider c in go.GetComponents<Collider>()) {
					if (!c.enabled) continue;
					float d = c.Intersect(ray, maxDistance);
					if (d >= 0 && (best < 0 || d < best)) {
						best = d;
						hit = new RaycastHit { point = ray.origin + ray.direction * d, collider = c };
					}
				}
			}
			return best >= 0;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public float volume { get; set; } = 1;
		public AudioClip clip { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { clip = c; isPlaying = true; }
	}
}
