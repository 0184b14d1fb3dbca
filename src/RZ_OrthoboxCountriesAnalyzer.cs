/*
 * Stores 1 under the "EasterEnabled" PlayerPrefs key when either the device language or the app's
 * current UI language names an entry of OrthoboxCountriesNames, and 0 otherwise, then logs the
 * result. The app language is first mapped to a SystemLanguage, so both checks compare the same
 * kind of enum name.
 */
using System;
using UnityEngine;
using System.Linq;

public static class RZ_OrthoboxCountriesAnalyzer 
{

	
	public static void CheckIsEnableOrthobox()
	{
		var orthoboxCList = Enum.GetNames(typeof(OrthoboxCountriesNames));
		
		// Names are compared exactly: a device set to Russian gives "Russian", which must appear
		// among the OrthoboxCountriesNames names.
		if (orthoboxCList.Contains(System.Enum.GetName (typeof(SystemLanguage), Application.systemLanguage)) ||
		    orthoboxCList.Contains(System.Enum.GetName (typeof(SystemLanguage), MageAppToSystemLanguage(GlobalSingletonBehaviour<AppState>.instance.currentLang))))
			{
				PlayerPrefs.SetInt("EasterEnabled", 1);
			} else {
				PlayerPrefs.SetInt("EasterEnabled", 0);
			}
		
		Debug.Log("Easter " + (PlayerPrefs.GetInt("EasterEnabled") > 0 ? "enabled" : "disabled"));
	}


	
	/// <summary>
	/// Maps eleven UI languages to their SystemLanguage; any other value falls back to English.
	/// </summary>
	public static SystemLanguage MageAppToSystemLanguage(MageAppUILang lang)
	{
		switch (lang) 
		{
			
		case MageAppUILang.en:
			return SystemLanguage.English;
		case MageAppUILang.ru:
			return SystemLanguage.Russian;
		case MageAppUILang.ja:
			return SystemLanguage.Japanese;
		case MageAppUILang.fr:
			return SystemLanguage.French;
		case MageAppUILang.es:
			return SystemLanguage.Spanish;
		case MageAppUILang.it:
			return SystemLanguage.Italian;
		case MageAppUILang.pt:
			return SystemLanguage.Portuguese;
		case MageAppUILang.de:
			return SystemLanguage.German;
		case MageAppUILang.zh:
			return SystemLanguage.Chinese;
		case MageAppUILang.ko:
			return SystemLanguage.Korean;
		case MageAppUILang.tr:
			return SystemLanguage.Turkish;
		default:

			return SystemLanguage.English;
		}
		
	}
}
