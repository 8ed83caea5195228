namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// The concrete of a cross-section library item, as its parameter kinds name it: its behaviour and its
	/// type, each shown in the item's grid as the library gives it.
	/// </summary>
	public class CssMaterialConcrete
	{
		public string CssMatConcBehavior { get; set; }

		public string CssMatConcTypeIdea { get; set; }
	}
}
