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
            }

            Finish();
        }
    }
}
