// Stand-in for the Google Mobile Ads plug-in (the ad service): an ad loads at once, and showing
// it prints which ad unit was shown with which keywords. No ad is fetched or displayed.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
  public enum AdPosition { Bottom }

  public class AdRequest {
    public List<string> Keywords = new List<string>();

    public class Builder {
      private AdRequest request = new AdRequest();

      public Builder AddTestDevice(string deviceId) {
        return this;
      }

      public Builder AddKeyword(string keyword) {
        request.Keywords.Add(keyword);
        return this;
      }

      public AdRequest Build() {
        return request;
      }
    }
  }

  public class InterstitialAd {
    private string adUnitId;
    private AdRequest loaded;

    public InterstitialAd(string adUnitId) {
      this.adUnitId = adUnitId;
    }

    public void LoadAd(AdRequest request) {
      loaded = request;
    }

    public bool IsLoaded() {
      return loaded != null;
    }

    public void Show() {
      Console.WriteLine("Interstitial ad " + adUnitId + " shown, keywords: " + string.Join("|", loaded.Keywords));
    }

    public void Destroy() {
      loaded = null;
    }
  }

  public class AdFailedToLoadEventArgs : EventArgs {
  }

  public class BannerView {
    public event EventHandler<EventArgs> AdLoaded;
    public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
    public event EventHandler<EventArgs> AdOpened;
    public event EventHandler<EventArgs> AdClosing;
    public event EventHandler<EventArgs> AdClosed;
    public event EventHandler<EventArgs> AdLeftApplication;
  }
}
