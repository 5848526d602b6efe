/*
 * Plays whole stretches of the game through the Play driver and the helpers imported from
 * BeltTests, asserting on scene objects, saved PlayerPrefs, printed sound, ad and url lines, and
 * the modes of Area, Conveyor, Banner and MainManager. Each test builds its own state, mostly with
 * Game given key and value pairs, then advances time with Play.Wait or single Engine.Step calls.
 * Play.Printed empties what it returns, so a bare Play.Printed() call drops earlier output and the
 * next call sees only what came after it. Every test ends by asserting that Engine.exceptions is
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static BeltTests;

public class GameFlowTests {
	/// <summary>
	/// Looked up again on every use, so it reaches the banner of whichever game the latest Game
	/// call built, not one from a game already replaced.
	/// </summary>
	static Banner Banner { get { return Play.Get<Banner> ("Container/Game/UI_Move/Banner"); } }
	static string Cars () {
		// Joins the two cars' ids as "left/right"; the fever test compares the result with "50/51"
		// to tell when the usual pair is back.
		return Play.Get<Car> ("Container/Game/UI_Move/Car/LeftCar").GetId () + "/" + Play.Get<Car> ("Container/Game/UI_Move/Car/RightCar").GetId ();
	}

	/// <summary>
	/// Counts only direct children of Container named Story, so a story screen left over from
	/// before would make the count 2 instead of the expected 1.
	/// </summary>
	static int Stories () {
		Transform container = Play.Find ("Container").transform;
		int n = 0;
		for (int i = 0; i < container.childCount; i++) {
			if (container.GetChild (i).name == "Story") {
				n++;
			}
		}
		return n;
	}

	/// <summary>Taps a caged item and plays on until its page has opened.</summary>
	static void Open (Baggage item) {
		// The item's GameObject name is read before the tap, because the opened item is destroyed;
		// the 1.5 s wait lets its page finish opening.
		Play.Click ("Container/Game/UI_Move/" + item.name);
		Play.Wait (1.5f);
	}

	/// <summary>Taps a page's Return and plays on until the game goes on.</summary>
	static void Close (string page) {
		Play.Click ("Container/Game/UI/" + page + "/Return");
		Play.Wait (0.5f);
	}

	[Fact]
	public void TappedTreasureOpensItsPageAndClosingResumesPlay () {
		Area area = Game ("dropList", "ee000ee00030101ee000ee000");
		// The reference is kept so the test can check afterwards that tapping destroyed this caged
		// item.
		Baggage treasure = Belt.GetDropList ()[2];
		Open (treasure);
		Assert.Equal (Area.Mode.pauseDetail, area.GetMode ());
		Assert.True (Shown ("Container/Game/UI/Detail"));
		Assert.Equal ("大吉おみくじ", Play.Get<Text> ("Container/Game/UI/Detail/Page/Name(Text)").text);
		Assert.Equal ("所持数 : 1", Play.Get<Text> ("Container/Game/UI/Detail/Page/Possesion(Text)").text);
		Assert.True (Shown ("Container/Game/UI/Detail/Page/FukidashiShare"));
		Assert.Equal (2000, Mm.money);
		// Unity's overloaded == makes a destroyed object compare equal to null, so this checks
		// that the item was destroyed, not that a variable was cleared.
		Assert.True (treasure == null);
		Assert.Equal (0, Belt.GetDropCount ());
		Close ("Detail");
		Assert.False (Shown ("Container/Game/UI/Detail"));
		Assert.Equal (Area.Mode.play, area.GetMode ());
		Assert.Equal (Conveyor.Mode.move, Belt.GetMode ());
		// The owned count is saved under "item" plus the item's id, and it is already written once
		// play has resumed.
		Assert.Equal (1, PlayerPrefs.GetInt ("item10"));
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void ItemPageCountsByItsLimitRuleAndOffersSharingOnlyAnHourAfterTheLast () {
		Area area = Game ("round", 1, "proStory0", 2, "item3", 1, "shareDate", Ago (30));
		// "round": once a round, here the second; paid tenfold from the second round
		area.SetDetail (3);
		// 20000 is paid for item 3 on its first page this round; the second SetDetail(3) below
		// leaves the money at 20000.
		Assert.Equal (20000, Mm.money);
		Assert.Equal ("所持数 : 2", Play.Get<Text> ("Container/Game/UI/Detail/Page/Possesion(Text)").text);
		// The saved shareDate is Ago(30), still inside the hour the sharing bubble waits for.
		Assert.False (Shown ("Container/Game/UI/Detail/Page/FukidashiShare"));
		area.SetDetail (3);
		Assert.Equal (20000, Mm.money);
		// "none": every time
		area.SetDetail (10);
		area.SetDetail (10);
		// Item 10 pays on every open, so two opens raise the money from 20000 to 60000, 20000
		// each.
		Assert.Equal (60000, Mm.money);
		Assert.Equal ("所持数 : 2", Play.Get<Text> ("Container/Game/UI/Detail/Page/Possesion(Text)").text);
		// Closes the page without the Return button; the 0.5 s wait lets the close finish before
		// the mode is checked.
		area.DeleteDetail ();
		Play.Wait (0.5f);
		Assert.Equal (Area.Mode.play, area.GetMode ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void SweptBookOpensItsPagesTapsTurnThemAndTheLastClosesIt () {
		Area area = Game ("dropList", "31001ee000ee000ee000ee000");
		Sweep ();
		// Two seconds let the swept book be taken in and its reader open, and the book pays 4000
		// on the way.
		Play.Wait (2);
		Assert.True (Shown ("Container/Game/UI/DetailBook"));
		Text text = Play.Get<Text> ("Container/Game/UI/DetailBook/Text(Text)");
		Assert.StartsWith ("「ちょっと来て」", text.text);
		Assert.Equal (4000, Mm.money);
		// Thirteen taps turn from the first page to the fourteenth, which holds the last text; the
		// one further tap below closes the reader.
		for (int page = 1; page < 14; page++) {
			Play.Click ("Container/Game/UI/DetailBook/Touch");
		}
		Assert.Equal ("もっとかわいくなれたら\nいいのに。", text.text);
		Play.Click ("Container/Game/UI/DetailBook/Touch");
		Play.Wait (0.5f);
		Assert.False (Shown ("Container/Game/UI/DetailBook"));
		Assert.Equal (Area.Mode.play, area.GetMode ());
		// book0 is set to 1 once the reader has closed.
		Assert.Equal (1, PlayerPrefs.GetInt ("book0"));
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void ClearItemEndsTheChapterLeftoversFlyOffAndTheEpilogueStarts () {
		Area area = Game ("meter", 4.85f, "nextBaggageMeter", 4.92f, "lastBaggage", 1, "dropList", "00001ee000ee000ee000ee000");
		// The save starts just short of the goal, so two flicks are enough to bring the clear item
		// to the end.
		Flick ();
		Play.Wait (1);
		Assert.False (Shown ("Container/Game/UI/RemainingMeter/Fukidashi/M"));
		Flick ();
		Play.Wait (2);
		Assert.Equal (Conveyor.Mode.stop, Belt.GetMode ());
		// the belt stops at the goal as the clear item reaches its end, on the belt or just fallen in
		Baggage clear = Belt.GetBaggageMoveList ().Count > 0 ? Belt.GetBaggageMoveList ()[0] : Belt.GetDropList ()[1];
		// The clear item is identified by the id 0 in its special data.
		Assert.Equal (0, clear.GetSpecial ()["id"]);
		Open (clear);
		Assert.Equal ("映画の半券", Play.Get<Text> ("Container/Game/UI/Detail/Page/Name(Text)").text);
		Close ("Detail");
		Assert.Equal (Area.Mode.end, area.GetMode ());
		// Closing the clear item's page switches Area to end and shows the end telop.
		Assert.Equal ("telopEnd", Sprite ("Container/Game/UI/Ready/Telop(Image)"));
		Play.Wait (1.5f);
		Assert.Equal (2200, Mm.money);
		// Discards earlier output so that the music count below covers only the move into the
		// epilogue.
		Play.Printed ();
		Play.Wait (4);
		Assert.Equal (MainManager.Mode.epiStory, Mm.GetMode ());
		Assert.Equal (1, Stories ());
		// Split returns one more piece than there are matches, so a length of 2 means the epilogue
		// music was requested exactly once.
		Assert.Equal (2, Play.Printed ().Split ("[sound] Sound/bgm_luminous").Length);
		Assert.Null (Play.Find ("Container/Game"));
		// game0 records that the first chapter's game was cleared.
		Assert.Equal (1, PlayerPrefs.GetInt ("game0"));
		// read to the share panel; its next, twice in the first round (share, then the review request)
		StoryTests.ToShare ();
		Mm.ShowAdvertisingInterstitial (7);
		Mm.ShowAdvertisingInterstitial (7);
		Play.Wait (1);
		Assert.Equal (MainManager.Mode.proStory, Mm.GetMode ());
		Assert.Equal (1, Stories ());
		// After the first round's epilogue, the next prologue opens with the second chapter's
		// title.
		Assert.Equal ("第 2 章", Play.Get<Text> ("Container/Story/UI/Title/Chapter(Text)").text);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void UpgradeBuysWhenMoneyAllowsAndTheCageMakesRoomForTen () {
		Area area = Game ("money", 5001);
		// The level-up mark lights as soon as the money covers the cage price.
		Assert.True (Play.Get<Image> ("Container/Game/UI/Powerup/Cage/LevelUp").enabled);
		area.OpenPopupCage ();
		Play.Wait (0.1f);
		Assert.True (Shown ("Container/Game/UI/Popup/Cage"));
		Assert.Equal (Area.Mode.pause, area.GetMode ());
		Assert.Equal ("num_5", Sprite ("Container/Game/UI/Popup/Cage/Need/NeedNum5"));
		area.BuyPopupCage ();
		// 5001 less the price leaves 1, so the first cage upgrade costs 5000.
		Assert.Equal (1, Mm.money);
		Assert.Equal (1, Belt.cageLevel);
		Assert.Equal (10, Belt.GetDropCountMax ());
		// The drop list grows to the new maximum of 10 at the moment of purchase, before the popup
		// closes.
		Assert.Equal (10, Belt.GetDropList ().Count);
		area.ClosePopup ();
		Play.Wait (0.1f);
		Assert.Equal (Area.Mode.play, area.GetMode ());
		// With 1 left, nothing is affordable any more and the mark goes out.
		Assert.False (Play.Get<Image> ("Container/Game/UI/Powerup/Cage/LevelUp").enabled);
		Assert.Equal ("vessel_2", Sprite ("Container/Game/UI_Move/Vessel(Image)"));
		Assert.Equal (1, PlayerPrefs.GetInt ("cageLevel"));
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void BuyingNeedsThePriceMarksShowAtThePriceAndMotorAndOilSetSpeedsAndHold () {
		Area area = Game ("money", 10000);
		// The motor and the oil together use all 10000, so the cage purchase that follows is
		// refused and money and cageLevel both stay 0.
		area.BuyPopupMotor ();
		Play.Wait (0.1f);
		// After the motor, the oil mark is still lit because the money left still covers the oil.
		Assert.True (Play.Get<Image> ("Container/Game/UI/Powerup/Oil/LevelUp").enabled);
		area.BuyPopupOil ();
		area.BuyPopupCage ();
		Assert.Equal (0, Mm.money);
		Assert.Equal (0, Belt.cageLevel);
		area.OpenPopupCage ();
		// An unaffordable buy button is tinted mid-grey.
		Assert.Equal (new Color (0.5f, 0.5f, 0.5f), Play.Get<Image> ("Container/Game/UI/Popup/Cage/BuyCage(Button)").color);
		area.ClosePopup ();
		Play.Wait (0.1f);
		// With these upgrades the belt idles at 0.1 until it is flicked.
		Assert.Equal (0.1f, Belt.GetSpeed ());
		Flick ();
		Flick ();
		// Two flicks raise the speed to 0.65, which holds for at least 0.8 s and starts falling
		// within 1 s.
		Assert.Equal (0.65f, Belt.GetSpeed ());
		Play.Wait (0.8f);
		Assert.Equal (0.65f, Belt.GetSpeed ());
		Play.Wait (0.2f);
		Assert.True (Belt.GetSpeed () < 0.65f);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void SavedBannerOpensSlidesInBobsAndSwapsPictures () {
		Game ("lotterySaleRestInMinuteTime", 2f);
		Assert.Equal (1, Banner.GetId ());
		Assert.Equal (Banner.Mode.fadein, Banner.GetMode ());
		// While fading in, the banner starts to the right, between 660 and 700 on x, and within 6
		// s it slides to 360.
		Assert.InRange (Banner.transform.localPosition.x, 660f, 700f);
		Play.Wait (6);
		Assert.Equal (Banner.Mode.into, Banner.GetMode ());
		Assert.Equal (360f, Banner.transform.localPosition.x);
		// The picture and the height are sampled here; a second later both must differ, showing
		// the picture swap and the bob.
		string picture = Sprite ("Container/Game/UI_Move/Banner");
		float y = Banner.transform.localPosition.y;
		Play.Wait (1);
		Assert.NotEqual (picture, Sprite ("Container/Game/UI_Move/Banner"));
		Assert.NotEqual (y, Banner.transform.localPosition.y);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void BannersCloseNearTheGoalOnAFullCageAndOnceReviewed () {
		// opened and closed on the first frame of play, near the goal
		Game ("meter", 2.5f, "nextBaggageMeter", 2.55f, "lotterySaleRestInMinuteTime", 2f);
		Play.Wait (0.1f);
		Assert.False (Shown ("Container/Game/UI_Move/Banner"));
		// The saved rest time is set to 0 when the banner closes, so that banner is not offered
		// again on the next start.
		Assert.Equal (0f, PlayerPrefs.GetFloat ("lotterySaleRestInMinuteTime"));
		Game ("lotteryWarpRestInMinuteTime", 2f, "dropList", "00001000010000100001ee000");
		Assert.Equal (5, Banner.GetId ());
		// Steps at most 1800 frames and stops as soon as the banner starts fading out, so a banner
		// that never closes fails the assert below instead of running on.
		for (int i = 0; i < 1800 && Banner.GetMode () != Banner.Mode.fadeout; i++) {
			Engine.Step ();
		}
		Assert.Equal (Banner.Mode.fadeout, Banner.GetMode ());
		Assert.Equal (5, Belt.GetDropCount ());
		Area area = Game ("lotteryReviewRestInMinuteTime", 2f);
		Assert.Equal (3, Banner.GetId ());
		// isReview is set directly, with no store visit, to show that the flag alone closes the
		// open banner.
		area.isReview = true;
		Play.Wait (0.1f);
		Assert.Equal (Banner.Mode.fadeout, Banner.GetMode ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void FeverShowsTelopCartsSpeedMusicAndTimerThenTheNormalCartsReturn () {
		Area area = Game ();
		area.TestDebugBanner1On ();
		Play.Wait (1);
		// Empties the output so that the check below sees only what the tap on the banner printed.
		Play.Printed ();
		Play.Click ("Container/Game/UI_Move/Banner");
		Assert.Equal (Area.Mode.feverReady, area.GetMode ());
		Assert.Equal ("telopFever", Sprite ("Container/Game/UI/Ready/Telop(Image)"));
		Assert.NotEqual ("50/51", Cars ());
		Assert.Contains ("[sound] Sound/bgm_morningcoffe", Play.Printed ());
		// The four timer digits read 0030 as the fever is set up, and after the telop the third
		// digit shows 2.
		string[] timer = { "num_0", "num_0", "num_3", "num_0" };
		for (int i = 0; i < 4; i++) {
			Assert.Equal (timer[i], Sprite ("Container/Game/UI/FeverTime/Num" + i + "(Image)"));
		}
		// the tapped banner stays frozen on screen through the telop; a second tap changes nothing
		Play.Wait (1);
		Play.Click ("Container/Game/UI_Move/Banner");
		Play.Wait (2);
		// Output was last read at the telop, so this shows that the second tap did not start the
		// fever music again.
		Assert.DoesNotContain ("bgm_morningcoffe", Play.Printed ());
		Assert.Equal (Area.Mode.play, area.GetMode ());
		Assert.Equal (area.feverSpeed, Belt.GetSpeed ());
		Assert.StartsWith ("piyotaFever", area.piyotaImage.sprite.name);
		Assert.True (Shown ("Container/Game/UI/FeverEff"));
		Assert.Equal ("num_2", Sprite ("Container/Game/UI/FeverTime/Num2(Image)"));
		// Thirty seconds run the fever timer down to 0, and the usual music and the
		// remaining-metre display come back.
		Play.Wait (30);
		Assert.Equal (0f, area.feverTime);
		Assert.Contains ("[sound] Sound/bgm_kurakira", Play.Printed ());
		Assert.True (Shown ("Container/Game/UI/RemainingMeter"));
		// the fever items still in the cage or waiting on the belt go before the normal carts return
		Sweep ();
		Play.Wait (15);
		Assert.Equal ("50/51", Cars ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void SaleAndLeaderBannerTapsStartFeverAndCloseTheBanner () {
		// Each kind rebuilds the game from a save holding only that banner's rest time, and each
		// tap must start a 30 s fever and clear the saved time.
		foreach (string kind in new[] { "Sale", "SaleLeader" }) {
			Area area = Game ("lottery" + kind + "RestInMinuteTime", 2f);
			Play.Click ("Container/Game/UI_Move/Banner");
			Assert.Equal (Area.Mode.feverReady, area.GetMode ());
			Assert.Equal (30f, area.feverTime);
			Assert.Equal (Banner.Mode.none, Banner.GetMode ());
			Assert.Equal (0f, PlayerPrefs.GetFloat ("lottery" + kind + "RestInMinuteTime"));
		}
		// Saving postingShare as POSTING_SHARE_BANNER brings up banner 2 instead.
		Game ("postingShare", Area.POSTING_SHARE_BANNER);
		Assert.Equal (2, Banner.GetId ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void ReviewBannerTapOpensTheStoreSavesTheReviewAndStartsFever () {
		Area area = Game ();
		area.TestDebugBanner3On ();
		Play.Wait (1);
		Play.Printed ();
		Play.Click ("Container/Game/UI_Move/Banner");
		// Only the "[url] " prefix is checked, not the address that follows it.
		Assert.Contains ("[url] ", Play.Printed ());
		Assert.Equal (1, PlayerPrefs.GetInt ("isReview"));
		Assert.True (area.isReview);
		Assert.Equal (Area.Mode.feverReady, area.GetMode ());
		Assert.Equal (Area.FEVER_REVIEW_MAX_TIME, area.feverTime);
		// This tap leaves returnLeader at RETURN_LEADER_NONE.
		Assert.Equal (MainManager.RETURN_LEADER_NONE, Mm.returnLeader);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void VideoBannerTapShowsTheVideoAndTheRebuiltGamesLeaderBannerGivesTheLongFever () {
		Area area = Game ("combo", 3);
		area.TestDebugBanner4On ();
		Play.Wait (1);
		Play.Printed ();
		Play.Click ("Container/Game/UI_Move/Banner");
		// Three seconds cover the video and the rebuild of the game that follows it.
		Play.Wait (3);
		Assert.Contains ("[ad] video shown", Play.Printed ());
		// The rebuilt game is a new Area, yet it keeps the saved combo of 3 and shows banner 2.
		Area rebuilt = Area.Instance;
		Assert.NotSame (area, rebuilt);
		Assert.Equal (Area.Mode.play, rebuilt.GetMode ());
		Assert.Equal (2, Banner.GetId ());
		Assert.Equal (3, rebuilt.combo);
		// Tapping banner 2 in the rebuilt game gives the longer FEVER_MOVIE_MAX_TIME fever.
		Play.Click ("Container/Game/UI_Move/Banner");
		Assert.Equal (Area.FEVER_MOVIE_MAX_TIME, rebuilt.feverTime);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void WarpBannerTapShowsTheVideoAndTheRebuiltCageHoldsHalfAnHoursItems () {
		Area area = Game ("combo", 3);
		area.TestDebugBanner5On ();
		Play.Wait (1);
		// The metre is read before the tap so that the jump made by the warp can be measured.
		float meter = Belt.GetMeter ();
		Play.Printed ();
		Play.Click ("Container/Game/UI_Move/Banner");
		Play.Wait (3);
		Assert.Contains ("[ad] video shown", Play.Printed ());
		// 1800 s at 0.0051 m/s would make 90 items; every fifth is kept, and the book due at 2.5 m, until the cage is full
		Assert.Equal (5, Belt.GetDropCount ());
		Assert.InRange (Belt.GetMeter () - meter, 2.4f, 2.6f);
		Assert.Equal (3, Area.Instance.combo);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void FirstChapterHintsTheFlickArrowThenTheSpeedFlick () {
		// The plugin state is reset before ToGame so the first chapter starts from a fresh boot.
		PluginRunner.ResetForTest ();
		Play.ToGame ();
		Assert.True (Shown ("Container/Game/UI/Tutorial/FlickBaggage"));
		Baggage item = Belt.GetBaggageMoveList ()[0];
		// The first item on the belt carries an arrow child that points out the flick.
		Assert.NotNull (item.transform.FindChild ("FlickBaggageYajirushi"));
		Fling (item, true);
		// After the first fling and 20 s of play, the item hint is still up and the speed hint has
		// not yet appeared.
		Play.Wait (20);
		Assert.True (Shown ("Container/Game/UI/Tutorial/FlickBaggage"));
		Assert.False (Shown ("Container/Game/UI/Tutorial/Flick"));
		// A second fling ends the item hint and brings up the speed-flick hint, which the next
		// flick on the belt closes.
		Fling (Belt.GetBaggageMoveList ()[0], true);
		Play.Wait (0.1f);
		Assert.False (Shown ("Container/Game/UI/Tutorial/FlickBaggage"));
		Assert.True (Shown ("Container/Game/UI/Tutorial/Flick"));
		Flick ();
		Assert.False (Shown ("Container/Game/UI/Tutorial/Flick"));
		Play.Wait (1.5f);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void CageFeverAndUpgradeHintsComeInTheFirstTwoChaptersOnly () {
		// Chapter 1 with a full cage and 5001 money shows both the cage hint and the upgrade hint
		// at once.
		Area area = Game ("chapter", 1, "proStory1", 1, "money", 5001, "dropList", "0000100001000010000100001");
		Assert.True (Shown ("Container/Game/UI/Tutorial/Cage"));
		Assert.True (Shown ("Container/Game/UI/Tutorial/Remodel"));
		area.OpenPopupOil ();
		area.BuyPopupOil ();
		area.ClosePopup ();
		Sweep ();
		// Buying oil and sweeping the cage take both hints away.
		Play.Wait (2);
		Assert.False (Shown ("Container/Game/UI/Tutorial/Cage"));
		Assert.False (Shown ("Container/Game/UI/Tutorial/Remodel"));
		area.TestDebugBanner1On ();
		Play.Wait (6);
		Assert.True (Shown ("Container/Game/UI/Tutorial/Fever"));
		Play.Click ("Container/Game/UI_Move/Banner");
		Play.Wait (3);
		Assert.False (Shown ("Container/Game/UI/Tutorial/Fever"));
		// With the same save in chapter 2, which counts from 0 and so is the third chapter,
		// neither hint appears.
		Game ("chapter", 2, "proStory2", 1, "money", 5001, "dropList", "0000100001000010000100001");
		Assert.False (Shown ("Container/Game/UI/Tutorial/Cage") || Shown ("Container/Game/UI/Tutorial/Remodel"));
		Assert.Empty (Engine.exceptions);
	}
}
