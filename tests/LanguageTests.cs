/*
 * Checks how the language actions and components choose a language, store it and apply it. The
 * sources are the AppState language, the stored "Total/GameLang" pref, the device UI culture and a
 * remote settings value. Tests write AppState, PlayerPrefs, global FSM variables or
 * LocalizationManager.CurrentLanguageCode directly, run an action or step a frame, and read the
 * same places back. Languages appear both in enum-style names (msMY, zh_tw) and in code form
 * (ms-MY, zh-TW), and several assertions cover that conversion.
 */
using System.Globalization;
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using I2.Loc;
using UnityEngine;
using Xunit;

public class LanguageTests : SceneTest
{
	[Fact]
	public void Total_SetSystemLanguage_stores_the_language_on_first_run_and_reads_it_back_later()
	{
		// With no pref stored yet, the AppState language ends up in the pref, the global variable
		// and the localization code.
		AppState.instance.currentLang = MageAppUILang.ru;
		Run(null, new Total_SetSystemLanguage());
		Assert.Equal("ru", PlayerPrefs.GetString("Total/GameLang"));
		Assert.Equal("ru", FsmVariables.GlobalVariables.GetFsmString("Total/GameLang").Value);
		Assert.Equal("ru", LocalizationManager.CurrentLanguageCode);

		// After a reset of the global variables and with "de" stored, the global variable takes
		// the stored "de". The localization code still follows AppState: zh_tw becomes zh-TW.
		FsmVariables.GlobalVariables = new FsmVariables();
		PlayerPrefs.SetString("Total/GameLang", "de");
		AppState.instance.currentLang = MageAppUILang.zh_tw;
		Run(null, new Total_SetSystemLanguage());
		Assert.Equal("de", FsmVariables.GlobalVariables.GetFsmString("Total/GameLang").Value);
		Assert.Equal("zh-TW", LocalizationManager.CurrentLanguageCode);

		// Setting the string form "msMY" must change the code to "ms-MY".
		AppState.instance.currentLangStr = "msMY";
		Run(null, new Total_SetSystemLanguage());
		Assert.Equal("ms-MY", LocalizationManager.CurrentLanguageCode);
	}
}

public class LanguageMenuTests : SceneTest
{
	static TMPro.TextMeshPro Label(GameObject parent, string name, string text)
	{
		TMPro.TextMeshPro label = Child(parent, name).AddComponent<TMPro.TextMeshPro>();
		label.text = text;
		return label;
	}

	/// <summary>A language menu of en, ru, msMY (with a second label), zh and zh_tw entries.</summary>
	static GameObject Menu()
	{
		GameObject menu = new GameObject("LangMenu");
		// Every entry has a BoxCollider and a "Text" label holding its upper-cased name. Only msMY
		// gets a second label.
		foreach (string lang in new[] { "en", "ru", "msMY", "zh", "zh_tw" })
		{
			GameObject entry = Child(menu, lang);
			entry.AddComponent<BoxCollider>();
			Label(entry, "Text", lang.ToUpper());
		}
		Label(menu.GetChildByName("msMY"), "Text (1)", "Melayu");
		return menu;
	}

	/// <summary>
	/// An entry counts as selected only when the named label is yellow and the entry's collider is
	/// disabled.
	/// </summary>
	static bool Selected(GameObject menu, string lang, string label = "Text")
	{
		GameObject entry = menu.GetChildByName(lang);
		return entry.GetChildByName(label).GetComponent<TMPro.TextMeshPro>().color == Color.yellow
			&& !entry.GetComponent<BoxCollider>().enabled;
	}

	[Fact]
	public void Total_SetLanguage_marks_the_current_language_and_switches_on_a_pick()
	{
		AppState.instance.currentLangStr = "msMY";
		GameObject menu = Menu();
		GameObject selection = new GameObject("Selection");
		selection.AddComponent<TMPro.TextMeshPro>();
		GameObject cross = new GameObject("Cross_White_Inside");
		// Adding the component applies the AppState language at once: the code is already "ms-MY"
		// before any step.
		Total_SetLanguage setLanguage = menu.AddComponent<Total_SetLanguage>();
		setLanguage.selectionGO = selection;
		Assert.Equal("ms-MY", LocalizationManager.CurrentLanguageCode);

		// After the first step both msMY labels are marked. The selection label shows the second
		// label's text "Melayu", not "MSMY".
		Engine.Step(0.1f);
		Assert.True(Selected(menu, "msMY") && Selected(menu, "msMY", "Text (1)"));
		Assert.Equal("Melayu", selection.GetComponent<TMPro.TextMeshPro>().text);

		// Picking ru updates AppState and the code, marks ru and shows "RU". It restores msMY's
		// collider and white color and deactivates the "Cross_White_Inside" object.
		setLanguage.SetLang(menu.GetChildByName("ru"));
		Assert.Equal(MageAppUILang.ru, AppState.instance.currentLang);
		Assert.Equal("ru", LocalizationManager.CurrentLanguageCode);
		Assert.True(Selected(menu, "ru"));
		Assert.Equal("RU", selection.GetComponent<TMPro.TextMeshPro>().text);
		GameObject msMY = menu.GetChildByName("msMY");
		Assert.True(msMY.GetComponent<BoxCollider>().enabled);
		Assert.Equal(Color.white, msMY.GetChildByName("Text (1)").GetComponent<TMPro.TextMeshPro>().color);
		Assert.False(cross.activeSelf);

		setLanguage.SetLang(menu.GetChildByName("zh_tw"));
		Assert.Equal("zh-TW", LocalizationManager.CurrentLanguageCode);
		// A newly added component turns the code from "en" back to "zh-TW", so it reapplies the
		// AppState language.
		LocalizationManager.CurrentLanguageCode = "en";
		new GameObject("Menu").AddComponent<Total_SetLanguage>();
		Assert.Equal("zh-TW", LocalizationManager.CurrentLanguageCode);
	}

	[Fact]
	public void Total_SetLanguage_shows_chinese_by_store_country()
	{
		GameObject menu = Menu();
		menu.GetChildByName("zh").SetActive(false);
		// With country CN the hidden zh entry is shown, and en is the entry marked.
		InAppProducts.instance.CountryCode = MageAppCountryCode.CN;
		menu.AddComponent<Total_SetLanguage>();
		Engine.Step(0.1f);
		Assert.True(menu.GetChildByName("zh").activeSelf);
		Assert.True(Selected(menu, "en"));

		// With TW the zh entry, active as built, is hidden.
		InAppProducts.instance.CountryCode = MageAppCountryCode.TW;
		GameObject second = Menu();
		second.AddComponent<Total_SetLanguage>();
		Engine.Step(0.1f);
		Assert.False(second.GetChildByName("zh").activeSelf);

		// Picking ru re-enables en's collider, so en had been the selected entry of this menu too.
		second.GetComponent<Total_SetLanguage>().SetLang(second.GetChildByName("ru"));
		Assert.True(second.GetChildByName("en").GetComponent<BoxCollider>().enabled);
	}
}

public class LanguageActionTests : SceneTest
{
	[Fact]
	public void AppState_starts_from_a_supported_device_language_and_keeps_it_across_scenes()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try
		{
			// After AppState is destroyed, its next instance starts from the device culture.
			// German is supported, so "de" gets stored.
			CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
			UnityEngine.Object.Destroy(AppState.instance.gameObject);
			Run(null, new Total_SetSystemLanguage());
			Assert.Equal("de", PlayerPrefs.GetString("Total/GameLang"));

			// Arabic is not taken from the device, and the language falls back to the AppSettings
			// default.
			CultureInfo.CurrentUICulture = new CultureInfo("ar-SA");
			UnityEngine.Object.Destroy(AppState.instance.gameObject);
			Assert.Equal(AppSettings.instance.ui.defaultLang, AppState.instance.currentLang);
		}
		finally
		{
			// The culture is restored so later tests see the original one.
			CultureInfo.CurrentUICulture = culture;
		}
		// The string "zh_tw" must map to the enum value and survive a scene load in both forms.
		AppState.instance.currentLangStr = "zh_tw";
		UnityEngine.SceneManagement.SceneManager.LoadScene("MAP");
		Assert.Equal(MageAppUILang.zh_tw, AppState.instance.currentLang);
		Assert.Equal("zh_tw", AppState.instance.currentLangStr);
	}

	[Fact]
	public void RN_SetSystemLanguage_stores_the_first_language_and_keeps_it()
	{
		AppState.instance.currentLang = MageAppUILang.fr;
		// The preset "old" lets the test see that the first run clears the global variable to "".
		// The pref and both action outputs get "fr".
		FsmVariables.GlobalVariables.GetFsmString("Total/GameLang").Value = "old";
		RN_SetSystemLanguage first = new RN_SetSystemLanguage();
		Run(null, first);
		Assert.Equal("fr", PlayerPrefs.GetString("Total/GameLang"));
		Assert.Equal("fr", first.activeLang.Value);
		Assert.Equal("fr", first.activeLangForSound.Value);
		Assert.Equal("", FsmVariables.GlobalVariables.GetFsmString("Total/GameLang").Value);

		AppState.instance.currentLang = MageAppUILang.de;
		// The stored "fr" wins over the new AppState de.
		RN_SetSystemLanguage later = new RN_SetSystemLanguage();
		Run(null, later);
		Assert.Equal("fr", later.activeLang.Value);
	}

	/// <summary>
	/// The child names differ in case ("EN", "Ru", "de"), and the tests still expect ru to show
	/// "Ru" and en to show "EN".
	/// </summary>
	static GameObject PerLanguage(bool fromTextVariable, bool dontDestroy)
	{
		GameObject holder = new GameObject("Title");
		foreach (string name in new[] { "EN", "Ru", "de" }) Child(holder, name);
		RM_SwitchLangOnObject sw = holder.AddComponent<RM_SwitchLangOnObject>();
		sw.isTakeFromAppLangVariable = fromTextVariable;
		sw.dontDestroy = dontDestroy;
		return holder;
	}

	static string Shown(GameObject holder)
	{
		// Names of the active children, in order, joined by commas.
		return string.Join(",", holder.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
	}

	[Fact]
	public void RM_SwitchLangOnObject_shows_the_child_of_the_language()
	{
		AppState.instance.currentLang = MageAppUILang.ru;
		GameObject once = PerLanguage(false, false);
		// fromText reads this global variable instead of the AppState language.
		FsmVariables.GlobalVariables.GetFsmString("FunnyFoods/AppLangForTextOnly").Value = "de";
		GameObject fromText = PerLanguage(true, false);
		GameObject kept = PerLanguage(false, true);
		Engine.Step(0.1f);
		Assert.Equal("Ru", Shown(once));
		// Without dontDestroy the component removes itself after applying the language once.
		Assert.Null(once.GetComponent<RM_SwitchLangOnObject>());
		Assert.Equal("de", Shown(fromText));

		// The kept component reapplies on every re-enable. For ja there is no child, so "EN" stays
		// shown.
		AppState.instance.currentLang = MageAppUILang.en;
		kept.SetActive(false);
		kept.SetActive(true);
		Assert.Equal("EN", Shown(kept));

		AppState.instance.currentLang = MageAppUILang.ja;
		kept.SetActive(false);
		kept.SetActive(true);
		Assert.Equal("EN", Shown(kept));
	}

	[Fact]
	public void RZ_BuildReadyLangString_puts_a_ready_language_or_en_between_the_parts()
	{
		AppState.instance.currentLang = MageAppUILang.ru;
		RZ_BuildReadyLangString build = new RZ_BuildReadyLangString
		{
			stringPartsBeforeLang = new FsmString[] { "Sounds/", "voice_" },
			stringPartsAfterLang = new FsmString[] { ".ogg" },
			everyFrame = true,
		};
		Run(null, build);
		// The result is "Sounds/" + "voice_" + "ru" + ".ogg". After the switch to ar, en is used
		// instead, and everyFrame picks the change up on the next step.
		Assert.Equal("Sounds/voice_ru.ogg", build.storeResult.Value);

		AppState.instance.currentLang = MageAppUILang.ar;
		Engine.Step(0.1f);
		Assert.Equal("Sounds/voice_en.ogg", build.storeResult.Value);
	}

	[Fact]
	public void Orthodox_easter_is_on_for_device_or_app_language()
	{
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try
		{
			// With device en-US and the default app language the flag is 0. The app language ru
			// sets it to 1, and so does the device culture sr-Latn-RS with app language en.
			CultureInfo.CurrentUICulture = new CultureInfo("en-US");
			RZ_OrthoboxCountriesAnalyzer.CheckIsEnableOrthobox();
			Assert.Equal(0, PlayerPrefs.GetInt("EasterEnabled"));

			AppState.instance.currentLang = MageAppUILang.ru;
			RZ_OrthoboxCountriesAnalyzer.CheckIsEnableOrthobox();
			Assert.Equal(1, PlayerPrefs.GetInt("EasterEnabled"));

			AppState.instance.currentLang = MageAppUILang.en;
			CultureInfo.CurrentUICulture = new CultureInfo("sr-Latn-RS");
			RZ_OrthoboxCountriesAnalyzer.CheckIsEnableOrthobox();
			Assert.Equal(1, PlayerPrefs.GetInt("EasterEnabled"));
		}
		finally
		{
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void Total_RemoteTextControl_shows_the_remote_text_of_the_language()
	{
		// The remote value holds "(code)[text]" pairs. "de" picks "Hallo". "fr" has no pair, so
		// the other label keeps "old". The first label also keeps "Hallo" after the code changes.
		RemoteSettings.values["greeting"] = "(en)[Hi](de)[Hallo]";
		LocalizationManager.CurrentLanguageCode = "de";
		GameObject label = new GameObject("Label");
		label.AddComponent<UnityEngine.UI.Text>().text = "old";
		label.AddComponent<Total_RemoteTextControl>().variableName = "greeting";
		Engine.Step(0.1f);
		LocalizationManager.CurrentLanguageCode = "fr";
		GameObject other = new GameObject("Other");
		other.AddComponent<UnityEngine.UI.Text>().text = "old";
		other.AddComponent<Total_RemoteTextControl>().variableName = "greeting";
		Engine.Step(0.1f);

		Assert.Equal("old", other.GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("Hallo", label.GetComponent<UnityEngine.UI.Text>().text);
	}
}
