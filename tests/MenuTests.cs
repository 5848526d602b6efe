/*
 * Drives the collection, settings and manual screens opened from a game, checking what each shows,
 * saves and prints. Most tests start with Play.Resume, which boots a save past the first prologue
 * with any extra saved ints and plays for 8 s, then open a menu through Area and find its parts by
 * scene path under UI. A menu is left through its Return or Delete button or through
 * MainManager.ShowAdvertisingInterstitial with that screen's place, after which the tests expect
 * its object gone and the game back in play. Lines printed with [sound], [url] and [ad] prefixes
 * show music, links and ads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	const string UI = "Container/Collection/UI/";
	static MainManager mm { get { return MainManager.Instance; } }

	// The goods page in view: of the two sliding pages, the one left active.
	static string Shown (string field) {
		string page = Play.Find (UI + "DetailGoods/Page0").activeSelf ? "Page0" : "Page1";
		return Play.Get<Text> (UI + "DetailGoods/" + page + "/" + field).text;
	}

	/// <summary>
	/// Reads an entry's hint text, which the goods page shows as its description, so it identifies
	/// the page on view.
	/// </summary>
	static string Hint (int item) { return SettingData.collectionGoodsList[item]["hint"].ToString (); }

	[Fact]
	public void CollectionShowsGridAndPercentOpensAGoodsPageAndGoesBack () {
		int n = SettingData.collectionGoodsList.Length;
		// Three goods are owned, items 1, 4 and 7, which sets both the grid covers and the
		// percentage.
		Area area = Play.Resume ("item1", 2, "item4", 1, "item7", 1);
		area.ChangeCollection ();
		Play.Wait (1);
		Assert.False (Play.Find ("Container/Game").activeSelf);
		Transform grid = Play.Find (UI + "Goods/Content").transform;
		Assert.Equal (n, grid.childCount);
		// An owned entry shows its item image, and an unowned one shows its cover.
		Assert.True (grid.FindChild ("No1/Item(Image)").gameObject.activeSelf);
		Assert.True (grid.FindChild ("No2/Cover(Image)").gameObject.activeSelf);
		string percent = "";
		// The percentage has up to three digit images; inactive ones add nothing, and each active
		// sprite name minus its first four characters, "num_", gives the digit.
		for (int i = 0; i < 3; i++) {
			GameObject digit = Play.Find (UI + "GoodsComplete/Num" + i + "(Image)");
			percent += digit.activeSelf ? digit.GetComponent<Image> ().sprite.name.Substring (4) : "";
		}
		// Three owned out of n entries, in integer division, so with n = 50 the figure would read
		// 6.
		Assert.Equal ((300 / n).ToString (), percent);

		Play.Click (UI + "Goods/Content/No1");
		// One frame lets the goods page fill in before its name is read.
		Engine.Step ();
		Assert.Equal (SettingData.collectionGoodsList[1]["name"].ToString (), Shown ("Name(Text)"));
		Play.Printed ();
		Play.Click (UI + "DetailGoods/Return");
		Play.Wait (0.2f);
		// Going back from a goods page shows an interstitial.
		Assert.Contains ("[ad] interstitial shown", Play.Printed ());
		Assert.Equal (Collection.Mode.goods, Play.Get<Collection> ("Container/Collection").GetMode ());

		// Delete destroys the collection and shows the game again, in play.
		Play.Click (UI + "Delete");
		Play.Wait (0.5f);
		Assert.Null (Play.Find ("Container/Collection"));
		Assert.True (Play.Find ("Container/Game").activeSelf);
		Assert.Equal (Area.Mode.play, area.GetMode ());
		Assert.Empty (Engine.exceptions);
	}

	// One page move by a button or a swipe; tells whether an interstitial came with it.
	static bool Move (string by, float dx = 0) {
		// A dx of 0 means a button tap; any other value drags the swipe area sideways by that
		// amount.
		if (dx == 0) {
			Play.Click (UI + "DetailGoods/" + by);
		} else {
			Play.Drag (UI + "DetailGoods/" + by, dx, 0);
		}
		// The 0.6 s wait covers the page slide, and reading Printed empties the output so each
		// move reports only its own ad.
		Play.Wait (0.6f);
		return Play.Printed ().Contains ("[ad] interstitial shown");
	}

	[Fact]
	public void GoodsPagesTurnByButtonsOrSwipeAroundTheListWithAnInterstitialEverySeventhMove () {
		int n = SettingData.collectionGoodsList.Length;
		Play.Resume ().ChangeCollection ();
		Play.Wait (1);
		Play.Click (UI + "Goods/Content/No0");
		Engine.Step ();
		Assert.Equal (Hint (0), Shown ("Description(Text)"));
		Play.Printed ();
		// From page 0, NonAdvance wraps to the last page, a left swipe of -300 moves forward to 0
		// and a right swipe moves back; these are moves 1 to 3.
		Assert.False (Move ("NonAdvance"));
		Assert.Equal (Hint (n - 1), Shown ("Description(Text)"));
		Assert.False (Move ("Swipe(Image)", -300));
		Assert.Equal (Hint (0), Shown ("Description(Text)"));
		Assert.False (Move ("Swipe(Image)", 300));
		Assert.Equal (Hint (n - 1), Shown ("Description(Text)"));
		// The loop counts on from move 4, and an interstitial is expected only on moves 7 and 14.
		for (int move = 4; move <= 14; move++) {
			if (move == 8) {
				Play.Wait (20);
			}
			Assert.Equal (move % 7 == 0, Move ("Advance"));
		}
		// From page n - 1, eleven Advance moves wrap through 0 and stop on page 10.
		Assert.Equal (Hint (10), Shown ("Description(Text)"));
		Assert.Equal (Collection.Mode.detailGoods, Play.Get<Collection> ("Container/Collection").GetMode ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void StoryListReplaysStoriesAndTheBookReaderReadsOwnedBooksOnly () {
		// Chapter 2's prologue and epilogue are read, and books 1 and 3 of chapter 3 are owned.
		Play.Resume ("proStory2", 1, "epiStory2", 1, "book301", 1, "book303", 1).ChangeCollection ();
		Play.Wait (1);
		Play.Click (UI + "Story(Button)");
		string list = UI + "Story/Content/Chapter_";
		// A read story shows its button, and an unread one shows only its back plate.
		Assert.True (Play.Find (list + "2/Chapter_pro_story").activeSelf);
		Assert.False (Play.Find (list + "4/Chapter_pro_story").activeSelf);
		Assert.True (Play.Find (list + "4/Chapter_pro_back").activeSelf);
		Play.Click (list + "2/Chapter_pro_story");
		Play.Wait (1);
		Assert.False (Play.Find ("Container/Collection").activeSelf);
		// Replaying chapter index 2 shows the title for chapter 3, since the list counts from 0.
		Assert.Equal ("第 3 章", Play.Get<Text> ("Container/Story/UI/Title/Chapter(Text)").text);
		Play.Get<Story> ("Container/Story").ProStoryTutorialSkip ();
		Play.Wait (0.5f);
		Assert.Null (Play.Find ("Container/Story"));
		Assert.True (Play.Find ("Container/Collection").activeSelf);
		Play.Click (list + "2/Chapter_epi_story");
		Play.Wait (1);
		Assert.True (Play.Find ("Container/Story/UI/Skip").activeSelf);
		// An epilogue replayed from the list is closed through the collection-story interstitial
		// place, which returns to the collection.
		mm.ShowAdvertisingInterstitial (MainManager.INTERSTITIAL_PLACE_COLLECTION_STORY);
		Play.Wait (0.5f);
		Assert.Null (Play.Find ("Container/Story"));

		Play.Click (list + "3/Chapter_book_story");
		Engine.Step ();
		Text page = Play.Get<Text> (UI + "DetailBook/Text(Text)");
		// The reader should show only the owned books 1 and 3 of chapter 3, their pages back to
		// back.
		var book1 = (List<string>)SettingData.collectionBooksList[3][1]["text"];
		var book3 = (List<string>)SettingData.collectionBooksList[3][3]["text"];
		List<string> seen = new List<string> { page.text };
		// The first page is already recorded, so one tap fewer than the total page count reaches
		// the last page.
		for (int i = 1; i < book1.Count + book3.Count; i++) {
			Play.Click (UI + "DetailBook/Touch");
			seen.Add (page.text);
		}
		Assert.Equal (book1.Concat (book3), seen);
		// A tap past the last page closes the reader and leaves the collection on its story list.
		Play.Click (UI + "DetailBook/Touch");
		Play.Wait (0.2f);
		Assert.False (Play.Find (UI + "DetailBook").activeSelf);
		Assert.Equal (Collection.Mode.story, Play.Get<Collection> ("Container/Collection").GetMode ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void SettingsToggleSoundAndNotificationsOpenLinksAndGoBack () {
		Area area = Play.Resume ();
		area.ChangeSetting ();
		Play.Wait (0.5f);
		string ui = "Container/Setting/UI/";
		Setting setting = Play.Get<Setting> ("Container/Setting");
		// The black overlay marks a setting as off, so at the start sound is on.
		Assert.False (Play.Find (ui + "Sound/SoundOn/SoundOnBlack(Image)").activeSelf);
		setting.SetSound (false);
		setting.SetNotification (false);
		Assert.True (Play.Find (ui + "Sound/SoundOn/SoundOnBlack(Image)").activeSelf);
		Assert.True (Play.Find (ui + "Notification/NotificationOn/NotificationOnBlack(Image)").activeSelf);
		// Both settings are saved as the string "0", not as ints.
		Assert.Equal ("0", PlayerPrefs.GetString ("sound"));
		Assert.Equal ("0", PlayerPrefs.GetString ("notification"));
		Assert.False (mm.notification);

		Play.Printed ();
		// Each link prints as a [url] line, and the store rating link also sets isReview in
		// PlayerPrefs and on the Area.
		setting.OpenEvaluation ();
		setting.OpenTwitter ();
		setting.OpenObtenix ();
		string printed = Play.Printed ();
		Assert.Contains ("[url] https://play.google.com/store/apps/details?id=", printed);
		Assert.Contains ("[url] https://twitter.com/", printed);
		Assert.Contains ("[url] https://play.google.com/store/apps/developer?id=", printed);
		Assert.Equal (1, PlayerPrefs.GetInt ("isReview"));
		Assert.True (area.isReview);

		// Closing settings goes through the interstitial for the settings place, which destroys
		// the settings screen.
		mm.ShowAdvertisingInterstitial (MainManager.INTERSTITIAL_PLACE_SETTING);
		Play.Wait (0.5f);
		Assert.Null (Play.Find ("Container/Setting"));
		Assert.Equal (Area.Mode.play, area.GetMode ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void ManualStoryOpensFromHelpWithItsPagesAndEndsBackInSettings () {
		Play.Resume ().ChangeSetting ();
		Play.Wait (0.5f);
		Play.Get<Setting> ("Container/Setting").OpenHelpDetail ();
		// The manual plays as a story over the hidden settings screen, with Skip available.
		Play.Wait (2);
		Assert.False (Play.Find ("Container/Setting").activeSelf);
		Assert.True (Play.Find ("Container/Story/UI/Skip").activeSelf);
		Assert.StartsWith ("ツナガル←ココロ", Play.Get<Text> ("Container/Story/UI/Scenario(Text)").text);
		Story story = Play.Get<Story> ("Container/Story");
		story.NextPage ();
		Play.Wait (0.1f);
		Assert.Equal ("何をするゲーム？", Play.Get<Text> ("Container/Story/UI/Plate(Text)").text);
		Play.Printed ();
		// Skipping ends the manual, brings the settings back and restarts the menu music.
		story.ProStoryTutorialSkip ();
		Play.Wait (0.2f);
		Assert.Null (Play.Find ("Container/Story"));
		Assert.True (Play.Find ("Container/Setting").activeSelf);
		Assert.Contains ("[sound] Sound/bgm_to_the_sky", Play.Printed ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void EachScreenPlaysItsMusicButtonsSoundAndMuteSilencesAll () {
		Area area = Play.Resume ();
		// Resuming a game starts the game music, and each menu switches to its own track.
		Assert.Contains ("[sound] Sound/bgm_kurakira", Play.Printed ());
		area.ChangeCollection ();
		Play.Wait (0.5f);
		Assert.Contains ("[sound] Sound/bgm_to_the_sky", Play.Printed ());
		Play.Click (UI + "Story(Button)");
		Assert.Contains ("[sound] Sound/se_decision", Play.Printed ());
		Play.Click (UI + "Delete");
		Play.Wait (0.5f);
		Assert.Contains ("[sound] Sound/bgm_kurakira", Play.Printed ());

		area.ChangeSetting ();
		Play.Wait (0.5f);
		// Sound is switched off in settings and the output is emptied, so the check below covers
		// only what comes after muting.
		Play.Get<Setting> ("Container/Setting").SetSound (false);
		Play.Printed ();
		mm.ShowAdvertisingInterstitial (MainManager.INTERSTITIAL_PLACE_SETTING);
		Play.Wait (0.5f);
		area.ChangeCollection ();
		Play.Wait (0.5f);
		Play.Click (UI + "Story(Button)");
		// After muting, neither the next screen's music nor a button's sound effect is printed.
		Assert.DoesNotContain ("[sound]", Play.Printed ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void SavedSoundOffMutesTheNextStartUntilSwitchedOn () {
		// The save is written in a first boot and then booted again from the same folder, so the
		// second start reads "sound" as "0".
		string dir = Play.Boot ();
		PlayerPrefs.SetInt ("proStory0", 1);
		PlayerPrefs.SetString ("sound", "0");
		PlayerPrefs.Save ();
		Play.Boot (dir);
		Play.Wait (8);
		Assert.DoesNotContain ("[sound]", Play.Printed ());
		Play.Get<Area> ("Container/Game/Area").ChangeSetting ();
		Play.Wait (0.5f);
		// The settings screen opens with its sound switch off, loaded from the save.
		Assert.True (Play.Find ("Container/Setting/UI/Sound/SoundOn/SoundOnBlack(Image)").activeSelf);
		Play.Get<Setting> ("Container/Setting").SetSound (true);
		mm.ShowAdvertisingInterstitial (MainManager.INTERSTITIAL_PLACE_SETTING);
		Play.Wait (0.5f);
		// Switching sound back on and leaving settings restarts the game music.
		Assert.Contains ("[sound] Sound/bgm_kurakira", Play.Printed ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void PressedButtonShrinksTo95PercentAndSpringsBackOnReleaseOrLeaving () {
		Play.Resume ().ChangeSetting ();
		Play.Wait (0.5f);
		ButtonScale button = Play.Get<ButtonScale> ("Container/Setting/UI/Help");
		Transform help = button.transform;
		button.OnPointerDown (new PointerEventData ());
		Play.Wait (0.1f);
		// Pressing eases the scale down, partway after 0.1 s and reaching 0.95 within 0.3 s.
		Assert.InRange (help.localScale.x, 0.951f, 0.999f);
		Play.Wait (0.2f);
		Assert.Equal (0.95f, help.localScale.x, 3);
		button.OnPointerUp (new PointerEventData ());
		Play.Wait (0.3f);
		Assert.Equal (1f, help.localScale.x, 3);
		button.OnPointerDown (new PointerEventData ());
		Play.Wait (0.3f);
		// Leaving the button while pressed springs it back to full size, the same as releasing it.
		button.OnPointerExit (new PointerEventData ());
		Play.Wait (0.3f);
		Assert.Equal (1f, help.localScale.x, 3);
		Assert.Empty (Engine.exceptions);
	}
}
