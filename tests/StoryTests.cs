/*
 * Tests the story screens: where saved progress leads after the title, how prologues type lines
 * and turn pages, the first round's tutorial pages, and how epilogues end with share, review
 * request and the next chapter or round. BootEpilogue marks a chapter's prologue and game with
 * round + 1, which counts as done in that round, so the boot lands in its epilogue. A mark of 1 in
 * round 1 is old and leads back to the prologue. ToShare reads the epilogue to its share panel,
 * gathering every plate text it passes into plates for later checks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests {
	static MainManager mm { get { return MainManager.Instance; } }

	static string plates;

	// Reads the epilogue as a player taps: each tap ends the typing or turns the page, till the share panel.
	internal static Story ToShare () {
		Story story = Play.Get<Story> ("Container/Story");
		GameObject share = Play.Find ("Container/Story/UI/Share");
		plates = "";
		// Up to 300 steps of 0.1 s; PlayAll also runs right after each turn, so a new page is
		// typed out at once.
		for (int i = 0; i < 300 && !share.activeSelf; i++) {
			// Plate text is gathered on every step, so a plate shown only briefly is still caught.
			plates += Play.Get<Text> ("Container/Story/UI/Plate(Text)").text;
			if (story.GetMode () == Story.Mode.wait) {
				story.NextPage ();
			}
			story.PlayAll ();
			Play.Wait (0.1f);
		}
		Assert.True (share.activeSelf);
		return story;
	}

	static void BootEpilogue (int chapter, int round) {
		// BootSaved takes key and value pairs.
		Play.BootSaved ("chapter", chapter, "round", round, "proStory" + chapter, round + 1, "game" + chapter, round + 1);
		Play.Wait (4);
		Assert.Equal (MainManager.Mode.epiStory, mm.GetMode ());
	}

	[Fact]
	public void StartGoesOnToGameOrEpilogueBySavedProgress () {
		Play.BootSaved ("proStory0", 1);
		// The title lasts about 3 s: still the title at 2.9 s, the game by 3.2 s.
		Play.Wait (2.9f);
		Assert.Equal (MainManager.Mode.title, mm.GetMode ());
		Play.Wait (0.3f);
		Assert.Equal (MainManager.Mode.game, mm.GetMode ());
		Assert.Null (Play.Find ("Container/Title"));
		Assert.Null (Play.Find ("Container/Story"));
		Assert.NotNull (Play.Find ("Container/Game/Area"));

		// With chapter 0's game also done, the same boot leads to the epilogue instead.
		Play.BootSaved ("proStory0", 1, "game0", 1);
		Play.Wait (3.2f);
		Assert.Equal (MainManager.Mode.epiStory, mm.GetMode ());
		Assert.Null (Play.Find ("Container/Title"));
		Assert.NotNull (Play.Find ("Container/Story"));

		// in the next round the same marks are old: the chapter starts again at its prologue
		Play.BootSaved ("chapter", 1, "proStory1", 1, "game1", 1, "round", 1);
		Play.Wait (3.2f);
		Assert.Equal (MainManager.Mode.proStory, mm.GetMode ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void PrologueTypesTaggedLinesTurnsPagesAndSkipBuildsTheGame () {
		Play.BootSaved ("chapter", 1);
		Play.Wait (4);
		Story story = Play.Get<Story> ("Container/Story");
		Text line = Play.Get<Text> ("Container/Story/UI/Scenario(Text)");
		Assert.Equal ("第 2 章", Play.Get<Text> ("Container/Story/UI/Title/Chapter(Text)").text);
		Assert.Contains ("[sound] Sound/jingle_soundlogo34", Play.Printed ());
		Play.Wait (2);
		story.NextPage ();
		Play.Wait (2);
		Assert.Contains ("[sound] Sound/bgm_luminous", Play.Printed ());
		Assert.False (Play.Find ("Container/Story/UI/Title").activeSelf);
		Assert.False (Play.Find ("Container/Story/UI/Fade(Image)").activeSelf);
		// After the first turn the title and fade are gone and the first line is fully typed,
		// waiting for a tap.
		Assert.Equal ("くだらないことでけんかした。", line.text);
		Assert.Equal (Story.Mode.wait, story.GetMode ());
		story.NextPage ();
		Play.Wait (0.1f);
		// 0.1 s after a turn only the start of the next line is typed; PlayAll plus one engine
		// step completes it.
		Assert.Equal ("いつものこ", line.text);
		story.PlayAll ();
		Engine.Step ();
		Assert.Equal ("いつものことだった。", line.text);

		// Skipping shows the loading dots on the next step; within 0.1 s the story is gone, the
		// game runs and proStory1 is saved as read.
		story.ProStoryTutorialSkip ();
		Engine.Step ();
		Assert.True (Play.Find ("Container/Loading/UI/LoadingDot0(Text)").activeInHierarchy);
		Play.Wait (0.1f);
		Assert.False (Play.Find ("Container/Loading").activeSelf);
		Assert.Null (Play.Find ("Container/Story"));
		Assert.Equal (MainManager.Mode.game, mm.GetMode ());
		Assert.Equal (1, PlayerPrefs.GetInt ("proStory1"));
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void TutorialPagesJoinChapterOneInTheFirstRoundOnlyAndPicturesSwapEveryFiveSeconds () {
		Play.Boot ();
		Play.Wait (6);
		Story story = Play.Get<Story> ("Container/Story");
		Image picture = Play.Get<Image> ("Container/Story/UI/Picture(Image)");
		Play.Wait (1.9f);
		// The picture swaps between 1.9 s and 2.2 s after this point.
		Assert.Equal ("Texture/01_a", picture.sprite.name);
		Play.Wait (0.3f);
		Assert.Equal ("Texture/01_b", picture.sprite.name);
		// In round 0, 22 turns bring the first tutorial plate.
		for (int i = 0; i < 22; i++) {
			story.NextPage ();
		}
		Play.Wait (0.1f);
		Assert.Equal ("はじめに", Play.Get<Text> ("Container/Story/UI/Plate(Text)").text);
		Assert.True (Play.Find ("Container/Story/UI/PlateBack(Image)").activeSelf);
		story.NextPage ();
		Play.Wait (0.1f);
		Assert.True (Play.Find ("Container/Story/UI/Skip").activeSelf);
		story.NextPage ();
		Play.Wait (0.1f);
		Assert.Equal ("何をするゲーム？", Play.Get<Text> ("Container/Story/UI/Plate(Text)").text);
		Assert.True (Play.Find ("Container/Story/UI/Tutorial").activeSelf);

		Play.BootSaved ("round", 1);
		Play.Wait (6);
		story = Play.Get<Story> ("Container/Story");
		// In round 1 no tutorial joins: 21 turns stay in the prologue and the 22nd starts building
		// the game.
		for (int i = 0; i < 21; i++) {
			story.NextPage ();
		}
		Assert.Equal (MainManager.Mode.proStory, mm.GetMode ());
		story.NextPage ();
		Assert.Equal (MainManager.Mode.makeGame, mm.GetMode ());
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void EpilogueEndsWithShareAndReviewRequestThenNextChapter () {
		BootEpilogue (0, 0);
		Story story = ToShare ();
		Assert.True (Play.Find ("Container/Story/UI/ShareBack").activeSelf);
		Assert.Equal ("つづく", Play.Get<Text> ("Container/Story/UI/ShareBack/Continue(Text)").text);
		// The first EpiLastNext shows the review request and stays in the epilogue; the second
		// saves chapter 1 and epiStory0 and opens chapter 2's prologue.
		story.EpiLastNext ();
		Assert.True (Play.Find ("Container/Story/UI/RequestReview").activeSelf);
		Assert.Equal (MainManager.Mode.epiStory, mm.GetMode ());
		story.EpiLastNext ();
		Play.Wait (1);
		Assert.Equal (1, mm.chapter);
		Assert.Equal (1, PlayerPrefs.GetInt ("chapter"));
		Assert.Equal (1, PlayerPrefs.GetInt ("epiStory0"));
		Assert.Equal (MainManager.Mode.proStory, mm.GetMode ());
		Assert.Equal ("第 2 章", Play.Get<Text> ("Container/Story/UI/Title/Chapter(Text)").text);
		Assert.Empty (Engine.exceptions);
	}

	[Fact]
	public void ReviewRequestOnlyInFirstRoundAfterChaptersOneAndTenAndLastChapterStartsNewRound () {
		BootEpilogue (9, 0);
		Story story = ToShare ();
		Assert.Contains ("サンプルゲームス", plates);
		Assert.Equal ("完", Play.Get<Text> ("Container/Story/UI/ShareBack/Continue(Text)").text);
		// After the last chapter the chapter wraps to 0 and round goes to 1, both in memory and in
		// the save.
		story.EpiLastNext ();
		Assert.True (Play.Find ("Container/Story/UI/RequestReview").activeSelf);
		story.EpiLastNext ();
		Play.Wait (1);
		Assert.Equal (0, mm.chapter);
		Assert.Equal (1, mm.round);
		Assert.Equal (1, PlayerPrefs.GetInt ("round"));
		Assert.Equal ("第 1 章", Play.Get<Text> ("Container/Story/UI/Title/Chapter(Text)").text);

		// Chapter 5's epilogue gets no review request.
		BootEpilogue (4, 0);
		ToShare ().EpiLastNext ();
		Assert.False (Play.Find ("Container/Story/UI/RequestReview").activeSelf);
		Play.Wait (1);
		Assert.Equal (5, mm.chapter);

		// In round 1 even chapter 1's epilogue gets no review request.
		BootEpilogue (0, 1);
		ToShare ().EpiLastNext ();
		Assert.False (Play.Find ("Container/Story/UI/RequestReview").activeSelf);
		Play.Wait (1);
		Assert.Equal (1, mm.chapter);
		Assert.Equal (1, mm.round);
		Assert.Empty (Engine.exceptions);
	}
}
