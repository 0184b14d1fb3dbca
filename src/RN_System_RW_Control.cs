/*
 * On touch, requests an in-app review when the network is reachable, SysUtilsProxy.apiLevel is at
 * least 103 and a request is allowed; otherwise it opens the review page. With the parental gate
 * on, this choice runs inside the callback passed to the gate view.
 */
using UnityEngine;


[DisallowMultipleComponent]
public class RN_System_RW_Control : BaseOpenUrlButton
{
	protected override void DoTouch ()
	{
		string _Dev = string.Empty;
		int _KeyRate = 0;
		_Dev = "ANDROID_FORCIBLY_OPEN_STORE";

		if (widgetSettings.parentalGate) {
			GlobalSingletonBehaviour<AppState>.instance.parentalGateSvc.CreateUIView(p =>
				{
				if(_KeyRate == 1)
				{
					ReviewRequestProxy.OpenReview();
				}
				else if (Application.internetReachability != NetworkReachability.NotReachable
				         && SysUtilsProxy.apiLevel >= 103
				         && ReviewRequestProxy.CanRequestReview())
				{
					ReviewRequestProxy.RequestReview();
				} 
				else 
				{
					ReviewRequestProxy.OpenReview();
				}
				
			});

		} else {
			if (_KeyRate == 1) {
				ReviewRequestProxy.OpenReview ();
			} else if (Application.internetReachability != NetworkReachability.NotReachable 
          && SysUtilsProxy.apiLevel >= 103
          && ReviewRequestProxy.CanRequestReview ()) {
				ReviewRequestProxy.RequestReview ();
			} else {
				ReviewRequestProxy.OpenReview ();
			}
		}
	}
}
