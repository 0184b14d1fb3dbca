using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class AnalyticsTests : SceneTest
{
	[Fact]
	public void FirstPurchaseTicker_stamps_the_first_day_once_and_counts_seconds()
	{
		new GameObject("Ticker").AddComponent<FirstPurchaseTicker>();
		Frames(2, 0.6f);
		string stamp = PlayerPrefs.GetString("Total/FirstGameDay");
		Assert.Matches(@"^\d{4}_\d+_\d+_\d+_\d+_$", stamp);
		Assert.Equal(1, PlayerPrefs.GetInt("Total/TimeToFirstPurchase"));

		SceneManagerReload();
		PlayerPrefs.SetString("Total/FirstGameDay", "2020_1_2_3_4_");
		new GameObject("Ticker").AddComponent<FirstPurchaseTicker>();
		Frames(3, 0.5f);
		Assert.Equal("2020_1_2_3_4_", PlayerPrefs.GetString("Total/FirstGameDay"));
		Assert.Equal(2, PlayerPrefs.GetInt("Total/TimeToFirstPurchase"));
	}

	static void SceneManagerReload() { UnityEngine.SceneManagement.SceneManager.LoadScene("Next"); }
}
