namespace selsavio
{
	/// <summary>
	/// Game-wide pause flag; constraints and effects skip their work while it is set.
	/// </summary>
	public static class gkTime
	{
		public static bool Paused;
	}
}
