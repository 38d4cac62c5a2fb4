/*
 * Keeps one interstitial ad loaded and shows it no more often than every AD_INTERVAL seconds. A
 * single instance, created on first use, requests an ad and handles the loaded, failed, opened and
 * closed events. A failed load or a closed ad destroys the current ad and requests a new one, so
 * once the cycle starts another load always follows. The next showing is timed from when the last
 * ad opened, not from when Show was called.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdManager
{
    private InterstitialAd interstitial;

    public float AD_INTERVAL = 120.0f;   // AD Frequency
    public int MIN_LEVEL = 4;           // Min Level

    /// <summary>
    /// MinValue makes the elapsed-time check pass on the first call, because the gap to now is far
    /// larger than any interval.
    /// </summary>
    private DateTime lastAdTime = System.DateTime.MinValue;

    private bool isStartUp = true;


    private static AdManager m_instance = null;    
    /// <summary>
    /// Created on first access. This is a plain class, so no scene object is needed.
    /// </summary>
    public static AdManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new AdManager();
            }
            return m_instance;
        }
    }

    public void requestAd()
    {
        RequestInterstitial();
    }

    /// <summary>
    /// Does nothing when no interstitial exists, so requestAd must run once before the
    /// destroy-and-reload cycle can begin.
    /// </summary>
    public void DestroyAndRequestAd()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
            interstitial = null;
            RequestInterstitial();
        }
    }


    // Creates and loads an interstitial ad.
    private void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        Debug.Log("Request AD");
        // create new interstitial.

        interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

        AdsHandler iapHandler = new AdsHandler();
        interstitial.SetInAppPurchaseHandler(iapHandler);

        // Load an interstitial ad
        interstitial.LoadAd(createAdRequest());
    }

    /// <summary>
    /// Builds the request; the listed test devices get test ads instead of live ones.
    /// </summary>
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
                        .AddTestDevice("SIMULATOR")             // Simulator.
                        .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")  // My test device.
                        .AddKeyword("game")
                        .SetGender(Gender.Male)
                        .SetBirthday(new DateTime(1985, 1, 1))
                        .TagForChildDirectedTreatment(false)
                        .AddExtra("color_bg", "9B30FF")
                        .Build();
    }

    public bool CanShowAD()
    {


        // Example: with AD_INTERVAL at 120 and an ad opened 90 seconds ago, this returns false
        // even if an ad is loaded.
        if (DateTime.Now.Subtract(lastAdTime).TotalSeconds < AD_INTERVAL)
        {
            return false;
        }

        return interstitial != null && interstitial.IsLoaded();
    }

    public void ShowInterstitial()
    {
        if (CanShowAD())
        {
            interstitial.Show(); 
        }
        else
        {
            Debug.Log("Show AD Condition Failed.");
        }
    }

    #region Interstitial Callback
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        // Clears the start-up flag the first time a load finishes while showing is allowed.
        // Nothing else in this class reads the flag.
        if (isStartUp && CanShowAD())
        {
            isStartUp = false;
        }
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        DestroyAndRequestAd();
        MonoBehaviour
            .print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        // Set when the ad opens, so the interval counts from when the user actually saw it.
        lastAdTime = System.DateTime.Now;   //save last ad time.
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        DestroyAndRequestAd();
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }
    #endregion
}
