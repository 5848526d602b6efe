/*
 * Drives the running game through share buttons, ads, screen changes and page slides, then checks
 * the printed lines, the saved PlayerPrefs values and the live objects. Each test starts from a
 * fresh first-chapter game, either through ShopTests.Game or a saved boot. It acts by clicks or
 * direct calls and moves time on with Play.Wait. Play.Printed is called before each action so the
 * next read holds only that action's lines. Every test ends by requiring Engine.exceptions to be
 * empty, so an error thrown inside the game fails it even when every visible check passed.
 */
using UnityEngine;
using Xunit;

public class ShareAdTests {
	static MainManager mm { get { return MainManager.Instance; } }

	// Reads the story on screen (as taps on its buttons would) until its share panel shows.
	static void ReadToShare () {
		Story story = Play.Get<Story> ("Container/Story");
		GameObject share = Play.Find ("Container/Story/UI/Share");
		// The cap of 600 steps of 0.1 s bounds the reading at 60 s of game time; if the panel
		// never shows, the assert below fails instead of the loop running on.
		for (int i = 0; i < 600 && !share.activeSelf; i++) {
			// A page waiting for a tap is turned; any other mode gets PlayAll, which finishes the
			// typing, so every step moves the story on.
			if (story.GetMode () == Story.Mode.wait) {
				story.NextPage ();
			} else {
				story.PlayAll ();
			}
			Play.Wait (0.1f);
		}
		Assert.True (share.activeSelf);
		// Discards the reading's printed lines, so the share checks that follow see only what the
		// share buttons print.
		Play.Printed ();
	}

	// The last printed line that starts so, e.g. the banner's or an icon's current state.
	static string Last (string printed, string start) {
		// FindLast gives null when no line starts so, and the asserts that use the result then
		// fail.
		return System.Array.FindLast (printed.Split ('\n'), l => l.StartsWith (start));
	}

	/// <summary>
	/// A page at rest sits at 0 and a page one screen aside at 1080 or -1080, as the help test
	/// asserts, so values in between mean a slide is running.
	/// </summary>
	static float X (string path) { return Play.Find (path).transform.localPosition.x; }

	[Fact]
	public void ItemShareCountsThenReturnShowsAnInterstitialAndTheLeaderBanner () {
		Area area = ShopTests.Game ();
		area.SetMode (Area.Mode.pauseDetail);   // where the game opens an item's page
		area.SetDetail (12);   // not chapter 1's clear item, which would end the chapter
		Play.Wait (0.1f);
		// The item page opens with sharing possible; one share turns the saved state to the banner
		// state, and leaving with Return sets it to none.
		Assert.Equal (Area.POSTING_SHARE_POSSIBLE, area.postingShare);
		Play.Printed ();
		Play.Click ("Container/Game/UI/Detail/Page/Twitter(Image)");
		Play.Wait (1);
		Assert.Matches (@"\[share\] twitter: .+ \(picture: yes\)", Play.Printed ());
		// shareNum counts every share, whether or not it pays.
		Assert.Equal (1, PlayerPrefs.GetInt ("shareNum"));
		Assert.Equal (Area.POSTING_SHARE_BANNER, PlayerPrefs.GetInt ("postingShare"));
		// Return after a share shows an interstitial, closes the page and puts up BANNER_2.
		Play.Click ("Container/Game/UI/Detail/Return");
		Play.Wait (1);
		Assert.Contains ("[ad] interstitial shown", Play.Printed ());
		Assert.False (Play.Find ("Container/Game/UI/Detail").activeSelf);
		Assert.Equal (Area.POSTING_SHARE_NONE, area.postingShare);
		Assert.Equal (Banner.BANNER_2, Play.Get<Banner> ("Container/Game/UI_Move/Banner").GetId ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void StorySharePaysOncePerChapterAndRound () {
		// The save marks chapter 0's prologue and game as done in round 0, so the boot leads to
		// its epilogue.
		PluginRunner.ResetForTest ();
		Play.BootSaved ("proStory0", 1, "game0", 1);
		Play.Wait (4);
		ReadToShare ();
		int money = mm.money;
		Play.Click ("Container/Story/UI/Share/TwitterStory(Image)");
		Play.Wait (1);
		Assert.Matches (@"\[share\] twitter: .+ \(picture: yes\)", Play.Printed ());
		Play.Click ("Container/Story/UI/Share/LineStory(Image)");
		Play.Wait (1);
		Assert.Contains ("[share] line: ", Play.Printed ());
		// Two shares are counted but 50000 is paid only once, both in memory and in the save, and
		// social0 records that chapter 0 has paid.
		Assert.Equal (2, PlayerPrefs.GetInt ("shareNum"));
		Assert.Equal (money + 50000, mm.money);
		Assert.Equal (money + 50000, PlayerPrefs.GetInt ("money"));
		Assert.Equal (1, PlayerPrefs.GetInt ("social0"));
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void StoryShareFromCollectionReplayCountsButPaysNothing () {
		Area area = ShopTests.Game ();
		// Marking chapter 0's epilogue as read lets the collection offer it for replay.
		PlayerPrefs.SetInt ("epiStory0", 1);
		area.ChangeCollection ();
		Play.Wait (1);
		Play.Click ("Container/Collection/UI/Story(Button)");
		Play.Click ("Container/Collection/UI/Story/Content/Chapter_0/Chapter_epi_story");
		Play.Wait (1);
		// Opening a replay hides the banner.
		Assert.Contains ("[ad] banner hidden", Play.Printed ());
		ReadToShare ();
		int money = mm.money;
		Play.Click ("Container/Story/UI/Share/FacebookStory(Image)");
		Play.Wait (1);
		Assert.Matches (@"\[share\] facebook: .+ \(picture: yes\)", Play.Printed ());
		Assert.Equal (1, PlayerPrefs.GetInt ("shareNum"));
		// A replay share is counted but money and social0 stay as they were.
		Assert.Equal (money, mm.money);
		Assert.Equal (0, PlayerPrefs.GetInt ("social0"));
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void LeavingSettingsShowsAnInterstitialThenTheGameWithItsAds () {
		Area area = ShopTests.Game ();
		string printed = Play.Printed ();
		// At game start the banner's latest state is shown and the icon's latest line ends in
		// shown.
		Assert.Equal ("[ad] banner shown", Last (printed, "[ad] banner"));
		Assert.EndsWith ("shown", Last (printed, "[ad] icon"));
		area.ChangeSetting ();
		Play.Wait (1);
		// Opening settings hides the icon and deactivates the game object.
		Assert.Matches (@"\[ad\] icon \d+ hidden", Play.Printed ());
		Assert.False (Play.Find ("Container/Game").activeSelf);
		mm.ShowAdvertisingInterstitial (MainManager.INTERSTITIAL_PLACE_SETTING);
		Assert.Contains ("[ad] interstitial shown", Play.Printed ());
		Assert.NotNull (Play.Find ("Container/Setting"));
		// The settings screen outlives the interstitial call by one wait; after it, settings is
		// destroyed and the game returns in play mode with its icon shown again.
		Play.Wait (0.1f);
		Assert.Null (Play.Find ("Container/Setting"));
		Assert.True (Play.Find ("Container/Game").activeSelf);
		Assert.Equal (Area.Mode.play, area.GetMode ());
		Assert.Matches (@"\[ad\] icon \d+ shown", Play.Printed ());
		Assert.Empty (Engine.exceptions);
	}

	// After an interstitial, none shows for 20 s; the screen change happens all the same.
	[Fact]
	public void InterstitialRestsTwentySecondsButTheCollectionStillCloses () {
		Area area = ShopTests.Game ();
		area.ChangeSetting ();
		Play.Wait (1);
		mm.ShowAdvertisingInterstitial (MainManager.INTERSTITIAL_PLACE_SETTING);
		Play.Wait (1);
		// Round 0 comes about 2.1 s after the interstitial, inside the rest, so none prints; after
		// 18 s more, round 1 comes about 21 s after it and prints one. Both rounds still close the
		// collection and return to game mode.
		for (int round = 0; round < 2; round++) {
			Play.Printed ();
			area.ChangeCollection ();
			Play.Wait (1);
			Play.Click ("Container/Collection/UI/Delete");
			Play.Wait (0.1f);
			Assert.Equal (round == 1, Play.Printed ().Contains ("[ad] interstitial shown"));
			Assert.Null (Play.Find ("Container/Collection"));
			Assert.Equal (MainManager.Mode.game, mm.GetMode ());
			Play.Wait (18);
		}
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void FeverVideoRebuildsTheGameWithTheLeaderBanner () {
		Area old = ShopTests.Game ();
		// The fever video rebuilds the game: 4 s later the Area at the path is a new object,
		// returnMovie is cleared and BANNER_2 is up.
		mm.ShowMovie (MainManager.MOVIE_TYPE_FEVER);
		Assert.Contains ("[ad] video shown", Play.Printed ());
		Play.Wait (4);
		Area area = Play.Get<Area> ("Container/Game/Area");
		Assert.NotSame (old, area);
		Assert.False (mm.returnMovie);
		Assert.Equal (Banner.BANNER_2, Play.Get<Banner> ("Container/Game/UI_Move/Banner").GetId ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void WarpVideoRebuildsTheGameThirtyMinutesOn () {
		PluginRunner.ResetForTest ();
		Play.Boot ();
		PlayerPrefs.SetInt ("proStory0", 1);
		PlayerPrefs.SetFloat ("meter", 1);
		Play.Wait (6);
		// The meter is read from the game before the video so the rebuilt Conveyor can be compared
		// with it.
		float meter = Play.Get<Conveyor> ("Container/Game/Area/Conveyor").GetMeter ();
		mm.ShowMovie (MainManager.MOVIE_TYPE_WARP);
		Play.Wait (4);
		Conveyor conveyor = Play.Get<Conveyor> ("Container/Game/Area/Conveyor");
		Assert.True (conveyor.GetMeter () > meter);
		Assert.Equal (conveyor.GetDropCountMax (), conveyor.GetDropCount ());   // 1800 s of items fill the cage
		Assert.False (mm.returnMovieWarp);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void CollectionGoodsPageSlidesAndTakesTheNextMoveOnlyAfter () {
		ShopTests.Game ().ChangeCollection ();
		Play.Wait (1);
		Play.Click ("Container/Collection/UI/Goods/Content/No0");
		Collection collection = Play.Get<Collection> ("Container/Collection");
		Assert.Equal (Collection.Mode.detailGoods, collection.GetMode ());
		string page1 = "Container/Collection/UI/DetailGoods/Page1";
		Play.Click ("Container/Collection/UI/DetailGoods/Advance");
		Play.Wait (0.1f);
		float x = X (page1);
		// 0.1 s into the slide Page1 is partway in from the right, neither at rest nor one screen
		// aside.
		Assert.InRange (x, 1, 1079);
		Play.Click ("Container/Collection/UI/DetailGoods/Advance");   // ignored while sliding
		// The ignored click must not restart or reverse the slide, so x can only have held or
		// moved nearer 0.
		Assert.InRange (X (page1), 1, x);
		Play.Wait (0.5f);
		Assert.Equal (Collection.Mode.detailGoods, collection.GetMode ());
		// At rest Page1 is at 0 within three decimal places, and itemIndex moved only once, to 1,
		// so the ignored click left no second advance.
		Assert.Equal (0, X (page1), 3);
		Assert.Equal (1, UIDetail.itemIndex);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void SettingHelpPagesSlideAndTakeTheNextMoveOnlyAfter () {
		ShopTests.Game ().ChangeSetting ();
		Play.Wait (1);
		Setting setting = Play.Get<Setting> ("Container/Setting");
		string page0 = "Container/Setting/UI/HelpDetail/Page0", page1 = "Container/Setting/UI/HelpDetail/Page1";
		// Forward moves Page0 from 0 to -1080 and Page1 from 1080 to 0; false moves both back.
		setting.MoveHelpDetail (true);
		Play.Wait (0.2f);
		float x = X (page1);
		Assert.InRange (x, 1, 1079);
		setting.MoveHelpDetail (true);   // ignored while sliding
		Play.Wait (0.4f);
		// After 0.6 s in all the move flag is cleared, so the next call is taken.
		Assert.False (setting.move);
		Assert.Equal (-1080, X (page0), 3);
		Assert.Equal (0, X (page1), 3);
		setting.MoveHelpDetail (false);
		Play.Wait (0.6f);
		Assert.Equal (0, X (page0), 3);
		Assert.Equal (1080, X (page1), 3);
		Assert.Empty (Engine.exceptions);
	}
}
