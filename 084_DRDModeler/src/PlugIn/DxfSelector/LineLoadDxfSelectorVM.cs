/*
 * Line-load variant of LineDxfSelectorVM that adds one method for switching to single selection.
 */
using Unity;
using System.Windows.Controls;
using PrideZa.Imageating;

namespace DRDModeler.PlugIn.DxfSelector
{
	public class LineLoadDxfSelectorVM : LineDxfSelectorVM
	{
		public LineLoadDxfSelectorVM(IUnityContainer container, SyneLin.Common.PlugIn.IPlugIn owner)
			: base(container, owner)
		{}

		public void SetSingleSelection()
		{
			// The values false and null are passed, with a value derived from this view model, to
			// SolutionStream.QuotePlugin.
			SolutionStream.QuotePlugin(ProjectSerializer.QuotePlugin(this), false, null);
		}
	}
}
