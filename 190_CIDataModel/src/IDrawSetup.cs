namespace CI.DataModel
{
	/// <summary>
	/// The drawing setup a model keeps in its container storage; its scale sizes the symbols
	/// (sliders, notches, web openings) and the texts drawn in the strong facade view.
	/// </summary>
	public interface IDrawSetup : IModelItem
	{
		double Scale { get; }

		/// <summary>The factor of the texts' height in that view (the stationing's dimension texts).</summary>
		double TextScale { get; }
	}
}
