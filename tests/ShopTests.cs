/*
 * Tests the shop's in-app purchases on both store managers: the cover that blocks input while a
 * purchase is processing, the dialogs printed, and money and unlock flags in PlayerPrefs. OpenShop
 * resets the Android manager, builds a first-chapter game, opens the shop and discards the printed
 * lines. Tests then mark products as bought with MakeBoughtForTest before pressing buttons; an
 * unmarked product fails as not paid. The iOS tests also reset IOSInAppPurchaseManager, and
 * PaymentManager refuses to buy or restore until init or reload has connected the store.
 */
using UnityEngine;
using Xunit;

public class ShopTests {
	// The first chapter's game in play, from a save whose prologue was read, so the title leads
	// straight to the game. (Not Play.ToGame: the engine stand-in's Instantiate shares the Story's
	// lists between copies, and the 8th first-round prologue in one run throws.)
	internal static Area Game () {
		// The reset clears plugin state left by an earlier test, and 6 s is past the point, about
		// 3 s after boot, where the title gives way to the game.
		PluginRunner.ResetForTest ();
		Play.BootSaved ("proStory0", 1);
		Play.Wait (6);
		return Play.Get<Area> ("Container/Game/Area");
	}

	// The game in play, then the shop open, with nothing paid.
	static Shop OpenShop () {
		AndroidInAppPurchaseManager.ResetForTest ();
		Game ().ChangeShop ();
		Play.Wait (1);
		Play.Printed ();
		return Play.Get<Shop> ("Container/Shop");
	}

	/// <summary>
	/// The cover shows the moment a purchase starts and hides once its result dialog is printed.
	/// </summary>
	static GameObject Cover { get { return Play.Find ("Container/Shop/UI/Cover(Image)"); } }

	[Fact]
	public void UnpaidPurchasesFailAndLiftTheCoverThenBackToGame () {
		Shop shop = OpenShop ();
		Assert.False (Cover.activeSelf);
		System.Action[] buttons = { shop.PurchaseGoods01, shop.PurchaseGoods02, shop.PurchaseGoods03, shop.PurchaseBook };
		foreach (System.Action press in buttons) {
			press ();
			Assert.True (Cover.activeSelf);
			Play.Wait (0.1f);
			// With nothing marked bought, every button fails the same way and lifts the cover
			// again.
			Assert.Contains ("[dialog] Product Purchase Failed: 1 not paid", Play.Printed ());
			Assert.False (Cover.activeSelf);
		}
		Assert.Equal (0, MainManager.Instance.money);
		// Leaving the shop destroys it and resumes the game in play mode.
		MainManager.Instance.EndShopToGame ();
		Play.Wait (1);
		Assert.Null (Play.Find ("Container/Shop"));
		Assert.True (Play.Find ("Container/Game").activeSelf);
		Assert.Equal (Area.Mode.play, Area.Instance.GetMode ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void BoughtCoinPackAddsMoneyAndSavesItOnce () {
		Shop shop = OpenShop ();
		AndroidInAppPurchaseManager.MakeBoughtForTest ("goods_01");
		int before = MainManager.Instance.money;
		shop.PurchaseGoods01 ();
		shop.PurchaseGoods02 ();   // ignored while the first is processing
		Play.Wait (0.2f);
		string printed = Play.Printed ();
		// No trace of goods_02 shows the second press was dropped rather than queued.
		Assert.DoesNotContain ("goods_02", printed);
		Assert.Contains ("[dialog] 購入が完了しました: 1000000ゼニが追加されました", printed);
		// goods_01 adds 1000000 once, in memory and in the saved value alike.
		Assert.Equal (before + 1000000, MainManager.Instance.money);
		Assert.Equal (before + 1000000, PlayerPrefs.GetInt ("money"));
		Assert.False (Cover.activeSelf);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void BoughtBookOpensEveryStoryAndIsNotSoldTwice () {
		Shop shop = OpenShop ();
		AndroidInAppPurchaseManager.MakeBoughtForTest ("book");
		shop.PurchaseBook ();
		Play.Wait (0.1f);
		Assert.Contains ("[dialog] 購入が完了しました: ストーリー・宝物を開放しました。", Play.Printed ());
		// Chapters 0 through MAX_CHAPTER inclusive are checked; the book keys step by 100, so
		// chapter 3 checks book_money300.
		for (int i = 0; i <= MainManager.MAX_CHAPTER; i++) {
			Assert.Equal (1, PlayerPrefs.GetInt ("proStory_money" + i));
			Assert.Equal (1, PlayerPrefs.GetInt ("epiStory_money" + i));
			Assert.Equal (1, PlayerPrefs.GetInt ("book_money" + i * 100));
		}
		Assert.Equal (1, PlayerPrefs.GetInt ("item_money" + (SettingData.collectionGoodsList.Length - 1)));
		Assert.False (Cover.activeSelf);
		// Buying the book a second time fails as already bought and still lifts the cover.
		shop.PurchaseBook ();
		Play.Wait (0.1f);
		Assert.Contains ("[dialog] Product Purchase Failed: このアイテムは購入済みです", Play.Printed ());
		Assert.False (Cover.activeSelf);
		Assert.Empty (Engine.exceptions);
	}

	// The iOS store: nothing works before it is loaded; reload loads it once.
	[Fact]
	public void IosStoreRefusesUntilLoadedAndReloadLoadsIt () {
		IOSInAppPurchaseManager.ResetForTest ();
		OpenShop ();
		// Before the store is loaded, buy and restore each print a refusal and never raise the
		// cover.
		PaymentManager.buyItem (PaymentManager.GOODS_01);
		PaymentManager.restoreItem ();
		string printed = Play.Printed ();
		Assert.Contains ("[dialog] 現在購入できません", printed);
		Assert.Contains ("[dialog] 現在確認できません", printed);
		Assert.False (Cover.activeSelf);
		PaymentManager.reload ();
		Play.Wait (0.1f);
		Assert.Contains ("[billing] store connected", Play.Printed ());
		// A second reload prints no connection line, so the store is loaded only once.
		PaymentManager.reload ();
		Play.Wait (0.1f);
		Assert.DoesNotContain ("store connected", Play.Printed ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void IosPaymentInitBuyAndRestoreUnpaid () {
		IOSInAppPurchaseManager.ResetForTest ();
		OpenShop ();
		PaymentManager.init ();
		Play.Wait (0.1f);
		Assert.Contains ("[billing] store connected", Play.Printed ());
		PaymentManager.buyItem (PaymentManager.GOODS_01);
		Assert.True (Cover.activeSelf);
		Play.Wait (0.1f);
		// An unmarked product fails with error code 2 and lifts the cover.
		Assert.Contains ("[dialog] Transaction Failed: Error code: 2\\nError description:not paid", Play.Printed ());
		Assert.False (Cover.activeSelf);
		PaymentManager.restoreItem ();
		Play.Wait (0.1f);
		Assert.Contains ("[dialog] 購入したアイテムはありません", Play.Printed ());
		Assert.Equal (0, MainManager.Instance.money);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void IosBoughtProductsUnlockAndRestore () {
		IOSInAppPurchaseManager.ResetForTest ();
		OpenShop ();
		PaymentManager.init ();
		Play.Wait (0.1f);
		IOSInAppPurchaseManager.MakeBoughtForTest (PaymentManager.GOODS_01);
		IOSInAppPurchaseManager.MakeBoughtForTest (PaymentManager.BOOK);
		PaymentManager.buyItem (PaymentManager.GOODS_01);
		PaymentManager.buyItem (PaymentManager.BOOK);   // ignored while the first is processing
		Play.Wait (0.1f);
		Assert.Contains ("state: Purchased", Play.Printed ());
		Assert.Equal (1000000, MainManager.Instance.money);
		// The BOOK press made while GOODS_01 was processing was dropped, so proStory_money9 stays
		// 0 until BOOK is bought again.
		Assert.Equal (0, PlayerPrefs.GetInt ("proStory_money9"));
		PaymentManager.buyItem (PaymentManager.BOOK);
		Play.Wait (0.1f);
		Assert.Equal (1, PlayerPrefs.GetInt ("proStory_money9"));
		PaymentManager.restoreItem ();
		Play.Wait (0.1f);
		Assert.Contains ("[dialog] 購入復元が完了しました", Play.Printed ());
		Assert.Empty (Engine.exceptions);
	}
}
