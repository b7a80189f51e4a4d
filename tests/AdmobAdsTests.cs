/*
 * Tests run the static AdmobAds calls and check the lines they print by sending Console output to
 * a StringWriter. Before each test, the constructor sets bannerView and interstitial to null and
 * StandInAd.Fill to true. Log clears the captured text, runs one call and returns only what that
 * call printed. The tests change StandInAd.Fill and StandInAd.Reward to pick between a load that
 * succeeds and one that fails, and to set the reward.
 */
using GoogleMobileAds.Api;
using System;
using System.IO;
using Xunit;

// AdmobAds keeps its state in static fields, so all its tests stay in this one class and run one at a time.
public class AdmobAdsTests
{
    private readonly StringWriter output = new StringWriter();

    public AdmobAdsTests()
    {
        AdmobAds.bannerView = null;
        AdmobAds.interstitial = null;
        StandInAd.Fill = true;
        // UnityEngine print and Debug.Log write with Console.WriteLine, so setting Console's
        // output here captures every AdmobAds message.
        Console.SetOut(output);
    }

    private string Log(Action call)
    {
        // The builder is cleared rather than the writer replaced, so Console keeps writing to the
        // same writer.
        output.GetStringBuilder().Clear();
        call();
        return output.ToString();
    }

    [Fact]
    public void InitAdmobStartsTheSdkAndLoadsTheFirstInterstitialOnce()
    {
        string first = Log(AdmobAds.initAdmob);
        Assert.Contains("MobileAds.Initialize ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX", first);
        Assert.Contains("Admob HandleOnInterstitialAdLoaded", first);
        // A second initAdmob prints nothing, which shows that the SDK starts and the first
        // interstitial loads only once.
        Assert.Equal("", Log(AdmobAds.initAdmob));
    }

    [Fact]
    public void BannerIsRatedGAndShownAtTheBottomOnceLoaded()
    {
        string log = Log(AdmobAds.RequestBanner);
        Assert.Contains("BannerView.LoadAd ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX extras [max_ad_content_rating=G]", log);
        // EndsWith requires Show to be the last line printed, after the banner has loaded.
        Assert.EndsWith("BannerView.Show ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX Banner at Bottom" + Environment.NewLine, log);
    }

    [Fact]
    public void BannerWithoutFillLogsTheFailureAndShowsNothing()
    {
        StandInAd.Fill = false;
        string log = Log(AdmobAds.RequestBanner);
        Assert.Contains("Banner HandleFailedToReceiveAd event received with message: No fill", log);
        Assert.DoesNotContain("BannerView.Show", log);
    }

    [Fact]
    public void LoadedInterstitialIsShownAndAFreshOneLoadedAfterClosing()
    {
        AdmobAds.initAdmob();
        string log = Log(AdmobAds.showAdmobFull);
        int shown = log.IndexOf("InterstitialAd.Show");
        Assert.True(shown >= 0);
        // The search starts at the Show line, so the fresh load has to come after the ad was
        // shown.
        Assert.True(log.IndexOf("Admob HandleOnInterstitialAdLoaded", shown) > shown);
        Assert.Contains("InterstitialAd.Show", Log(AdmobAds.showAdmobFull));
    }

    [Fact]
    public void UnloadedInterstitialIsNotShownButLoadedForTheNextCall()
    {
        StandInAd.Fill = false;
        // With Fill false, init leaves the interstitial unloaded. Fill is then set back to true so
        // that the load inside showAdmobFull succeeds.
        AdmobAds.initAdmob();
        StandInAd.Fill = true;
        string log = Log(AdmobAds.showAdmobFull);
        Assert.DoesNotContain("InterstitialAd.Show", log);
        Assert.Contains("Admob HandleOnInterstitialAdLoaded", log);
    }

    [Fact]
    public void RewardedVideoLoadsFirstThenRewardsOnceEachShow()
    {
        StandInAd.Reward = new Reward { Type = "coins", Amount = 5 };
        string first = Log(AdmobAds.showRewardVideoAds);
        Assert.Contains("RewardBasedVideoAd.LoadAd xxx extras [] test devices [SIMULATOR]", first);
        Assert.DoesNotContain("RewardBasedVideoAd.Show", first);
        for (int show = 0; show < 2; show++)
        {
            string log = Log(AdmobAds.showRewardVideoAds);
            // The split gives exactly two pieces only if the reward line appears once. The reload
            // line must also come after the reward.
            string[] rewarded = log.Split(new[] { "User rewarded with: 5 coins" }, StringSplitOptions.None);
            Assert.Equal(2, rewarded.Length);
            Assert.Contains("Admob HandleRewardBasedVideoLoaded", rewarded[1]);
        }
    }
}
