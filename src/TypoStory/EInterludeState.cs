namespace TypoStory
{
	/// <summary>
	/// The order is the order of the InterludeSelector's children.
	/// </summary>
	public enum EInterludeState
	{
		None,
		LaunchStory,
		Opening,
		Interlude
	}

	public enum EInterludeTransitionType
	{
		Transition
	}
}
