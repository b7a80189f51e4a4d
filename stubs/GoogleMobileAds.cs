// Stand-in for Google's Mobile Ads plugin for Unity, an ad service: only the members that src/AdmobAds.cs
// calls. There is no ad network here; each call that would reach it prints one line saying what it got,
// and loads and shows run synchronously, raising the events that the plugin would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Console.WriteLine("MobileAds.Initialize " + appId);
        }
    }

    public class AdRequest
    {
        private readonly Dictionary<string, string> extras;
        private readonly List<string> testDevices;

        private AdRequest(Dictionary<string, string> extras, List<string> testDevices)
        {
            this.extras = extras;
            this.testDevices = testDevices;
        }

        public override string ToString()
        {
            return "extras [" + string.Join(", ", extras.Select(e => e.Key + "=" + e.Value)) + "] test devices ["
                + string.Join(", ", testDevices) + "]";
        }

        public class Builder
        {
            private readonly Dictionary<string, string> extras = new Dictionary<string, string>();
            private readonly List<string> testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                testDevices.Add(deviceId);
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(new Dictionary<string, string>(extras), new List<string>(testDevices));
            }
        }
    }

    public class AdSize
    {
        /// <summary>
        /// The plugin's Banner is a 320 by 50 size; here it carries only a name, which ToString
        /// prints.
        /// </summary>
        public static readonly AdSize Banner = new AdSize("Banner");

        private readonly string name;

        private AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }

        public double Amount { get; set; }
    }

    /// <summary>
    /// What the three ad types of the stand-in share, with its two settings for the caller (the example or a
    /// test): whether loads fill, and the reward that rewarded videos grant.
    /// </summary>
    public abstract class StandInAd
    {
        public static bool Fill = true;

        public static Reward Reward = new Reward();

        protected string adUnitId;

        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable CS0067 // needs a player's click, which never comes here
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Destroy()
        {
            // Destroy only prints here and leaves the loaded flag as it was, so IsLoaded can still
            // return true afterwards, whereas the plugin releases the native ad.
            Console.WriteLine(GetType().Name + ".Destroy " + adUnitId);
        }

        protected void Load(AdRequest request, string error = null)
        {
            Console.WriteLine(GetType().Name + ".LoadAd " + adUnitId + " " + request);
            error = error ?? (Fill ? null : "No fill");
            loaded = error == null;
            if (loaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error });
            }
        }

        protected void Play(Action whilePlaying)
        {
            Console.WriteLine(GetType().Name + ".Show " + adUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            whilePlaying();
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : StandInAd
    {
        private readonly AdSize size;
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Load(request);
        }

        public void Show()
        {
            // Show only prints here, raising no event and changing no state, whereas in the plugin
            // it makes a hidden banner visible again.
            Console.WriteLine("BannerView.Show " + adUnitId + " " + size + " at " + position);
        }
    }

    /// <summary>
    /// As in the plugin, an interstitial is used once: after it has been shown it loads no other ad.
    /// </summary>
    public class InterstitialAd : StandInAd
    {
        private bool shown;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load(request, shown ? "Interstitial already used" : null);
        }

        public void Show()
        {
            shown = true;
            Play(() => { });
        }
    }

    public class RewardBasedVideoAd : StandInAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load(request);
        }

        public void Show()
        {
            Play(() =>
            {
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                OnAdRewarded?.Invoke(this, Reward);
            });
        }
    }
}
