/*
 * Sells in-app products through the iOS store plugin. init registers four product ids and
 * subscribes the static handlers once, but loads the store on every call. buyItem starts a
 * purchase only when the store is loaded and no purchase is pending: it sets processing, covers
 * the shop UI and sends a GET request to the shop server. OnTransactionComplete reports the result
 * to the server, grants the product through UnlockProducts for purchased or restored items, shows
 * a popup, then clears processing and the UI cover.
 */
using UnityEngine;
using System.Xml.Serialization;

public class PaymentManager 
{
	/// <summary>
	/// These ids are what the store plugin is asked for, and UnlockProducts switches on the same
	/// constants, so a changed id must stay in step in both places.
	/// </summary>
	public const string GOODS_01 = "com.obtenix.tunakoro.goods_01";
	public const string GOODS_02 = "com.obtenix.tunakoro.goods_02";
	public const string GOODS_03 = "com.obtenix.tunakoro.goods_03";
	public const string BOOK = "com.obtenix.tunakoro.book";
	
	/// <summary>
	/// Amounts passed to SetPurchaseZeni for each goods id; BOOK has no amount and calls
	/// SetAllStory instead.
	/// </summary>
	private const int GOODS_01_ZENI = 1000000;
	private const int GOODS_02_ZENI = 35000000;
	private const int GOODS_03_ZENI = 100000000;

	/// <summary>
	/// Holds only the most recent server request; each request replaces the reference, and nothing
	/// in this class reads a response.
	/// </summary>
	static WWW www = null;
	/// <summary>
	/// Guards the id registration and handler subscription, so calling init again only reloads the
	/// store instead of firing each handler twice per event.
	/// </summary>
	static bool IsInitialized = false;

	// PaymentManager初期化
	public static void init(){
		if (!IsInitialized) {
	        ISN_Singleton<IOSInAppPurchaseManager>.Instance.addProductId (GOODS_01);
	        ISN_Singleton<IOSInAppPurchaseManager>.Instance.addProductId (GOODS_02);
	        ISN_Singleton<IOSInAppPurchaseManager>.Instance.addProductId (GOODS_03);
	        ISN_Singleton<IOSInAppPurchaseManager>.Instance.addProductId (BOOK);

			IOSInAppPurchaseManager.OnVerificationComplete   += HandleOnVerificationComplete;
			IOSInAppPurchaseManager.OnStoreKitInitComplete   += OnStoreKitInitComplete;
			IOSInAppPurchaseManager.OnTransactionComplete    += OnTransactionComplete;
			IOSInAppPurchaseManager.OnRestoreComplete        += OnRestoreComplete;
			IsInitialized = true;
		}

		// ロード開始
		ISN_Singleton<IOSInAppPurchaseManager>.Instance.loadStore ();
	}
	
	/// <summary>
	/// Set when buyProduct is issued and cleared only at the end of OnTransactionComplete, so
	/// further buyItem calls are ignored until the store reports on the pending one.
	/// </summary>
	private static bool processing = false;
	// 購入処理
	public static void buyItem(string productId){

		// ロードを確認して、ロードされてたら購入可能
		if(ISN_Singleton<IOSInAppPurchaseManager>.instance.IsStoreLoaded){

			// 購入リクエスト中じゃなければ
			if (!processing) {

				// 購入処理開始
				ISN_Singleton<IOSInAppPurchaseManager>.Instance.buyProduct (productId);
				processing = true;

				// ショップUI操作ブロック
				MainManager.Instance.ShopCover(true);

				// サーバーに送信
				string url = "http://shop.example/tunakoro/tunakoro_shop.cgi?productId=" + productId + "?a=buyItem";
				// The request is not awaited; the purchase goes on whatever the server replies.
				www = new WWW(url);
			}
		}else{
			// In this branch nothing sets processing or covers the UI, so the shop stays usable;
			// reload can be called to retry loading the store.
			IOSNativePopUpManager.showMessage ("現在購入できません", string.Empty);
		}
	}

	// 購入復元処理
	public static void restoreItem(){

		// ロードを確認して、ロードされてたら復元可能
		if(ISN_Singleton<IOSInAppPurchaseManager>.instance.IsStoreLoaded){

			ISN_Singleton<IOSInAppPurchaseManager>.Instance.restorePurchases ();

		}else{
			IOSNativePopUpManager.showMessage ("現在確認できません", string.Empty);
		}
	}
	
	// 解除処理
	private static void UnlockProducts(string productIdentifier){

		// An id matching none of the four constants falls through with no effect.
		switch(productIdentifier){
			case GOODS_01:
				MainManager.Instance.SetPurchaseZeni(GOODS_01_ZENI);
				break;
			case GOODS_02:
				MainManager.Instance.SetPurchaseZeni(GOODS_02_ZENI);
				break;
			case GOODS_03:
				MainManager.Instance.SetPurchaseZeni(GOODS_03_ZENI);
				break;
			case BOOK:
				MainManager.Instance.SetAllStory();
				break;
		}
	}

	// トランザクション完了
	private static void OnTransactionComplete (IOSStoreKitResult response) {
		Debug.Log("OnTransactionComplete: " + response.ProductIdentifier);
		Debug.Log("OnTransactionComplete: state: " + response.State);
		
		// Purchased and Restored share one path, so a restored goods id calls SetPurchaseZeni
		// again exactly as a fresh purchase does.
		switch(response.State) {
			case InAppPurchaseState.Purchased :
			case InAppPurchaseState.Restored :
				

				// サーバーに送信
				string url = "http://shop.example/tunakoro/tunakoro_shop.cgi?productId=" + response.ProductIdentifier + "?a=transaction_purchased";
				www = new WWW(url);
				
				// Unlocking product
				UnlockProducts (response.ProductIdentifier);		

				break;

			// Deferred sends nothing and unlocks nothing, but still reaches the generic popup
			// below and clears processing and the cover.
			case InAppPurchaseState.Deferred :
				break;

			case InAppPurchaseState.Failed :
				Debug.Log("Transaction failed with error, code: " + response.Error.Code);
				Debug.Log("Transaction failed with error, description: " + response.Error.Description);
				
				// サーバーに送信
				string url2 = "http://shop.example/tunakoro/tunakoro_shop.cgi?productId=" + response.ProductIdentifier + "?a=transaction_failed";
				www = new WWW(url2);
				break;
		}
		
		// The popup is chosen after the switch: Restored and Failed get their own text, every
		// other state gets the generic product and state message.
		if(response.State == InAppPurchaseState.Restored) {

			IOSNativePopUpManager.showMessage("購入復元が完了しました", string.Empty);

		} else if(response.State == InAppPurchaseState.Failed) {
			IOSNativePopUpManager.showMessage("Transaction Failed", 
			                                  "Error code: " + response.Error.Code + "\n" +
											  "Error description:" + response.Error.Description);

		} else {
			
			IOSNativePopUpManager.showMessage("Store Kit Response", "product " + response.ProductIdentifier + " state: " + response.State.ToString());
		}

		// 購入リクエスト終了
		processing = false;

		// ショップUI操作ブロック解除
		MainManager.Instance.ShopCover(false);
	}
	
	// 復元完了
	private static void OnRestoreComplete (IOSStoreKitRestoreResult res) {
		// Overall result of restorePurchases; the items themselves arrive one by one through
		// OnTransactionComplete.
		if(res.IsSucceeded) {
			IOSNativePopUpManager.showMessage("購入復元が完了しました", string.Empty);
		} else {
			IOSNativePopUpManager.showMessage("購入したアイテムはありません", string.Empty);
		}
	}
	
	// 検証結果
	private static void HandleOnVerificationComplete (IOSStoreKitVerificationResponse response) {
		// Only reports the verification status in a popup and logs the raw JSON; no product is
		// granted or revoked here.
		IOSNativePopUpManager.showMessage("Verification", "Transaction verification status: " + response.status.ToString());
		Debug.Log("ORIGINAL JSON: " + response.originalJSON);
	}
	
	// Storeロード完了
	private static void OnStoreKitInitComplete (ISN_Result result) {
	}

	// リロード
	public static void reload(){
		// ストアデータなくて　ロードされてないなら
		if(!ISN_Singleton<IOSInAppPurchaseManager>.instance.IsStoreLoaded) {
			// ロード開始
			ISN_Singleton<IOSInAppPurchaseManager>.Instance.loadStore();
		}
	}
}
