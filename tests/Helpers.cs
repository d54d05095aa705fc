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
}
