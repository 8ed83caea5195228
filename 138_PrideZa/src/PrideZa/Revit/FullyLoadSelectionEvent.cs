using Autodesk.Revit.UI;
using PrideZa.CADCommon;
using PrideZa.RevitPlugin;

namespace PrideZa.Revit
{
	/// <summary>
	/// External event wrapper for a stored selection: its objects found in the model again, with the
	/// Revit beams they stand on.
	/// </summary>
	public class FullyLoadSelectionEvent : RevitEventWrapper<SelectionDescriptorSerializable, SelectionDescriptorRevit>
	{
		public override SelectionDescriptorRevit Execute(UIApplication app, SelectionDescriptorSerializable args)
		{
			var selection = new SelectionDescriptorRevit();
			selection.SetAfterDeSerialize(args);
			return new RevitToIdeaTool().FullyFillSelection(app, selection);
		}
	}
}
