// Stand-in for the Adstir reward video plug-in: Load answers OnLoad; Show plays the video at once and
// answers OnStart, OnComplete and OnClose for the spot; each answer on a later frame.
using System;

public static class AdstirVideoReward {
	public static Action<int> OnLoad, OnFailToLoad, OnStart, OnComplete, OnCancel, OnClose;

	public static void SetMediaUserID (string userId) { }
	public static void Init (string mediaId, int[] spots) { }
	public static void Load (int spot) {
		PluginRunner.Later (() => OnLoad?.Invoke (spot));
	}
	public static void Show (int spot) {
		PluginRunner.Print ("[ad] video shown");
		PluginRunner.Later (() => {
			OnStart?.Invoke (spot);
			OnComplete?.Invoke (spot);
			OnClose?.Invoke (spot);
		});
	}
}
