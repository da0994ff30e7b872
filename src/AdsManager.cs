using UnityEngine;
using Debug = UnityEngine.Debug;
using System;
using GoogleMobileAds.Api;

/// <summary>
/// Holds one interstitial ad. A show request is kept as a flag and honoured in Update once the ad
/// has loaded.
/// </summary>
public class AdsManager : SingletonMonoBehaviour<AdsManager>
{
    private InterstitialAd interstitial;
    private bool show = false;


    public AdPosition bannerPos = AdPosition.Bottom;
    public string adUnitId = "ca-app-pub-0000000000000000/0000000000";

    void Start()
    {
    }
	
    void OnDestroy()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
    }


    public void LoadInterstitial()
    {
        // Destroy the ad this one replaces and clear any pending show, so the new ad waits for its
        // own ShowInterstitial call.
        DestroyInterstitial();
        interstitial = new InterstitialAd(adUnitId);

        interstitial.LoadAd(getRequest());
    }


    // Destroy interstitial
    public void DestroyInterstitial()
    {
        show = false;
        if (interstitial != null)
        {
            interstitial.Destroy();
            interstitial = null;
        }
    }



    public void ShowInterstitial()
    {
        // With no ad created, the request is dropped rather than queued.
        if (interstitial != null)
        {
            show = true;
        }
    }


    private AdRequest getRequest()
    {
        // The localized value is a comma-separated list. Each entry is trimmed, so "a, b" adds "a"
        // and "b".
        string keywordsString = SLoc.Localize("ads.keywords");
        var requestBuilder = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")      // Simulator.
            .AddTestDevice("TEST_DEVICE_ID");  // Test device.

        foreach (string k in keywordsString.Split(','))
        {
            
            Debug.Log("Adding keyword: " + k);
            requestBuilder.AddKeyword(k.Trim());
        }
        return requestBuilder.Build();
    }


    private void ObservAdState(BannerView bannerView)
    {
        // Called when an ad request has successfully loaded.
        bannerView.AdLoaded += new EventHandler<EventArgs>(HandleAdEvent);
        // Called when an ad request failed to load.
        bannerView.AdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(HandleAdFailedToLoad);
        // Called when an ad is clicked.
        bannerView.AdOpened += new EventHandler<EventArgs>(HandleAdEvent);
        // Called when the user is about to return to the app after an ad click.
        bannerView.AdClosing += new EventHandler<EventArgs>(HandleAdEvent);
        // Called when the user returned from the app after an ad click.
        bannerView.AdClosed += new EventHandler<EventArgs>(HandleAdEvent);
        // Called when the ad click caused the user to leave the application.
        bannerView.AdLeftApplication += new EventHandler<EventArgs>(HandleAdEvent);
    }


    public void HandleAdEvent(object sender, EventArgs args)
    {
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }
 
    // Update is called once per frame
    void Update()
    {
        // Polled every frame, so a request made before loading finishes takes effect as soon as
        // IsLoaded turns true. The request is cleared once the ad is shown.
        if (show && interstitial !=null && interstitial.IsLoaded())
        {
            show = false;
            interstitial.Show();
        }
    }
}
