// Stand-in for PlayMaker (HutongGames.PlayMaker and the global PlayMakerFSM, FsmTemplate): FSM
// variables and globals, events, and a host-driven FSM. The host gives an FSM the actions of its
// active state (Fsm.EnterState); the FSM enters them, updates the unfinished ones on each frame
// and exits them when the state is left. Events are recorded, not turned into transitions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public abstract class NamedVariable
	{
		public string Name;
		public bool IsNone;
	}

	public abstract class FsmVar<T> : NamedVariable
	{
		public T Value;
		public override string ToString() { return Value == null ? string.Empty : Value.ToString(); }
	}

	public class FsmString : FsmVar<string>
	{
		public FsmString() { Value = string.Empty; }
		public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
	}
	public class FsmInt : FsmVar<int> { public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; } }
	public class FsmFloat : FsmVar<float> { public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; } }
	public class FsmBool : FsmVar<bool> { public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; } }
	public class FsmVector2 : FsmVar<Vector2> { public static implicit operator FsmVector2(Vector2 value) { return new FsmVector2 { Value = value }; } }
	public class FsmVector3 : FsmVar<Vector3> { public static implicit operator FsmVector3(Vector3 value) { return new FsmVector3 { Value = value }; } }
	public class FsmColor : FsmVar<Color> { public static implicit operator FsmColor(Color value) { return new FsmColor { Value = value }; } }
	public class FsmGameObject : FsmVar<GameObject> { public static implicit operator FsmGameObject(GameObject value) { return new FsmGameObject { Value = value }; } }
	public class FsmMaterial : FsmVar<Material> { public static implicit operator FsmMaterial(Material value) { return new FsmMaterial { Value = value }; } }
	public class FsmObject : FsmVar<UnityEngine.Object> { public static implicit operator FsmObject(UnityEngine.Object value) { return new FsmObject { Value = value }; } }

	/// <summary>The FSM's owner, or the given object.</summary>
	public class FsmOwnerDefault
	{
		public FsmGameObject GameObject;
		public static implicit operator FsmOwnerDefault(GameObject value) { return new FsmOwnerDefault { GameObject = value }; }
	}

	public class FsmEvent
	{
		public string Name { get; private set; }
		public FsmEvent(string name) { Name = name; }
	}

	/// <summary>Named variables, one of each name and kind, made on first use.</summary>
	public class FsmVariables
	{
		public static FsmVariables GlobalVariables { get; set; } = new FsmVariables();

		readonly Dictionary<string, NamedVariable> variables = new Dictionary<string, NamedVariable>();

		T Get<T>(string name) where T : NamedVariable, new()
		{
			if (!variables.TryGetValue(typeof(T).Name + "/" + name, out NamedVariable v))
				variables[typeof(T).Name + "/" + name] = v = new T { Name = name };
			return (T)v;
		}

		public FsmString GetFsmString(string name) { return Get<FsmString>(name); }
		public FsmInt GetFsmInt(string name) { return Get<FsmInt>(name); }
		public FsmFloat GetFsmFloat(string name) { return Get<FsmFloat>(name); }
		public FsmBool GetFsmBool(string name) { return Get<FsmBool>(name); }
		public FsmGameObject GetFsmGameObject(string name) { return Get<FsmGameObject>(name); }
		public FsmObject GetFsmObject(string name) { return Get<FsmObject>(name); }
	}

	public class Fsm
	{
		FsmStateAction[] actions = new FsmStateAction[0];

		public PlayMakerFSM Owner { get; internal set; }
		public GameObject GameObject { get { return Owner.gameObject; } }
		/// <summary>The last event sent to this FSM.</summary>
		public FsmEvent LastEvent { get; private set; }

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			GameObject given = ownerDefault?.GameObject?.Value;
			return ReferenceEquals(given, null) ? GameObject : given;
		}

		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent != null) LastEvent = fsmEvent;
		}

		/// <summary>The host's part: leaves the active state and enters one with these actions.
		/// Fields of FSM variable kinds left empty become None variables, as PlayMaker's editor
		/// gives them.</summary>
		public void EnterState(params FsmStateAction[] stateActions)
		{
			foreach (FsmStateAction action in actions) action.OnExit();
			actions = stateActions;
			foreach (FsmStateAction action in actions)
			{
				action.Fsm = this;
				action.Finished = false;
				foreach (FieldInfo field in action.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (field.GetValue(action) == null && typeof(NamedVariable).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
					{
						NamedVariable none = (NamedVariable)Activator.CreateInstance(field.FieldType);
						none.IsNone = true;
						field.SetValue(action, none);
					}
			}
			foreach (FsmStateAction action in actions.ToArray())
				if (actions.Contains(action)) action.OnEnter();
		}

		internal void Update()
		{
			foreach (FsmStateAction action in actions.ToArray())
				if (!action.Finished && actions.Contains(action)) action.OnUpdate();
		}
	}

	public abstract class FsmStateAction
	{
		public Fsm Fsm { get; internal set; }
		public GameObject Owner { get { return Fsm.GameObject; } }
		public bool Finished { get; internal set; }

		public virtual void Reset() { }
		public virtual void OnEnter() { }
		public virtual void OnUpdate() { }
		public virtual void OnExit() { }

		/// <summary>
		/// This only marks the action. PlayMaker also sends FINISHED once every action of the state
		/// has finished, which this stub never does, so a state stays active until the host calls
		/// EnterState again.
		/// </summary>
		public void Finish() { Finished = true; }

		public Coroutine StartCoroutine(IEnumerator routine) { return Fsm.Owner.StartCoroutine(routine); }
		public void StopCoroutine(Coroutine routine) { Fsm.Owner.StopCoroutine(routine); }

		public static T Instantiate<T>(T original, Transform parent) where T : UnityEngine.Object { return UnityEngine.Object.Instantiate(original, parent); }
	}

	public enum ActionCategory { GameObject }
	public enum UIHint { None, Variable }

	[AttributeUsage(AttributeTargets.Class)]
	public class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(string category) { }
		public ActionCategoryAttribute(ActionCategory category) { }
	}

	public class TooltipAttribute : Attribute { public TooltipAttribute(string text) { } }
	public class RequiredFieldAttribute : Attribute { }
	public class UIHintAttribute : Attribute { public UIHintAttribute(UIHint hint) { } }
	public class CompoundArrayAttribute : Attribute { public CompoundArrayAttribute(string name, string firstArrayName, string secondArrayName) { } }
}

/// <summary>A reusable FSM definition, here a named asset.</summary>
public class FsmTemplate : ScriptableObject { }

public class PlayMakerFSM : MonoBehaviour
{
	HutongGames.PlayMaker.Fsm fsm;

	public HutongGames.PlayMaker.Fsm Fsm
	{
		get { return fsm ?? (fsm = new HutongGames.PlayMaker.Fsm { Owner = this }); }
	}

	public FsmTemplate FsmTemplate { get; private set; }

	/// <summary>
	/// Only stores the template; PlayMaker's SetFsmTemplate replaces this FSM's states and actions
	/// with the template's.
	/// </summary>
	public void SetFsmTemplate(FsmTemplate template) { FsmTemplate = template; }

	public void SendEvent(string eventName) { Fsm.Event(new HutongGames.PlayMaker.FsmEvent(eventName)); }

	/// <summary>To every enabled FSM of an active object.</summary>
	public static void BroadcastEvent(string fsmEventName)
	{
		foreach (GameObject go in UnityEngine.SceneManagement.SceneManager.objects.ToArray())
			if (go.activeInHierarchy)
				foreach (PlayMakerFSM fsm in go.GetComponents<PlayMakerFSM>())
					if (fsm.enabled) fsm.SendEvent(fsmEventName);
	}

	void Update() { Fsm.Update(); }

	internal override Component CloneFor(GameObject owner)
	{
		PlayMakerFSM copy = (PlayMakerFSM)base.CloneFor(owner);
		copy.fsm = null;
		return copy;
	}
}
