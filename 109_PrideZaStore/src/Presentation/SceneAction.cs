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
		RenderingMode

	}
}
