// Stand-ins for the device and store plug-ins: the Android API level (SysUtilsProxy), the
// in-app review service (ReviewRequestProxy) and the billing service's store country
// (InAppProducts). No real device or store is behind them; the host sets what a device would.
using System.Collections.Generic;
using UnityEngine;

public static class SysUtilsProxy
{
	/// <summary>The device's API level; 0 until the host sets it.</summary>
	public static int apiLevel { get; set; }
}

public static class ReviewRequestProxy
{
	/// <summary>The review requests made, in order.</summary>
	public static readonly List<string> requests = new List<string>();

	/// <summary>One request per run.</summary>
	public static bool CanRequestReview() { return requests.Count == 0; }

	public static void RequestReview()
	{
		requests.Add(AppSettings.instance.appInfo.appId);
		Debug.Log("In-app review requested");
	}

	/// <summary>Opens this app's store page.</summary>
	public static void OpenReview()
	{
		Application.OpenURL(Mage.MgCommonUtils.GetAppStoreUriWithoutRef(AppSettings.instance.appInfo.appId));
	}
}

/// <summary>The billing service. It answers no store country unless a test or the host sets one.</summary>
public class InAppProducts
{
	public static InAppProducts instance { get; } = new InAppProducts();

	public MageAppCountryCode CountryCode { get; set; } = MageAppCountryCode.none;
}
