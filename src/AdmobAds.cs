/*
 * Wraps the Google Mobile Ads SDK for a Unity game with static members, so any code can request or
 * show a bottom banner, an interstitial and a reward-based video without holding an instance.
 * Static fields hold the one live ad of each kind, and they are shared by every caller. initAdmob
 * starts the SDK and the first interstitial load, and it has to run before showAdmobFull. The show
 * methods display an ad only if it has already loaded; otherwise they start a load and show
 * nothing on that call. Closing an interstitial or a video starts a fresh load, so the next show
 * call can find an ad ready.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class AdmobAds : MonoBehaviour
{
    /// <summary>
    /// Replaced on each RequestBanner call; it becomes visible only when HandleOnAdLoaded fires.
    /// </summary>
    public static BannerView bannerView;

    /// <summary>
    /// Null before the first RequestInterstitial and for a moment inside the close handler;
    /// initAdmob reads null as "SDK not started yet".
    /// </summary>
    public static InterstitialAd interstitial;

    /// <summary>
    /// The SDK singleton, taken once when the class loads, so every request and show works on the
    /// same object.
    /// </summary>
    public static RewardBasedVideoAd rewardBasedVideo = RewardBasedVideoAd.Instance;

    /// <summary>
    /// Set after the first subscription so that later loads, including the one from the closed
    /// handler, do not attach the same handler again and run it several times per event.
    /// </summary>
    private static bool rewardBasedEventHandlersSet = false;
    
    void Start()
	{
		
	}

    void Update()
    {

    }
    /// <summary>
    /// Returns true only when the local clock is strictly later than a fixed cutoff; a time exactly
    /// at the cutoff gives false.
    /// </summary>
    private bool checkDateTime()
    {
        DateTime dt1 = DateTime.Now;
        DateTime dt2 = new DateTime(2018, 6, 30);

        if (dt1 > dt2)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Initialize runs only while no interstitial exists; once RequestInterstitial has created one,
    /// later calls do nothing, even if that load failed.
    /// </summary>
    public static void initAdmob()
    {
        if (interstitial == null)
        {
            string appId = "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX";
            MobileAds.Initialize(appId);
            RequestInterstitial();
        }
        
    }

    /// <summary>
    /// Loading is asynchronous, so IsLoaded stays false until HandleRewardBasedVideoLoaded fires.
    /// </summary>
    public static void RequestRewardBasedVideo()
    {
        string adUnitId = "xxx";
        if (!rewardBasedEventHandlersSet)
        {
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
            rewardBasedEventHandlersSet = true;
        }
        // Marks the simulator as a test device for this request.
        AdRequest request = new AdRequest.Builder().AddTestDevice("SIMULATOR").Build();
        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    /// <summary>
    /// When no video is ready, this starts a load and returns; the caller has to call again after
    /// the load completes to show anything.
    /// </summary>
    public static void showRewardVideoAds()
    {
        UnityEngine.Debug.Log("admob " + rewardBasedVideo);
        if (rewardBasedVideo.IsLoaded())
        {
			UnityEngine.Debug.Log("admob 1 " + rewardBasedVideo);
			rewardBasedVideo.Show();
        }
        else
        {
            UnityEngine.Debug.Log("admob 2" + rewardBasedVideo);
            RequestRewardBasedVideo();   
        }
    }

    /// <summary>
    /// Reads interstitial without a null check, so initAdmob or RequestInterstitial must have run
    /// first.
    /// </summary>
    public static void showAdmobFull()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            RequestInterstitial();           
        }
    }

	public static void RequestBanner(){
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

        // Each call builds a new banner and destroys the previous one.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerView.OnAdOpening += HandleOnAdOpened;
        bannerView.OnAdClosed += HandleOnAdClosed;
        bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        // The G rating extra limits served ads to general-audience content.
        AdRequest request = new AdRequest.Builder().AddExtra("max_ad_content_rating", "G").Build();
        bannerView.LoadAd(request);
    }

    /// <summary>
    /// Shows the banner through the static field rather than through sender, so it acts on
    /// whichever banner is current.
    /// </summary>
    public static void HandleOnAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("Banner HandleAdLoaded event received");
        bannerView.Show();
    }

    public static void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("Banner HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public static void HandleOnAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("Banner HandleAdOpened event received");
    }

    public static void HandleOnAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("Banner HandleAdClosed event received");
    }

    public static void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("Banner HandleAdLeavingApplication event received");
    }

    public static void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
        // An interstitial object that has not been shown is reused across reloads, and handlers are
        // attached only when it is created, so each event reaches each handler once.
        if (interstitial == null)
        {
            interstitial = new InterstitialAd(adUnitId);
            interstitial.OnAdLoaded += HandleOnInterstitialAdLoaded;
            interstitial.OnAdFailedToLoad += HandleOnInterstitialAdFailedToLoad;
            interstitial.OnAdOpening += HandleOnInterstitialAdOpened;
            interstitial.OnAdClosed += HandleOnInterstitialAdClosed;
            interstitial.OnAdLeavingApplication += HandleOnInterstitialAdLeavingApplication;
        }
        AdRequest request = new AdRequest.Builder().AddExtra("max_ad_content_rating", "G").Build();
        interstitial.LoadAd(request);
    }

    private static void HandleOnInterstitialAdLeavingApplication(object sender, EventArgs e)
    {
        UnityEngine.Debug.Log("Admob HandleOnInterstitialAdLeavingApplication");
    }

    private static void HandleOnInterstitialAdClosed(object sender, EventArgs e)
    {
        UnityEngine.Debug.Log("Admob HandleOnInterstitialAdClosed");
        // A shown interstitial cannot be shown again, so it is destroyed and a fresh one is loaded
        // right after closing to be ready for the next session break.
        interstitial.Destroy();
        // Clearing the field sends RequestInterstitial into its creation branch, so the new object
        // gets its own handlers.
        interstitial = null;
        RequestInterstitial();
    }

    private static void HandleOnInterstitialAdOpened(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Only logs; no retry is scheduled, so the next showAdmobFull call triggers the reload.
    /// </summary>
    private static void HandleOnInterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        UnityEngine.Debug.Log("Admob HandleOnInterstitialAdFailedToLoad " + e.Message);
    }

    private static void HandleOnInterstitialAdLoaded(object sender, EventArgs e)
    {
        UnityEngine.Debug.Log("Admob HandleOnInterstitialAdLoaded " + e.ToString());
    }

    private static void HandleRewardBasedVideoLeftApplication(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Reloads right after closing; the flag in RequestRewardBasedVideo keeps this from adding
    /// handlers again.
    /// </summary>
    private static void HandleRewardBasedVideoClosed(object sender, EventArgs e)
    {
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// Logs the type and amount reported by the ad; no game state is changed here.
    /// </summary>
    private static void HandleRewardBasedVideoRewarded(object sender, Reward e)
    {

        string type = e.Type;
        double amount = e.Amount;
        MonoBehaviour.print("User rewarded with: " + amount + " " + type);
    }

    private static void HandleRewardBasedVideoStarted(object sender, EventArgs e)
    {
    }

    private static void HandleRewardBasedVideoOpened(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Only logs; the next showRewardVideoAds call starts a new load because IsLoaded stays false.
    /// </summary>
    private static void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        UnityEngine.Debug.Log("Admob HandleRewardBasedVideoFailedToLoad" + e.Message);
    }

    private static void HandleRewardBasedVideoLoaded(object sender, EventArgs e)
    {
        UnityEngine.Debug.Log("Admob HandleRewardBasedVideoLoaded");
    }
}
