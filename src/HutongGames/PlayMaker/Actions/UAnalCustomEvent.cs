/*
 * Sends a Unity Analytics custom event named by eventName. A name with an underscore is split at
 * the first one into the event name and a "gameName" parameter. The action finishes on enter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    public class UAnalCustomEvent : HutongGames.PlayMaker.FsmStateAction
    {
        public FsmString eventName;

        public override void OnEnter()
        {
            string name = eventName.Value;
            if (name.Contains("_"))
            {
                // Splitting at the first underscore means later underscores stay in the parameter.
                // For example, "Win_Card_Game" sends event "Win" with gameName "Card_Game".
                int pos = name.IndexOf("_", 0);
                string event_ = name.Substring(0, pos);
                string param = name.Substring(pos + 1);
                Analytics.CustomEvent(event_, new Dictionary<string, object>()
                {
                    {"gameName", param }
                });
            }
            else
            {
                Analytics.CustomEvent(name);
            }

            Finish();
        }
    }
}
