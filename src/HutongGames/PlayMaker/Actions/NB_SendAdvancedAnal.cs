/*
 * A PlayMaker state action that, on entering its state, sends a Unity Analytics custom event for
 * the first few games of a session, then finishes at once in every case.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace HutongGames.PlayMaker.Actions
{
	public class NB_SendAdvancedAnal : FsmStateAction
	{
		[RequiredField]
		public FsmString parametrValue;	
		public override void OnEnter()
	    {
	        // A null or empty parameter skips the event entirely.
	        if (string.IsNullOrEmpty(parametrValue.Value)) { Finish(); return; }

		    // Only counts of 6 or less send; a missing key reads as 0.
		    if (PlayerPrefs.GetInt("Total/GamesThisSessionCount") <= 6)
		    {		
			    // Only the exact string True picks the first-launch event name.
			    if (PlayerPrefs.GetString("Total/FirstLaunch") == "True")
			    {
				    Dictionary<string, object> customEventData = new Dictionary<string, object>();
				    // With a count of 3 the payload is {"3_game": "start"}.
				    customEventData.Add(PlayerPrefs.GetInt("Total/GamesThisSessionCount") + "_game", "start");
				    Analytics.CustomEvent("app.goo.1_ClicksInGame", customEventData);
				    Debug.LogWarning("app.goo.1_ClicksInGame " + PlayerPrefs.GetInt("Total/GamesThisSessionCount") + "_game" + parametrValue.Value);				
			    }
			    else
			    {
				    Dictionary<string, object> customEventData = new Dictionary<string, object>();
				    customEventData.Add(PlayerPrefs.GetInt("Total/GamesThisSessionCount") + "_game", "start");
				    Analytics.CustomEvent("app.goo.ClicksInGame", customEventData);
				    Debug.LogWarning("app.goo.ClicksInGame " + PlayerPrefs.GetInt("Total/GamesThisSessionCount") + "_game" + parametrValue.Value);
			    }
			}
		    Finish();
		}
	}
}
