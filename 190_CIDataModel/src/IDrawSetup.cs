namespace CI.DataModel
{
	/// <summary>
	/// The drawing setup a model keeps in its container storage; its scale sizes the symbols
	/// (sliders, notches, web openings) drawn in the strong facade view.
	/// </summary>
	public interface IDrawSetup : IModelItem
	{
		double Scale { get; }
	}
}
