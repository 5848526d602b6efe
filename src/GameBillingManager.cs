/*
 * Connects the Android in-app purchase plugin to the game's shop. init registers four SKUs and the
 * event handlers, then loads the store; once billing setup and product retrieval both succeed, any
 * items already owned are settled. A purchase sets a static processing flag and shows the shop
 * cover. The purchased event then either consumes a currency SKU, whose consumed event credits
 * zeni, or unlocks all stories for BOOK. Each step also sends a GET request tagged with the SKU
 * and stage, kept in one shared WWW field.
 */
using UnityEngine;
using UnionAssets.FLE;

public class GameBillingManager : MonoBehaviour {
	public const string BASE_64_KEY = "YOUR_BASE64_PUBLIC_KEY";
	public const string GOODS_01 = "goods_01";
	public const string GOODS_02 = "goods_02";
	public const string GOODS_03 = "goods_03";
	public const string BOOK = "book";
	private const int GOODS_01_ZENI = 1000000;
	private const int GOODS_02_ZENI = 35000000;
	private const int GOODS_03_ZENI = 100000000;
	/// <summary>
	/// Blocks a new purchase until a result handler clears it; only purchase sets it to true.
	/// </summary>
	private static bool processing = false;
	/// <summary>
	/// Holds just the most recent report request, because each report overwrites it.
	/// </summary>
	private static WWW www;
	/// <summary>
	/// Keeps repeated init calls from registering the products and listeners a second time.
	/// </summary>
	private static bool ListnersAdded = false;

	// 初期化
	public static void init() {
		if(ListnersAdded) return;

		// 購入アイテムの登録
		AndroidInAppPurchaseManager.instance.addProduct(GOODS_01);
		AndroidInAppPurchaseManager.instance.addProduct(GOODS_02);
		AndroidInAppPurchaseManager.instance.addProduct(GOODS_03);
		AndroidInAppPurchaseManager.instance.addProduct(BOOK);

		AndroidInAppPurchaseManager.instance.addEventListener("on_product_purchased", OnProductPurchased);
		AndroidInAppPurchaseManager.instance.addEventListener("on_product_consumed", OnProductConsumed);
		AndroidInAppPurchaseManager.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
		// The store is loaded after the listeners are added, so the on_billing_setup_finished
		// event has a handler when it fires.
		AndroidInAppPurchaseManager.instance.loadStore(BASE_64_KEY);
		ListnersAdded = true;
	}

	// 商品購入
	public static void purchase(string SKU){
		// While a purchase is in flight, further calls return without any message.
		if(processing) return;
		AndroidInAppPurchaseManager.instance.purchase(SKU);
		processing = true;
		MainManager.Instance.ShopCover(true);
	
		string url = "http://stats.example/game/game_shop.cgi?sku=" + SKU + "?a=purchase";
		GameBillingManager.www = new WWW(url);
	}

	// 消化
	public static void consume(string SKU){
		// Leaves processing untouched; OnProductConsumed clears it. UpdateStoreData also calls
		// this at startup, outside any purchase.
		AndroidInAppPurchaseManager.instance.consume(SKU); 

		string url = "http://stats.example/game/game_shop.cgi?sku=" + SKU + "?a=consume";
		GameBillingManager.www = new WWW(url);
	}

	private static bool _isInited = false;
	/// <summary>
	/// Becomes true only after billing setup and product retrieval have both succeeded.
	/// </summary>
	public static bool isInited {
		get {
			return _isInited;
		}
	}

	// 商品購入フロー(購入)
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		// Currency SKUs stay in processing until their consume result arrives, while BOOK finishes
		// here. Any other SKU leaves the flag and the cover as they are.
		switch (purchase.SKU){
			case GOODS_01:
				consume(GOODS_01);
				break;
			case GOODS_02:
				consume(GOODS_02);
				break;
			case GOODS_03:
				consume(GOODS_03);
				break;
			case BOOK:
				MainManager.Instance.SetAllStory();
				AndroidMessage.Create("購入が完了しました", "ストーリー・宝物を開放しました。");
				processing = false;
				MainManager.Instance.ShopCover(false);
				break;
		}
	}

	// 商品購入フロー(消化)
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		switch (purchase.SKU) {
			case GOODS_01:
				// For example, GOODS_02 credits 35000000 zeni and shows "35000000ゼニが追加されました".
				MainManager.Instance.SetPurchaseZeni(GOODS_01_ZENI);
				AndroidMessage.Create("購入が完了しました", GOODS_01_ZENI.ToString() + "ゼニが追加されました");
				break;
			case GOODS_02:
				MainManager.Instance.SetPurchaseZeni(GOODS_02_ZENI);
				AndroidMessage.Create("購入が完了しました", GOODS_02_ZENI.ToString() + "ゼニが追加されました");
				break;
			case GOODS_03:
				MainManager.Instance.SetPurchaseZeni(GOODS_03_ZENI);
				AndroidMessage.Create("購入が完了しました", GOODS_03_ZENI.ToString() + "ゼニが追加されました");
				break;
		}
		// Runs for every consumed SKU, including one that matched no case.
		processing = false;
		MainManager.Instance.ShopCover(false);
	}


	// ⑥購入結果
	private static void OnProductPurchased(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if (result.isSuccess) {
			string url = "http://stats.example/game/game_shop.cgi?sku=" + result.purchase.SKU + "?a=purchase_success";
			GameBillingManager.www = new WWW(url);

			OnProcessingPurchasedProduct(result.purchase);
		} else {
			string url = "http://stats.example/game/game_shop.cgi?sku=" + result.purchase.SKU + "?a=purchase_failed";
			GameBillingManager.www = new WWW(url);

			// Only BOOK with response 7 gets the fixed "already purchased" message; every other
			// failure shows the response code and the plugin's message.
			if (result.purchase.SKU == BOOK && result.response == 7){
				AndroidMessage.Create ("Product Purchase Failed",  "このアイテムは購入済みです");
				processing = false;
				MainManager.Instance.ShopCover(false);

			} else {
				AndroidMessage.Create ("Product Purchase Failed",  result.response.ToString() + " " + result.message);
				processing = false;
				MainManager.Instance.ShopCover(false);
			}
		}
	}


	//Product consumed
	private static void OnProductConsumed(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if (result.isSuccess) {
			string url = "http://stats.example/game/game_shop.cgi?sku=" + result.purchase.SKU + "?a=consume_success";
			GameBillingManager.www = new WWW(url);
			
			OnProcessingConsumeProduct(result.purchase);
		} else {
			string url = "http://stats.example/game/game_shop.cgi?sku=" + result.purchase.SKU + "?a=consume_failed";
			GameBillingManager.www = new WWW(url);
			
			AndroidMessage.Create ("Product Cousume Failed",  result.response.ToString() + " " + result.message);
			processing = false;
			MainManager.Instance.ShopCover(false);
		}
	}

	private static void OnBillingConnected(CEvent e) {
		BillingResult result = e.data as BillingResult;
		
		// The listener is removed before the result is checked, so this handler runs once; a
		// failed setup leaves isInited false.
		AndroidInAppPurchaseManager.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);
		
		if (result.isSuccess) {
			// The event name string has to match the plugin's spelling exactly.
			AndroidInAppPurchaseManager.instance.addEventListener("on_retrieve_produc_finished", OnRetrieveProductsFinised);	
			AndroidInAppPurchaseManager.instance.retrieveProducDetails();
		}
	}
	
	private static void OnRetrieveProductsFinised(CEvent e) {
		BillingResult result = e.data as BillingResult;
		AndroidInAppPurchaseManager.instance.removeEventListener("on_retrieve_produc_finished", OnRetrieveProductsFinised);
		
		if (result.isSuccess) {
			UpdateStoreData();
			_isInited = true;
		}
	}

	//When store data was loaded, check owned products
	private static void UpdateStoreData() {
		// Owned currency SKUs are consumed here so their zeni is credited through
		// OnProductConsumed; an owned BOOK only unlocks the stories again.
		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(GOODS_01)) {
			consume(GOODS_01);
		}

		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(GOODS_02)) {
			consume(GOODS_02);
		}

		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(GOODS_03)) {
			consume(GOODS_03);
		}

		if(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(BOOK)) {
			MainManager.Instance.SetAllStory();
		}
	} 
}
