/*
 * Sends one Unity Analytics custom event whose name carries the running platform as a prefix. Its
 * single parameter is keyed by the chosen UAnalParameters member's name, and the action then
 * finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    public class UAnalUniversalCustomEvent : HutongGames.PlayMaker.FsmStateAction
    {
		[RequiredFieldAttribute]
        public FsmString eventName;
		[RequiredFieldAttribute]
        public UAnalParameters parametr;
		[RequiredFieldAttribute]
        public FsmString parametrValue;

        public override void OnEnter()
        {
            // For example, with eventName "LevelDone" on Android the event is "Android_LevelDone".
            // The prefix comes from the RuntimePlatform enum member's name.
            string name = string.Format("{0}_{1}", Enum.GetName(typeof(RuntimePlatform), Application.platform), eventName.Value);
            Analytics.CustomEvent(name, new Dictionary<string,object>()
            {
                {Enum.GetName(typeof(UAnalParameters), parametr), parametrValue.Value}
            });

            Finish();
        }
    }
}
