/*
 * Defines the report table that lists pretensioned tendon groups laid out in a line, with one row
 * per group. The constructor only stores the group list, and Table builds the column set and wraps
 * the list in a SimpleTable with alternating row shading. An empty list yields null instead of a
 * table with no rows.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlTableTendonPretensionedGeomInLineListGeom : HtmlTable
	{
		List<PretensionedGroupGeomDataInLine> listGeom;

		public HtmlTableTendonPretensionedGeomInLineListGeom(ResourceDictionary resources, List<PretensionedGroupGeomDataInLine> listGeom)
			: base(resources)
		{
			this.listGeom = listGeom;
		}

		public override SimpleTable Table()
		{
			// The first argument of each column names the row property to read, taken with nameof
			// so that renaming a property of PretensionedGroupGeomDataInLine keeps the column
			// bound to it.
			TableColumnDefinition cNumerLayer = new TableColumnDefinition(nameof(PretensionedGroupGeomDataInLine.NumberOfTendonInGroup), PrideZa.Translation.Resources.PretensionedTendonGroupInLinePresenter_numInLayer);
			TableColumnDefinition cBeginPoint = new TableColumnDefinition(nameof(PretensionedGroupGeomDataInLine.BeginPoint), PrideZa.Translation.Resources.PretensionedTendonGroupInLinePresenter_BeginPoint);
			// Both offset columns use the same "Offset" header from the passed resources, so they
			// are told apart only by their place after the begin and end point columns; "as
			// string" gives a null header if the entry is not a string.
			TableColumnDefinition cBeginOffsetString = new TableColumnDefinition(nameof(PretensionedGroupGeomDataInLine.BeginOffsetString), resources["Offset"] as string, new PLConverter());
			TableColumnDefinition cEndPoint = new TableColumnDefinition(nameof(PretensionedGroupGeomDataInLine.EndPoint), PrideZa.Translation.Resources.PretensionedTendonGroupInLinePresenter_EndPoint);
			TableColumnDefinition cEndOffsetString = new TableColumnDefinition(nameof(PretensionedGroupGeomDataInLine.EndOffsetString), resources["Offset"] as string, new PLConverter());

			List<TableColumnDefinition> columns = new List<TableColumnDefinition>() { cNumerLayer, cBeginPoint, cBeginOffsetString, cEndPoint, cEndOffsetString };

			// A null list is not handled here and throws on Count.
			if (listGeom.Count == 0)
				return null;

			SimpleTable table = new SimpleTable(listGeom, columns);
			table.UseAlternatingRowBackground = true;
			return table;
		}
	}
}
