using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TypoStory
{
	/// <summary>
	/// Déroulement du livre : charge la scène du chapitre courant à côté de celle du livre, la
	/// démarre, et enchaîne les chapitres et les histoires.
	/// </summary>
	[AddComponentMenu("TypoStory/SceneController")]
	public class SceneController : MonoBehaviour
	{
		/// <summary>
		/// Raised when the player leaves the chapter (restart or main menu).
		/// </summary>
		public static Action onChapterQuit;

		public List<Story> stories = new List<Story>();

		private EBookState bookState = EBookState.Menu;
		private bool chapterEnd;
		private int storyIndex;
		private int chapterIndex;
		private bool justRestoredGameSave;

		private List<SceneBehaviour> sceneBehaviours = new List<SceneBehaviour>();
		private Scene chapterScene;
		private bool chapterStarted;

		private static SceneController instance;

		//------------------------------------------------------------------------
		#region Properties
		public static SceneController Instance
		{
			get { return instance; }
		}

		public EBookState BookState { get { return bookState; } }
		public bool ChapterEnd { get { return chapterEnd; } }
		public int StoryIndex { get { return storyIndex; } }
		public int ChapterIndex { get { return chapterIndex; } }

		/// <summary>
		/// True from a start on a save that held progress until that chapter ends.
		/// </summary>
		public bool JustRestoredGameSave { get { return justRestoredGameSave; } }

		public Story CurrentStory
		{
			get { return storyIndex < stories.Count ? stories[storyIndex] : null; }
		}

		public Chapter CurrentChapter
		{
			get
			{
				Story story = CurrentStory;
				return story != null && chapterIndex < story.chapters.Count ? story.chapters[chapterIndex] : null;
			}
		}
		#endregion

		//------------------------------------------------------------------------
		#region Methods
		public void Register(SceneBehaviour sceneBehaviour)
		{
			sceneBehaviours.Add(sceneBehaviour);
		}

		public void Unregister(SceneBehaviour sceneBehaviour)
		{
			sceneBehaviours.Remove(sceneBehaviour);
		}

		/// <summary>
		/// Lets a behaviour enabled after the chapter start replay the start it missed.
		/// </summary>
		public bool SceneStarted(SceneBehaviour sceneBehaviour)
		{
			return chapterStarted && sceneBehaviour.Scene == chapterScene;
		}

		//------------------------------------------------------------------------
		public void Skip()
		{
			if(bookState != EBookState.Story || chapterEnd)
				return;

			chapterEnd = true;
			GameSave.SetCompleted(storyIndex, chapterIndex);
			justRestoredGameSave = false;
			SetInterludeState(EInterludeState.Interlude);
		}

		//------------------------------------------------------------------------
		/// <summary>
		/// Appelé par l'animation d'interlude : chapitre suivant, ou premier chapitre de l'histoire
		/// suivante ; à la fin du livre, retour au menu.
		/// </summary>
		public void LoadNextChapter()
		{
			int story = storyIndex;
			int chapter = chapterIndex + 1;

			if(chapter >= CurrentStory.chapters.Count)
			{
				GameSave.LastCompletedStoryIndex = storyIndex;
				story++;
				chapter = 0;

				if(story >= stories.Count)
				{
					GameSave.CompletedGame();
					LaunchMenu();
					return;
				}
			}

			GameSave.SetCurrentStoryAndChapterIndex(story, chapter);
			UnloadChapter();
			storyIndex = story;
			chapterIndex = chapter;
			justRestoredGameSave = false;
			LoadChapter();

			if(chapter == 0)
				SetInterludeState(EInterludeState.LaunchStory);
		}

		//------------------------------------------------------------------------
		public void ReloadChapter()
		{
			if(onChapterQuit != null)
				onChapterQuit();

			chapterEnd = false;
			StartChapter();
		}

		//------------------------------------------------------------------------
		/// <summary>
		/// The chapter is left in the first part of the menu transition, at once without one.
		/// </summary>
		public void LaunchMenu()
		{
			if(onChapterQuit != null)
				onChapterQuit();

			if(MenuTransitionController.Instance != null)
				MenuTransitionController.Instance.LaunchTransition(OpenMenu);
			else
				OpenMenu();
		}

		//------------------------------------------------------------------------
		void OpenMenu()
		{
			UnloadChapter();
			bookState = EBookState.Menu;
			SetInterludeState(EInterludeState.None);
		}

		//------------------------------------------------------------------------
		/// <summary>
		/// Resumes the save: a restored save shows the interlude partway, a fresh book its launch.
		/// </summary>
		void Start()
		{
			storyIndex = GameSave.StoryIndex;
			chapterIndex = GameSave.ChapterIndex;
			justRestoredGameSave = storyIndex > 0 || chapterIndex > 0;

			bookState = EBookState.Story;
			LoadChapter();
			SetInterludeState(justRestoredGameSave ? EInterludeState.Interlude : EInterludeState.LaunchStory);
		}

		//------------------------------------------------------------------------
		void LoadChapter()
		{
			chapterEnd = false;
			SceneManager.LoadScene(CurrentChapter.sceneName, LoadSceneMode.Additive);
			chapterScene = SceneManager.GetSceneByName(CurrentChapter.sceneName);
			StartChapter();
		}

		//------------------------------------------------------------------------
		void UnloadChapter()
		{
			if(chapterStarted == false)
				return;

			chapterStarted = false;
			SceneManager.UnloadSceneAsync(chapterScene);
		}

		//------------------------------------------------------------------------
		void StartChapter()
		{
			chapterStarted = true;
			foreach(SceneBehaviour sceneBehaviour in sceneBehaviours.ToArray())
			{
				if(sceneBehaviour.Scene == chapterScene)
					sceneBehaviour.NotifyStartScene();
			}

			if(InterludeSkinManager.Instance != null)
				InterludeSkinManager.Instance.NotifyOnSkinChange();
		}

		//------------------------------------------------------------------------
		void SetInterludeState(EInterludeState state)
		{
			if(InterludeStateManager.Instance != null)
				InterludeStateManager.Instance.SetState(state);

			if(InterludeSkinManager.Instance != null)
				InterludeSkinManager.Instance.NotifyOnSkinChange();
		}

		//------------------------------------------------------------------------
		void Awake()
		{
			if (instance == null)
			{
				instance = this;
			}
			else if(Application.isPlaying == true)
			{
				Debug.LogWarning("A singleton can only be instantiated once!");
				Destroy(gameObject);
				return;
			}
		}

		//------------------------------------------------------------------------
		void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}
		#endregion
	}
}
