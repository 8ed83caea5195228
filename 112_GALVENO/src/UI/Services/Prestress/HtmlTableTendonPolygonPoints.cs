/*
 * Builds a table of a tendon's polygon points, one row per point, with index, x and a second
 * coordinate column. The second column's header is taken from the view model's Direction property,
 * so its label follows that value.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlTableTendonPolygonPoints : HtmlTable
	{
		/// <summary>
		/// Used only for the Direction header; it must be non-null when Table runs.
		/// </summary>
		private TendonPolygonPointsVM tendonPolygonPointsVM;

		private IList<OnePointData> pointList;

		public HtmlTableTendonPolygonPoints(ResourceDictionary resources, TendonPolygonPointsVM tendonPolygonPointsVM, IList<OnePointData> pointList) : base(resources)
		{
			this.tendonPolygonPointsVM = tendonPolygonPointsVM;
			this.pointList = pointList;
		}

		public override SimpleTable Table()
		{
			TableColumnDefinition tableColumnDefinition = new TableColumnDefinition("Index", Resources.DictionaryTendonDesigner_Index, null, null, "");
			TableColumnDefinition tableColumnDefinition2 = new TableColumnDefinition("RealPoint.X", "x", new GLConverter(), "", true);
			// RealPoint.Y is formatted through PLConverter while x uses GLConverter, so the two
			// coordinates go through different converters.
			TableColumnDefinition tableColumnDefinition3 = new TableColumnDefinition("RealPoint.Y", tendonPolygonPointsVM.Direction, new PLConverter(), "", true);
			List<TableColumnDefinition> columnDefinitions = new List<TableColumnDefinition>
			{
				tableColumnDefinition,
				tableColumnDefinition2,
				tableColumnDefinition3
			};
			// pointList must be non-null; an empty list returns null.
			if (pointList.Count == 0)
			{
				return null;
			}
			return new SimpleTable(pointList, columnDefinitions)
			{
				UseAlternatingRowBackground = true
			};
		}
	}
}
