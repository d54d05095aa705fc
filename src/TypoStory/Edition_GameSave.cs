using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace TypoStory
{
	/// <summary>
	/// Permet d'écrire une sauvegarde à la volée dans le jeu (et permet de tester des enchainements / transition).
	/// 
	/// PlayerPref n'est pas vraiment standardisé en terme de "support de sauvegarde" (registre v plist pour mac par exemple), donc un format de sauvegarde XML serait
	/// sans doute une meilleure solution à envisager pour la version finale.
	/// </summary>
	[AddComponentMenu("TypoStory/Edition_GameSave")]
	public class Edition_GameSave : MonoBehaviour 
	{
		/// <summary>
		/// Outside the editor, or with both modes off, the whole GameObject is destroyed.
		/// </summary>
		private void Awake()
		{
			// Ce composant n'a rien a faire en dehors du mode édition
			if(overrideSave  == false && watchSave == false || Application.isEditor == false)
			{
				Destroy(gameObject);
				return;
			}

			// Wipes every PlayerPrefs key, not only the save keys, then rebuilds the save from the
			// inspector values.
			if(overrideSave)
			{
				// Clear
				GameSave.Clear();

				// Copie des valeurs saisie dans l'inspector
				GameSave.SetCurrentStoryAndChapterIndex(storyIndex, chapterIndex);
				// Applied after SetCurrentStoryAndChapterIndex, so the explicit maxima override
				// any raise it made.
				GameSave.SetMaxStoryAndChapterIndex(maxStoryIndex, maxChapterIndex);
				GameSave.LastCompletedStoryIndex = lastCompletedStoryIndex;

				foreach(StoryAndChapter kvp in completedChapters)
					GameSave.SetCompleted(kvp.story, kvp.chapter);
			}
		}

		/// <summary>
		/// Mirrors the live save into inspector fields every frame for display. Changing those
		/// fields has no effect on the save.
		/// </summary>
		private void Update()
		{
			// Le mode WatchSave permet de "Suivre" les changement dans le "GameSave"
			if(watchSave)
			{
				watch_storyIndex = GameSave.StoryIndex;
				watch_chapterIndex = GameSave.ChapterIndex;
				watch_maxStoryIndex = GameSave.MaxStoryIndex;
				watch_maxChapterIndex = GameSave.MaxChapterIndex;
				watch_lastCompletedStoryIndex = GameSave.LastCompletedStoryIndex;
			}


		}

		/// <summary>
		/// _ StoryIndex : l'index de l'histoire où se trouve le joueur, par ex., l'histoire que le joueur vient de lire, et dont son prenom est "Sandra"
		/// _ ChapterIndex : l'index du chapitre, par exemple, "1", pour le premier chapitre de l'histoire
		/// </summary>
		public bool overrideSave;
		public int chapterIndex;

		/// <summary>
		/// "Index de la pile de chapite la plus élevé"
		/// Exemple : 
		/// 1) L'utilisation possède 9 histoires en stock, il les a terminé
		/// 2) L'utilisation continu à jouer, sur la 10eme histoire - il a parcouru 50% de celle ci
		/// 
		/// Index = 9
		/// Chapitre = 4
		/// </summary>
		public int maxChapterIndex;

		public bool watchSave;
		public int watch_storyIndex;
		public int watch_chapterIndex;
		public int watch_maxStoryIndex;
		public int watch_maxChapterIndex;
		public int watch_lastCompletedStoryIndex;
		public int storyIndex = 2;
		public int maxStoryIndex = 2;
		public int lastCompletedStoryIndex = 1;

		[Serializable]
		public class StoryAndChapter
		{
			public int story;
			public int chapter;
		}

		public List<StoryAndChapter> completedChapters = new List<StoryAndChapter>();
	}
}
