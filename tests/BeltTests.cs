/*
 * xUnit tests that drive the conveyor game frame by frame through the stub engine and check the
 * belt, the area, the money and which digit sprites the UI shows. Each test resets with
 * PluginRunner.ResetForTest and boots through Play.Boot, in all but the first test by way of Start
 * or Game. It then feeds drags through Engine.Drag or Play.Drag and lets time pass with Play.Wait.
 * Start writes the given PlayerPrefs entries after Boot and before the first frame, so a test
 * picks chapter, metre, cage, combo or time away just by naming save keys. Belt and Mm look their
 * objects up again on each read, so they see the new scene after a second Start. Every test ends
 * by requiring Engine.exceptions to be empty.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BeltTests {
	/// <summary>Boots a save (dir, or a new one) whose first prologue was read, with these entries ("key",
	/// int, float or string value, ...) put in before the first frame, and plays until the start telop shows.</summary>
	internal static Area Start (string dir, params object[] save) {
		PluginRunner.ResetForTest ();
		Play.Boot (dir);
		// Set before the loop, so a proStory0 entry in save overrides it, as the second-round test
		// does with 2.
		PlayerPrefs.SetInt ("proStory0", 1);
		// save is read in key, value pairs; an int goes in with SetInt, a float with SetFloat and
		// anything else is cast to string.
		for (int i = 0; i < save.Length; i += 2) {
			string key = (string)save[i];
			if (save[i + 1] is int) {
				PlayerPrefs.SetInt (key, (int)save[i + 1]);
			} else if (save[i + 1] is float) {
				PlayerPrefs.SetFloat (key, (float)save[i + 1]);
			} else {
				PlayerPrefs.SetString (key, (string)save[i + 1]);
			}
		}
		Play.Wait (4);
		return Area.Instance;
	}

	/// <summary>As Start, on a new save, then on into play.</summary>
	internal static Area Game (params object[] save) {
		Area area = Start (null, save);
		Play.Wait (2);
		return area;
	}

	internal static Conveyor Belt { get { return Play.Get<Conveyor> ("Container/Game/Area/Conveyor"); } }
	internal static MainManager Mm { get { return MainManager.Instance; } }
	internal static string Sprite (string path) { return Play.Get<Image> (path).sprite.name; }
	internal static bool Shown (string path) { return Play.Find (path).activeSelf; }
	/// <summary>
	/// A date the given minutes in the past, in the current culture's default format, for the
	/// save's date key to fake time away.
	/// </summary>
	internal static string Ago (int minutes) { return DateTime.Now.AddMinutes (-minutes).ToString (); }

	/// <summary>A downward flick on the belt, then a frame with the finger off.</summary>
	internal static void Flick () {
		Engine.Drag (null, new Vector2 (540, 1300), new Vector2 (0, -300));
		Engine.Step ();
	}

	/// <summary>A swipe across the cage's first row.</summary>
	internal static void Sweep () { Engine.Drag (null, new Vector2 (290, 180), new Vector2 (500, 0)); }

	/// <summary>Flings an item toward the cart that takes it, or toward the other one.</summary>
	internal static void Fling (Baggage item, bool toItsCart) {
		// A red item's cart is the left one. Example: a red item with toItsCart false makes the
		// two flags differ, so it is dragged 300 to the right.
		bool itsCartLeft = item.GetColor () == Baggage.COLOR_RED;
		Play.Drag ("Container/Game/UI_Move/" + item.name, itsCartLeft == toItsCart ? -300 : 300, 0);
	}

	[Fact]
	public void GameStartsWithItsTelopThenPlaysAndDrawsItsDigits () {
		// This test does not use Start: it boots with no entries and skips the tutorial story
		// itself.
		PluginRunner.ResetForTest ();
		Play.Boot ();
		Play.Wait (5);
		Play.Get<Story> ("Container/Story").ProStoryTutorialSkip ();
		Play.Wait (1);
		Area area = Area.Instance;
		// In the ready mode the start telop shows and the belt has no mode yet; the belt moves
		// only once play begins three seconds later.
		Assert.Equal (Area.Mode.ready, area.GetMode ());
		Assert.Equal ("telopStart", Sprite ("Container/Game/UI/Ready/Telop(Image)"));
		Assert.Equal (Conveyor.Mode.none, Belt.GetMode ());
		Assert.Equal ("fontNum_1", Sprite ("Container/Game/UI/Icon/Chapter/ChapterNum1"));
		Assert.False (Shown ("Container/Game/UI/Icon/Chapter/ChapterNum0"));
		Assert.False (Shown ("Container/Game/UI/Icon/Chapter/Num3"));
		Assert.Equal ("num_5", Sprite ("Container/Game/UI/Icon/Chapter/Num4"));
		Assert.Equal ("num_0", Sprite ("Container/Game/UI/Icon/Chapter/Num5"));
		Assert.False (Shown ("Container/Game/UI/Icon/Money/Num7"));
		Assert.Equal ("num_0", Sprite ("Container/Game/UI/Icon/Money/Num8"));
		Assert.False (Shown ("Container/Game/UI/Icon/Speed/Num1"));
		Assert.Equal ("num_5", Sprite ("Container/Game/UI/Icon/Speed/Num2"));
		Play.Wait (3);
		Assert.Equal (Area.Mode.play, area.GetMode ());
		Assert.False (Shown ("Container/Game/UI/Ready"));
		Assert.Equal (Conveyor.Mode.move, Belt.GetMode ());
		Assert.True (Belt.GetMeter () > 0f);
		Assert.Single (Belt.GetBaggageMoveList ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void DigitsHideLeadingZerosShowCommasAndTheTenthChapter () {
		Start (null, "chapter", 9, "proStory9", 1, "money", 1234567, "meter", 0.45f, "nextBaggageMeter", 1.6895f);
		string[] money = { "1", "2", "3", "4", "5", "6", "7" };
		// 1234567 has seven digits, so of nine slots Num0 and Num1 hide and Num2 to Num8 show 1 to
		// 7, with both commas shown.
		for (int i = 0; i < 9; i++) {
			Assert.Equal (i >= 2, Shown ("Container/Game/UI/Icon/Money/Num" + i));
			if (i >= 2) Assert.Equal ("num_" + money[i - 2], Sprite ("Container/Game/UI/Icon/Money/Num" + i));
		}
		Assert.True (Shown ("Container/Game/UI/Icon/Money/Comma0") && Shown ("Container/Game/UI/Icon/Money/Comma1"));
		// 1700 m - 0.45 m left: 1,699.5
		Assert.False (Shown ("Container/Game/UI/Icon/Chapter/Num0"));
		Assert.Equal ("num_1", Sprite ("Container/Game/UI/Icon/Chapter/Num1"));
		Assert.Equal ("num_5", Sprite ("Container/Game/UI/Icon/Chapter/Num5"));
		Assert.True (Shown ("Container/Game/UI/Icon/Chapter/Comma0"));
		// the next item in 1.2395 m, less the time away that the start rounds: 1,23x
		Assert.Equal ("comboNum_1", Sprite ("Container/Game/UI/RemainingMeter/Fukidashi/Num0"));
		Assert.Equal ("comboNum_3", Sprite ("Container/Game/UI/RemainingMeter/Fukidashi/Num2"));
		Assert.True (Shown ("Container/Game/UI/RemainingMeter/Fukidashi/Comma0"));
		// The saved chapter 9 is drawn as 10 across the two chapter slots.
		Assert.Equal ("fontNum_1", Sprite ("Container/Game/UI/Icon/Chapter/ChapterNum0"));
		Assert.Equal ("fontNum_0", Sprite ("Container/Game/UI/Icon/Chapter/ChapterNum1"));
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void ItemsRideIntoTheCageUntilItIsFullAndAFlickSpeedsTheBeltUp () {
		Area area = Game ();
		Baggage first = Belt.GetBaggageMoveList ()[0];
		Assert.Equal (Baggage.STATE_MOVE, first.toDropAnim);
		Flick ();
		// One flick lifts the speed from 0.05 to 0.5, shown by a 5 in Speed/Num1, and 1.5 seconds
		// later it is back to 0.05.
		Assert.Equal (0.5f, Belt.GetSpeed ());
		Assert.Equal ("num_5", Sprite ("Container/Game/UI/Icon/Speed/Num1"));
		Assert.StartsWith ("piyotaFly", area.piyotaImage.sprite.name);
		Assert.True (area.sweatImage.gameObject.activeSelf);
		Play.Wait (1.5f);
		Assert.Equal (0.05f, Belt.GetSpeed ());
		Assert.StartsWith ("piyotaWalk", area.piyotaImage.sprite.name);
		Assert.False (area.sweatImage.gameObject.activeSelf);
		// After 15 more seconds the first item has dropped into the cage slot at local (-200,
		// -780); after 90 more the cage holds five and the belt stops.
		Play.Wait (15);
		Assert.Equal (first, Belt.GetDropList ()[0]);
		Assert.Equal (Baggage.STATE_DROP, first.toDropAnim);
		Assert.Equal (new Vector3 (-200, -780, 0), first.transform.localPosition);
		Play.Wait (90);
		Assert.Equal (5, Belt.GetDropCount ());
		Assert.Equal (Conveyor.Mode.stop, Belt.GetMode ());
		Assert.True (Shown ("Container/Game/UI/RemainingMeter/FukidashiStop"));
		Assert.False (Shown ("Container/Game/UI/RemainingMeter/Fukidashi"));
		// A stopped belt must not add metres: two more seconds leave the meter as it was.
		float meter = Belt.GetMeter ();
		Play.Wait (2);
		Assert.Equal (meter, Belt.GetMeter ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void MetreGrowsWithSpeedOnlyWhileTheBeltMoves () {
		Area area = Start (null);
		// While the start telop shows, a second of waiting adds no metres.
		float meter = Belt.GetMeter ();
		Play.Wait (1);
		Assert.Equal (meter, Belt.GetMeter ());
		Play.Wait (2);
		meter = Belt.GetMeter ();
		Play.Wait (1);
		// In play one second must add 0.05 × Area.CHOSEI × 60 metres at the base speed, checked to
		// four decimals.
		Assert.Equal (0.05f * Area.CHOSEI * 60f, Belt.GetMeter () - meter, 4);
		// Opening the motor popup stops the belt, and the meter then holds still.
		area.OpenPopupMotor ();
		Play.Wait (1);
		meter = Belt.GetMeter ();
		Play.Wait (1);
		Assert.Equal (Conveyor.Mode.stop, Belt.GetMode ());
		Assert.Equal (meter, Belt.GetMeter ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void FlickMustStartOnTheBeltGoDownAndAddsTheChaptersFlickerUpToTheTop () {
		Game ("chapter", 1, "proStory1", 1);
		// Neither a downward drag starting at x 100 nor an upward drag counts as a flick, so the
		// speed stays 0.05.
		Engine.Drag (null, new Vector2 (100, 1300), new Vector2 (0, -300));
		Engine.Step ();
		Engine.Drag (null, new Vector2 (540, 900), new Vector2 (0, 300));
		Engine.Step ();
		Assert.Equal (0.05f, Belt.GetSpeed ());
		// chapter 2's flicker is 0.167: one flick does not reach the top, so nothing holds it
		Flick ();
		Assert.True (Belt.GetSpeed () > 0.1f && Belt.GetSpeed () < 0.217f);
		Play.Wait (0.5f);
		Assert.Equal (0.05f, Belt.GetSpeed ());
		// two flicks with no free frame between count twice
		Engine.Drag (null, new Vector2 (540, 1300), new Vector2 (0, -300));
		Flick ();
		Assert.True (Belt.GetSpeed () > 0.217f);
		Flick ();
		Flick ();
		// Four flicks reach the chapter's top speed; 0.3 seconds later it is 0.5, and 1.5 seconds
		// after that it is back at the base 0.05.
		Assert.Equal (Belt.GetSpeedMax (), Belt.GetSpeed ());
		Play.Wait (0.3f);
		Assert.Equal (0.5f, Belt.GetSpeed ());
		Play.Wait (1.5f);
		Assert.Equal (0.05f, Belt.GetSpeed ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void FlingToTheRightCartPaysAndCountsTheComboTheWrongCartResetsIt () {
		Area area = Game ();
		Baggage item = Belt.GetBaggageMoveList ()[0];
		string side = item.GetColor () == Baggage.COLOR_RED ? "Left" : "Right";
		Fling (item, true);
		// The combo counts at once, the 200 pay arrives within half a second and the item is gone
		// a second later.
		Assert.Equal (1, area.combo);
		Play.Wait (0.5f);
		Assert.Equal (200, Mm.money);
		Assert.Equal ("effOK1", Sprite ("Container/Game/UI_Move/Effect/" + side + "Eff(Image)"));
		Play.Wait (1);
		Assert.True (item == null);
		Assert.False (Shown ("Container/Game/UI_Move/Effect/" + side + "Eff(Image)"));
		Assert.Equal (Area.Mode.play, area.GetMode ());
		Play.Wait (20);
		item = Belt.GetBaggageMoveList ()[0];
		// Flung to the other cart, the effect shows on the opposite side, the combo falls to 0 and
		// the money stays at 200.
		side = item.GetColor () == Baggage.COLOR_RED ? "Right" : "Left";
		Fling (item, false);
		Assert.Equal (0, area.combo);
		Play.Wait (0.5f);
		Assert.Equal ("effNG1", Sprite ("Container/Game/UI_Move/Effect/" + side + "Eff(Image)"));
		Play.Wait (1);
		Assert.Equal (200, Mm.money);
		Assert.True (item == null);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void PayoutTakesTheComboTierAndIsTenfoldFromTheSecondRoundSweepsKeepTheCombo () {
		// Round 1 with proStory0 at 2 gets the tenfold payout: a fling at combo 9 makes combo 10
		// and pays 2400, and the sweep adds another 2400 without touching the combo.
		Area area = Game ("round", 1, "proStory0", 2, "combo", 9, "dropList", "00001ee000ee000ee000ee000");
		Fling (Belt.GetBaggageMoveList ()[0], true);
		Play.Wait (0.5f);
		Assert.True (Play.Find ("Container/Game/UI_Move/Combo").transform.GetChild (0).gameObject.activeSelf);
		Play.Wait (1);
		Assert.Equal (10, area.combo);
		Assert.Equal (2400, Mm.money);
		Sweep ();
		Play.Wait (2);
		Assert.Equal (4800, Mm.money);
		Assert.Equal (10, area.combo);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void SweepSendsCagedItemsToTheirCartsAndTheStoppedBeltRestarts () {
		// This cage leaves the belt stopped at the start; sweeping it pays 1000, empties it and
		// restarts the belt at 0.05.
		Game ("dropList", "0000100002000010000200001");
		Assert.Equal (Conveyor.Mode.stop, Belt.GetMode ());
		Sweep ();
		Play.Wait (2);
		Assert.Equal (1000, Mm.money);
		Assert.Equal (0, Belt.GetDropCount ());
		Assert.Equal (Conveyor.Mode.move, Belt.GetMode ());
		Assert.Equal (0.05f, Belt.GetSpeed ());
		Assert.False (Shown ("Container/Game/UI/RemainingMeter/FukidashiStop"));
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void PlainItemFallingInBreaksTheComboABookComesAtItsMetreAndDoesNot () {
		// Meter 2.49 with the next item due at 2.51 shows the key mark; four seconds on, the
		// arriving item is the book and the mark is gone.
		Area area = Game ("combo", 5, "meter", 2.49f, "nextBaggageMeter", 2.51f);
		Assert.True (Shown ("Container/Game/UI/Icon/Chapter/MeterBar/Key"));
		Play.Wait (4);
		Baggage book = Belt.GetBaggageMoveList ()[0];
		Assert.Equal (Baggage.ID_BOOK, book.GetId ());
		Assert.False (Shown ("Container/Game/UI/Icon/Chapter/MeterBar/Key"));
		Play.Wait (16);
		Assert.Equal (book, Belt.GetDropList ()[0]);
		// The book dropping into the cage keeps the combo at 5; the plain item dropped 21 seconds
		// later resets it to 0.
		Assert.Equal (5, area.combo);
		Play.Wait (21);
		Assert.Equal (Baggage.STATE_DROP, Belt.GetDropList ()[1].toDropAnim);
		Assert.Equal (0, area.combo);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void CageAndMetreOutliveQuitAndANewStart () {
		Game ("dropList", "00001ee0003010100002ee000");
		string dir = Environment.GetEnvironmentVariable ("GAME_DATA_PATH");
		Play.Wait (20);
		Baggage fallen = Belt.GetDropList ()[1];
		Assert.Equal (4, Belt.GetDropCount ());
		// Quit writes the cage to dropList at five characters a slot: the fallen item's two-digit
		// id, 00 and its colour take the second slot.
		Engine.Quit ();
		string saved = PlayerPrefs.GetString ("dropList");
		Assert.Equal ("00001" + fallen.GetId ().ToString ("00") + "00" + fallen.GetColor () + "3010100002ee000", saved);
		float meter = PlayerPrefs.GetFloat ("meter");
		// Start on the same data folder reloads that save.
		Start (dir);
		// the save's date keeps whole seconds: up to one more second of belt counts as time away
		Assert.InRange (Belt.GetMeter (), meter, meter + 0.006f);
		Assert.Equal (4, Belt.GetDropCount ());
		Assert.Equal (10, Belt.GetDropList ()[2].GetSpecial ()["id"]);
		// the game saves again as it starts: the same cage
		Assert.Equal (saved, PlayerPrefs.GetString ("dropList"));
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void TimeAwayFillsTheCageBreaksTheComboAndRunsFeverDown () {
		// 300 s away at 0.0051 m/s: 16 items made from 0.5 m, every fifth kept in the cage
		Area area = Game ("meter", 0.5f, "nextBaggageMeter", 0.5f, "combo", 4, "feverTime", 200f, "date", Ago (5));
		// 0.5 + 300 × 0.0051 = 2.03 metres, inside the checked 2 to 2.1; the 200 s of fever and
		// the combo of 4 are both used up.
		Assert.Equal (3, Belt.GetDropCount ());
		Assert.InRange (Belt.GetMeter (), 2f, 2.1f);
		Assert.Equal (0, area.combo);
		Assert.Equal (0f, area.feverTime);
		Assert.Equal (Area.Mode.play, area.GetMode ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void TimeAwayLeavesAFreshChapterAloneAndResumesFeverLeftOver () {
		Area area = Start (null, "date", Ago (60));
		// With no metres in the save, an hour away adds no metres and no items.
		Assert.Equal (0f, Belt.GetMeter ());
		Assert.Equal (0, Belt.GetDropCount ());
		area = Start (null, "meter", 1f, "nextBaggageMeter", 1.1f, "feverTime", 400f, "date", Ago (5));
		// 400 s of fever less 300 s away leaves about 100, and the game starts in fever-ready mode
		// with the fever telop; up to one extra second away explains the lower bound of 99.
		Assert.Equal (Area.Mode.feverReady, area.GetMode ());
		Assert.Equal ("telopFever", Sprite ("Container/Game/UI/Ready/Telop(Image)"));
		Assert.InRange (area.feverTime, 99f, 100f);
		Assert.Empty (Engine.exceptions);
	}
}
