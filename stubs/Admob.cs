// Stand-in for the admob ad plugin. Ads are not rebuilt: it remembers whether a full-screen ad
// (interstitial) is loaded and writes one line to standard output for each ad shown. No network.
using System;

namespace admob {
	public class Admob {
		static Admob instance;
		string bannerId, interstitialId;
		bool interstitialLoaded;

		public static Admob Instance() => instance ??= new Admob();
		public void initAdmob(string bannerId, string interstitialId) {
			this.bannerId = bannerId;
			this.interstitialId = interstitialId;
		}
		public void loadInterstitial() => interstitialLoaded = true;
		public bool isInterstitialReady() => interstitialLoaded;
		/// <summary>Shows the loaded interstitial and uses it up.</summary>
		public void showInterstitial() {
			if (!interstitialLoaded) return;
			interstitialLoaded = false;
			Console.WriteLine("Ad: interstitial " + interstitialId);
		}
		public void showBannerRelative(AdSize size, int position, int marginY, string instanceName) {
			Console.WriteLine($"Ad: banner {instanceName} {size.width}x{size.height} at position {position} + {marginY}, unit {bannerId}");
		}
	}

	public class AdSize {
		public readonly int width, height;
		AdSize(int width, int height) { this.width = width; this.height = height; }
		/// <summary>The standard phone banner.</summary>
		public static readonly AdSize Banner = new AdSize(320, 50);
	}

	public static class AdPosition {
		public const int TOP_CENTER = 1;
	}
}
