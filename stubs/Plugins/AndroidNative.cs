// Stand-in for the Android native services plug-in: its singletons and event objects, the push and
// local notification services (printing what they start, schedule and cancel), in-app billing that
// answers each call on a later frame and pays for nothing unless a test's own call has made the
// product bought, and the native message dialog, which prints.
using System;
using System.Collections.Generic;
using UnionAssets.FLE;

namespace UnionAssets.FLE {
	public class CEvent {
		public object data;
		public CEvent (object data) { this.data = data; }
	}
	public delegate void DataEventHandlerFunction (CEvent e);
}

public class SA_Singleton<T> where T : class, new() {
	static T _instance;
	public static T instance { get { return _instance ?? (_instance = new T ()); } }
}

public class GoogleCloudMessageService {
	public void InitOneSignalNotifications () {
		PluginRunner.Print ("[notification] push service started");
	}
}

public class AndroidNotificationManager {
	int lastId;
	List<int> scheduled = new List<int> ();

	public int ScheduleLocalNotification (string title, string message, int seconds) {
		scheduled.Add (++lastId);
		PluginRunner.Print ("[notification] scheduled " + lastId + ": " + title + " / " + message + " in " + seconds + " s");
		return lastId;
	}
	public void CancelLocalNotification (int id, bool clearFromPrefs) {
		if (scheduled.Remove (id)) {
			PluginRunner.Print ("[notification] cancelled " + id);
		}
	}
	public void CancelAllLocalNotifications () {
		foreach (int id in scheduled.ToArray ()) {
			CancelLocalNotification (id, true);
		}
	}
}

public class GooglePurchaseTemplate {
	public string SKU;
}

// Google Play's response codes: 0 ok, 1 cancelled (nothing paid), 7 already owned, 8 not owned.
public class BillingResult {
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;
	public bool isSuccess { get { return response == 0; } }
	public BillingResult (int response, string message, string sku) {
		this.response = response;
		this.message = message;
		purchase = sku == null ? null : new GooglePurchaseTemplate { SKU = sku };
	}
}

public class AndroidInventory {
	internal List<string> owned = new List<string> ();
	public bool IsProductPurchased (string SKU) { return owned.Contains (SKU); }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager> {
	static HashSet<string> paid = new HashSet<string> ();
	public AndroidInventory inventory = new AndroidInventory ();
	Dictionary<string, List<DataEventHandlerFunction>> listeners = new Dictionary<string, List<DataEventHandlerFunction>> ();

	/// <summary>Test hook: from now on a purchase of this SKU is paid and succeeds.</summary>
	public static void MakeBoughtForTest (string sku) { paid.Add (sku); }
	/// <summary>Test hook: nothing is paid or owned any more; the game's listeners stay.</summary>
	public static void ResetForTest () {
		paid.Clear ();
		instance.inventory = new AndroidInventory ();
	}

	public void addProduct (string SKU) { }
	public void addEventListener (string name, DataEventHandlerFunction handler) {
		if (!listeners.ContainsKey (name)) {
			listeners[name] = new List<DataEventHandlerFunction> ();
		}
		listeners[name].Add (handler);
	}
	public void removeEventListener (string name, DataEventHandlerFunction handler) {
		if (listeners.ContainsKey (name)) {
			listeners[name].Remove (handler);
		}
	}

	public void loadStore (string base64Key) {
		PluginRunner.Print ("[billing] store connected");
		Answer ("on_billing_setup_finished", new BillingResult (0, "Setup successful", null));
	}
	public void retrieveProducDetails () {
		Answer ("on_retrieve_produc_finished", new BillingResult (0, "Inventory refresh done", null));
	}
	public void purchase (string SKU) {
		BillingResult result;
		if (inventory.owned.Contains (SKU)) {
			result = new BillingResult (7, "Item already owned", SKU);
		} else if (paid.Contains (SKU)) {
			inventory.owned.Add (SKU);
			result = new BillingResult (0, "paid", SKU);
		} else {
			result = new BillingResult (1, "not paid", SKU);
		}
		PluginRunner.Print ("[billing] purchase " + SKU + ": " + result.message);
		Answer ("on_product_purchased", result);
	}
	public void consume (string SKU) {
		BillingResult result = inventory.owned.Remove (SKU) ? new BillingResult (0, "consumed", SKU) : new BillingResult (8, "Item not owned", SKU);
		PluginRunner.Print ("[billing] consume " + SKU + ": " + result.message);
		Answer ("on_product_consumed", result);
	}

	void Answer (string name, BillingResult result) {
		PluginRunner.Later (() => {
			if (listeners.ContainsKey (name)) {
				foreach (DataEventHandlerFunction handler in listeners[name].ToArray ()) {
					handler (new CEvent (result));
				}
			}
		});
	}
}

public static class AndroidMessage {
	public static void Create (string title, string message) {
		PluginRunner.Print ("[dialog] " + title + ": " + message);
	}
}
