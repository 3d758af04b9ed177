// Stand-in for the Unity engine: renderers, materials, meshes, textures and sprites, kept as data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material own;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
		// The first read copies the shared material; from then on both names give that copy.
		public Material material
		{
			get
			{
				if (sharedMaterial != null && (object)sharedMaterial != own)
					sharedMaterial = own = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
				return sharedMaterial;
			}
			set { sharedMaterial = own = value; }
		}
		internal override void AfterClone() { own = null; }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];
		public Color startColor { get; set; }
		public Color endColor { get; set; }
		public float startWidth { get; set; }
		public float endWidth { get; set; }
		public int numPositions { get { return points.Length; } set { Array.Resize(ref points, value); } }
		public void SetPositions(Vector3[] positions)
		{
			var p = (Vector3[])points.Clone();
			Array.Copy(positions, p, Math.Min(positions.Length, p.Length));
			points = p;
		}
		public Vector3 GetPosition(int index) { return points[index]; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class Shader : Object
	{
		Shader() { }
		/// <summary>
		/// Any name gives a new shader in this stub, while Unity's Shader.Find returns null when no
		/// shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);

		/// <summary>
		/// The shader argument is dropped in this stub, while a Unity material keeps it in its
		/// shader property.
		/// </summary>
		public Material(Shader shader) { colors["_Color"] = Color.white; }
		public Material(Material source)
		{
			name = source.name;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0; }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { Color v; return colors.TryGetValue(name, out v) ? v : default(Color); }
		internal override Object Copy() { return new Material(this); }
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public struct Rect
	{
		public float x { get; set; }
		public float y { get; set; }
		public float width { get; set; }
		public float height { get; set; }
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		Sprite() { }
		public Texture2D texture { get; private set; }
		/// <summary>
		/// The rect and pivot are ignored here, whereas Unity's sprite takes its area and pivot
		/// from them.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	// Arrays are never changed in place, so copies of a mesh may share them.
	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		Color[] cols = new Color[0];
		int[] tris = new int[0];
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
		public Color[] colors { get { return (Color[])cols.Clone(); } set { cols = (Color[])value.Clone(); } }
		public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }
		public int vertexCount { get { return verts.Length; } }

		// Submeshes are not kept: all triangles form one list.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
		{
			var parts = combine.Where(c => c.mesh != null).ToArray();
			var v = new List<Vector3>();
			var t = new List<int>();
			foreach (var c in parts)
			{
				int b = v.Count;
				t.AddRange(c.mesh.tris.Select(i => i + b));
				v.AddRange(c.mesh.verts.Select(p => useMatrices ? c.transform.MultiplyPoint(p) : p));
			}
			cols = Join(parts, m => m.cols, Color.white);
			verts = v.ToArray();
			tris = t.ToArray();
		}

		// One entry a vertex when any part has the attribute; parts without it get the filler.
		static T[] Join<T>(CombineInstance[] parts, Func<Mesh, T[]> get, T filler)
		{
			if (parts.All(c => get(c.mesh).Length == 0)) return new T[0];
			return parts.SelectMany(c => Enumerable.Range(0, c.mesh.vertexCount)
				.Select(i => i < get(c.mesh).Length ? get(c.mesh)[i] : filler)).ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public class MeshFilter : Component
	{
		Mesh own;
		public Mesh sharedMesh { get; set; }
		// The first read copies the shared mesh; from then on both names give that copy.
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null || (object)sharedMesh != own)
				{
					own = sharedMesh == null ? new Mesh() : (Mesh)sharedMesh.Copy();
					if (sharedMesh != null) own.name = sharedMesh.name + " Instance";
					sharedMesh = own;
				}
				return own;
			}
			set { sharedMesh = own = value; }
		}
		internal override void AfterClone() { own = null; }
	}
}
