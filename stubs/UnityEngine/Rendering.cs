// Stand-in for UnityEngine's rendering types (Camera, Renderer and kin, Material, Shader, Texture,
// Sprite, Mesh, Light, RenderSettings, ParticleSystem, Terrain, FontStyle). Nothing is drawn:
// they hold their values. Camera does its projection math (viewport/screen <-> world).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FontStyle { BoldAndItalic = 3 }

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			Shader s;
			// An unknown name still gives a new Shader in this stub, unlike Unity, whose
			// Shader.Find returns null when no shader has that name.
			if (!s_shaders.TryGetValue(name, out s) || !s) s_shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
		/// <summary>
		/// This always returns true and allocates nothing, unlike Unity, where Create makes the GPU
		/// texture and reports whether that worked.
		/// </summary>
		public bool Create() { return true; }
	}
	public sealed class Sprite : Object { }
	public sealed class Mesh : Object
	{
		/// <summary>
		/// This is empty because the stub Mesh holds no vertices or bounds, unlike Unity, which
		/// recomputes the bounds from the vertices.
		/// </summary>
		public void RecalculateBounds() { }
	}

	// Holds the properties set on it; HasProperty tells which ones (there are no shader files).
	public class Material : Object
	{
		readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
		public Shader shader;
		public int renderQueue = 2000;
		public Material(Shader shader) { this.shader = shader; name = null == (object)shader ? "" : shader.name; }
		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			name = source.name;
			m_props = new Dictionary<string, object>(source.m_props);
		}
		public bool HasProperty(string name) { return m_props.ContainsKey(name); }
		public Texture GetTexture(string name) { object v; return m_props.TryGetValue(name, out v) ? v as Texture : null; }
		public void SetTexture(string name, Texture value) { m_props[name] = value; }
		public Color GetColor(string name) { object v; return m_props.TryGetValue(name, out v) && v is Color c ? c : default(Color); }
		public void SetColor(string name, Color value) { m_props[name] = value; }
		public void SetFloat(string name, float value) { m_props[name] = value; }
		/// <summary>
		/// In Unity, offset and scale share the texture's one _ST vector. Here the offset goes
		/// under its own key, so mainTextureScale never sees it, and HasProperty answers for name +
		/// "_ST_offset", not name.
		/// </summary>
		public void SetTextureOffset(string name, Vector2 value) { m_props[name + "_ST_offset"] = value; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureScale
		{
			get { object v; return m_props.TryGetValue("_MainTex_ST", out v) ? (Vector2)v : Vector2.one; }
			set { m_props["_MainTex_ST"] = value; }
		}
	}

	public class Renderer : Component
	{
		Material[] m_shared = new Material[0];
		bool m_instanced;
		public bool enabled = true;
		public Material sharedMaterial { get { return m_shared.Length > 0 ? m_shared[0] : null; } set { m_shared = new[] { value }; m_instanced = false; } }
		public Material[] sharedMaterials { get { return (Material[])m_shared.Clone(); } set { m_shared = (Material[])value.Clone(); m_instanced = false; } }
		// Like Unity: the first access to material(s) gives this renderer its own copies.
		public Material[] materials
		{
			get
			{
				if (!m_instanced)
				{
					for (int i = 0; i < m_shared.Length; i++)
						if (m_shared[i]) m_shared[i] = new Material(m_shared[i]) { name = m_shared[i].name + " (Instance)" };
					m_instanced = true;
				}
				return (Material[])m_shared.Clone();
			}
			set { m_shared = (Material[])value.Clone(); m_instanced = true; }
		}
		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { m_shared = new[] { value }; m_instanced = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones = new Transform[0];
		public Mesh sharedMesh;
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f;
		public bool orthographic;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		public RenderTexture targetTexture;

		[Obsolete] public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		float pixel_width { get { return null != (object)targetTexture ? targetTexture.width : Screen.width; } }
		float pixel_height { get { return null != (object)targetTexture ? targetTexture.height : Screen.height; } }
		// Half size of the view at distance 1 (perspective) or in world units (orthographic).
		Vector2 half_extent
		{
			get
			{
				float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				return new Vector2(h * pixel_width / pixel_height, h);
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 e = half_extent;
			float d = orthographic ? 1f : v.z;
			return new Vector3(0.5f + v.x / (d * e.x * 2f), 0.5f + v.y / (d * e.y * 2f), v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 e = half_extent;
			float d = orthographic ? 1f : position.z;
			Vector3 v = new Vector3((position.x - 0.5f) * 2f * d * e.x, (position.y - 0.5f) * 2f * d * e.y, position.z);
			return transform.position + transform.rotation * v;
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / pixel_width, position.y / pixel_height, position.z));
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : near - transform.position;
			return new Ray(near, dir);
		}
	}

	public class Light : Behaviour
	{
		public int cullingMask = -1;
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}

	public class ParticleSystem : Component { }
	public class Terrain : Behaviour { public Material materialTemplate; }
}
