namespace TypoStory.AdaptCanvasPixelSize
{
	public static class ACPS
	{
		/// <summary>
		/// Appelé après l'achat du reste du livre : débloque les histoires restantes
		/// </summary>
		public static void Buy()
		{
			GameSave.CompletedGame();
		}
	}
}
