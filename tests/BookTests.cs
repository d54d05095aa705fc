/*
 * Drives a SceneController built by EngineTest.Book through its chapter lifecycle. The tests cover
 * loading the chapter for the saved story and chapter, advancing and saving progress, skipping,
 * restarting and returning to the menu, and check which interlude state each step leaves. Each
 * test seeds GameSave before building the book and runs frames so the book starts and loads its
 * first chapter scene. It then acts through buttons, animation-event components or the controller,
 * and asserts on the controller, GameSave and InterludeStateManager. The marker field is rebound
 * each time a chapter scene loads, so it points at the newest chapter's marker while the old one
 * is destroyed with its scene.
 */
using TypoStory;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BookTests : EngineTest
{
	/// <summary>
	/// Set by Marker whenever the chapter-scene builder runs; compared with == null so that a
	/// marker Unity destroyed with its scene reads as null.
	/// </summary>
	SceneBehaviour_ResetActivation marker;

	void Marker() { marker = Add<SceneBehaviour_ResetActivation>("marker"); }

	[Fact]
	public void FreshBookStartsAtTheFirstChapter()
	{
		// Stories of 1, 1 and 2 chapters give the scenes Tutorial1_0, Tutorial2_0, Sandra_0 and
		// Sandra_1; with no saved progress the first one is loaded.
		SceneController book = Book(Marker, 1, 1, 2);
		Frames();
		Assert.Equal((0, 0, EBookState.Story, EInterludeState.LaunchStory), (book.StoryIndex, book.ChapterIndex, book.BookState, InterludeStateManager.State));
		Assert.False(book.JustRestoredGameSave);
		Assert.Equal("Tutorial1_0", marker.Scene.name);
		Assert.True(marker.HaveSceneStartAtLeastOnce);
	}

	[Fact]
	public void SaveWithProgressResumesInTheInterlude()
	{
		// Saved position (2, 1) names the third story's second chapter, so Sandra_1 is loaded, the
		// book reports a restored save and it opens in the interlude rather than at the story
		// launch.
		GameSave.SetCurrentStoryAndChapterIndex(2, 1);
		SceneController book = Book(Marker, 1, 1, 2);
		Frames();
		Assert.Equal((2, 1, EInterludeState.Interlude), (book.StoryIndex, book.ChapterIndex, InterludeStateManager.State));
		Assert.True(book.JustRestoredGameSave);
		Assert.Equal("Sandra_1", marker.Scene.name);
	}

	[Fact]
	public void NextChapterIsSavedLoadedAndStarted()
	{
		GameSave.SetCurrentStoryAndChapterIndex(1, 0);
		SceneController book = Book(Marker, 1, 1, 2);
		Frames();
		SceneBehaviour old = marker;
		InterludeAnimationEvent_LoadNextChapter loadNext = Add<InterludeAnimationEvent_LoadNextChapter>();
		// From (1, 0), Tutorial2 has a single chapter, so the next chapter is story 2 chapter 0;
		// index 1 is recorded as the last completed story and the new story starts from its
		// launch.
		loadNext.LoadNextChapter();

		Assert.Equal((2, 0, 2, 0, 1), (book.StoryIndex, book.ChapterIndex, GameSave.StoryIndex, GameSave.ChapterIndex, GameSave.LastCompletedStoryIndex));
		Assert.Equal(EInterludeState.LaunchStory, InterludeStateManager.State);
		Assert.True(old == null);
		Assert.Equal("Sandra_0", marker.Scene.name);
		Assert.True(marker.HaveSceneStartAtLeastOnce);
		Assert.False(book.JustRestoredGameSave);

		// Skip ends Sandra_0, and the following load stays inside story 2, so the state is
		// Interlude instead of LaunchStory and the saved maximum moves to (2, 1).
		book.Skip();
		loadNext.LoadNextChapter();
		Assert.Equal((2, 1, 2, 1, EInterludeState.Interlude), (book.StoryIndex, book.ChapterIndex, GameSave.MaxStoryIndex, GameSave.MaxChapterIndex, InterludeStateManager.State));
		Assert.Equal("Sandra_1", marker.Scene.name);
	}

	[Fact]
	public void AfterTheLastStoryTheBookIsCompletedAndTheMenuComes()
	{
		// With one story of one chapter, loading the next chapter runs past the end: the game is
		// marked completed (maximum story 7, as GameSave.CompletedGame sets), the book switches to
		// the menu and the chapter is unloaded.
		SceneController book = Book(Marker, 1);
		Frames();
		book.LoadNextChapter();
		Assert.Equal((7, EBookState.Menu, EInterludeState.None), (GameSave.MaxStoryIndex, book.BookState, InterludeStateManager.State));
		Assert.True(marker == null);
	}

	[Fact]
	public void SkipEndsTheChapterOnce()
	{
		SceneController book = Book(null, 2);
		SkipButton skip = Button<SkipButton>();
		// Before the first frame the book has not started, so this click must not end a chapter.
		Click(skip);
		Assert.False(book.ChapterEnd);

		Frames();
		EndInterlude();
		Click(skip);
		Assert.True(book.ChapterEnd);
		Assert.True(GameSave.IsCompleted(0, 0));
		Assert.Equal(EInterludeState.Interlude, InterludeStateManager.State);

		// Once the chapter has ended, a further skip only clears the interlude and does not start
		// another one.
		EndInterlude();
		Click(skip);
		Assert.Equal(EInterludeState.None, InterludeStateManager.State);
	}

	[Fact]
	public void RestartPutsBackTheFirstStart()
	{
		GameObject letter = null;
		// The letter is built inactive and placed at (1, 2, 0) before activation, so the reset
		// components record that position, unit scale, a kinematic body and the active state as
		// the chapter's first start.
		SceneController book = Book(() => {
			letter = Inactive("letter");
			letter.AddComponent<Rigidbody2D>().isKinematic = true;
			letter.AddComponent<SceneBehaviour_ResetTransform>();
			letter.AddComponent<SceneBehaviour_ResetActivation>();
			letter.AddComponent<SceneBehaviour_ResetPhysic2D_IsKinematic>();
			letter.transform.localPosition = new Vector3(1, 2, 0);
			letter.SetActive(true);
			Menu();
		}, 2);
		Frames(2);
		EndInterlude();
		InGameMenuController menu = Object.FindObjectOfType<InGameMenuController>();
		menu.ToggleOpen();
		Skip();

		letter.transform.localPosition = new Vector3(5, 5, 0);
		letter.transform.localScale = new Vector3(2, 2, 2);
		letter.GetComponent<Rigidbody2D>().isKinematic = false;
		letter.SetActive(false);
		// Restart must undo every change made above, clear the chapter end and close the open menu
		// (OpenSpeed -1).
		Click(Button<RestartButton>());

		Assert.False(book.ChapterEnd);
		Assert.Equal(-1, menu.animator.GetFloat("OpenSpeed"));
		Assert.True(letter.activeSelf);
		Assert.Equal((new Vector3(1, 2, 0), Vector3.one), (letter.transform.localPosition, letter.transform.localScale));
		Assert.True(letter.GetComponent<Rigidbody2D>().isKinematic);
	}

	/// <summary>
	/// Goes through the static instance, as the game's own components do, rather than through a
	/// local book reference.
	/// </summary>
	void Skip() { SceneController.Instance.Skip(); }

	[Fact]
	public void MainMenuSwitchesInTheTransitionsFirstPart()
	{
		SceneController book = Book(() => { Marker(); Menu(); }, 2);
		GameObject transition = Inactive("transition");
		// Three inactive parts sit under an inactive root, so the selector and the controller are
		// attached before anything activates.
		for(int i = 0; i < 3; i++) Inactive("part" + i, transition);
		transition.AddComponent<selsavio.ActivationSelector>();
		transition.AddComponent<MenuTransitionController>();
		transition.SetActive(true);
		Frames(2);
		EndInterlude();
		InGameMenuController menu = Object.FindObjectOfType<InGameMenuController>();
		menu.ToggleOpen();

		// Leaving for the main menu closes the in-game menu and starts the transition, but the
		// book stays in Story until the transition's first part ends.
		Click(Button<GoToMainMenuButton>());
		Assert.Equal(-1, menu.animator.GetFloat("OpenSpeed"));
		Assert.Equal(EBookState.Story, book.BookState);
		Assert.True(MenuTransitionController.Instance.InProgress);

		MenuTransitionController.Instance.NotifyFirstPartEnd();
		Assert.Equal(EBookState.Menu, book.BookState);
		Assert.True(marker == null);
	}

	[Fact]
	public void BehaviourEnabledLaterGetsItsStart()
	{
		// The marker is deactivated inside the scene builder, so the book's start pass skips it;
		// activating it later must still deliver its start.
		SceneController book = Book(() => { Marker(); marker.gameObject.SetActive(false); }, 1);
		Frames();
		Assert.False(marker.HaveSceneStartAtLeastOnce);
		marker.gameObject.SetActive(true);
		Assert.True(marker.HaveSceneStartAtLeastOnce);
		Assert.True(book.SceneStarted(marker));
	}

	[Fact]
	public void InGameMenuOpensOnlyDuringStoryPlay()
	{
		Book(() => Menu(), 2);
		Frames();
		InGameMenuController menu = Object.FindObjectOfType<InGameMenuController>();
		OpenInGameMenuButton open = Button<OpenInGameMenuButton>();
		open.menuController = menu;
		Frames();
		// OpenSpeed 0 means the menu animator has not been driven yet; during the interlude a
		// click closes the menu (-1) instead of opening it.
		Assert.Equal(0, menu.animator.GetFloat("OpenSpeed"));
		Click(open);
		Assert.Equal(-1, menu.animator.GetFloat("OpenSpeed"));

		EndInterlude();
		Click(open);
		Assert.Equal(1, menu.animator.GetFloat("OpenSpeed"));
		// After Skip ends the chapter and a frame runs, the menu is closed and further clicks keep
		// it closed.
		Skip();
		Frames();
		Assert.Equal(-1, menu.animator.GetFloat("OpenSpeed"));
		Click(open);
		Assert.Equal(-1, menu.animator.GetFloat("OpenSpeed"));
	}

	[Fact]
	public void ConfirmationPanelFollowsTheMenu()
	{
		Book(() => Menu(), 2);
		Frames(2);
		InGameMenuController menu = Object.FindObjectOfType<InGameMenuController>();
		OpenConfirmationButton open = Button<OpenConfirmationButton>();
		// This is the panel Menu built inside the chapter scene, reached through the static field.
		open.confirmationButtonController = confirmation;
		Click(open);
		Assert.Equal(-1, confirmation.animator.GetFloat("OpenSpeed"));

		EndInterlude();
		menu.ToggleOpen();
		Click(open);
		Assert.Equal(1, confirmation.animator.GetFloat("OpenSpeed"));
		Click(open);
		Assert.Equal(-1, confirmation.animator.GetFloat("OpenSpeed"));
		Click(open);
		// Leaving the panel open and then closing the menu must close the panel as well.
		menu.Close();
		Assert.Equal(-1, confirmation.animator.GetFloat("OpenSpeed"));
	}

	[Theory]
	[InlineData(2, 1, true)]
	[InlineData(2, 0, false)]
	[InlineData(1, 0, false)]
	public void MenuActivatorOnlyInFilledChapters(int story, int chapter, bool active)
	{
		// Of these three rows, only story 2 chapter 1 (the Sandra_1 scene) leaves the menu root
		// active.
		GameSave.SetCurrentStoryAndChapterIndex(story, chapter);
		GameObject root = null;
		Book(() => {
			root = new GameObject("root");
			Add<InGameMenuActivator>().activationRoot = root;
		}, 1, 1, 2);
		Frames(2);
		Assert.Equal(active, root.activeSelf);
	}
}
