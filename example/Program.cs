// The engine's part of loading the game: builds as code what the game's scenes would hold (no
// scene files), points Server_Miririo at the game's server stand-in and runs a few seconds of frames.
using System;
using System.Threading;
using com.dalbetra.unitygame;
using GameServerStub;
using selsavio;
using TypoStory;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	static void Main()
	{
		// Disposing closes the listener only after all the frames and the report, so any request
		// sent during the frames can still be answered.
		using(GameServer gameServer = new GameServer())
		{
			// Camera.main finds the camera by this tag when the tap is placed at frame 100.
			GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			camera.transform.position = new Vector3(0, 0, -10);

			// The object must carry this exact name, because the Android host answers through
			// UnitySendMessage to Plugin_Miririo.
			GameObject plugin = new GameObject("Plugin_Miririo");
			Server_Miririo server = plugin.AddComponent<Server_Miririo>();
			// The URLs are set right after AddComponent, before any frame runs, so LoadConfig
			// requests the local server.
			server.config = gameServer.ConfigUrl;
			server.exchange = gameServer.ExchangeUrl;
			SplashScreenManager splash = plugin.AddComponent<SplashScreenManager>();
			// DebugCanvas writes into this Text every frame; without it, its GetComponent<Text>()
			// would find nothing.
			plugin.AddComponent<Text>();
			plugin.AddComponent<DebugCanvas>();
			plugin.AddComponent<Plugin_Miririo>();

			// The book exists before any chapter scene does; SceneController loads its first
			// chapter scene additively once it starts.
			SceneController book = BuildBook();
			// No scene files exist, so every scene load gets the same chapter content, built here
			// in code.
			SceneManager.sceneLoaded += (scene, mode) => BuildChapter();

			Animator letter = null;
			// 150 steps of 1/30 s give five seconds of game time, more than the splash's 2 s
			// default.
			for(int frame = 0; frame < 150; frame++)
			{
				// Frame 100 is about 3.3 s of game time, when the chapter content built by
				// BuildChapter is expected to exist.
				if(frame == 100)
				{
					// a tap on the letter
					letter = GameObject.Find("Letter").GetComponent<Animator>();
					// The letter's world position is converted to screen coordinates, so the press
					// lands on its BoxCollider2D.
					Input.mousePosition = Camera.main.WorldToScreenPoint(letter.transform.position);
					Input.mouseDown = true;
				}
				// mouseUp is reassigned every frame, so it is true only on frame 102, two frames
				// after the press.
				Input.mouseUp = frame == 102;
				// A fixed step keeps game time independent of the real time slept below.
				Engine.Frame(1 / 30f);
				// A short real pause lets other threads, such as the server's listener task, run
				// between frames.
				Thread.Sleep(2);
			}

			// splash finished is read as !splash.enabled, because SplashScreenManager disables
			// itself once its timer reaches duration.
			Console.WriteLine("story " + book.StoryIndex + " chapter " + book.ChapterIndex + ", book " + book.BookState
				+ ", interlude " + InterludeStateManager.State + ", splash finished " + !splash.enabled
				+ ", server progress " + Server_Miririo.ServerProgress + ", letter tapped " + letter.GetBool("Jump")
				+ ", Android host asked: " + string.Join("; ", MainActivity.calls));
		}
	}

	//------------------------------------------------------------------------
	static GameObject Create(string name, GameObject parent = null)
	{
		// Created inactive so that components added later do not wake until their fields are set
		// and SetActive(true) is called.
		GameObject o = new GameObject(name);
		o.SetActive(false);
		if(parent != null) o.transform.SetParent(parent.transform);
		return o;
	}

	/// <summary>
	/// Builds an inactive parent with inactive children in the given order. Its ActivationSelector
	/// later turns on only the child at SelectedIndex, so the order must match the indices its
	/// users expect, such as the EInterludeState order for Interlude.
	/// </summary>
	static GameObject Selector(string name, params string[] children)
	{
		GameObject o = Create(name);
		foreach(string child in children) Create(child, o);
		o.AddComponent<ActivationSelector>();
		return o;
	}

	/// <summary>
	/// Chapters are numbered from 0; Story("Sandra", 2) gives the scenes Sandra_0 and Sandra_1,
	/// which LoadChapter loads by name.
	/// </summary>
	static Story Story(string name, int chapters)
	{
		Story story = new Story { storyName = name };
		for(int i = 0; i < chapters; i++)
			story.chapters.Add(new Chapter { chapterIndex = i, chapterName = name + " " + i, sceneName = name + "_" + i });
		return story;
	}

	/// <summary>
	/// Only the light colour's red channel varies; Skin(1, 0.5f) gives a light of (0.5, 1, 1), and
	/// the text colour keeps ColorAsset's white default.
	/// </summary>
	static InterludeSkinAsset Skin(int interludeType, float red)
	{
		InterludeSkinAsset asset = ScriptableObject.CreateInstance<InterludeSkinAsset>();
		asset.skin.interludeType = interludeType;
		asset.skin.backgroundMaterial = new Material { name = "Background" + interludeType };
		asset.skin.textColor = ScriptableObject.CreateInstance<ColorAsset>();
		asset.skin.lightColor = ScriptableObject.CreateInstance<ColorAsset>();
		asset.skin.lightColor.color = new Color(red, 1, 1);
		return asset;
	}

	//------------------------------------------------------------------------
	/// <summary>
	/// The book's scene.
	/// </summary>
	static SceneController BuildBook()
	{
		// The managers are added while Book is inactive, so stories, skins and clips are set
		// before their Awake runs at SetActive(true).
		GameObject managers = Create("Book");
		SceneController book = managers.AddComponent<SceneController>();
		book.stories.Add(Story("Tutorial1", 1));
		book.stories.Add(Story("Tutorial2", 1));
		book.stories.Add(Story("Sandra", 2));
		managers.AddComponent<InterludeStateManager>();
		managers.AddComponent<ChapterStateManager>();
		InterludeSkinManager skins = managers.AddComponent<InterludeSkinManager>();
		skins.defaultLaunchStory = Skin(0, 1);
		skins.defaultOpening = Skin(1, 0.5f);
		skins.defaultInterlude = Skin(2, 0);
		managers.AddComponent<AudioSource>();
		VoiceOverManager voices = managers.AddComponent<VoiceOverManager>();
		// One clip per story, named <storyName>_Title, because VoiceOverManager looks clips up by
		// exact name.
		foreach(Story story in book.stories) voices.voiceOvers.Add(new AudioClip { name = story.storyName + "_Title" });
		managers.SetActive(true);

		// StepController's Awake caches the ActivationSelector, so Selector has to add it first.
		Selector("StepController", "Step0", "Step1", "Step2").AddComponent<StepController>().gameObject.SetActive(true);
		Selector("MenuTransition", "None", "FadeOutThenIn", "FadeIn").AddComponent<MenuTransitionController>().gameObject.SetActive(true);

		GameObject interlude = Selector("Interlude", "None", "LaunchStory", "Opening", "Interlude");
		interlude.AddComponent<InterludeSelector>().stateSelector = interlude.GetComponent<ActivationSelector>();
		// Child 1 is LaunchStory and child 3 is Interlude, matching the EInterludeState order.
		GameObject launch = interlude.transform.GetChild(1).gameObject;
		Create("Text", launch).AddComponent<Text>().gameObject.AddComponent<LaunchStoryTextContent>();
		Create("Chapter", launch).AddComponent<Text>().gameObject.AddComponent<LaunchStoryChapterTitle>();
		GameObject title = Create("Title", interlude.transform.GetChild(3).gameObject);
		title.AddComponent<Text>();
		title.AddComponent<InterludeTextContent>().title = true;
		title.AddComponent<InterludeTitleVoiceOver>();
		// The text objects are marked active but only wake when the selector turns on their
		// parent; the Interlude root is activated last, after all its children are set up.
		foreach(GameObject o in new[] { launch.transform.GetChild(0).gameObject, launch.transform.GetChild(1).gameObject, title, interlude })
			o.SetActive(true);
		return book;
	}

	//------------------------------------------------------------------------
	/// <summary>
	/// A chapter's scene: the puzzle, a letter and the in-game menu.
	/// </summary>
	static void BuildChapter()
	{
		GameObject puzzle = Create("PuzzleManager");
		// ScreenClickArea is added to the same object and handed to PuzzleManager before
		// activation.
		puzzle.AddComponent<PuzzleManager>().screenEvent = puzzle.AddComponent<ScreenClickArea>();

		GameObject letter = Create("Letter");
		letter.AddComponent<BoxCollider2D>();
		OnTouchSendTriggerToAnimation tap = letter.AddComponent<OnTouchSendTriggerToAnimation>();
		tap.triggerToSend = "Jump";
		// The letter's own Animator receives the Jump trigger, which the report reads back with
		// GetBool("Jump").
		tap.animatorsToSendTriggerOnClick.Add(letter.AddComponent<Animator>());
		letter.AddComponent<SceneBehaviour_ResetTransform>();

		GameObject menu = Create("InGameMenu");
		InGameMenuController controller = menu.AddComponent<InGameMenuController>();
		controller.animator = menu.AddComponent<Animator>();
		GameObject confirmation = Create("Confirmation", menu);
		ConfirmationButtonController confirm = confirmation.AddComponent<ConfirmationButtonController>();
		confirm.animator = confirmation.AddComponent<Animator>();
		confirm.menuController = controller;
		Button<OpenInGameMenuButton>(menu).menuController = controller;
		Button<OpenConfirmationButton>(menu).confirmationButtonController = confirm;
		Button<SkipButton>(menu);
		Button<RestartButton>(confirmation);
		Button<GoToMainMenuButton>(confirmation);
		GameObject activator = Create("InGameMenuActivator");
		activator.AddComponent<InGameMenuActivator>().activationRoot = menu;

		// confirmation wakes only once menu, its parent, is active, so both are set up fully
		// before this loop.
		foreach(GameObject o in new[] { puzzle, letter, confirmation, menu, activator })
			o.SetActive(true);
	}

	static T Button<T>(GameObject parent) where T : Component
	{
		GameObject o = new GameObject(typeof(T).Name);
		o.transform.SetParent(parent.transform);
		// The Button is added before T, so a handler that looks up the Button when it wakes will
		// find it.
		o.AddComponent<Button>();
		return o.AddComponent<T>();
	}
}
