// Stand-in for the Unity engine: Material (named shader properties kept in dictionaries), Shader, Texture and Texture2D.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the values set on it by property name. color is "_Color", mainTexture "_MainTex".
	/// HasProperty is true for a property that has been set on this material (or the one it was
	/// copied from); there is no shader source to list the others. Unset values read as 0, black,
	/// null. renderQueue is 2000 (Geometry) until set.
	/// </summary>
	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();
		int queue = -1;

		/// <summary>The renderer this material is the private copy of.</summary>
		internal Renderer instanceOwner;

		public Material(Shader shader)
		{
			this.shader = shader;
			name = "";
		}

		public Material(Material source)
		{
			CopyFrom(source);
			name = source.name;
		}

		void CopyFrom(Material source)
		{
			shader = source.shader;
			queue = source.queue;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
			vectors = new Dictionary<string, Vector4>(source.vectors);
			textures = new Dictionary<string, Texture>(source.textures);
			textureOffsets = new Dictionary<string, Vector2>(source.textureOffsets);
		}

		internal override Object CloneObject(Transform parent)
		{
			Material copy = (Material)base.CloneObject(parent);
			copy.CopyFrom(this);
			copy.instanceOwner = null;
			return copy;
		}

		public Shader shader { get; set; }

		public int renderQueue
		{
			get { return queue >= 0 ? queue : 2000; }
			set { queue = value; }
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset
		{
			get { Vector2 v; return textureOffsets.TryGetValue("_MainTex", out v) ? v : Vector2.zero; }
			set { textureOffsets["_MainTex"] = value; }
		}

		public bool HasProperty(string propertyName)
		{
			return floats.ContainsKey(propertyName) || colors.ContainsKey(propertyName) || vectors.ContainsKey(propertyName)
				|| textures.ContainsKey(propertyName) || textureOffsets.ContainsKey(propertyName);
		}

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0f; }
		public void SetInt(string propertyName, int value) { floats[propertyName] = value; }

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f); }

		public void SetVector(string propertyName, Vector4 value) { vectors[propertyName] = value; }

		public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
		Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }

		/// <summary>Nothing is drawn; reports success.</summary>
		public bool SetPass(int pass) { return true; }
	}

	/// <summary>A shader is only its name. Find hands out one shared Shader per name.</summary>
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> byName = new Dictionary<string, Shader>();

		Shader() { }

		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader s;
			if (!byName.TryGetValue(name, out s) || s == null)
			{
				s = new Shader { name = name };
				byName[name] = s;
			}
			return s;
		}
	}

	public class Texture : Object
	{
		internal Texture() { }

		public virtual int width { get { return 0; } }
		public virtual int height { get { return 0; } }
	}

	/// <summary>
	/// Keeps its pixels in memory, all clear (0,0,0,0) when made. GetPixel wraps coordinates
	/// around (repeat). Apply has nothing to upload.
	/// </summary>
	public class Texture2D : Texture
	{
		int w, h;
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			w = width < 0 ? 0 : width;
			h = height < 0 ? 0 : height;
			pixels = new Color[w * h];
			name = "";
		}

		internal override Object CloneObject(Transform parent)
		{
			Texture2D copy = (Texture2D)base.CloneObject(parent);
			copy.pixels = (Color[])pixels.Clone();
			return copy;
		}

		public override int width { get { return w; } }
		public override int height { get { return h; } }

		public Color GetPixel(int x, int y)
		{
			if (w == 0 || h == 0) return new Color(0f, 0f, 0f, 0f);
			x %= w; if (x < 0) x += w;
			y %= h; if (y < 0) y += h;
			return pixels[y * w + x];
		}

		/// <summary>Writes outside the texture are ignored.</summary>
		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= w || y >= h) return;
			pixels[y * w + x] = color;
		}

		public void Apply() { }
	}
}
