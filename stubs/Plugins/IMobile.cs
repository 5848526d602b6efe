// Stand-in for the i-mobile ads plug-in: icon ad views, shown when made, that remember whether they
// are shown and print it when that changes.
using System.Collections.Generic;

public class IMobileIconParams {
	public int iconNumber;
	public string iconTitleFontColor;
	public bool iconTitleShadowEnable;
}

public static class IMobileSdkAdsUnityPlugin {
	public enum AdType { ICON }
	static Dictionary<int, bool> views = new Dictionary<int, bool> ();

	public static void registerInline (string partnerId, string mediaId, string spotId) { }
	public static void start (string spotId) { }
	public static int show (string spotId, AdType adType, int left, int top, IMobileIconParams iconParams) {
		int id = views.Count + 1;
		views[id] = false;
		setVisibility (id, true);
		return id;
	}
	public static void setVisibility (int adViewId, bool visible) {
		if (views.ContainsKey (adViewId) && views[adViewId] != visible) {
			views[adViewId] = visible;
			PluginRunner.Print ("[ad] icon " + adViewId + (visible ? " shown" : " hidden"));
		}
	}
}
