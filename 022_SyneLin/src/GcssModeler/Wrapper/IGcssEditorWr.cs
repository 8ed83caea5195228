/*
 * Declares the Gcss editor wrapper: two keyed collections that pair data items with their
 * wrappers, and one method that adds a component and returns an int.
 */
namespace SyneLin.GcssModeler.Wrapper
{
	using SyneLin.WsLibCssService;
	using SyneLin.Common;
	using CI.Geometry2D;
	using System.Windows;
	using SyneLin.WsLibCssClient;

	/// <summary>
	/// INTERFACE FOR GCSSEDITOR WRAPPER
	/// </summary>
	public interface IGcssEditorWr
	{
		DiWrapperDictionary<CssComponentsTableItem, CSSComponentsTableItemWrapper> CssComponents { get; }

		DiWrapperDictionary<MaterialData, MaterialDiWrapper> Materials { get; }

		int AddCssComponent(CrossSectionData basic, Point position, bool increaseStage);
	}
}
