/*
 * Boots with no save and checks that the title shows, then gives way to chapter one's prologue
 * without exceptions.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests {
	[Fact]
	public void FirstStartShowsTitleThenPrologueOfChapterOne () {
		Play.Boot ();
		Play.Wait (1);
		Assert.NotNull (Play.Find ("Container/Title"));
		Play.Wait (4);
		Assert.Null (Play.Find ("Container/Title"));
		Assert.Equal ("第 1 章", Play.Get<Text> ("Container/Story/UI/Title/Chapter(Text)").text);
		Assert.Empty (Engine.exceptions);
	}
}
