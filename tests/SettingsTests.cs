/*
 * Checks app settings read from JSON assets in the output's Resources/Settings folder, both the
 * shipped Android asset through AppSettings.instance and user assets that Load writes, parses and
 * deletes. The assertions cover bundle ids per edition, full and lite ids, tracking, version
 * codes, tags and language rules, with Set driving setters by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mage;
using Xunit;

public class SettingsTests : SceneTest
{
	static readonly string settingsFolder = Path.Combine(AppContext.BaseDirectory, "Resources", "Settings");

	/// <summary>A user's own settings asset, loaded as AppSettings loads its own.</summary>
	static AppSettings Load(string json)
	{
		// The file is removed in finally even if parsing throws, so no user asset outlives the
		// call.
		File.WriteAllText(Path.Combine(settingsFolder, "UserSettings.asset"), json);
		try { return MgUnityHelper.CreateFromResources<AppSettings>("Settings/", "UserSettings", ".asset"); }
		finally { File.Delete(Path.Combine(settingsFolder, "UserSettings.asset")); }
	}

	static void Set(object target, string property, object value)
	{
		// A missing property makes GetProperty return null, and this line then throws.
		target.GetType().GetProperty(property).SetValue(target, value);
	}

	[Fact]
	public void The_shipped_settings_give_the_paid_edition_identity()
	{
		AppSettings.AppInformation info = AppSettings.instance.appInfo;
		Assert.Equal("AppSettingsAndroid", AppSettings.assetFullName);
		Assert.Equal(MageAppType.paid, info.activeAppType);
		Assert.Equal("Game Full", info.productName);
		Assert.Equal("com.publisher.gamefull", info.bundleIdentifier);
		Assert.Equal(info.bundleIdentifier, info.appId);
		Assert.Equal("com.publisher.gamefull", info.fullVersionAppId);
		Assert.Equal("com.publisher.gamelite", info.liteVersionAppId);
		Assert.Equal("market://details?id=com.publisher.gamefull", info.GetFullVersionUri());
		Assert.True(info.IsCurrentAppProduct("game"));
		Assert.False(info.IsCurrentAppProduct("other"));
		Assert.Equal("en", AppSettings.instance.ui.defaultLangStr);
		Assert.Equal("UI/Sounds/SingleClick", AppSettings.instance.ui.uriClick);
		Assert.Equal(19, AppSettings.instance.ui.supportedLang.Count);
	}

	[Fact]
	public void A_users_asset_sets_the_active_edition_ids_versions_and_languages()
	{
		AppSettings settings = Load(@"{ ""appInfo"": {
			""_activeAppType"": ""freemium"",
			""_shortBundleIds"": { ""free"": """", ""freemium"": ""kids"", ""paid"": ""kidsfull"" },
			""_prefixBundleId"": { ""free"": ""org.me"", ""freemium"": ""org.me"", ""paid"": ""org.me"" },
			""_usingLiteFullModel"": false, ""_trackFullVersion"": true,
			""_splitBinary"": { ""freemium"": true } },
			""ui"": { ""_supportedLang"": { ""en"": false, ""ru"": true } } }");
		AppSettings.AppInformation info = settings.appInfo;

		// Each id is the prefix plus the short id, and an empty short id becomes a wildcard.
		Assert.Equal("org.me.kids", info.bundleIdentifier);
		Assert.Equal("org.me.*", info.GetBundleIdentifier(MageAppType.free));
		// The full id is the paid id and the lite id is the freemium id.
		Assert.Equal("org.me.kidsfull", info.fullVersionAppId);
		Assert.Equal("org.me.kids", info.liteVersionAppId);
		// With _usingLiteFullModel false, tracking reads false even though the asset sets it true.
		Assert.False(info.trackFullVersion);
		Assert.True(info.splitBinary);
		// A missing product name reads as dummy.
		Assert.Equal("dummy", info.productName);

		Assert.Equal("1.0.0.0", info.bundleVersion);
		info.UpdateBuildVersion("2.1");
		// Missing version parts pad to zero, and the asset code is 2·10000 + 1·100 + 0 = 20100.
		Assert.Equal("2.1.0.0", info.bundleVersion);
		Assert.Equal(20100, info.assetBundleCode);

		// The empty tag is ignored, and the first real tag is kept.
		info.UpdateAppTag("");
		info.UpdateAppTag("first");
		info.UpdateAppTag("second");
		Assert.Equal("first", info.appTag);

		Dictionary<MageAppUILang, bool> langs = settings.ui.supportedLang;
		// Every enum value is present, with omitted ones reading false, and English reads true
		// despite the asset.
		Assert.Equal(19, langs.Count);
		Assert.True(langs[MageAppUILang.en]);
		Assert.True(langs[MageAppUILang.ru]);
		Assert.False(langs[MageAppUILang.th]);

		// With the lite/full model on, the full id becomes the active id.
		Set(info, "usingLiteFullModel", true);
		Assert.Equal("org.me.kids", info.fullVersionAppId);
	}

	[Fact]
	public void Edition_rules_for_wildcards_full_lite_and_tracking()
	{
		AppSettings.AppInformation info = Load(@"{ ""appInfo"": {
			""_activeAppType"": ""free"", ""_shortBundleIds"": { ""free"": """", ""freemium"": ""kids"", ""paid"": ""kidsfull"" },
			""_prefixBundleId"": { ""free"": ""org.me"", ""paid"": ""org.me"" }, ""_trackFullVersion"": true } }").appInfo;
		Assert.Equal("org.me.*", info.bundleIdentifier);
		Assert.Equal("org.me.kidsfull", info.fullVersionAppId);
		// The lite id follows the active free edition's wildcard id.
		Assert.Equal("org.me.*", info.liteVersionAppId);
		Assert.True(info.trackFullVersion);
		Assert.False(info.splitBinary);

		// Without short ids the paid id is a wildcard and tracking is off.
		AppSettings.AppInformation noIds = Load(@"{ ""appInfo"": { ""_prefixBundleId"": { ""paid"": ""org.me"" }, ""_trackFullVersion"": true } }").appInfo;
		Assert.Equal("org.me.*", noIds.GetBundleIdentifier(MageAppType.paid));
		Assert.False(noIds.trackFullVersion);
		Assert.True(noIds.IsCurrentAppProduct("dummypaid"));
	}

	[Fact]
	public void Default_language_rules()
	{
		AppSettings.UISettings ui = Load(@"{ ""ui"": {} }").ui;
		Set(ui, "defaultLang", MageAppUILang.ru);
		// Ru is unsupported in an empty ui block, so English stays the default.
		Assert.Equal(MageAppUILang.en, ui.defaultLang);

		// Every key starts false, and then only Russian is switched on.
		Dictionary<MageAppUILang, bool> withoutEnglish = new Dictionary<MageAppUILang, bool>().DefValueForEnumKey(false, false);
		withoutEnglish[MageAppUILang.ru] = true;
		Set(ui, "supportedLang", withoutEnglish);
		Set(ui, "defaultLang", MageAppUILang.de);
		Assert.Equal(MageAppUILang.en, ui.defaultLang);
		Set(ui, "defaultLang", MageAppUILang.ru);
		Assert.Equal("ru", ui.defaultLangStr);

		// Multi-language mode reads English as the default.
		Set(ui, "isMultiLang", true);
		Assert.Equal(MageAppUILang.en, ui.defaultLang);
		Set(ui, "isMultiLang", false);
		Set(ui, "defaultLang", MageAppUILang.ja);
		// Assigning English leaves the stored ja in place.
		Set(ui, "defaultLang", MageAppUILang.en);
		Assert.Equal("ja", ui.defaultLangStr);
	}

	[Fact]
	public void Without_the_asset_the_settings_are_a_blank_instance()
	{
		// The private cached singleton is cleared so that the next instance read loads again.
		FieldInfo cached = typeof(AppSettings).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
		string asset = Path.Combine(settingsFolder, "AppSettingsAndroid.asset");
		File.Move(asset, asset + ".away");
		try
		{
			cached.SetValue(null, null);
			Assert.NotNull(AppSettings.instance);
			Assert.Null(AppSettings.instance.appInfo);
		}
		finally
		{
			// Restoring the file and clearing the cache again lets the final read load the shipped
			// asset.
			File.Move(asset + ".away", asset);
			cached.SetValue(null, null);
		}
		Assert.Equal("Game Full", AppSettings.instance.appInfo.productName);
	}

	[Fact]
	public void Version_codes_and_dictionary_helpers()
	{
		Version version = MgCommonUtils.GetAppVersion("1.2.3.4");
		// Each part takes two digits, so 1·1000000 + 2·10000 + 3·100 + 4 = 1020304, and the asset
		// code drops the revision to give 10203.
		Assert.Equal(1020304, MgCommonUtils.GetAppBundleCode(version));
		Assert.Equal(10203, MgCommonUtils.GetAssetBundleCode(version));
		Assert.Equal(new Version(2, 1, 0, 0), MgCommonUtils.GetAppVersion("2.1"));

		Dictionary<MageAppType, int> dict = new Dictionary<MageAppType, int> { { MageAppType.paid, 5 } };
		// SafeGet returns the fallback without adding the key.
		Assert.Equal(7, dict.SafeGet(MageAppType.free, 7));
		Assert.Single(dict);
		// With false only missing enum keys are filled, while true also overwrites existing ones.
		dict.DefValueForEnumKey(1, false);
		Assert.Equal(new[] { 5, 1 }, new[] { dict[MageAppType.paid], dict[MageAppType.free] });
		dict.DefValueForEnumKey(0, true);
		Assert.Equal(0, dict[MageAppType.paid]);
		Assert.Matches(@"^\[\d\d:\d\d:\d\d\] x$", MgUnityExtension.AddTime("x"));
	}
}
