using UnityEngine;
using Prime31;

/// <summary>
/// One ad of one network, made by KMADFactory.CreateNewAD: InitAD gets it ready, ShowAD shows it.
/// </summary>
public interface IKMADNetwork
{
	void InitAD();
	void ShowAD();
}

public class KMAD_AdMobFullScreen : IKMADNetwork
{
	public void InitAD()
	{
		AdMob.requestInterstitial(KMADManager.ADMOB_FULLSCREEN_ID, KMADManager.ADMOB_FULLSCREEN_ID_Android);
	}

	public void ShowAD()
	{
		AdMob.showInterstitial();
	}
}

/// <summary>
/// The banner is created when shown; KMADManager hides it again after its banner time.
/// </summary>
public class KMAD_AdMobBanner : IKMADNetwork
{
	public void InitAD()
	{
	}

	public void ShowAD()
	{
		KMADManager.Instance.ShowADBanner();
	}
}

public class KMAD_Chartboost : IKMADNetwork
{
	public void InitAD()
	{
		Chartboost.cacheInterstitial("Default");
	}

	public void ShowAD()
	{
		Chartboost.showInterstitial("Default");
	}
}
