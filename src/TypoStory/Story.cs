/*
 * One story of the book: its name and its chapters in play order.
 */
using System;
using System.Collections.Generic;

namespace TypoStory
{
	[Serializable]
	public class Story
	{
		public string storyName;
		public List<Chapter> chapters = new List<Chapter>();
	}
}
