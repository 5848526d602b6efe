// Stand-in for the iOS native services plug-in: its singleton, StoreKit in-app purchases (load, buy
// and restore, each answered on a later frame; nothing is paid unless a test's own call has made the
// product bought) and the native message pop-up, which prints.
using System;
using System.Collections.Generic;

public class ISN_Singleton<T> where T : class, new() {
	static T _instance;
	public static T instance { get { return _instance ?? (_instance = new T ()); } }
	public static T Instance { get { return instance; } }
}

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class ISN_Error {
	public int Code;
	public string Description;
	public ISN_Error (int code, string description) {
		Code = code;
		Description = description;
	}
}

public class ISN_Result {
	public ISN_Error Error;
	public bool IsSucceeded { get { return Error == null; } }
	public ISN_Result (ISN_Error error) { Error = error; }
}

public class IOSStoreKitResult : ISN_Result {
	public string ProductIdentifier;
	public InAppPurchaseState State;
	public IOSStoreKitResult (string id, InAppPurchaseState state, ISN_Error error) : base (error) {
		ProductIdentifier = id;
		State = state;
	}
}

public class IOSStoreKitRestoreResult : ISN_Result {
	public IOSStoreKitRestoreResult (ISN_Error error) : base (error) { }
}

public class IOSStoreKitVerificationResponse {
	public int status;
	public string originalJSON;
}

public class IOSInAppPurchaseManager : ISN_Singleton<IOSInAppPurchaseManager> {
	static HashSet<string> bought = new HashSet<string> ();
	public static event Action<IOSStoreKitVerificationResponse> OnVerificationComplete;
	public static event Action<ISN_Result> OnStoreKitInitComplete;
	public static event Action<IOSStoreKitResult> OnTransactionComplete;
	public static event Action<IOSStoreKitRestoreResult> OnRestoreComplete;
	public bool IsStoreLoaded { get; private set; }

	/// <summary>Test hook: from now on this product is paid: buying it succeeds and a restore finds it.</summary>
	public static void MakeBoughtForTest (string id) { bought.Add (id); }
	/// <summary>Test hook: nothing is bought and the store is not loaded; the game's handlers stay.</summary>
	public static void ResetForTest () {
		bought.Clear ();
		instance.IsStoreLoaded = false;
	}

	public void addProductId (string id) { }
	public void loadStore () {
		PluginRunner.Print ("[billing] store connected");
		PluginRunner.Later (() => {
			IsStoreLoaded = true;
			OnStoreKitInitComplete?.Invoke (new ISN_Result (null));
		});
	}
	public void buyProduct (string id) {
		bool paid = bought.Contains (id);
		PluginRunner.Print ("[billing] purchase " + id + ": " + (paid ? "paid" : "not paid"));
		IOSStoreKitResult result = paid ? new IOSStoreKitResult (id, InAppPurchaseState.Purchased, null) : new IOSStoreKitResult (id, InAppPurchaseState.Failed, new ISN_Error (2, "not paid"));
		PluginRunner.Later (() => OnTransactionComplete?.Invoke (result));
	}
	public void restorePurchases () {
		PluginRunner.Print ("[billing] restore");
		IOSStoreKitRestoreResult result = new IOSStoreKitRestoreResult (bought.Count > 0 ? null : new ISN_Error (0, "nothing to restore"));
		PluginRunner.Later (() => OnRestoreComplete?.Invoke (result));
	}
}

public static class IOSNativePopUpManager {
	public static void showMessage (string title, string message) {
		PluginRunner.Print ("[dialog] " + title + (message == "" ? "" : ": " + message));
	}
}
