// Stand-in for the Unity engine's scene core (UnityEngine): objects, the hierarchy, components,
// messages, coroutines and the frame loop, with no renderer behind them. Engine.Step is the
// host's frame step; everything else is named as Unity names it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Models Unity's scene on plain lists: SceneManager.objects holds the scene, each GameObject
	/// keeps its components with its Transform first, and Component.Message calls lifecycle and
	/// message methods by reflection. Engine.Step drives Start, Update and coroutines one frame at
	/// a time. Destroying, instantiating and loading a scene all take effect at once, not at the
	/// end of the frame as in Unity.
	/// </summary>
	public class Object
	{
		public string name { get; set; } = string.Empty;
		internal bool destroyed;

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>A component gets OnDestroy and leaves its object; an object leaves the scene
		/// with its children.</summary>
		public static void Destroy(Object obj)
		{
			// Destruction happens at once here, while Unity delays it until after the current
			// Update loop, so in Unity the object would still count as alive for the rest of that
			// frame.
			if (!Alive(obj)) return;
			if (obj is Component c) c.DestroyComponent();
			else if (obj is GameObject go) go.DestroyObject();
			else obj.destroyed = true;
		}

		/// <summary>A deep copy of the object and its children under the parent, named
		/// "&lt;name&gt;(Clone)".</summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject source = original as GameObject;
			// This stub copies only GameObjects, so passing a component gives this null error,
			// whereas Unity copies the component's whole object and returns the matching
			// component.
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject copy = source.Clone(parent);
			copy.name = source.name + "(Clone)";
			copy.Awaken();
			return copy as T;
		}

		/// <summary>Keeps the object, with its children, across scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			// A component passed here makes the cast throw, while Unity accepts a component and
			// keeps its object.
			SceneManager.kept.Add((GameObject)target);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in SceneManager.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				T found = go.GetComponent<T>();
				if (found != null) return found;
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool _activeSelf = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		/// <summary>Objects out of the scene are assets, as a prefab loaded from Resources.</summary>
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			if (inScene) SceneManager.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			List<Behaviour> wasOn = LiveBehaviours();
			_activeSelf = value;
			List<Behaviour> isOn = LiveBehaviours();
			foreach (Behaviour b in wasOn.Except(isOn)) b.Message("OnDisable");
			foreach (Behaviour b in isOn.Except(wasOn)) b.Message("OnEnable");
		}

		/// <summary>Enabled behaviours of this object and its children that are active in the
		/// hierarchy.</summary>
		internal List<Behaviour> LiveBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			if (!activeInHierarchy) return list;
			list.AddRange(components.OfType<Behaviour>().Where(b => b.enabled));
			foreach (Transform child in transform) list.AddRange(child.gameObject.LiveBehaviours());
			return list;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Awake runs here even on an inactive object, while Unity waits until the object is
			// first activated.
			component.Message("Awake");
			if (component is Behaviour b && b.enabled && activeInHierarchy) b.Message("OnEnable");
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>Active objects only: this one first, then its children depth first.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			if (!activeInHierarchy) return list.ToArray();
			list.AddRange(components.OfType<T>());
			foreach (Transform child in transform) list.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return list.ToArray();
		}

		/// <summary>Calls the named method, private ones too, on each component of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no component has is skipped silently here, while Unity's default
			// SendMessage logs a no-receiver error.
			foreach (Component c in components.ToArray())
			{
				if (value == null) c.Message(methodName);
				else c.Message(methodName, value);
			}
		}

		/// <summary>The first active object in the scene with that name.</summary>
		public static GameObject Find(string name)
		{
			return SceneManager.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		internal void DestroyObject()
		{
			foreach (Transform child in transform.Cast<Transform>().ToList()) child.gameObject.DestroyObject();
			foreach (Component c in components.ToArray()) c.DestroyComponent();
			destroyed = transform.destroyed = true;
			transform.parent?.children.Remove(transform);
			SceneManager.objects.Remove(this);
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name, true) { tag = tag, layer = layer, _activeSelf = _activeSelf };
			Transform tr = copy.transform;
			tr.localPosition = transform.localPosition;
			tr.localScale = transform.localScale;
			tr.SetParent(parent, false);
			foreach (Component c in components.Skip(1)) copy.components.Add(c.CloneFor(copy));
			foreach (Transform child in transform) child.gameObject.Clone(tr);
			return copy;
		}

		/// <summary>Awake, then OnEnable where active, for a freshly copied hierarchy.</summary>
		internal void Awaken()
		{
			foreach (Component c in components.ToArray()) c.Message("Awake");
			foreach (Transform child in transform) child.gameObject.Awaken();
			foreach (Behaviour b in LiveBehaviours()) b.Message("OnEnable");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls a message method such as Start or OnMouseDown, public or not, if the
		/// component's class has one.</summary>
		internal void Message(string methodName, params object[] args)
		{
			if (destroyed) return;
			Type type = GetType();
			if (!methods.TryGetValue((type, methodName), out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
				methods[(type, methodName)] = method;
			}
			try
			{
				method?.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal virtual void DestroyComponent()
		{
			if (this is Behaviour b && b.enabled && gameObject.activeInHierarchy) Message("OnDisable");
			Message("OnDestroy");
			destroyed = true;
			gameObject.components.Remove(this);
		}

		internal virtual Component CloneFor(GameObject owner)
		{
			// Copies every field, non-serialized ones too, and shares the objects they reference,
			// while Unity's Instantiate copies serialized data only.
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }

		/// <summary>Keeps the world position and scale unless worldPositionStays is false.</summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			_parent?.children.Remove(this);
			_parent = newParent;
			newParent?.children.Add(this);
			if (!worldPositionStays) return;
			position = pos;
			localScale = newParent == null ? scale : Vector3.Scale(scale, Inverse(newParent.lossyScale));
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		/// <summary>Local to world: scale, then translation (rotation is not modelled).</summary>
		public Vector3 TransformPoint(Vector3 point) { return position + Vector3.Scale(lossyScale, point); }
		public Vector3 InverseTransformPoint(Vector3 point) { return Vector3.Scale(point - position, Inverse(lossyScale)); }

		static Vector3 Inverse(Vector3 v) { return new Vector3(1f / v.x, 1f / v.y, 1f / v.z); }

		internal override void DestroyComponent() { }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool started;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy) Message(value ? "OnEnable" : "OnDisable");
			}
		}

		internal override Component CloneFor(GameObject owner)
		{
			Behaviour copy = (Behaviour)base.CloneFor(owner);
			copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(this, routine);
			if (co.Step()) Engine.coroutines.Add(co);
			return co;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.stopped = true;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		/// <summary>
		/// The duration is ignored, so the coroutine resumes next frame, while Unity waits that
		/// many scaled seconds.
		/// </summary>
		public WaitForSeconds(float seconds) { }
	}

	/// <summary>A running routine of a MonoBehaviour: any yielded value waits one frame.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool stopped;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		/// <summary>Runs to the next yield; false once the routine is over.</summary>
		internal bool Step()
		{
			if (stopped || !owner || !owner.gameObject.activeInHierarchy) return false;
			return routine.MoveNext();
		}
	}

	/// <summary>The host's frame loop (Unity's player loop).</summary>
	public static class Engine
	{
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		/// <summary>One frame: Start once, then Update, on enabled behaviours of active objects,
		/// then one step of each running coroutine. keysUp are the keys released this frame.</summary>
		public static void Step(float deltaTime, params KeyCode[] keysUp)
		{
			Time.deltaTime = deltaTime;
			Engine.keysUp.Clear();
			Engine.keysUp.UnionWith(keysUp);
			List<Behaviour> live = Live();
			foreach (Behaviour b in live.Where(b => !b.started))
			{
				if (!IsLive(b)) continue;
				b.started = true;
				b.Message("Start");
			}
			foreach (Behaviour b in live)
				if (IsLive(b)) b.Message("Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.Step()) coroutines.Remove(co);
			Engine.keysUp.Clear();
		}

		static List<Behaviour> Live()
		{
			return SceneManager.objects.Where(go => go.transform.parent == null).SelectMany(go => go.LiveBehaviours()).ToList();
		}

		static bool IsLive(Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
	}

	public enum KeyCode { None, Escape }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static readonly System.Collections.Generic.List<GameObject> objects = new System.Collections.Generic.List<GameObject>();
		internal static readonly System.Collections.Generic.HashSet<GameObject> kept = new System.Collections.Generic.HashSet<GameObject>();
		static Scene active = new Scene { name = "Main" };

		/// <summary>Ends the current scene, destroying its objects but the kept ones, and starts a
		/// new one holding those.</summary>
		public static void LoadScene(string sceneName)
		{
			// The new scene starts at once and holds only the kept objects, while Unity finishes
			// loading it in the next frame.
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !kept.Contains(go)) Object.Destroy(go);
			objects.RemoveAll(go => !go);
			active = new Scene { name = sceneName };
		}

		public static Scene GetActiveScene() { return active; }
	}
}
