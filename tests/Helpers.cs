using System;
using System.Threading;
using TypoStory;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine and clean game statics.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected EngineTest()
	{
		Engine.Reset();
		SceneController.onChapterQuit = null;
		ChapterStateManager.onChapterFadeInComplete = null;
		selsavio.gkTime.Paused = false;
		selsavio.SetMaxScreenResolution_Mobile.EffectiveScreenScaleDown = 1;
	}

	public void Dispose() { Engine.Reset(); }

	protected static T Add<T>(string name = "object", GameObject parent = null) where T : Component
	{
		GameObject o = new GameObject(name);
		if(parent != null) o.transform.SetParent(parent.transform);
		return o.AddComponent<T>();
	}

	protected static void Frames(int count = 1, float deltaTime = 1 / 30f)
	{
		for(int i = 0; i < count; i++) Engine.Frame(deltaTime);
	}

	/// <summary>
	/// Runs frames until the condition holds (for answers that come over HTTP).
	/// </summary>
	protected static void FramesUntil(Func<bool> condition)
	{
		for(int i = 0; i < 500 && !condition(); i++) { Engine.Frame(); Thread.Sleep(5); }
		Assert.True(condition());
	}

	protected static void Click(Component button) { button.GetComponent<UnityEngine.UI.Button>().onClick.Invoke(); }

	/// <summary>
	/// An inactive object, for the host to wire before it activates it.
	/// </summary>
	protected static GameObject Inactive(string name = "object", GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		o.SetActive(false);
		if(parent != null) o.transform.SetParent(parent.transform);
		return o;
	}

	protected static readonly string[] StoryNames = { "Tutorial1", "Tutorial2", "Sandra", "Epilogue" };

	/// <summary>
	/// The book's scene with stories of the given chapter counts; chapterScene builds the objects
	/// of each chapter scene that SceneController loads. Started by the first frame.
	/// </summary>
	protected static SceneController Book(Action chapterScene, params int[] chapterCounts)
	{
		if(chapterScene != null) SceneManager.sceneLoaded += (scene, mode) => chapterScene();
		GameObject o = Inactive("Book");
		SceneController book = o.AddComponent<SceneController>();
		for(int s = 0; s < chapterCounts.Length; s++)
		{
			Story story = new Story { storyName = StoryNames[s] };
			for(int c = 0; c < chapterCounts[s]; c++)
				story.chapters.Add(new Chapter { chapterIndex = c, sceneName = StoryNames[s] + "_" + c });
			book.stories.Add(story);
		}
		o.AddComponent<InterludeStateManager>();
		o.AddComponent<ChapterStateManager>();
		o.AddComponent<InterludeSkinManager>();
		o.SetActive(true);
		return book;
	}

	protected static T Button<T>(GameObject parent = null) where T : Component
	{
		GameObject o = Inactive(typeof(T).Name, parent);
		o.AddComponent<UnityEngine.UI.Button>();
		T handler = o.AddComponent<T>();
		o.SetActive(true);
		return handler;
	}

	protected static ConfirmationButtonController confirmation;

	/// <summary>
	/// The in-game menu of a chapter scene, with its confirmation panel.
	/// </summary>
	protected static InGameMenuController Menu()
	{
		GameObject o = Inactive("InGameMenu");
		InGameMenuController menu = o.AddComponent<InGameMenuController>();
		menu.animator = o.AddComponent<Animator>();
		confirmation = o.AddComponent<ConfirmationButtonController>();
		confirmation.animator = new GameObject("ConfirmationAnimator").AddComponent<Animator>();
		confirmation.menuController = menu;
		o.SetActive(true);
		return menu;
	}

	protected static void EndInterlude() { InterludeStateManager.Instance.SetState(EInterludeState.None); }
}
