/*
 * Picks the control that displays check data for a design code. EC and G0 get a
 * ReinforAnalysisCheckView and every other code a plain CheckView.
 */
using CI.UserRegistry.Check;
using DRDModeler.Check;
using SyneLin.WsLibCssService;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	public static class CheckViewFactory
    {
		public static Control CreateCheckViewDataControl(CodeType designCode, object dataContext)
		{
			switch (designCode)
			{
				case CodeType.EC:
					// The as cast hands null to the view when dataContext is not a TaskCheckVM.
					return new ReinforAnalysisCheckView((dataContext as TaskCheckVM));
				case CodeType.G0:
					return new ReinforAnalysisCheckView((dataContext as TaskCheckVM));
				default:
					// This branch ignores dataContext.
					return new CheckView();
			}
		}

	}
}
