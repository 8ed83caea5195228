/*
 * Defines the report table of a tendon's real points, with one row per OnePointData. Each row
 * shows the index, both coordinates, the point type, the straight length, the relative straight
 * length and the minimum radius. Table returns null for an empty list; otherwise it binds the list
 * to the seven columns with alternating row shading.
 */
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Common.HtmlProtocol;
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlTableTendonRealPoints : HtmlTable
	{
		IList<OnePointData> pointsList;

		public HtmlTableTendonRealPoints(ResourceDictionary resources, IList<OnePointData> pointsList)
			: base(resources)
		{
			this.pointsList = pointsList;
		}

		public override SimpleTable Table()
		{
			TableColumnDefinition cIndex = new TableColumnDefinition("Index", PrideZa.Translation.Resources.DictionaryDocTendon_Index);
			// The two coordinates go through different converters: X uses GLConverter and Y uses
			// PLConverter, so their units can differ.
			TableColumnDefinition cPointX = new TableColumnDefinition("RealPoint.X", "x", new GLConverter());
			TableColumnDefinition cPointY = new TableColumnDefinition("RealPoint.Y", "y", new PLConverter());
			TableColumnDefinition cPointType = new TableColumnDefinition("Point.PointType", PrideZa.Translation.Resources.DictionaryDocTendon_Type);
			// The header is the symbol L with subscript "s", and the fourth argument holds the
			// longer description text for the column.
			TableColumnDefinition cStraightLength = new TableColumnDefinition("Point.StraightLength", ProtocolHelpersCs.WriteSubscriptValue("L", "s"), new GLConverter(), PrideZa.Translation.Resources.DictionaryDocTendon_StraightLen);
			// Point.Length is shown as a coefficient through CoeffConverter, matching its "s,rel"
			// subscript.
			TableColumnDefinition cLength = new TableColumnDefinition("Point.Length", ProtocolHelpersCs.WriteSubscriptValue("L", "s,rel"), new CoeffConverter(), PrideZa.Translation.Resources.DictionaryDocTendon_StraightRelLen);
			// The radius shares GLConverter with X and the straight length, so these three columns
			// use the same unit.
			TableColumnDefinition cRadius = new TableColumnDefinition("Point.MinRadius", "r", new GLConverter(), PrideZa.Translation.Resources.DictionaryDocTendon_MinRadius);

			List<TableColumnDefinition> columns = new List<TableColumnDefinition>() { cIndex, cPointX, cPointY, cPointType, cStraightLength, cLength, cRadius };

			if (pointsList.Count == 0)
				return null;

			SimpleTable table = new SimpleTable(pointsList, columns);
			table.UseAlternatingRowBackground = true;
			return table;
		}
	}
}
