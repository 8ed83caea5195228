namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// The reinforcement steel of a cross-section library item, as its parameter kinds name it: its
	/// behaviour, its distribution of the ultimate strength (shown, not edited) and its grade.
	/// </summary>
	public class CssMaterialSteel
	{
		public string CssMatReinfBehav { get; set; }

		public object CssMatReinfFukDistb { get; set; }

		public string Grade { get; set; }
	}
}
