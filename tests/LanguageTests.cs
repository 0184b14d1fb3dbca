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
		AppState.instance.currentLang = MageAppUILang.ru;
		Run(null, new Total_SetSystemLanguage());
		Assert.Equal("ru", PlayerPrefs.GetString("Total/GameLang"));
		Assert.Equal("ru", FsmVariables.GlobalVariables.GetFsmString("Total/GameLang").Value);
		Assert.Equal("ru", LocalizationManager.CurrentLanguageCode);

		FsmVariables.GlobalVariables = new FsmVariables();
		PlayerPrefs.SetString("Total/GameLang", "de");
		AppState.instance.currentLang = MageAppUILang.zh_tw;
		Run(null, new Total_SetSystemLanguage());
		Assert.Equal("de", FsmVariables.GlobalVariables.GetFsmString("Total/GameLang").Value);
		Assert.Equal("zh-TW", LocalizationManager.CurrentLanguageCode);

		AppState.instance.currentLangStr = "msMY";
		Run(null, new Total_SetSystemLanguage());
		Assert.Equal("ms-MY", LocalizationManager.CurrentLanguageCode);
	}
}
