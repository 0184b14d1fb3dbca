// Stand-ins for the outside plug-ins the scripts call: I2 Localization (the current language
// code), TextMeshPro (a label's text and colour) and the Messenger event bus (listeners by event
// name, called on Broadcast).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		public static string CurrentLanguageCode { get; set; } = "en";
	}
}

namespace TMPro
{
	public class TextMeshPro : MonoBehaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}
}

public static class Messenger
{
	static readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	public static void AddListener<T, U>(string eventType, Action<T, U> handler)
	{
		if (!listeners.TryGetValue(eventType, out List<Delegate> list)) listeners[eventType] = list = new List<Delegate>();
		list.Add(handler);
	}

	public static void RemoveListener<T, U>(string eventType, Action<T, U> handler)
	{
		if (listeners.TryGetValue(eventType, out List<Delegate> list)) list.Remove(handler);
	}

	public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
	{
		if (!listeners.TryGetValue(eventType, out List<Delegate> list)) return;
		foreach (Delegate handler in list.ToArray())
			if (handler is Action<T, U> call) call(arg1, arg2);
	}
}
