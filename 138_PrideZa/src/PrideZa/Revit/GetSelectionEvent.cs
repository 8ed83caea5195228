using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PrideZa.Plugin;
using PrideZa.RevitPlugin;

namespace PrideZa.Revit
{
	/// <summary>
	/// External event wrapper for the user's selection of connections in Revit: one picked connection
	/// for a single selection, otherwise the bulk selection.
	/// </summary>
	public class GetSelectionEvent : RevitEventWrapper<RequestedItemsType, List<SelectionDescriptorRevit>>
	{
		public override List<SelectionDescriptorRevit> Execute(UIApplication app, RequestedItemsType args)
		{
			var tool = new RevitToIdeaTool();
			if (args == RequestedItemsType.SINGLESELECTION)
			{
				var selBeams = new List<Tuple<ElementId, long, Element>>();
				var connections = new List<Element>();
				SelectionDescriptorRevit selection = tool.GetSelection(app, ref selBeams, ref connections);
				return new List<SelectionDescriptorRevit> { tool.FullyFillSelection(app, selection) };
			}

			return tool.GetBulkSelection(app);
		}
	}
}
