/*
 * Checks the GameSave statics: current versus maximum progress, per-chapter completion flags, game
 * completion and clearing. It also checks Edition_GameSave. In the editor, that component
 * overwrites the save from its own fields when it activates and mirrors the save back into its
 * watch fields each frame; outside the editor it removes itself and leaves the save alone.
 */
using TypoStory;
using UnityEngine;
using Xunit;

public class GameSaveTests : EngineTest
{
	[Fact]
	public void ProgressKeepsItsMaximum()
	{
		GameSave.SetCurrentStoryAndChapterIndex(2, 5);
		// The maximum compares the story first: setting (2, 9) after (3, 1) moves the current
		// position back but leaves the maximum at (3, 1), even though chapter 9 is higher.
		GameSave.SetCurrentStoryAndChapterIndex(3, 1);
		Assert.Equal((3, 1), (GameSave.MaxStoryIndex, GameSave.MaxChapterIndex));
		GameSave.SetCurrentStoryAndChapterIndex(2, 9);
		Assert.Equal((2, 9, 3, 1), (GameSave.StoryIndex, GameSave.ChapterIndex, GameSave.MaxStoryIndex, GameSave.MaxChapterIndex));

		GameSave.SetCompleted(2, 3);
		Assert.True(GameSave.IsCompleted(2, 3));
		Assert.False(GameSave.IsCompleted(2, 4));
		GameSave.LastCompletedStoryIndex = 4;
		Assert.Equal(4, GameSave.LastCompletedStoryIndex);

		GameSave.CompletedGame();
		Assert.Equal((7, 0), (GameSave.MaxStoryIndex, GameSave.MaxChapterIndex));
		GameSave.Clear();
		Assert.Equal((0, 0, false), (GameSave.MaxStoryIndex, GameSave.StoryIndex, GameSave.IsCompleted(2, 3)));
	}

	[Fact]
	public void CompletionKeysOfDifferentChaptersStayApart()
	{
		// A key built by plain concatenation would turn both (1, 12) and (11, 2) into 112; the two
		// must stay distinct.
		GameSave.SetCompleted(1, 12);
		Assert.False(GameSave.IsCompleted(11, 2));
	}

	[Fact]
	public void EditorOverrideRebuildsTheSaveAndWatchesIt()
	{
		Application.isEditor = true;
		GameSave.SetCompleted(5, 5);
		GameObject o = new GameObject("save");
		// The object is inactive so that every field is set before the component first runs.
		o.SetActive(false);
		Edition_GameSave edit = o.AddComponent<Edition_GameSave>();
		edit.overrideSave = edit.watchSave = true;
		edit.storyIndex = 3; edit.chapterIndex = 2; edit.maxStoryIndex = 4; edit.maxChapterIndex = 1;
		edit.lastCompletedStoryIndex = 2;
		edit.completedChapters.Add(new Edition_GameSave.StoryAndChapter { story = 3, chapter = 1 });
		o.SetActive(true);

		Assert.Equal((3, 2, 4, 1, 2), (GameSave.StoryIndex, GameSave.ChapterIndex, GameSave.MaxStoryIndex, GameSave.MaxChapterIndex, GameSave.LastCompletedStoryIndex));
		Assert.True(GameSave.IsCompleted(3, 1));
		Assert.False(GameSave.IsCompleted(5, 5));

		// After one frame, the watch fields follow a save that changed outside the component.
		GameSave.SetCurrentStoryAndChapterIndex(6, 0);
		Frames();
		Assert.Equal((6, 0, 6), (edit.watch_storyIndex, edit.watch_chapterIndex, edit.watch_maxStoryIndex));
	}

	[Fact]
	public void OutsideTheEditorTheObjectDestroysItself()
	{
		GameSave.SetCurrentStoryAndChapterIndex(1, 1);
		Edition_GameSave edit = Add<Edition_GameSave>();
		Assert.True(edit == null);
		Assert.Equal(1, GameSave.StoryIndex);
	}
}
