// The start: plays the part of Unity and of the game's scripts, one call for each word on the command line.
using GoogleMobileAds.Api;
using System;
using System.Globalization;

public static class Program
{
    public static void Main(string[] args)
    {
        // Words run left to right, so fill, nofill and type=amount affect only the calls that come
        // after them: "nofill banner" fails the banner, but "banner nofill" does not.
        foreach (string word in args)
        {
            switch (word)
            {
                case "init":
                    AdmobAds.initAdmob();
                    break;
                case "banner":
                    AdmobAds.RequestBanner();
                    break;
                case "full":
                    AdmobAds.showAdmobFull();
                    break;
                case "video":
                    AdmobAds.showRewardVideoAds();
                    break;
                case "nofill":
                case "fill":
                    // Both words share this case: "fill" sets Fill to true and "nofill" sets it to
                    // false.
                    StandInAd.Fill = word == "fill";
                    break;
                default:
                    // A reward word needs exactly one '=': "coins=5" gives Type "coins" and Amount
                    // 5. "coins" and "a=b=c" print unknown word, and the return skips every word
                    // after them.
                    string[] reward = word.Split('=');
                    if (reward.Length != 2)
                    {
                        Console.WriteLine("unknown word: " + word);
                        return;
                    }
                    // The invariant culture reads "2.5" as two and a half on any machine. A value
                    // that is not a number throws a FormatException, which ends the run.
                    StandInAd.Reward = new Reward
                    {
                        Type = reward[0],
                        Amount = double.Parse(reward[1], CultureInfo.InvariantCulture)
                    };
                    break;
            }
        }
    }
}
