using System;
using UnityEngine;

/// <summary>
/// A button in the scene: a touch (OnMouseDown, which needs a collider) runs DoTouch.
/// </summary>
public abstract class BaseOpenUrlButton : MonoBehaviour
{
	[Serializable]
	public class WidgetSettings
	{
		public bool parentalGate = true;
	}

	public WidgetSettings widgetSettings = new WidgetSettings();

	protected abstract void DoTouch();

	void OnMouseDown()
	{
		DoTouch();
	}
}

/// <summary>
/// A button of the in-app purchase UI, for the named product.
/// </summary>
public class IAPUICommandButton : MonoBehaviour
{
	public string productName;
}
