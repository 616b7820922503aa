// Stand-in for the ad service's manager: it shows no ad and prints what it would show.
using System;
using UnityEngine;

public class AdMobUIManager : MonoBehaviour
{
    public void Init()
    {
        Console.WriteLine("ads: initialised");
    }

    public void CreateSmallBottomCenterBanner()
    {
        Console.WriteLine("ads: small banner, bottom centre");
    }

    public void DisplayInterstital()
    {
        Console.WriteLine("ads: interstitial");
    }
}
