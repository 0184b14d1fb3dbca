/*
 * Sends one Unity Analytics custom event whose single parameter maps parametr to parametrValue.
 * Nothing is sent if any of the three strings is empty. When checkFirstLaunch is on, the event is
 * also skipped unless "Total/FirstLaunch" holds "True". The action finishes on enter in every
 * case.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    public class RZ_SendAnalyticsEvent : FsmStateAction
    {
        [RequiredFieldAttribute]
        public FsmString eventName;
        [RequiredFieldAttribute]
        public FsmString parametr;
        [RequiredFieldAttribute]
        public FsmString parametrValue;
        public FsmBool checkFirstLaunch = false;

        public override void OnEnter()
        {
            if (string.IsNullOrEmpty(eventName.Value) || string.IsNullOrEmpty(parametr.Value) || string.IsNullOrEmpty(parametrValue.Value))
            {
                Finish();
                return;
            }

            // With checkFirstLaunch off, the PlayerPrefs value is never read and the event is
            // sent.
            if (!checkFirstLaunch.Value || UnityEngine.PlayerPrefs.GetString("Total/FirstLaunch") == "True")
            {
                Analytics.CustomEvent(eventName.Value, new Dictionary<string, object> { { parametr.Value, parametrValue.Value } });
            }

            Finish();
        }
    }
}
