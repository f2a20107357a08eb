/*
 * Expects Load to return false and print a message both for a chapter whose actor and line counts
 * differ and for a chapter file that does not exist.
 */
using UnityEngine;
using Xunit;

// StoryChapter.Load on the chapter files of tests/Data/Resources.
public class StoryChapterTests
{
	[Fact]
	public void LoadFailsOnUnequalCountsAndOnAMissingFile()
	{
		Engine.Reset();
		StoryChapter chapter = new StoryChapter();
		Assert.False(chapter.Load("RulesChapterUneven"));
		Assert.Contains("actors #2 lines #1", Engine.output);
		Assert.False(chapter.Load("NoSuchChapter"));
		Assert.Contains("Error: cannot load NoSuchChapter", Engine.output);
	}
}
