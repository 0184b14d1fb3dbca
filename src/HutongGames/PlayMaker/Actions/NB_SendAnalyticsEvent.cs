/*
 * On entering its state, sends one Unity Analytics custom event with a single string parameter,
 * optionally gated on a stored first-launch flag, then finishes.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System;
using System.Collections.Generic;

namespace HutongGames.PlayMaker.Actions
{
    public class NB_SendAnalyticsEvent : FsmStateAction
    {
        [RequiredField]
        public FsmString eventName;

        [RequiredField]
        public FsmString parametr;

        [RequiredField]
        public FsmString parametrValue;

        public FsmBool checkFirstLaunch = false;

        public override void OnEnter()
        {
		    // An empty name, key or value skips sending but still finishes the action.
		    if (String.IsNullOrEmpty(eventName.Value) || String.IsNullOrEmpty(parametr.Value) || String.IsNullOrEmpty(parametrValue.Value))
            {
                Finish();
                return;
            }
            // Only the exact string "True" passes; a missing key reads as empty and blocks
            // sending.
            if (!checkFirstLaunch.Value || PlayerPrefs.GetString("Total/FirstLaunch") == "True")
            {
                Analytics.CustomEvent(eventName.Value, new Dictionary<string, object> { { parametr.Value, parametrValue.Value } });
            }
            Finish();
        }
    }
}
