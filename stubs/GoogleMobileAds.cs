// Stand-in for the Google Mobile Ads SDK (namespace GoogleMobileAds.Api). No network and no ads:
// a load is answered one second of game time later, as the SDK answers later, and a shown ad only
// prints a line.
using System;
using UnityPlayer;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class BannerView
    {
        bool destroyed;
#pragma warning disable CS0067 // a load never fails here
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067
        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        // A destroyed banner reports nothing.
        public void LoadAd(AdRequest request) =>
            Player.After(1f, () => { if (!destroyed) { OnAdLoaded?.Invoke(this, EventArgs.Empty); } });

        public void Show() => Console.WriteLine("ad: banner shown at the bottom");

        public void Destroy() => destroyed = true;
    }

    public class InterstitialAd
    {
        bool loaded;
#pragma warning disable CS0067 // a load never fails, and no ad is ever closed by a user here
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning restore CS0067
        public event EventHandler<EventArgs> OnAdLoaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) =>
            Player.After(1f, () => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); });

        public bool IsLoaded() => loaded;

        public void Show() => Console.WriteLine("ad: interstitial shown");
    }
}
