/*
 * Kinds of ad network, with None first, and banner kinds.
 */
using UnityEngine;

public enum KMADNetworkType
{
	None,
	AdMobFullScreen,
	AdMobBanner,
	Chartboost
}

public enum KMADBannerType
{
	AdMobBanner
}
