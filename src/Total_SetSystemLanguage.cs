/*
 * On state entry, seeds or restores the "Total/GameLang" setting between PlayerPrefs and the
 * global FSM variable, then sets the I2 language and finishes.
 */
using HutongGames.PlayMaker;

public class Total_SetSystemLanguage : FsmStateAction
{
	public override void OnEnter()
	{
		// With an empty saved value, the app's current language is stored in both places and
		// written to disk.
		if (string.IsNullOrEmpty(UnityEngine.PlayerPrefs.GetString("Total/GameLang")))
		{
			FsmVariables.GlobalVariables.GetFsmString("Total/GameLang").Value = GlobalSingletonBehaviour<AppState>.instance.currentLang.ToString();
			UnityEngine.PlayerPrefs.SetString("Total/GameLang", GlobalSingletonBehaviour<AppState>.instance.currentLang.ToString());
			UnityEngine.PlayerPrefs.Save();
		}
		else if (string.IsNullOrEmpty(FsmVariables.GlobalVariables.GetFsmString("Total/GameLang").Value))
		{
			FsmVariables.GlobalVariables.GetFsmString("Total/GameLang").Value = UnityEngine.PlayerPrefs.GetString("Total/GameLang");
		}
		// Maps "zh_tw" to "zh-TW" and "msMY" to "ms-MY"; other codes pass unchanged.
		I2.Loc.LocalizationManager.CurrentLanguageCode = GlobalSingletonBehaviour<AppState>.instance.currentLangStr == "zh_tw" ? "zh-TW" : GlobalSingletonBehaviour<AppState>.instance.currentLangStr == "msMY" ? "ms-MY" : GlobalSingletonBehaviour<AppState>.instance.currentLangStr;
		base.Finish();
	}
}
