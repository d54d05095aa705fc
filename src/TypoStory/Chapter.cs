/*
 * Serializable description of one chapter: its index, names, skin assets, ambient colour and
 * interlude flag. CopyFrom updates some of these fields from another chapter.
 */
using System;
using UnityEngine;

namespace TypoStory
{
	[Serializable]
	public class Chapter 
	{
		public int chapterIndex;
		public string chapterName;
		public string sceneName;
		public InterludeSkinAsset interludeSkinAsset;
		public InterludeSkinAsset openingSkinAsset;
		public ColorAsset ambientColor;
		public bool skipInterlude;

		/// <summary>
		/// Copies only chapterName, sceneName and interludeSkinAsset, and returns true if any of
		/// them differed. The other fields are left unchanged.
		/// </summary>
		public bool CopyFrom(Chapter chapter)
		{
			bool change = false;

			if(chapterName != chapter.chapterName)
			{
				chapterName = chapter.chapterName;
				change = true;
			}

			if(sceneName != chapter.sceneName)
			{
				sceneName = chapter.sceneName;
				change = true;
			}

			if(interludeSkinAsset != chapter.interludeSkinAsset)
			{
				interludeSkinAsset  = chapter.interludeSkinAsset;
				change = true;
			}

			return change;
		}


	}
}
