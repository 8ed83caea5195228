namespace PrideZa.Store.Presentation
{
	/// <summary>
	/// Scene modes; None means no special mode is active.
	/// </summary>
	public enum SceneAction
	{
		None,
		Loading,
		Reinforcement,
		Support,
		RenderingMode,
		// A value that a file of another version names (026's PresentationService): appended, so stored numbers keep theirs.
		Init

	}
}
