// Stand-ins for the ad service and the analytics service, which can't be had here: each prints
// what the game asked for and keeps it in Player.asked for the host to read.
using UnityEngine;

public static class AdService
{
    public static void ShowInterstitial()
    {
        Player.Ask("interstitial shown");
    }

    public static void DestroyInterstitial()
    {
        Player.Ask("interstitial destroyed");
    }
}

public static class AnalyticsService
{
    public static void TrackSession(bool _start)
    {
        Player.Ask(_start ? "session start" : "session end");
    }
}
