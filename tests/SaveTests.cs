/*
 * Checks how the game saves and restores its state across leaving the app, rebooting and the debug
 * screen. Engine.Pause(true) stands for leaving: the tests expect the run saved to PlayerPrefs and
 * a printed notification line when one is due, while Pause(false) cancels that notification and,
 * from the game, shows an interstitial and rebuilds Area. Calling Play.Boot with a kept folder
 * boots again over the same save, which is how the tests show that values survived. The debug
 * screen under DEBUG is entered through MainManager.SetMode and left through SetData.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveTests {
	const string DEBUG = "TestDebug/UI/Main";
	static MainManager mm { get { return MainManager.Instance; } }

	static InputField Field (string name) { return Play.Get<InputField> (DEBUG + "/" + name); }

	[Fact]
	public void LeavingSavesAndSchedulesANotificationAndReturningRebuildsTheGame () {
		Area area = Play.Resume ();
		Assert.Equal (Area.Mode.play, area.GetMode ());
		// Play.Boot put the save folder in this variable, so it is kept here to boot the same save
		// again at the end.
		string dir = Environment.GetEnvironmentVariable ("GAME_DATA_PATH");
		Play.Wait (5);
		Play.Printed ();
		int delay = area.GetPushTime ();
		Engine.Pause (true);
		// The printed line carries the delay in seconds, which must match GetPushTime to within 1
		// s.
		Match scheduled = Regex.Match (Play.Printed (), @"\[notification\] scheduled \d+: .+ in (\d+) s");
		Assert.True (scheduled.Success);
		Assert.InRange (int.Parse (scheduled.Groups[1].Value), delay - 1, delay + 1);
		float meter = PlayerPrefs.GetFloat ("meter");
		Assert.True (meter > 0);

		Engine.Pause (false);
		string printed = Play.Printed ();
		Assert.Contains ("[notification] cancelled", printed);
		Assert.Contains ("[ad] interstitial shown", printed);
		Play.Wait (1);
		// Coming back destroys the old Area, and Unity's == reports it as null, while a new Area
		// is built under the same path.
		Assert.True (area == null);
		Assert.NotNull (Play.Find ("Container/Game/Area"));
		Assert.Equal (MainManager.Mode.game, mm.GetMode ());
		Assert.Empty (Engine.exceptions);
		Play.Boot (dir);
		// Booting again from the same folder gives back the metre saved when the app was left.
		Assert.Equal (meter, PlayerPrefs.GetFloat ("meter"));
	}

	[Fact]
	public void NotificationsOffScheduleNothingAndAMenuLeftBrieflyNeedsNoInterstitial () {
		string dir = Play.Boot ();
		PlayerPrefs.SetInt ("proStory0", 1);
		PlayerPrefs.SetString ("notification", "0");
		PlayerPrefs.Save ();
		Play.Boot (dir);
		Play.Wait (8);
		Engine.Pause (true);
		Assert.DoesNotContain ("[notification] scheduled", Play.Printed ());

		// on a menu a notification needs the cage to fill in 5 minutes or more: a fast belt's does not
		Play.BootSaved ("chapter", 1, "proStory1", 1, "motorLevel", 9, "cageLevel", 3);
		Play.Wait (8);
		Area area = Play.Get<Area> ("Container/Game/Area");
		area.ChangeSetting ();
		Play.Wait (0.5f);
		Assert.InRange (area.GetPushTime (), 1, MainManager.KEEP_MAX_SCREEN_TIME - 1);
		Engine.Pause (true);
		Assert.DoesNotContain ("[notification] scheduled", Play.Printed ());
		Engine.Pause (false);

		area = Play.Resume ();
		area.ChangeSetting ();
		Play.Wait (0.5f);
		// A slower belt in a fresh save fills the cage too late for that limit, so a notification
		// is scheduled.
		Assert.True (area.GetPushTime () >= MainManager.KEEP_MAX_SCREEN_TIME);
		Play.Printed ();
		Engine.Pause (true);
		Assert.Contains ("[notification] scheduled", Play.Printed ());
		Engine.Pause (false);
		Play.Wait (1);
		// Returning to a menu after a short time shows no interstitial and stays on settings.
		Assert.DoesNotContain ("[ad] interstitial shown", Play.Printed ());
		Assert.Equal (MainManager.Mode.setting, mm.GetMode ());
		Assert.True (Play.Find ("Container/Setting").activeSelf);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void DebugScreenFillsFromTheSaveAndSetDataGoesBackToTheGame () {
		Area area = Play.Resume ("money", 4321);
		mm.SetMode (MainManager.Mode.debug);
		Engine.Step ();
		Assert.True (Play.Find (DEBUG).activeSelf);
		Assert.False (Play.Find ("Container/Game").activeSelf);
		Assert.Equal ("4321", Field ("Money(InputField)").text);
		// The Chapter field shows 1 for the saved chapter 0, as it counts from 1.
		Assert.Equal ("1", Field ("Chapter(InputField)").text);
		Field ("Money(InputField)").text = "99";
		Play.Get<TestDebug> (DEBUG).SetData ();
		Engine.Step ();
		Assert.False (Play.Find (DEBUG).activeSelf);
		Assert.True (Play.Find ("Container/Game").activeSelf);
		Assert.Equal (MainManager.Mode.game, mm.GetMode ());
		Assert.Equal (Area.Mode.play, area.GetMode ());
		Assert.Equal (99, mm.money);
		Assert.Equal (99, PlayerPrefs.GetInt ("money"));
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void DebugChapterChangeRewritesProgressAndReloadsIntoThatChapter () {
		Play.Resume ();
		mm.SetMode (MainManager.Mode.debug);
		Engine.Step ();
		// Entering 3 saves chapter 2, marks chapter 1's prologue and epilogue as read, and leaves
		// chapter 2's prologue unread so that it plays next.
		Field ("Chapter(InputField)").text = "3";
		Play.Get<TestDebug> (DEBUG).SetData ();
		Engine.Step ();
		Assert.Equal (2, PlayerPrefs.GetInt ("chapter"));
		Assert.Equal (1, PlayerPrefs.GetInt ("proStory1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("epiStory1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("proStory2"));
		Play.Wait (4);
		Assert.Equal (MainManager.Mode.proStory, mm.GetMode ());
		Assert.Equal ("第 3 章", Play.Get<Text> ("Container/Story/UI/Title/Chapter(Text)").text);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void AllResetClearsTheSaveAndResetGameOnlyTheRun () {
		Play.BootSaved ("chapter", 3, "money", 500, "round", 1, "proStory3", 2, "item5", 2, "book301", 1, "combo", 7);
		Play.Wait (1);
		PlayerPrefs.SetFloat ("meter", 2.5f);
		// ResetGame clears only the run, such as metre and combo, and keeps money and story
		// progress.
		mm.ResetGame ();
		Assert.Equal (0f, PlayerPrefs.GetFloat ("meter"));
		Assert.Equal (0, PlayerPrefs.GetInt ("combo"));
		Assert.Equal (500, PlayerPrefs.GetInt ("money"));
		Assert.Equal (2, PlayerPrefs.GetInt ("proStory3"));

		PlayerPrefs.SetString ("sound", "0");
		// AllReset clears ints and strings alike, so the saved "sound" reads back empty and the
		// in-memory chapter, money and round all go to 0.
		mm.AllReset ();
		foreach (string key in new[] { "chapter", "money", "round", "proStory3", "item5", "book301" }) {
			Assert.Equal (0, PlayerPrefs.GetInt (key));
		}
		Assert.Equal ("", PlayerPrefs.GetString ("sound"));
		Assert.Equal (0, mm.chapter + mm.money + mm.round);

		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void SetAllStoryOpensEveryStoryBookAndGoodInTheCollection () {
		Area area = Play.Resume ();
		mm.SetAllStory ();
		area.ChangeCollection ();
		Play.Wait (1);
		Transform ui = Play.Find ("Container/Collection/UI").transform;
		// The loop includes MAX_CHAPTER, so every chapter from 0 up to that value must show all
		// three story buttons.
		for (int i = 0; i <= MainManager.MAX_CHAPTER; i++) {
			foreach (string story in new[] { "pro", "epi", "book" }) {
				Assert.True (ui.FindChild ("Story/Content/Chapter_" + i + "/Chapter_" + story + "_story").gameObject.activeSelf);
			}
		}
		for (int i = 0; i < SettingData.collectionGoodsList.Length; i++) {
			Assert.True (ui.FindChild ("Goods/Content/No" + i + "/Item(Image)").gameObject.activeSelf);
		}
		Assert.Empty (Engine.exceptions);
	}
}
