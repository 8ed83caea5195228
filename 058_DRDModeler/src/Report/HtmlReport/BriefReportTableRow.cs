/*
 * Holds the data for one row of the brief report table: a parameter text, a connection name and a
 * list of per-item results. Each result is a small value type that carries an item name, a value
 * and a status as strings, ready for display.
 */
using System.Collections.Generic;
using System.Windows;
using static GALVENO.Extension;
using CI.Geometry;
using CI.LibrariesPresentation.LibraryTree;
using GALVENO.StructModel.Analytic.Connections;
using GALVENO.StructModel.Analytic.Connections.Connector;
using GALVENO.StructModel.Geometry.Shape;
using GALVENO.StructModel.Libraries.BoltList;
using GALVENO.StructModel.Loading;
using CI.SceneDrw2D;
using GALVENO.StructModel.Geometry;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Reinforcement;
using GALVENO.StructModel.Loading.NodalLoads;
using CI.Compound.Collections;
using GALVENO.StructModel.Loading.Combinations;
using DRDModeler.Data;
using DRDModeler.DRDPlugIn;
using GALVENO.UI.Common.HtmlProtocol;
using SyneLin.WsBase.DataProvider.Interface;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using SyneLin.Common;
using SyneLin.DRDesign.Data;
using SyneLin.WsLibCssService;
using Unity;

namespace DRDModeler.Report.HtmlReport
{
	public class BriefReportTableRow
	{
		public string Parameters { get; set; }
		/// <summary>
		/// One entry per checked item in the row; the list is not created here, so it is null until
		/// assigned.
		/// </summary>
		public List<RowDetail> Results { get; set; }
	
		public string ConectionName { get; set; }
		

		/// <summary>
		/// A struct, so entries copied out of Results are copies; changing one does not change the
		/// list element.
		/// </summary>
		public struct RowDetail
		{
			public string ItemName;
			public string Value;

			/// <summary>
			/// Status text such as the OK or NotOK strings that CheckStatusConverter produces.
			/// </summary>
			public string Status;
		}


	}
}
