/*
 * Keeps one ad object alive across scenes, attaches its handlers to the ad plugin's callbacks,
 * starts the plugin and asks for an interstitial at once. Two flags, one for interstitials and one
 * for videos, record whether an ad is ready. Response callbacks set them and error callbacks clear
 * them. The close or result callback clears a shown ad's flag and requests the next one. Callers
 * go through ShowFullInterstitialAd, which lets at most one show attempt through in any two
 * seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Kept across scene loads, one copy only. Each ad type has a loaded flag; a new request is made
/// only while the flag is false.
/// </summary>
public class meAdmobController : MonoBehaviour {
	private string appId = "YOUR_APP_ID";
	private string securityToken  = "YOUR_SECURITY_TOKEN";
	
	private bool getAdOnce = false;
	private bool isAdFailedToLoad = false;
	
	private SponsorPay.SponsorPayPlugin sponsorPayPlugin;

	public static  bool ThreeMinCheck=false;
	public static bool stopDwonload=false;
	bool downloadStopped =false;
	private string userId;
	private bool CourtinRunning;
	static meAdmobController instance;
	void Awake()
	{	
		// Only the first copy persists; a copy from a scene loaded again goes before it starts.
		if (instance != null) {
			// Start is not called on a disabled component, and Destroy takes effect only at the
			// end of the frame, so disabling first keeps the duplicate from attaching a second set
			// of plugin handlers.
			enabled = false;
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	void Start ()
	{
		Debug.Log("starting from the start");
		this.sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
		// All handlers are attached before the plugin starts and before the first request goes
		// out, so the reply to that request has a handler to land in.
		this.sponsorPayPlugin.OnNativeExceptionReceived += this.OnNativeExceptionReceivedFromSDK;
		this.sponsorPayPlugin.OnBrandEngageRequestResponseReceived += this.OnSPBrandEngageResponseReceived;
		this.sponsorPayPlugin.OnBrandEngageRequestErrorReceived += this.OnSPBrandEngageErrorReceived;
		this.sponsorPayPlugin.OnBrandEngageResultReceived += this.OnMBEResultReceived;
		this.sponsorPayPlugin.OnInterstitialRequestResponseReceived += this.OnSPInterstitialResponseReceived;
		this.sponsorPayPlugin.OnInterstitialRequestErrorReceived += this.OnSPInterstitialErrorReceived;
		this.sponsorPayPlugin.OnInterstitialStatusCloseReceived += this.OnSPInterstitialStatusCloseReceived;
		this.sponsorPayPlugin.OnInterstitialStatusErrorReceived += this.OnSPInterstitialStatusErrorReceived;
		this.sponsorPayPlugin.Start (this.appId, this.userId, this.securityToken);

		GetFullInterstitialAd ();


	}
	
	// Fyber video callbacks....
	public void OnNativeExceptionReceivedFromSDK (string message)
	{
		Debug.Log ("native exception from Fyber " + message);
	}
	
	public void OnSPBrandEngageResponseReceived (bool offersAvailable)
	{
		if (offersAvailable) {
			this.AdLoadedforVideo = true;
		} else {
			this.AdLoadedforVideo = false;
		}
	}

	public void OnSPBrandEngageErrorReceived (string message)
	{
		this.AdLoadedforVideo = false;
	}

	public void OnMBEResultReceived (string message)
	{
		// The flag is checked so that only a result after a ready video clears it and asks for a
		// new one; an error has already cleared it.
		if (this.AdLoadedforVideo) {
			this.AdLoadedforVideo = false;
			this.RequestVideoAd ();
		}
	}

	
	// Fyber interstitial callbacks....
	public void OnSPInterstitialResponseReceived (bool adsAvailable)
	{
		if (adsAvailable) {
			this.AdLoadedforInterstitial = true;
		} else {
			this.AdLoadedforInterstitial = false;
		}
	}

	public void OnSPInterstitialErrorReceived (string errorMessage)
	{
		this.AdLoadedforInterstitial = false;
	}

	public void OnSPInterstitialStatusCloseReceived (string closeReason)
	{
		if (this.AdLoadedforInterstitial) {
			this.AdLoadedforInterstitial = false;
			this.GetFullInterstitialAd ();
		}
	}
	
	public void OnSPInterstitialStatusErrorReceived (string message)
	{
		this.AdLoadedforInterstitial = false;
	}
	
	
	//Video Methods....
	private void RequestVideoAd ()
	{
		
		// Skipped while a video is ready, so repeated calls never send a second request on top of
		// a loaded offer.
		if (!this.AdLoadedforVideo) {
			Debug.Log ("request video");
			this.sponsorPayPlugin.RequestBrandEngageOffers ("Gems", false);
		}
	}
	
	private bool AdLoadedforInterstitial = false;
	private bool AdLoadedforVideo = false;

	private void ShowVidAd ()
	{
		// With no video ready, an interstitial is shown instead; either way a new video request
		// follows, and it is skipped if a video is still ready.
		if (this.AdLoadedforVideo) {
			Debug.Log ("starting video");
			this.sponsorPayPlugin.StartBrandEngage ();
		} else {
			Debug.Log ("video not availble, starting interstial");
			this.ShowInterstitial ();
		}
		this.RequestVideoAd ();
	}

	public bool adlimittime;

	//Interstitial Methods....
	private void ShowInterstitial ()
	{
		if (AdLoadedforInterstitial) {			
			Debug.Log ("starting interstial");
			this.sponsorPayPlugin.ShowInterstitialAd ();
		} else {
			Debug.Log ("not starting interstial");
		}
		// Right after a show the flag is still true, so this request does nothing; the close
		// callback clears the flag and makes the real request. When nothing was ready, this call
		// is what asks for one.
		this.GetFullInterstitialAd ();
		
	}
	
	public void GetFullInterstitialAd ()
	{
		if (!this.AdLoadedforInterstitial) {
			 this.sponsorPayPlugin.RequestInterstitialAds ();
		}
	}

	public void ShowFullInterstitialAd() {
		// adlimittime blocks further calls until WaitingTime2 resets it two seconds later; calls
		// at 0 s and 1.5 s give one show attempt, and a call at 2.5 s gives another.
		if (!adlimittime) {
			adlimittime = true;
			StartCoroutine(WaitingTime2());
			DetermineAdtoShow ();
		}
	}
	
	void DetermineAdtoShow ()
	{
		
		Debug.Log ("determine ad to show");
				this.ShowInterstitial ();
	}
	

	
	public void ShowBanner ()
	{
	}

	public void HideBanner ()
	{
	}


	// Update is called once per frame
	void Update () {
	}

	void StopDwonload()
	{
		downloadStopped = true;
	}
	IEnumerator WaitingTime2()
	{
		yield return 	new WaitForSeconds(2);
		adlimittime = false;

	}
}
