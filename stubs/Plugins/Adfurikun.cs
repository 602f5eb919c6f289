// Stand-in for the Adfurikun ad SDK, an ad service that is not available here: a movie is always prepared and
// plays at once (nothing is shown; the console says so). Played records the movies played, in order.
using System;
using System.Collections.Generic;

public class AdfurikunMovieRewardUtility
{
    public static readonly AdfurikunMovieRewardUtility instance = new AdfurikunMovieRewardUtility();

    /// <summary>Every movie played, rewarded or interstitial ("Reward", "Interstitial").</summary>
    public static readonly List<string> Played = new List<string>();

    public bool isPreparedMovieReward() => true;

    /// <summary>Plays a rewarded movie; finished is called when it has been watched to the end.</summary>
    public void playMovieReward(Action finished)
    {
        Play("Reward");
        finished();
    }

    internal static void Play(string kind)
    {
        Played.Add(kind);
        Console.WriteLine("(an ad movie plays: " + kind + ")");
    }
}

public class AdfurikunMovieInterstitialUtility
{
    public static readonly AdfurikunMovieInterstitialUtility instance = new AdfurikunMovieInterstitialUtility();

    public bool isPreparedMovieInterstitial() => true;

    public void playMovieInterstitial() => AdfurikunMovieRewardUtility.Play("Interstitial");
}
