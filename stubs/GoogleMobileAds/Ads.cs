// Stand-in for the mobile ad SDK (GoogleMobileAds.Api). No ad network is reached and nothing is
// shown: a banner "loads" at once and only keeps whether it is shown.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        public bool isShown { get; private set; }

        public BannerView(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (AdLoaded != null)
            {
                AdLoaded(this, EventArgs.Empty);
            }
        }

        public void Show()
        {
            isShown = true;
        }

        public void Hide()
        {
            isShown = false;
        }
    }

    public class InterstitialAd
    {
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        // Shows nothing; a shown interstitial must be loaded again.
        public void Show()
        {
            UnityEngine.Debug.Log("interstitial shown");
            loaded = false;
        }
    }
}
