// Stand-in for Unity's built-in components (UnityEngine, UnityEngine.UI): camera, renderers,
// meshes and materials without drawing, colliders, particles, animation and audio. They hold
// the values the game and the host give them; Camera.Render draws nothing. The host declares a
// shader's property names, as the renderer knows them, with Shader.Find(name).properties.Add.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float aspect = 16f / 9f;
		public Color backgroundColor;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public RenderTexture targetTexture;

		/// <summary>The enabled camera of an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				return SceneManagement.SceneManager.objects
					.Where(go => go.tag == "MainCamera" && go.activeInHierarchy)
					.Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		public void Render() { }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		public readonly HashSet<string> properties = new HashSet<string>();

		public static Shader Find(string name)
		{
			if (!shaders.TryGetValue(name, out Shader shader)) shaders[name] = shader = new Shader { name = name };
			return shader;
		}
	}

	public class Texture : Object
	{
		public int width, height;
		public int anisoLevel;
	}

	public enum RenderTextureFormat { Default, ARGB32 }

	public class RenderTexture : Texture
	{
		public int depth;
		public RenderTextureFormat format;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
		}

		/// <summary>
		/// Always returns true and allocates nothing; Unity's Create makes the texture on the
		/// graphics device.
		/// </summary>
		public bool Create() { return true; }
	}

	/// <summary>Keeps its properties in a table; color is "_Color", mainTexture "_MainTex".</summary>
	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		/// <summary>
		/// Also true for any name set through a Set method here; Unity's HasProperty asks only the
		/// shader.
		/// </summary>
		public bool HasProperty(string name) { return properties.ContainsKey(name) || (shader != null && shader.properties.Contains(name)); }
		T Get<T>(string name) { return properties.TryGetValue(name, out object v) && v is T t ? t : default(T); }
		public Color GetColor(string name) { return Get<Color>(name); }
		public void SetColor(string name, Color value) { properties[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name); }
		public void SetTexture(string name, Texture value) { properties[name] = value; }
		public void SetVector(string name, Vector4 value) { properties[name] = value; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		public Bounds bounds
		{
			get
			{
				if (vertices.Length == 0) return new Bounds();
				Bounds b = new Bounds();
				b.SetMinMax(new Vector3(vertices.Min(v => v.x), vertices.Min(v => v.y), vertices.Min(v => v.z)),
					new Vector3(vertices.Max(v => v.x), vertices.Max(v => v.y), vertices.Max(v => v.z)));
				return b;
			}
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled = true;

		/// <summary>This renderer's own material.</summary>
		public Material material
		{
			// Unity's getter hands out a copy of the shared material; here a new Standard material
			// is made, and there is no shared one.
			get { return _material ?? (_material = new Material(Shader.Find("Standard"))); }
			set { _material = value; }
		}

		/// <summary>World bounds of the MeshFilter's mesh at this object's position and scale.</summary>
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				if (filter == null || filter.mesh == null) return new Bounds(transform.position, Vector3.zero);
				Bounds local = filter.mesh.bounds;
				// Rotation is ignored: the local box is only scaled and moved, while Unity's
				// bounds enclose the rotated mesh.
				return new Bounds(transform.TransformPoint(local.center), Vector3.Scale(local.size, transform.lossyScale));
			}
		}

		internal override Component CloneFor(GameObject owner)
		{
			Renderer copy = (Renderer)base.CloneFor(owner);
			copy._material = null;
			return copy;
		}
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	public class SphereCollider : Collider { }

	public class BoxCollider2D : Component
	{
		public bool enabled = true;
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
	}

	/// <summary>Holds the particles the host sets.</summary>
	public class ParticleSystem : Component
	{
		Particle[] particles = new Particle[0];
		public float emissionRate;
		public float startSize = 1f;

		public struct Particle
		{
			public Vector3 position;
		}

		public int particleCount { get { return particles.Length; } }

		public int GetParticles(Particle[] buffer)
		{
			int n = System.Math.Min(buffer.Length, particles.Length);
			System.Array.Copy(particles, buffer, n);
			return n;
		}

		public void SetParticles(Particle[] buffer, int size)
		{
			particles = buffer.Take(size).ToArray();
		}
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		public float time;
		public bool enabled;
		public AnimationClip clip;
	}

	/// <summary>Holds states added by the host; a state plays while it is enabled.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, clip = clip });
		}

		public bool Play(string animation)
		{
			AnimationState state = states.FirstOrDefault(s => s.name == animation);
			if (state == null) return false;
			state.time = 0;
			// Other states stay enabled and time never advances, so a state plays until something
			// disables it; Unity's Play stops the others on its layer, and a clip ends on its own.
			state.enabled = true;
			return true;
		}

		public bool isPlaying { get { return states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { return states.Any(s => s.name == name && s.enabled); }
		public void Sample() { }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		internal override Component CloneFor(GameObject owner)
		{
			Animation copy = new Animation { gameObject = owner, name = name };
			foreach (AnimationState s in states) copy.AddClip(s.clip, s.name);
			return copy;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public bool IsName(string name) { return stateName == name; }
	}

	public class Animator : Behaviour
	{
		string current;
		public void Play(string stateName) { current = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = current }; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true from here on, with or without a clip; in Unity it turns false when
		/// the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}

	public class Image : MonoBehaviour
	{
		public Material material;
	}
}
