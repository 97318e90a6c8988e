// Stand-ins for the ad services (Unity Ads, Heyzap, AdMob): no ad is fetched or shown; each prints a line where an
// ad would start or show.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		static bool ready;

		public static void Initialize(string gameId, bool testMode) {
			ready = true;
			Console.WriteLine("ad: Unity Ads started");
		}

		public static bool IsReady() { return ready; }
		public static void Show() { Console.WriteLine("ad: Unity Ads shown"); }
	}
}

namespace Heyzap {
	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 0;
		public static void start(string publisherId, int options) { Console.WriteLine("ad: Heyzap started"); }
	}

	public static class HZInterstitialAd {
		public static void Show() { Console.WriteLine("ad: Heyzap interstitial shown"); }
	}
}

public static class GoogleMobileAdsDemoScript {
	public static void RequestInterstitial() { Console.WriteLine("ad: AdMob interstitial requested"); }
	public static void ShowInterstitial() { Console.WriteLine("ad: AdMob interstitial shown"); }
}
