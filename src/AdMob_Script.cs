/*
 * Keeps one interstitial ad. Start creates it, hooks its close event and loads a first ad, and
 * ShowAd displays it.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds;


public class AdMob_Script : MonoBehaviour
{
    private InterstitialAd interstitial;

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs each time the ad closes and loads the next ad with the test devices added, so a fresh
    /// ad is ready before ShowAd is called again.
    /// </summary>
    public void EventAdClose(object sender, EventArgs args)
    {
       
        print("event ad close!");
        AdRequest.Builder Builder = new AdRequest.Builder();
        AdRequest request = Builder.AddTestDevice("SIMULATOR").AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        interstitial.LoadAd(request);
    }
    // Use this for initialization
    void Start()
    {



        interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
        interstitial.OnAdClosed += new EventHandler<EventArgs>(EventAdClose);


        AdRequest.Builder Builder = new AdRequest.Builder();
        AdRequest request = Builder.Build();
        interstitial.LoadAd(request);

    }
    public void ShowAd()
    {
        interstitial.Show();
    }
}
