// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): a banner view that prints when it
// is shown or hidden, and interstitials that load, and when shown open and close at once, each answer
// on a later frame.
using System;

namespace GoogleMobileAds.Api {
	public enum AdPosition { Bottom }

	public class AdSize {
		public static readonly AdSize Banner = new AdSize ();
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	// A loaded banner shows, as the real one does, until it is hidden.
	public class BannerView {
		bool shown;
		public BannerView (string adUnitId, AdSize adSize, AdPosition position) { }
		public void LoadAd (AdRequest request) { Show (); }
		public void Show () { Set (true); }
		public void Hide () { Set (false); }
		void Set (bool show) {
			if (shown != show) {
				shown = show;
				PluginRunner.Print ("[ad] banner " + (show ? "shown" : "hidden"));
			}
		}
	}

	public class InterstitialAd {
		bool loaded, destroyed;
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public InterstitialAd (string adUnitId) { }
		public void LoadAd (AdRequest request) {
			PluginRunner.Later (() => {
				if (!destroyed) {
					loaded = true;
					AdLoaded?.Invoke (this, EventArgs.Empty);
				}
			});
		}
		public bool IsLoaded () { return loaded; }
		// An interstitial shows once.
		public void Show () {
			loaded = false;
			PluginRunner.Print ("[ad] interstitial shown");
			PluginRunner.Later (() => {
				AdOpened?.Invoke (this, EventArgs.Empty);
				AdClosed?.Invoke (this, EventArgs.Empty);
			});
		}
		public void Destroy () {
			destroyed = true;
			loaded = false;
		}
	}
}
