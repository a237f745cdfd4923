// Stand-in for the Unity engine's rendering data: renderers, materials as property bags, textures, meshes, text meshes, cameras.
// Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Renderers, meshes and materials only hold data: a material is a dictionary of named values,
	/// a mesh keeps each submesh as an index array, and camera rays are built from the Screen size.
	/// </summary>
	public class Renderer : Component {
		Material shared;
		bool instanced;

		public bool enabled { get; set; } = true;

		// The first read after a shared material was assigned gives this renderer its own copy.
		public Material material {
			get {
				if (!shared) shared = new Material();
				else if (!instanced) shared = new Material(shared);
				instanced = true;
				return shared;
			}
			set { shared = value; instanced = true; }
		}
		public Material sharedMaterial { get { return shared; } set { shared = value; sharedList = null; instanced = listInstanced = false; } }

		Material[] sharedList;
		bool listInstanced;
		// The first read gives this renderer its own copies; later reads return the same copies.
		public Material[] materials {
			get {
				if (!listInstanced) {
					Material[] list = sharedMaterials;
					for (int i = 0; i < list.Length; i++) if (list[i]) list[i] = new Material(list[i]);
					sharedMaterials = list;
					listInstanced = true;
				}
				return (Material[])sharedList.Clone();
			}
		}
		public Material[] sharedMaterials {
			get { return sharedList != null ? (Material[])sharedList.Clone() : shared ? new Material[] { shared } : new Material[0]; }
			set { sharedList = (Material[])value.Clone(); shared = value.Length > 0 ? value[0] : null; instanced = listInstanced = false; }
		}

		internal override void OnCloned(Dictionary<Object, Object> map) { instanced = listInstanced = false; }
	}

	public class Material : Object {
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material() { }
		public Material(Material source) { name = source.name; values = new Dictionary<string, object>(source.values); }

		T Get<T>(string key) { object v; return values.TryGetValue(key, out v) ? (T)v : default(T); }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return Get<Vector2>("_MainTex_ST.offset"); } set { values["_MainTex_ST.offset"] = value; } }
		public void SetTexture(string key, Texture t) { values[key] = t; }
		public Texture GetTexture(string key) { return Get<Texture>(key); }
		public Vector2 GetTextureScale(string key) { object v; return values.TryGetValue(key + "_ST.scale", out v) ? (Vector2)v : new Vector2(1, 1); }
		public void SetFloat(string key, float f) { values[key] = f; }
		public float GetFloat(string key) { return Get<float>(key); }
		public void SetColor(string key, Color c) { values[key] = c; }
		public Color GetColor(string key) { return Get<Color>(key); }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object {
		protected int w, h;
		public int width { get { return w; } }
		public int height { get { return h; } }
		public FilterMode filterMode { get; set; }
	}

	public class Texture2D : Texture {
		Color[] pixels;

		public Texture2D(int width, int height) { w = width; h = height; pixels = new Color[width * height]; }

		public void SetPixel(int x, int y, Color c) { pixels[y * w + x] = c; }
		public Color GetPixel(int x, int y) {
			x = ((x % w) + w) % w; y = ((y % h) + h) % h;
			return pixels[y * w + x];
		}

		// Bilinear sampling at normalized coordinates, repeating outside 0..1.
		public Color GetPixelBilinear(float u, float v) {
			float fx = u * w - 0.5f, fy = v * h - 0.5f;
			int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
			float tx = fx - x0, ty = fy - y0;
			Color a = Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
			Color b = Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
			return Lerp(a, b, ty);
		}

		static Color Lerp(Color a, Color b, float t) {
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public class RenderTexture : Texture {
		public RenderTexture(int width, int height, int depth) { w = width; h = height; }
		public void Release() { }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public sealed class Mesh : Object {
		Vector3[] verts = new Vector3[0];
		Vector3[] norms = new Vector3[0];
		Vector2[] uvs = new Vector2[0], uvs2 = new Vector2[0];
		Color[] cols = new Color[0];
		List<int[]> submeshes = new List<int[]> { new int[0] };

		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])norms.Clone(); } set { norms = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
		public Vector2[] uv2 { get { return (Vector2[])uvs2.Clone(); } set { uvs2 = (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])cols.Clone(); } set { cols = (Color[])value.Clone(); } }

		public int[] triangles {
			get { List<int> all = new List<int>(); foreach (int[] s in submeshes) all.AddRange(s); return all.ToArray(); }
			set { submeshes = new List<int[]>(); SetTriangles(value, 0); }
		}

		public int subMeshCount {
			get { return submeshes.Count; }
			set { while (submeshes.Count < value) submeshes.Add(new int[0]); if (submeshes.Count > value) submeshes.RemoveRange(value, submeshes.Count - value); }
		}

		public void SetTriangles(int[] tris, int submesh) {
			// An index outside the vertex range throws here, while Unity logs an error instead.
			foreach (int i in tris) if (i < 0 || i >= verts.Length) throw new ArgumentException("Mesh.SetTriangles: index out of the vertex range");
			if (submesh >= submeshes.Count) subMeshCount = submesh + 1;
			submeshes[submesh] = (int[])tris.Clone();
		}

		public void Clear() {
			verts = new Vector3[0]; norms = new Vector3[0]; uvs = new Vector2[0]; uvs2 = new Vector2[0]; cols = new Color[0];
			submeshes = new List<int[]> { new int[0] };
		}

		// Per-vertex normals: the area-weighted face normals of the triangles around each vertex.
		public void RecalculateNormals() {
			Vector3[] n = new Vector3[verts.Length];
			int[] t = triangles;
			for (int i = 0; i + 2 < t.Length; i += 3) {
				Vector3 f = Vector3.Cross(verts[t[i + 1]] - verts[t[i]], verts[t[i + 2]] - verts[t[i]]);
				n[t[i]] += f; n[t[i + 1]] += f; n[t[i + 2]] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			norms = n;
		}

		/// <summary>
		/// Does nothing, as this mesh keeps no bounds; Unity recomputes them from the vertices.
		/// </summary>
		public void RecalculateBounds() { }

		internal override Object CloneObject() {
			Mesh m = (Mesh)base.CloneObject();
			m.submeshes = new List<int[]>(submeshes);
			return m;
		}
	}

	public class MeshFilter : Component {
		Mesh shared;
		bool instanced;
		public Mesh sharedMesh { get { return shared; } set { shared = value; instanced = false; } }
		public Mesh mesh {
			get {
				if (!shared) shared = new Mesh();
				else if (!instanced) shared = (Mesh)shared.CloneObject();
				instanced = true;
				return shared;
			}
			set { shared = value; instanced = true; }
		}
		internal override void OnCloned(Dictionary<Object, Object> map) { instanced = false; }
	}

	public class TextMesh : Component {
		public string text { get; set; } = string.Empty;
		public Color color { get; set; } = Color.white;
		public float characterSize { get; set; } = 1;
		public int fontSize { get; set; }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Component {
		public RenderTexture targetTexture { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		/// <summary>
		/// Cameras start orthographic here, whereas a new Unity camera is perspective.
		/// </summary>
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5;
		public float fieldOfView { get; set; } = 60;

		// The ray from the camera through a screen point (pixels, origin at the bottom left).
		public Ray ScreenPointToRay(Vector3 pos) {
			// Rays start at the camera position and span the whole Screen here; Unity starts them
			// on the near clip plane and uses the camera's pixel rectangle.
			float half = Screen.height / 2f;
			float sx = (pos.x - Screen.width / 2f) / half, sy = (pos.y - half) / half;
			if (orthographic)
				return new Ray(transform.position + transform.right * (sx * orthographicSize) + transform.up * (sy * orthographicSize), transform.forward);
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return new Ray(transform.position, (transform.forward + transform.right * (sx * tan) + transform.up * (sy * tan)).normalized);
		}
	}

	public static class Shader {
		static readonly Dictionary<string, object> globals = new Dictionary<string, object>();
		public static void SetGlobalFloat(string key, float value) { globals[key] = value; }
		public static float GetGlobalFloat(string key) { object v; return globals.TryGetValue(key, out v) ? (float)v : 0; }
		public static void SetGlobalVector(string key, Vector4 value) { globals[key] = value; }
		public static Vector4 GetGlobalVector(string key) { object v; return globals.TryGetValue(key, out v) ? (Vector4)v : new Vector4(); }
	}

	public static class Gizmos {
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
