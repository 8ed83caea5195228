/*
 * Lists the positions of a pretensioned tendon group as numbered points with two coordinates. The
 * X and Y of each RealPoint are shown under the headers "y" and "z". ProtocolTendonGeometryChapter
 * fills the rows through FillPointsPretensionedGroup and adds the table only when Table() returns
 * a non-null result, which happens when there is at least one point.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Properties;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlTendonPretensionedGeomOnEdgePoints : HtmlTable
    {
		/// <summary>
		/// Rows carry a one-based Index and a RealPoint. The Point member is not used by these
		/// columns.
		/// </summary>
		IList<OnePointData> points { get; set; }
		public HtmlTendonPretensionedGeomOnEdgePoints
			                (ResourceDictionary resources,
                            IList<OnePointData> points):
			base(resources)
		{
            this.points = points;
		}
		public override SimpleTable Table()
		{
            // Only the Index header is read from the merged resource dictionary entry "Index". The
            // coordinate headers are fixed letters.
            TableColumnDefinition colIndex = new TableColumnDefinition
                                            ("Index"
                                            , resources["Index"]
                                            , null
                                            , ""
                                            , true);
            // RealPoint.X is headed "y" and RealPoint.Y is headed "z". Both are formatted as
            // lengths through PLConverter.
            TableColumnDefinition colRealPointX = new TableColumnDefinition
                                            ("RealPoint.X"
                                            , "y"
                                            , new PLConverter()
                                            , ""
                                            , true);
            TableColumnDefinition colRealPointY = new TableColumnDefinition
                                            ("RealPoint.Y"
                                            , "z"
                                            , new PLConverter()
                                            , ""
                                            , true);
            //--- 
            List<TableColumnDefinition> cols = new List<TableColumnDefinition>();

            cols.Add(colIndex);
            cols.Add(colRealPointX);
            cols.Add(colRealPointY);

            // Returns null for an empty list so that no empty table is written.
            if (this.points.Count == 0) return null;
            return new SimpleTable(points, cols) { UseAlternatingRowBackground = true };
        }
	}
}
