// Stand-in for the SponsorPay (Fyber) ad plugin: every request is answered at once with an ad
// available, and a shown ad is only printed, then closed. The ad service is not rebuilt.
using System;
using UnityEngine;

namespace SponsorPay
{
    public class SponsorPayPlugin
    {
#pragma warning disable CS0067 // the error events are never raised: the stand-in has no native side
        public event Action<string> OnNativeExceptionReceived;
        public event Action<bool> OnBrandEngageRequestResponseReceived;
        public event Action<string> OnBrandEngageRequestErrorReceived;
        public event Action<string> OnBrandEngageResultReceived;
        public event Action<bool> OnInterstitialRequestResponseReceived;
        public event Action<string> OnInterstitialRequestErrorReceived;
        public event Action<string> OnInterstitialStatusCloseReceived;
        public event Action<string> OnInterstitialStatusErrorReceived;
#pragma warning restore CS0067

        /// <summary>
        /// userId and securityToken are ignored here, unlike the plugin, which passes them to the
        /// ad service.
        /// </summary>
        public void Start(string appId, string userId, string securityToken)
        {
            Debug.Log("SponsorPay: started for app " + appId);
        }

        public void RequestInterstitialAds()
        {
            Debug.Log("SponsorPay: interstitial requested");
            // Handlers run inside this call, so they must be added before the request; the real
            // plugin answers later.
            if (OnInterstitialRequestResponseReceived != null) OnInterstitialRequestResponseReceived(true);
        }

        public void ShowInterstitialAd()
        {
            Debug.Log("SponsorPay: interstitial shown");
            if (OnInterstitialStatusCloseReceived != null) OnInterstitialStatusCloseReceived("CLOSE_FINISHED");
        }

        public void RequestBrandEngageOffers(string currencyName, bool queryVCS)
        {
            Debug.Log("SponsorPay: video requested");
            if (OnBrandEngageRequestResponseReceived != null) OnBrandEngageRequestResponseReceived(true);
        }

        public void StartBrandEngage()
        {
            Debug.Log("SponsorPay: video shown");
            if (OnBrandEngageResultReceived != null) OnBrandEngageResultReceived("CLOSE_FINISHED");
        }
    }
}
