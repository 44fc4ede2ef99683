// Stand-in for the Unity Ads SDK (namespace UnityEngine.Advertisements). No network: supported,
// ready once initialized, and a shown video only prints a line.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady(string placementId) => initialized;

        public static void Show(string placementId) => Console.WriteLine($"ad: Unity Ads video {placementId} shown");
    }
}
