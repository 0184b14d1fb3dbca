/*
 * Implements IAdMobController with no working ad behaviour. Every member throws
 * NotImplementedException, including the banner, interstitial and rewarded requests, the show,
 * hide and destroy calls, and the size, position and load-state queries. A caller that reaches
 * this instance gets an exception instead of an ad or a default value.
 */
using System;
using UnityEngine;

public class EmptyAdMobController : GlobalSingletonBehaviour<EmptyAdMobController>, IAdMobController
{
	public void RequestBanner()
	{
		throw new NotImplementedException();
	}

	public void RequestBanner(Vector3 bannerSize, Vector3 bannerPos)
	{
		throw new NotImplementedException();
	}

	public void RequestBanner(Vector3 bannerSize, int xPos, int yPos)
	{
		throw new NotImplementedException();
	}

    /// <summary>
    /// The bool and size queries also throw instead of returning false or zero, so code that polls
    /// load state through this instance needs its own guard.
    /// </summary>
    public bool BannerIsLoad()
    {
        throw new NotImplementedException();
    }

    public float GetBannerSizeH() {
        throw new NotImplementedException();
    }

    public Vector2 GetBannerPos() {
        throw new NotImplementedException();
    }

    public int GetCodeBannerSize()
    {
        throw new NotImplementedException();
    }

    public int GetCodeBannerPos()
    {
        throw new NotImplementedException();
    }

    public void BannerShow()
	{
		throw new NotImplementedException();
	}

	public void BannerHide()
	{
		throw new NotImplementedException();
	}

	public void BannerDestroy()
	{
		throw new NotImplementedException();
	}

	public void RequestInterstitial()
	{
		throw new NotImplementedException();
	}

	public void InterstitialShow()
	{
		throw new NotImplementedException();
	}

	public bool InterstitialIsLoaded()
	{
		throw new NotImplementedException();
	}

	public void RequestRewardedVideo()
	{
		throw new NotImplementedException();
	}

	public void RewardShow()
	{
		throw new NotImplementedException();
	}

	public bool RewardIsLoaded()
	{
		throw new NotImplementedException();
	}
}
