/*
 * On touch, when the widget settings enable the parental gate, asks AppState's parentalGateSvc to
 * create its UI view and passes a callback that does nothing.
 */
using UnityEngine;
using System;

public class Total_CallPG : BaseOpenUrlButton
{
    private static Action<MonoBehaviour> onClosePGdelegate;

    protected override void DoTouch()
    {
        if (widgetSettings.parentalGate)
        {
            GlobalSingletonBehaviour<AppState>.instance.parentalGateSvc.CreateUIView((p => {}));
        }
    }
}
