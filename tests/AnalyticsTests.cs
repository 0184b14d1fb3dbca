/*
 * Tests of the game's analytics actions and components, each run in a SceneTest scene. A test
 * builds objects or FSM actions, runs them with Run or advances time with Frames and Engine.Step.
 * It then checks the events recorded in Analytics.sentEvents and the values left in PlayerPrefs
 * and global FSM variables. Sent events are compared as text built by Event. Assertions read Sent
 * from index 0, so every test expects to start with no sent events and none of the PlayerPrefs
 * earlier tests set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class AnalyticsTests : SceneTest
{
	static List<KeyValuePair<string, IDictionary<string, object>>> Sent { get { return Analytics.sentEvents; } }

	/// <summary>
	/// A negative index counts from the end, so with three events -1 reads Sent[2]. The text is the
	/// event name, then a space and key=value pairs joined by commas, or the name alone when no
	/// parameters were sent.
	/// </summary>
	static string Event(int index = -1)
	{
		KeyValuePair<string, IDictionary<string, object>> sent = Sent[index < 0 ? Sent.Count + index : index];
		return sent.Key + (sent.Value == null ? "" : " " + string.Join(",", sent.Value.Select(p => p.Key + "=" + p.Value)));
	}

	[Fact]
	public void UAnal_PlayButton_sends_PlayButton_on_a_click()
	{
		GameObject button = new GameObject("Play");
		button.AddComponent<BoxCollider>();
		button.AddComponent<UAnal_PlayButton>();
		button.SendMessage("OnMouseDown");
		Assert.Equal("PlayButton", Event());
	}

	[Fact]
	public void UAnalCustomEvent_splits_the_name_at_the_first_underscore()
	{
		// "Menu_Puzzle_2" is expected as event Menu with gameName=Puzzle_2, keeping the later
		// underscore; a name with no underscore sends no parameters.
		Run(null, new UAnalCustomEvent { eventName = "Menu_Puzzle_2" }, new UAnalCustomEvent { eventName = "Menu" });
		Assert.Equal("Menu gameName=Puzzle_2", Event(0));
		Assert.Equal("Menu", Event(1));
	}

	[Fact]
	public void UAnalUniversalCustomEvent_prefixes_the_platform()
	{
		Run(null, new UAnalUniversalCustomEvent { eventName = "Level", parametr = UAnalParameters.gameName, parametrValue = "Cafe" });
		Assert.Equal("Android_Level gameName=Cafe", Event());
	}

	[Fact]
	public void NB_SendAdvancedAnal_counts_the_first_six_games_by_launch()
	{
		PlayerPrefs.SetInt("Total/GamesThisSessionCount", 3);
		PlayerPrefs.SetString("Total/FirstLaunch", "True");
		Run(null, new NB_SendAdvancedAnal { parametrValue = "Cafe" });
		PlayerPrefs.SetString("Total/FirstLaunch", "False");
		Run(null, new NB_SendAdvancedAnal { parametrValue = "Cafe" });
		PlayerPrefs.SetInt("Total/GamesThisSessionCount", 7);
		Run(null, new NB_SendAdvancedAnal { parametrValue = "Cafe" }, new NB_SendAdvancedAnal { parametrValue = "" });
		// Of the four actions only the first two are expected to send: with FirstLaunch "True" the
		// name carries "1_", and with the session count at 7 neither of the last two sends.
		Assert.Equal(new[] { "app.goo.1_ClicksInGame 3_game=start", "app.goo.ClicksInGame 3_game=start" }, Sent.Select((e, i) => Event(i)));
	}

	[Fact]
	public void NB_and_RZ_SendAnalyticsEvent_send_the_parameter_unless_held_back()
	{
		Func<string, string, bool, FsmStateAction>[] makers =
		{
			(name, value, check) => new NB_SendAnalyticsEvent { eventName = name, parametr = "game", parametrValue = value, checkFirstLaunch = check },
			(name, value, check) => new RZ_SendAnalyticsEvent { eventName = name, parametr = "game", parametrValue = value, checkFirstLaunch = check },
		};
		foreach (var make in makers)
		{
			// Each maker starts with no events and no PlayerPrefs, so it does not see the
			// FirstLaunch key set by the previous maker's run.
			Sent.Clear();
			PlayerPrefs.DeleteAll();
			FsmStateAction[] actions = { make("Start", "Cafe", false), make("First", "Cafe", true), make("Empty", "", false) };
			Run(null, actions);
			PlayerPrefs.SetString("Total/FirstLaunch", "True");
			Run(null, make("First", "Shop", true));
			Assert.Equal(new[] { "Start game=Cafe", "First game=Shop" }, Sent.Select((e, i) => Event(i)));
			// The held-back actions, the first-launch check without the key and the empty value,
			// still finish.
			Assert.All(actions, a => Assert.True(a.Finished));
		}
	}

	[Fact]
	public void Total_AnalyticsFirstLaunchEvent_sends_each_variant()
	{
		Total_AnalyticsFirstLaunchEvent Variant(EventVariants v) { return new Total_AnalyticsFirstLaunchEvent { eventVariable = v, FirstLaunchMiniGame = "Cafe" }; }
		PlayerPrefs.SetString("Total/IAP_mode", "Numbers");
		PlayerPrefs.SetString("Total/FirstLaunch", "True");
		PlayerPrefs.SetString("Total/FirstLaunchTime", DateTime.Now.AddSeconds(-90).ToString());
		PlayerPrefs.SetInt("Total/IAPwait", 200);
		PlayerPrefs.SetString("Total/GameStagesBeforeBuyAll", "1_2");
		FsmVariables.GlobalVariables.GetFsmBool("Total/FirstMiniGameAfterPurchase").Value = true;
		// Each variant runs twice in one state. The expected list holds three events once and
		// three twice, 1 + 1 + 1 + 2 + 2 + 2 = 9, with N_ keys while IAP_mode is "Numbers".
		foreach (EventVariants v in Enum.GetValues(typeof(EventVariants)))
			Run(null, Variant(v), Variant(v));

		Assert.Equal(9, Sent.Count);
		// The launch was set 90 s back, and 91 allows for a second passing before the send.
		Assert.Matches("^TimeBetweenFirstLaunchAndFirstMiniGame N_Time=(90|91)$", Event(0));
		Assert.Equal(new[] { "FirstLaunchMiniGame N_Game=Cafe", "FirstMiniGameAfterPurchase N_Game=Cafe",
			"TimeBetweenInstallAndPurchase N_TimeGroup=0-1 hour", "TimeBetweenInstallAndPurchase N_TimeGroup=0-1 hour",
			"PlayingTimeBeforePurchase N_PlayingTime=180-300 seconds", "PlayingTimeBeforePurchase N_PlayingTime=180-300 seconds",
			"GameStagesBeforePurchase N_GameStages=1_2", "GameStagesBeforePurchase N_GameStages=1_2" }, Sent.Skip(1).Select((e, i) => Event(i + 1)));
	}

	[Fact]
	public void Total_AnalyticsFirstLaunchEvent_buckets_without_the_numbers_prefix()
	{
		PlayerPrefs.SetString("Total/FirstLaunchTime", DateTime.Now.AddDays(-5).ToString());
		PlayerPrefs.SetInt("Total/IAPwait", 5000);
		Run(null, new Total_AnalyticsFirstLaunchEvent { eventVariable = EventVariants.TimeBetweenInstallAndPurchase },
			new Total_AnalyticsFirstLaunchEvent { eventVariable = EventVariants.PlayingTimeBeforePurchase },
			new Total_AnalyticsFirstLaunchEvent { eventVariable = EventVariants.GameStagesBeforePurchase },
			new Total_AnalyticsFirstLaunchEvent { eventVariable = EventVariants.FirstLaunchMiniGame });
		// Five days back falls in 3-7 days, and an IAPwait of 5000 in 1-3 hour.
		// GameStagesBeforeBuyAll is unset, so its value is empty, and FirstLaunchMiniGame sends
		// nothing here.
		Assert.Equal(new[] { "TimeBetweenInstallAndPurchase TimeGroup=3-7 days", "PlayingTimeBeforePurchase PlayingTime=1-3 hour",
			"GameStagesBeforePurchase GameStages=" }, Sent.Select((e, i) => Event(i)));

		PlayerPrefs.SetString("Total/FirstLaunchTime", DateTime.Now.AddHours(-26).ToString());
		Run(null, new Total_AnalyticsFirstLaunchEvent { eventVariable = EventVariants.TimeBetweenInstallAndPurchase });
		// 26 hours back is expected as 2-3 days, not 1-2; it is the fourth event sent.
		Assert.Equal("TimeBetweenInstallAndPurchase TimeGroup=2-3 days", Event(3));
	}

	[Fact]
	public void FirstPurchaseTicker_stamps_the_first_day_once_and_counts_seconds()
	{
		new GameObject("Ticker").AddComponent<FirstPurchaseTicker>();
		Frames(12, 0.3f);
		Assert.Matches(@"^\d{4}_\d+_\d+_\d+_\d+_$", PlayerPrefs.GetString("Total/FirstGameDay"));
		// 12 × 0.3 = 3.6 s of frames is expected to count 3 whole seconds.
		Assert.Equal(3, PlayerPrefs.GetInt("Total/TimeToFirstPurchase"));
		Frames(13, 0.3f);
		// 3.6 + 13 × 0.3 = 7.5 s gives 7, so the fraction left at the first check is carried, not
		// dropped.
		Assert.Equal(7, PlayerPrefs.GetInt("Total/TimeToFirstPurchase"));

		UnityEngine.SceneManagement.SceneManager.LoadScene("Next");
		PlayerPrefs.SetString("Total/FirstGameDay", "2020_1_2_3_4_");
		new GameObject("Ticker").AddComponent<FirstPurchaseTicker>();
		Frames(3, 0.5f);
		Assert.Equal("2020_1_2_3_4_", PlayerPrefs.GetString("Total/FirstGameDay"));
		// A ticker in the new scene adds 3 × 0.5 = 1.5 s to the stored 7, giving 8, and leaves an
		// existing FirstGameDay untouched.
		Assert.Equal(8, PlayerPrefs.GetInt("Total/TimeToFirstPurchase"));
	}

	[Fact]
	public void RZ_FirstPurchaseConvertor_buckets_what_the_ticker_wrote()
	{
		new GameObject("Ticker").AddComponent<FirstPurchaseTicker>();
		Frames(2, 0.6f);
		FsmVariables.GlobalVariables.GetFsmInt("Total/IAPwait").Value = 45;
		RZ_FirstPurchaseConvertor fresh = new RZ_FirstPurchaseConvertor();
		Run(null, fresh);
		// About 1.2 s of play from a day stamped just now gives the lowest buckets; a wait of 45
		// gives 30-60 seconds.
		Assert.Equal(new[] { "0-10 minutes", "0-3 hour", "30-60 seconds" }, new[] { fresh.PlayTimeSeconds.Value, fresh.PlayTimeDays.Value, fresh.WaitTime.Value });
		// The convertor is expected to reset the global IAPwait after reading it.
		Assert.Equal(0, FsmVariables.GlobalVariables.GetFsmInt("Total/IAPwait").Value);

		DateTime before = DateTime.Now.AddDays(-5);
		PlayerPrefs.SetString("Total/FirstGameDay", before.Year + "_" + before.Month + "_" + before.Day + "_" + before.Hour + "_" + before.Minute + "_");
		PlayerPrefs.SetInt("Total/TimeToFirstPurchase", 4000);
		FsmVariables.GlobalVariables.GetFsmInt("Total/IAPwait").Value = 601;
		RZ_FirstPurchaseConvertor later = new RZ_FirstPurchaseConvertor();
		Run(null, later);
		// 4000 s, about 67 minutes, is 1-2 hour; five days back is 3-7 days; 601 is over 600.
		Assert.Equal(new[] { "1-2 hour", "3-7 days", ">600 seconds" }, new[] { later.PlayTimeSeconds.Value, later.PlayTimeDays.Value, later.WaitTime.Value });

		// The stamp uses the same underscore form the ticker writes, and the same action object
		// runs again.
		PlayerPrefs.SetString("Total/FirstGameDay", DateTime.Now.AddHours(-26).ToString("yyyy_M_d_H_m_"));
		Run(null, later);
		Assert.Equal("2-3 days", later.PlayTimeDays.Value);
	}

	[Fact]
	public void Total_LoadSoundBandle_loads_the_language_bundle_and_reports_it_once()
	{
		Directory.CreateDirectory(Application.streamingAssetsPath);
		string file = Path.Combine(Application.streamingAssetsPath, "sounds_de");
		I2.Loc.LocalizationManager.CurrentLanguageCode = "de";
		Run(null, new Total_LoadSoundBandle());
		Engine.Step(0.1f);
		// With no sounds_de file yet, a load followed by a step marks nothing loaded and sends
		// nothing.
		Assert.False(PlayerPrefs.HasKey("de_audioLoaded") || Sent.Count > 0);
		using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
		{
			zip.CreateEntry("assets/resources/sounds/hello.wav");
			zip.CreateEntry("assets/resources/sounds/bye.ogg");
		}
		try
		{
			Run(null, new Total_LoadSoundBandle());
			// The bundle is still null right after Run and is set only after frames pass.
			Assert.Null(FsmVariables.GlobalVariables.GetFsmObject("Total/AssetBandleSound").Value);
			Frames(2, 0.5f);
			Assert.IsType<AssetBundle>(FsmVariables.GlobalVariables.GetFsmObject("Total/AssetBandleSound").Value);
			Run(null, new Total_LoadSoundBandle());
			Frames(2, 0.5f);
			// Two loads are expected to report a single status event.
			Assert.Equal(new[] { "AudioBundlesLoadStatus AudioBundleLoadingTime=0<<1" }, Sent.Select((e, i) => Event(i)));

			// Lookup ignores case and extension: "Hello" finds the entry hello.wav.
			Assert.Equal("hello", RZExtensions.GetSoundFromAssetBundle("Hello").name);
			Assert.Equal("bye", RZExtensions.GetSoundFromAssetBundle("bye").name);
			Assert.Null(RZExtensions.GetSoundFromAssetBundle("none"));
		}
		finally
		{
			// The file is removed even when an assertion fails, so later tests do not find it.
			File.Delete(file);
		}
	}

	[Fact]
	public void RN_Timer_stores_the_state_time_on_exit()
	{
		RN_Timer timer = new RN_Timer();
		PlayMakerFSM fsm = Run(null, timer);
		Assert.Equal("", timer.timer.Value);
		Thread.Sleep(250);
		fsm.Fsm.EnterState();
		// Leaving the state with an empty EnterState runs OnExit. After 250 ms the timer reads 0.2
		// or 0.3, with whichever decimal separator the culture uses.
		Assert.Matches(@"^0[.,][23]$", timer.timer.Value);
	}
}
