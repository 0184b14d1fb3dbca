/*
 * Sends one Unity Analytics custom event chosen by eventVariable, built from PlayerPrefs values
 * and global PlayMaker bools. The two first-launch events fire only while the Total/FirstLaunch
 * pref is "True" and their global flag is false, then set that flag. The after-purchase event
 * fires while its flag is true, then clears it. The purchase-timing events sort durations into
 * fixed text groups. The action never calls Finish, so its state stays active after sending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Analytics;

namespace HutongGames.PlayMaker.Actions {
	public class Total_AnalyticsFirstLaunchEvent : FsmStateAction {
		public EventVariants eventVariable;
		public FsmString FirstLaunchMiniGame;

		public override void OnEnter() {
			string IAP_mode = PlayerPrefs.GetString("Total/IAP_mode");
			string local_IAP_mode = String.Empty;
			// In the Numbers IAP mode each parameter name is prefixed with "N_", so "Time" becomes
			// "N_Time"; in any other mode the names stay bare.
			if(IAP_mode == "Numbers") {
				local_IAP_mode = "N_";
			}
			switch(eventVariable) {
				case EventVariants.TimeBetweenFirstLaunchAndFirstMiniGame: {
						// Setting the global flag after sending keeps later entries from sending
						// again while the flag stays true.
						if(PlayerPrefs.GetString("Total/FirstLaunch") == "True" && !FsmVariables.GlobalVariables.GetFsmBool("Total/TimeBetweenFirstLaunchAndFirstMiniGame").Value) {
							// An empty or unparseable stored time makes DateTime.Parse throw, and
							// nothing here catches it.
							DateTime d = DateTime.Parse(PlayerPrefs.GetString("Total/FirstLaunchTime"));
							// The elapsed time is truncated to whole seconds and sent as a string,
							// for example 95.7 seconds becomes "95".
							Debug.Log("TimeBetweenFirstLaunchAndFirstMiniGame: " + ((int)(DateTime.Now - d).TotalSeconds).ToString() + " seconds");
							Analytics.CustomEvent("TimeBetweenFirstLaunchAndFirstMiniGame", new Dictionary<string , object >
							{
								{ string.Concat(local_IAP_mode,"Time"), ((int)(DateTime.Now - d).TotalSeconds).ToString() }
							});

							FsmVariables.GlobalVariables.GetFsmBool("Total/TimeBetweenFirstLaunchAndFirstMiniGame").Value = true;
						}
						break;
					}
				case EventVariants.FirstLaunchMiniGame: {
						if(PlayerPrefs.GetString("Total/FirstLaunch") == "True" && !FsmVariables.GlobalVariables.GetFsmBool("Total/FirstLaunchMiniGame").Value) {
							Debug.Log("FirstLaunchMiniGame: " + FirstLaunchMiniGame.Value);
							Analytics.CustomEvent("FirstLaunchMiniGame", new Dictionary<string , object >
							{
								{ string.Concat(local_IAP_mode,"Game"), FirstLaunchMiniGame.Value }
							});
							FsmVariables.GlobalVariables.GetFsmBool("Total/FirstLaunchMiniGame").Value = true;
						}
						break;
					}
				case EventVariants.FirstMiniGameAfterPurchase: {
						// Unlike the cases above, this one needs its flag to be true and then
						// clears it, so it fires once each time the flag is set.
						if(FsmVariables.GlobalVariables.GetFsmBool("Total/FirstMiniGameAfterPurchase").Value) {
							Debug.Log("FirstMiniGameAfterPurchase: " + FirstLaunchMiniGame.Value);
							Analytics.CustomEvent("FirstMiniGameAfterPurchase", new Dictionary<string , object >
							{
								{ string.Concat(local_IAP_mode,"Game"), FirstLaunchMiniGame.Value }
							});
							FsmVariables.GlobalVariables.GetFsmBool("Total/FirstMiniGameAfterPurchase").Value = false;
						}
						break;
					}
				case EventVariants.TimeBetweenInstallAndPurchase: {
						// This case has no first-launch or flag check, so every entry sends an
						// event.
						DateTime d = DateTime.Parse(PlayerPrefs.GetString("Total/FirstLaunchTime"));
						string timeGroup = string.Empty;
						// Within the first day the Hours component is the whole hours elapsed;
						// from 24 hours on the gap is grouped by whole days.
						if((DateTime.Now - d).Days < 1) {
							// Hours of 0 or 1 both map to "0-1 hour", for example 1 h 50 min gives
							// 1. Because Days is below 1 here, Hours is at most 23, so one branch
							// always matches.
							if((DateTime.Now - d).Hours <= 1) {
								timeGroup = "0-1 hour";
							} else if((DateTime.Now - d).Hours <= 5) {
								timeGroup = "1-5 hour";
							} else if((DateTime.Now - d).Hours <= 10) {
								timeGroup = "5-10 hour";
							} else if((DateTime.Now - d).Hours <= 23) {
								timeGroup = "10-23 hour";
							}
						} else {
							// Whole Days from 1 to 3 map to "2-3 days", for example 30 hours gives
							// Days 1. Past 30 days the last branch always matches.
							if((DateTime.Now - d).Days <= 3) {
								timeGroup = "2-3 days";
							} else if((DateTime.Now - d).Days <= 7) {
								timeGroup = "3-7 days";
							} else if((DateTime.Now - d).Days <= 10) {
								timeGroup = "7-10 days";
							} else if((DateTime.Now - d).Days <= 15) {
								timeGroup = "10-15 days";
							} else if((DateTime.Now - d).Days <= 30) {
								timeGroup = "15-30 days";
							} else if((DateTime.Now - d).Days >= 30) {
								timeGroup = "30+ days";
							}
						}
						Debug.Log("TimeBetweenInstallAndPurchase: " + timeGroup);
						Analytics.CustomEvent("TimeBetweenInstallAndPurchase", new Dictionary<string , object >
						{
							{ string.Concat(local_IAP_mode,"TimeGroup"), timeGroup }
						});
						break;
					}
				case EventVariants.PlayingTimeBeforePurchase: {
						string PlayingTimeBeforePurchase = string.Empty;
						// A missing key reads as 0 and falls in "0-10 seconds". A stored 200 gives
						// "180-300 seconds".
						float seconds = PlayerPrefs.GetInt("Total/IAPwait");
						if(seconds <= 10) {
							PlayingTimeBeforePurchase = "0-10 seconds";
						}else if(seconds <= 30) {
							PlayingTimeBeforePurchase = "10-30 seconds";
						} else if(seconds <= 180) {
							PlayingTimeBeforePurchase = "30-180 seconds";
						} else if(seconds <= 300) {
							PlayingTimeBeforePurchase = "180-300 seconds";
						} else if(seconds <= 600) {
							PlayingTimeBeforePurchase = "300-600 seconds";
						} else if(seconds <= 1200) {
							PlayingTimeBeforePurchase = "10-20 min";
						} else if(seconds <= 3600) {
							PlayingTimeBeforePurchase = "20-60 min";
						} else if(seconds <= 10800) {
							PlayingTimeBeforePurchase = "1-3 hour";
						} else {
							PlayingTimeBeforePurchase = ">3 hour";
						}
						Debug.Log("PlayingTimeBeforePurchase: " + PlayingTimeBeforePurchase);
						Analytics.CustomEvent("PlayingTimeBeforePurchase", new Dictionary<string , object >
						{
							{ string.Concat(local_IAP_mode,"PlayingTime"), PlayingTimeBeforePurchase }
						});
						break;
					}
				case EventVariants.GameStagesBeforePurchase: {
						string GameStagesBeforePurchase = string.Empty;
						// Without the key, the event is sent with an empty string as its value.
						if(PlayerPrefs.HasKey("Total/GameStagesBeforeBuyAll")) {
							GameStagesBeforePurchase = PlayerPrefs.GetString("Total/GameStagesBeforeBuyAll");
						}
						Debug.Log("GameStagesBeforePurchase: " + GameStagesBeforePurchase);
						Analytics.CustomEvent("GameStagesBeforePurchase", new Dictionary<string , object >
						{
							{ string.Concat(local_IAP_mode,"GameStages"), GameStagesBeforePurchase }
						});
						break;
					}
			}
		}
	}
}
