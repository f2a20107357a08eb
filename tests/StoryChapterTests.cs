using System.Collections;
using UnityEngine;
using Xunit;

// StoryChapter.Load on the chapter files of tests/Data/Resources.
public class StoryChapterTests
{
	[Fact]
	public void LoadPairsEachActorWithItsLineInOrder()
	{
		StoryChapter chapter = new StoryChapter();
		Assert.True(chapter.Load("RulesChapter"));
		Assert.Equal(new object[] { "Aki", "Who goes there?" }, chapter.GetNextDialogue().ToArray());
		Assert.Equal(new object[] { "Passive", "The door creaks open." }, chapter.GetNextDialogue().ToArray());
		Assert.Equal(new object[] { "Golem", "None shall pass." }, chapter.GetNextDialogue().ToArray());
		Assert.Null(chapter.GetNextDialogue());
	}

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
