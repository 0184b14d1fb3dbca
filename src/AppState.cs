using System;
using UnityEngine;
using Mage;

/// <summary>
/// One component of T for the whole game: the one in the scene, else a new object holding one;
/// its object is kept across scene loads.
/// </summary>
public class GlobalSingletonBehaviour<T> : MonoBehaviour where T : GlobalSingletonBehaviour<T>, new()
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType<T>();
				if (!_instance)
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
}

/// <summary>
/// The app's run-time state: the UI language and the parental gate.
/// </summary>
public class AppState : GlobalSingletonBehaviour<AppState>
{
	public MageAppUILang currentLang = StartLang();

	/// <summary>With multi-language settings, the first supported language that is the device's;
	/// else the settings' default.</summary>
	static MageAppUILang StartLang()
	{
		AppSettings.UISettings ui = AppSettings.instance.ui;
		if (ui == null)
			return MageAppUILang.en;
		if (ui.isMultiLang)
			foreach (MageAppUILang lang in Enum.GetValues(typeof(MageAppUILang)))
				if (ui.supportedLang[lang] && RZ_OrthoboxCountriesAnalyzer.MageAppToSystemLanguage(lang) == Application.systemLanguage)
					return lang;
		return ui.defaultLang;
	}

	/// <summary>The language's name, as "msMY"; setting it parses the name.</summary>
	public string currentLangStr
	{
		get { return currentLang.ConvertToString(); }
		set { currentLang = (MageAppUILang)Enum.Parse(typeof(MageAppUILang), value); }
	}

	public readonly ParentalGateService parentalGateSvc = new ParentalGateService();
}

/// <summary>
/// Puts the parental gate view in the scene; the view calls back with itself when it is closed.
/// </summary>
public class ParentalGateService
{
	public void CreateUIView(Action<MonoBehaviour> onClose)
	{
		new GameObject("ParentalGate").AddComponent<ParentalGateView>().onClose = onClose;
	}
}

public class ParentalGateView : MonoBehaviour
{
	public Action<MonoBehaviour> onClose;

	void OnDestroy()
	{
		if (onClose != null)
			onClose(this);
	}
}
