// Stand-in for the Chartboost ads SDK: there is no ad network here, so nothing is ever cached or ready and showing an interstitial fails to load.
using System;

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation IAPStore = new CBLocation("IAPStore");
		public static readonly CBLocation Quit = new CBLocation("Quit");
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		CBLocation(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public enum CBImpressionError { Internal, InternetUnavailable, NetworkFailure, NoAdFound, Cancelled }

	public static class Chartboost {
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
#pragma warning disable 0067
		public static event Action<CBLocation> didDismissInterstitial;
#pragma warning restore 0067

		public static void cacheInterstitial(CBLocation location) {
		}

		public static void showInterstitial(CBLocation location) {
			if (didFailToLoadInterstitial != null) didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
		}

		public static void cacheRewardedVideo(CBLocation location) {
		}

		public static bool hasRewardedVideo(CBLocation location) {
			return false;
		}

		public static void showRewardedVideo(CBLocation location) {
		}
	}
}
