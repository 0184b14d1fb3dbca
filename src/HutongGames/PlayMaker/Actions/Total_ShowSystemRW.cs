/*
 * Asks for a system review prompt only when the network is reachable, apiLevel is at least 103 and
 * ReviewRequestProxy allows a request, then finishes.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    public class Total_ShowSystemRW : FsmStateAction
    {
        public override void OnEnter()
        {
            if( Application.internetReachability != NetworkReachability.NotReachable &&
                SysUtilsProxy.apiLevel >= 103 && ReviewRequestProxy.CanRequestReview() ) {
                ReviewRequestProxy.RequestReview();
            }

            Finish();
        }
    }
}
