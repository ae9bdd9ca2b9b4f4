/*
 * Picks which ad network to create through a weighted random draw. The static constructor fills
 * adRates and usedAdTypes in matching order, so the i-th rate weighs the i-th type. SetupADRate
 * can replace the rates later. CreateNewAD draws a type and returns the matching network object,
 * falling back to AdMob full screen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Prime31;


public class KMADFactory
{
    //广告的优先级
    //AdMob全屏: 70 Chartboost 10 AdMob Banner 20
    const string ADRATE_NORMAL = "70:10:20";

    public static List<KMADNetworkType> usedAdTypes;
    public static List<int> adRates;

    static KMADFactory()
    {
        usedAdTypes = new List<KMADNetworkType>();
        adRates = new List<int>();

        //Default order
        SetupADRate(ADRATE_NORMAL);

        //Types for all ad content.
        usedAdTypes.Add(KMADNetworkType.AdMobFullScreen);
        usedAdTypes.Add(KMADNetworkType.Chartboost);
        usedAdTypes.Add(KMADNetworkType.AdMobBanner);
    }

    public static IKMADNetwork CreateNewAD()
    {
        KMADNetworkType type = GetNextADType();

        Debug.Log("=============== Creating new ad: " + type.ToString());

        switch (type)
        {
            case KMADNetworkType.AdMobFullScreen:
                return new KMAD_AdMobFullScreen();
            case KMADNetworkType.AdMobBanner:
                return new KMAD_AdMobBanner();
            case KMADNetworkType.Chartboost:
                return new KMAD_Chartboost();
            default:
                return new KMAD_AdMobFullScreen();
        }
    }

    public static void SetupADRate(string str_rate)
    {
        string[] rateArr = str_rate.Split(':');

        // Cleared first so a new string fully replaces the old weights; empty pieces such as from
        // "70::30" are skipped, and Convert.ToInt32 throws on non-numeric text.
        adRates.Clear();
        for (int i = 0; i < rateArr.Length; i++)
        {
            if (String.IsNullOrEmpty(rateArr[i]))
                continue;
            adRates.Add(Convert.ToInt32(rateArr[i]));
        }
    } 

    private static KMADNetworkType GetNextADType()
    {
        KMADNetworkType type = KMADNetworkType.None;

        // The integer overload excludes 100, so draws run 0 to 99; with 70:10:20, draws 0-69 pick
        // AdMob full screen, 70-79 Chartboost and 80-99 AdMob banner.
        int randomNumber = UnityEngine.Random.Range(0, 100);
        int totalSection = 0;

        for (int i = 0; i < adRates.Count; i++)
        {
            totalSection += adRates[i];
            if (randomNumber < totalSection && i < usedAdTypes.Count)
            {
                type = usedAdTypes[i];
                break;
            }
        }

        // Reached when the rates sum to no more than the draw, as with rates 10:10 and a draw of
        // 50.
        if (type == KMADNetworkType.None)
        {
            type = KMADNetworkType.AdMobFullScreen;
        }

        return type;
    }
}
