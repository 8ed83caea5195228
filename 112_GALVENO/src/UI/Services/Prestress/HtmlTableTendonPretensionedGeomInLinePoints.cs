/*
 * Defines the report table of the points of a pretensioned in-line tendon, with an index column
 * and two coordinate columns converted through PLConverter. An empty point list gives null in
 * place of a table.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlTableTendonPretensionedGeomInLinePoints : HtmlTable
	{
		IList<OnePointData> points;

		public HtmlTableTendonPretensionedGeomInLinePoints(ResourceDictionary resources, IList<OnePointData> points)
			: base(resources)
		{
			this.points = points;
		}

		public override SimpleTable Table()
		{
			TableColumnDefinition cIndex = new TableColumnDefinition("Index", PrideZa.Translation.Resources.DictionaryTendonDesigner_Index);
			// The headers are "y" and "z" although the row properties are RealPoint.X and
			// RealPoint.Y.
			TableColumnDefinition cPointX = new TableColumnDefinition("RealPoint.X", "y", new PLConverter());
			TableColumnDefinition cPointY = new TableColumnDefinition("RealPoint.Y", "z", new PLConverter());

			List<TableColumnDefinition> columns = new List<TableColumnDefinition>() { cIndex, cPointX, cPointY };

			// A null point list throws here rather than returning null.
			if (points.Count == 0)
				return null;

			SimpleTable table = new SimpleTable(points, columns);
			table.UseAlternatingRowBackground = true;
			return table;

		}
	}
}
