// Stand-in for the AdColony SDK (global class AdColony). No network: a zone given to Configure has
// a video, any other has none, and a shown video only prints a line.
using System;
using System.Collections.Generic;

public static class AdColony
{
    static HashSet<string> zones = new HashSet<string>();

    public static void Configure(string appVersion, string appId, params string[] zoneIds) => zones = new HashSet<string>(zoneIds);

    public static bool IsVideoAvailable(string zoneId) => zones.Contains(zoneId);

    public static void ShowVideoAd(string zoneId) => Console.WriteLine($"ad: AdColony video in zone {zoneId} shown");
}
