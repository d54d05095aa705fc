/*
 * Exercises the interlude side of the book. Several ActivationSelector-driven components show one
 * child per interlude state, step or skin type. The skin manager chooses between chapter assets
 * and defaults, text and voice-over components read the current story, animation-event components
 * end the interlude, an animator skip applies to restored saves, and a two-part menu transition
 * runs. Selector and Active build and read a parent whose children stand for the choices, and a
 * selector's index is observed as its only active child.
 */
using System.Collections.Generic;
using selsavio;
using TypoStory;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InterludeTests : EngineTest
{
	/// <summary>
	/// Parent and children start inactive so callers can attach components before activation runs
	/// their setup.
	/// </summary>
	static ActivationSelector Selector(string name, int children)
	{
		GameObject o = Inactive(name);
		for(int i = 0; i < children; i++) Inactive(name + i, o);
		ActivationSelector selector = o.AddComponent<ActivationSelector>();
		o.SetActive(true);
		return selector;
	}

	/// <summary>
	/// Returns each child's own active flag in order, so a selector showing index 1 of 3 reads
	/// false, true, false.
	/// </summary>
	static bool[] Active(ActivationSelector selector)
	{
		bool[] active = new bool[selector.transform.childCount];
		for(int i = 0; i < active.Length; i++) active[i] = selector.transform.GetChild(i).gameObject.activeSelf;
		return active;
	}

	[Fact]
	public void InterludeEndMovesTheStepThenClearsTheState()
	{
		Book(null, 1);
		ActivationSelector steps = Selector("steps", 3);
		steps.gameObject.AddComponent<StepController>();
		Frames();
		List<string> heard = new List<string>();
		ChapterStateManager.onChapterFadeInComplete += () => heard.Add("fade in " + InterludeStateManager.State);
		InterludeStateManager.onInterludeStateChange += () => heard.Add("state " + InterludeStateManager.State);

		// The fade-in callback runs while the state is still LaunchStory, and the change to None
		// follows it; the step selector moves from child 0 to child 1.
		Add<InterludeAnimationEvent_InterludeEnd>().InterludeEnd();
		Assert.Equal(new[] { "fade in LaunchStory", "state None" }, heard);
		Assert.Equal(new[] { false, true, false }, Active(steps));
	}

	[Fact]
	public void SelectorShowsTheChildOfTheState()
	{
		InterludeStateManager states = Add<InterludeStateManager>();
		ActivationSelector selector = Selector("interlude", 4);
		selector.gameObject.SetActive(false);
		selector.gameObject.AddComponent<InterludeSelector>().stateSelector = selector;
		selector.gameObject.SetActive(true);
		Assert.Equal(new[] { true, false, false, false }, Active(selector));
		// The child order follows the state: the starting state shows child 0, Opening shows child
		// 2 and Interlude shows child 3.
		states.SetState(EInterludeState.Opening);
		Assert.Equal(new[] { false, false, true, false }, Active(selector));
		states.SetState(EInterludeState.Interlude);
		Assert.Equal(new[] { false, false, false, true }, Active(selector));
	}

	static InterludeSkinAsset Skin(int type)
	{
		// The type is written into the text's red channel, the light's green channel and the light
		// intensity, so assertions can tell which skin was applied; Skin(1) gives text red 1 and
		// light green 1.
		InterludeSkinAsset asset = ScriptableObject.CreateInstance<InterludeSkinAsset>();
		asset.skin.interludeType = type;
		asset.skin.backgroundMaterial = new Material();
		asset.skin.textColor = ScriptableObject.CreateInstance<ColorAsset>();
		asset.skin.textColor.color = new Color(type, 0, 0, 1);
		asset.skin.lightColor = ScriptableObject.CreateInstance<ColorAsset>();
		asset.skin.lightColor.color = new Color(0, type, 0, 1);
		asset.skin.lightColor.intensity = type;
		return asset;
	}

	[Fact]
	public void SkinComesFromTheChapterElseTheDefaults()
	{
		SceneController book = Book(null, 2);
		InterludeSkinManager skins = InterludeSkinManager.Instance;
		InterludeSkinAsset launch = Skin(1), opening = Skin(2), interlude = Skin(3), chapter = Skin(4), chapterOpening = Skin(5);
		skins.defaultLaunchStory = launch; skins.defaultOpening = opening; skins.defaultInterlude = interlude;
		book.stories[0].chapters[0].interludeSkinAsset = chapter;
		Frames();
		InterludeStateManager states = InterludeStateManager.Instance;

		// In LaunchStory and Opening, the chapter's interlude skin wins over the defaults until
		// the chapter also has an opening skin, which CurrentSkin picks up without any
		// notification.
		Assert.Same(chapter.Skin, skins.CurrentSkin);
		states.SetState(EInterludeState.Opening);
		Assert.Same(chapter.Skin, skins.CurrentSkin);
		book.stories[0].chapters[0].openingSkinAsset = chapterOpening;
		Assert.Same(chapterOpening.Skin, skins.CurrentSkin);
		states.SetState(EInterludeState.None);
		// Outside any interlude there is no skin.
		Assert.Null(skins.CurrentSkin);

		// The second chapter has no skin assets, so every state falls back to its default.
		book.LoadNextChapter();
		states.SetState(EInterludeState.LaunchStory);
		Assert.Same(launch.Skin, skins.CurrentSkin);
		states.SetState(EInterludeState.Opening);
		Assert.Same(opening.Skin, skins.CurrentSkin);
		states.SetState(EInterludeState.Interlude);
		Assert.Same(interlude.Skin, skins.CurrentSkin);
	}

	[Fact]
	public void SkinComponentsApplyTheSkinOncePerFrame()
	{
		SceneController book = Book(null, 1);
		InterludeSkinManager.Instance.defaultLaunchStory = Skin(2);
		Frames();
		GameObject o = Inactive("skinned");
		for(int i = 0; i < 3; i++) Inactive("type" + i, o);
		o.AddComponent<ActivationSelector>();
		o.AddComponent<InterludeSkinComponent_InterludeType>();
		Image image = o.AddComponent<Image>();
		o.AddComponent<InterludeSkinComponent_BackgroundColor>();
		Light light = o.AddComponent<Light>();
		light.color = new Color(1, 1, 1, 0.25f);
		o.AddComponent<InterludeSkinComponent_LightColor>();
		Text text = o.AddComponent<Text>();
		text.color = new Color(1, 1, 1, 0.5f);
		o.AddComponent<InterludeSkinComponent_TextColor>();
		o.SetActive(true);
		int changes = 0;
		InterludeSkinManager.onSkinChange += () => changes++;

		InterludeSkin skin = Skin(1).Skin;
		book.stories[0].chapters[0].interludeSkinAsset = ScriptableObject.CreateInstance<InterludeSkinAsset>();
		book.stories[0].chapters[0].interludeSkinAsset.skin = skin;
		// Two notifications in the same frame are merged: nothing fires immediately, and exactly
		// one change fires after the frames.
		InterludeSkinManager.Instance.NotifyOnSkinChange();
		InterludeSkinManager.Instance.NotifyOnSkinChange();
		Assert.Equal(0, changes);
		Frames(2);

		Assert.Equal(1, changes);
		// Skin type 1 selects child 1.
		Assert.Equal(new[] { false, true, false }, Active(o.GetComponent<ActivationSelector>()));
		Assert.Same(skin.backgroundMaterial, image.material);
		// Skin(1) sets the light to red 0 and green 1 with intensity 1, but the light keeps its
		// own alpha of 0.25; the text takes red 1 and green 0 and keeps its alpha of 0.5.
		Assert.Equal((0f, 1f, 0.25f, 1f), (light.color.r, light.color.g, light.color.a, light.intensity));
		Assert.Equal((1f, 0f, 0.5f), (text.color.r, text.color.g, text.color.a));
	}

	static Text Content<T>(bool title = false) where T : Component
	{
		GameObject o = Inactive("text");
		Text text = o.AddComponent<Text>();
		// Only InterludeTextContent has a title flag; the other content components are added as
		// they are.
		if(o.AddComponent<T>() is InterludeTextContent content) content.title = title;
		o.SetActive(true);
		return text;
	}

	[Fact]
	public void InterludeTextsComeFromTheTable()
	{
		// Position (2, 1) with stories of 1, 1, 2 and 1 chapters is Sandra's second chapter. Skip
		// then switches the interlude text to a different entry, and the next load enters the
		// fourth story at its launch.
		GameSave.SetCurrentStoryAndChapterIndex(2, 1);
		Book(null, 1, 1, 2, 1);
		Frames();
		Assert.Equal("Sandra", Content<InterludeTextContent>(true).text);
		Assert.Equal("Sandra crossed the river", Content<InterludeTextContent>().text);
		Assert.Equal("SANDRA'S STORY", Content<LaunchStoryTextContent>().text);
		Assert.Equal("CHAPTER 1", Content<LaunchStoryChapterTitle>().text);

		SceneController.Instance.Skip();
		Assert.Equal("Sandra came home", Content<InterludeTextContent>().text);

		SceneController.Instance.LoadNextChapter();
		Assert.Equal(EInterludeState.LaunchStory, InterludeStateManager.State);
		Assert.Equal("EPILOGUE_LAUNCH", Content<LaunchStoryTextContent>().text);
		Assert.Equal("CHAPTER 2", Content<LaunchStoryChapterTitle>().text);
	}

	[Fact]
	public void TitleVoiceOverPlaysTheStorysTitle()
	{
		Book(null, 1);
		GameObject o = Inactive("voices");
		AudioSource source = o.AddComponent<AudioSource>();
		VoiceOverManager voices = o.AddComponent<VoiceOverManager>();
		// Sandra_Title is listed first, so playing Tutorial1_Title shows the clip is picked by the
		// current story's name and not by its position.
		voices.voiceOvers.Add(new AudioClip { name = "Sandra_Title" });
		voices.voiceOvers.Add(new AudioClip { name = "Tutorial1_Title" });
		o.SetActive(true);
		Frames();
		Add<InterludeTitleVoiceOver>().OnTitleVoiceOver();
		Assert.True(source.isPlaying);
		Assert.Equal("Tutorial1_Title", source.clip.name);
	}

	static Animator SkipTime()
	{
		GameObject o = Inactive("interlude");
		Animator animator = o.AddComponent<Animator>();
		animator.stateLength = 4;
		// A start time of 2 in a state of length 4 gives a normalized time of 2 / 4 = 0.5 when a
		// save was just restored.
		o.AddComponent<InterludeSkipTimeOnRestoreGameSave>().startTimeOnRestorGameSave = 2;
		o.SetActive(true);
		return animator;
	}

	[Fact]
	public void RestoredSaveSkipsIntoTheInterlude()
	{
		GameSave.SetCurrentStoryAndChapterIndex(0, 1);
		Book(null, 3);
		Frames();
		Assert.Equal(0.5f, SkipTime().GetCurrentAnimatorStateInfo(0).normalizedTime);
		// Skip clears the restored-save flag, so a new skip component leaves the animator at 0.
		SceneController.Instance.Skip();
		Assert.Equal(0f, SkipTime().GetCurrentAnimatorStateInfo(0).normalizedTime);
	}

	[Fact]
	public void MenuTransitionRunsItsParts()
	{
		ActivationSelector selector = Selector("transition", 3);
		selector.gameObject.SetActive(false);
		MenuTransitionController transition = selector.gameObject.AddComponent<MenuTransitionController>();
		selector.gameObject.SetActive(true);
		List<string> heard = new List<string>();

		// FadeIn shows child 2; a second launch while one is running is ignored and leaves the
		// selector as it is.
		transition.LaunchTransition(() => heard.Add("first"), () => heard.Add("complete"), MenuTransitionController.ETransitionType.FadeIn);
		Assert.Equal(new[] { false, false, true }, Active(selector));
		transition.LaunchTransition(() => heard.Add("ignored"));
		Assert.Equal(new[] { false, false, true }, Active(selector));
		transition.NotifyFirstPartEnd();
		// Ending both parts runs the first-part and completion callbacks in that order, returns
		// the selector to child 0 and ends the transition.
		Add<MenuTransitionAnimationEvent_LastPartEnd>().LastPartEnd();
		Assert.Equal(new[] { "first", "complete" }, heard);
		Assert.Equal(new[] { true, false, false }, Active(selector));
		Assert.False(transition.InProgress);

		transition.LaunchTransition(() => heard.Add("old"));
		// The final true forces this launch over the running one, so only its callback runs at the
		// first part end, and FadeOutThenIn shows child 1.
		transition.LaunchTransition(() => heard.Add("forced"), null, MenuTransitionController.ETransitionType.FadeOutThenIn, true);
		transition.NotifyFirstPartEnd();
		Assert.Equal("forced", heard[2]);
		Assert.Equal(new[] { false, true, false }, Active(selector));
	}
}
