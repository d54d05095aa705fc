using UnityEngine;
using System;

namespace TypoStory
{
	/// <summary>
	/// Classe statique permettant d'accéder aux informations de sauvegarde du joueur
	/// 
	/// ! Actuellement très lié à l'architecture "SceneController/ChapterStateManager/Etc.."   peut a été pensé d'une manière un peu tordu. Il est inutile de se débroussailler fortement
	/// !                                                                                       avec ce script si on souhaite changer "l'architecture du jeu".
	/// 
	/// Actuellement, utilise les "Player Preferences" pour sauvegarder les informations en attendant de s'assurer d'un format de sauvegarde standard sur tous les appareils.
	/// La serialisation en XML est une possiblité envisagée à ce stade.
	/// </summary>
	public static class GameSave
	{
		private static string storyIndexSaveKeyName = "GameSave_StoryIndex";
		private static string chapterIndexSaveKeyName = "GameSave_SceneControllerEditor_ChapterIndex";
		private static string maxStoryIndexSaveKeyName = "GameSave_MaxStoryIndex";
		private static string maxChapterIndexSaveKeyName = "GameSave_SceneControllerEditor_MaxChapterIndex";
		private static string isCompletedSaveKeyName = "GameSave_SceneControllerEditor_IsCompleted_Chapter";
		private static string lastCompletedStoryIndexSaveKeyName = "GameSave_BookCompletionManager_LastCompletedStoryIndex";

		/// <summary>
		/// Always false, so every save branch below reads and writes PlayerPrefs.
		/// </summary>
		public static bool NoSave
		{
			get{return false;}
		}

		/// <summary>
		/// L'index de l'histoire où se trouve le joueur
		/// Exemple : "3" -> l'histoire que le joueur vient de lire, et dont son prenom est "Sandra"
		/// </summary>
		public static int StoryIndex
		{
			get 
			{
				if(GameSave.NoSave == false)
					return PlayerPrefs.GetInt(storyIndexSaveKeyName, 0); 
				else
					return 0;
			}
			private set 
			{
				if(GameSave.NoSave == false)
					PlayerPrefs.SetInt(storyIndexSaveKeyName, value);
			}
		}

		/// <summary>
		/// L'index du chapitre de l'histoire où se trouve le joueur
		/// Exemple : "1" -> le premier chapitre de l'histoire
		/// </summary>
		public static int ChapterIndex
		{
			get 
			{
				if(GameSave.NoSave == false)
					return PlayerPrefs.GetInt(chapterIndexSaveKeyName, 0); 
				else
					return 0;
			}
			private set 
			{
				if(GameSave.NoSave == false)
					PlayerPrefs.SetInt(chapterIndexSaveKeyName, value);
			}
		}

		/// <summary>
		/// "Index de la pile d'histoires la plus élevé"
		/// Exemple : 
		/// 1) L'utilisation possède 9 histoires en stock, il les a terminé
		/// 2) L'utilisation continu à jouer, sur la 10eme histoire - il n'a pas terminé celle la
		/// 
		/// Index = 9 (vu que MaxChapterIndex=0, l'histoire fut complétée)
		/// </summary>
		public static int MaxStoryIndex
		{
			get 
			{	
				if(GameSave.NoSave == false)
					return PlayerPrefs.GetInt(maxStoryIndexSaveKeyName, 0); 
				else
					return 0;
			}
			private set 
			{
				if(GameSave.NoSave == false)
					PlayerPrefs.SetInt(maxStoryIndexSaveKeyName, value);
			}
		}

		/// <summary>
		/// "Index de la pile de chapite la plus élevé"
		/// Exemple : 
		/// 1) L'utilisation possède 9 histoires en stock, il les a terminé
		/// 2) L'utilisation continu à jouer, sur la 10eme histoire - il a parcouru 50% de celle ci
		/// 
		/// Index = 9 (index d'histoire max)
		/// Chapitre = 4 (par exemple)
		/// </summary>
		public static int MaxChapterIndex
		{
			get 
			{
				if(GameSave.NoSave == false)
					return PlayerPrefs.GetInt(maxChapterIndexSaveKeyName, 0); 
				else
					return 0;
			}
			private set 
			{	
				if(GameSave.NoSave == false)
					PlayerPrefs.SetInt(maxChapterIndexSaveKeyName, value);
			}
		}

		/// <summary>
		/// Index de la dernière histoire complété dans le livre.
		/// Un joueur peut ignorer une histoire mais result consécutif et restreind.
		/// </summary>
		public static int LastCompletedStoryIndex
		{
			get 
			{
				// Unlike the others, this value and the completion flags ignore NoSave.
				return PlayerPrefs.GetInt(lastCompletedStoryIndexSaveKeyName, 0); 
			}
			set 
			{
				PlayerPrefs.SetInt(lastCompletedStoryIndexSaveKeyName, value);
			}
		}

		/// <summary>
		/// Retourne le nom de la key pour la completion du chapitre
		/// </summary>
		private static string GetIsCompletedSaveKeyName(int story, int chapter)
		{
			// Example: story 2, chapter 3 gives the completion key name with "2_3" appended. No
			// padding is used, so "1" + "_" + "12" stays distinct from "11" + "_" + "2".
			return isCompletedSaveKeyName + story + "_" + chapter ;
		}
		
		/// <summary>
		/// Indique si un chapitre est complété (le joueur l'a terminé)
		/// </summary>
		public static bool IsCompleted(int story, int chapter)
		{
			// Only a stored value of 1 counts as completed. A missing key reads as 0.
			return PlayerPrefs.GetInt(GetIsCompletedSaveKeyName(story, chapter), 0) == 1;
		}
		
		/// <summary>
		/// Notifie la progression de l'utilisateur dans le livre
		/// </summary>
		/// <param name="story"></param>
		/// <param name="chapter"></param>
		public static void SetCompleted(int story, int chapter)
		{
			PlayerPrefs.SetInt(GetIsCompletedSaveKeyName(story, chapter), 1);
		}

		/// <summary>
		/// Invoqué à la fin du livre
		/// </summary>
		public static void CompletedGame()
		{
			// The story index written here is fixed at 7, whatever the number of stories.
			MaxStoryIndex = 7;
			MaxChapterIndex = 0;
		}
		
		/// <summary>
		/// Incrémente les scores. Un score ne peut être décrementé en mode en "prod".
		/// </summary>
		/// <param name="story"></param>
		/// <param name="chapter"></param>
		public static void SetCurrentStoryAndChapterIndex(int story, int chapter)
		{
			if(GameSave.NoSave)
				return;

			StoryIndex = story;
			ChapterIndex = chapter;
			
			if(story > MaxStoryIndex)
			{
				MaxStoryIndex = story;
				MaxChapterIndex = 0;
			}
			
			// Also covers the case just raised above. Example: max 2/5 and a call with 3/1 give
			// max 3/1.
			if(story == MaxStoryIndex)
			{
				if(chapter > MaxChapterIndex)
					MaxChapterIndex = chapter;
			}
		}
		
		/// <summary>
		/// MaxStoryIndex & MaxChapterIndex
		/// </summary>
		public static void SetMaxStoryAndChapterIndex(int story, int chapter)
		{
			// Writes the maxima directly, even if lower than before.
			if(GameSave.NoSave)
				return;

			MaxStoryIndex = story;
			MaxChapterIndex = chapter;
		}
		
		/// <summary>
		/// Efface toutes les données de sauvegarde de l'utilisateur
		/// </summary>
		public static void Clear()
		{
			// DeleteAll removes every PlayerPrefs key of the application.
			PlayerPrefs.DeleteAll();
		}
	}
}
