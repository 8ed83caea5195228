using System.Linq;
using Autodesk.Revit.UI;

namespace PrideZa.Revit
{
	/// <summary>
	/// External event wrapper for highlighting a connection in Revit: its Revit beams become the
	/// selection; none (null) clears it. Gives the number of elements highlighted.
	/// </summary>
	public class HighLightConnectionEvent : RevitEventWrapper<SelectionDescriptorRevit, int>
	{
		public override int Execute(UIApplication app, SelectionDescriptorRevit args)
		{
			var ids = args?.SelectedRevitBeams?.Select(beam => beam.Item1).ToList() ?? new System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>();
			app.ActiveUIDocument.Selection.SetElementIds(ids);
			return ids.Count;
		}
	}
}
