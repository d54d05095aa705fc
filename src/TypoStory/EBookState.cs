/*
 * Whether the book is showing the menu or a running story.
 */
namespace TypoStory
{
	public enum EBookState
	{
		Menu,
		Story
	}
}
