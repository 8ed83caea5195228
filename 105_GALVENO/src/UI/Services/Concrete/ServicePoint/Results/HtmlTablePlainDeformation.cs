using System.Collections.Generic;
using System.Windows;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The plane of strain of one concrete component: its initial plane, the additional plane of the
	/// section and their sum, for the strain at the origin and the two curvatures (as the tendon
	/// table shows a tendon's initial, additional and total strain).
	/// </summary>
	public class HtmlTablePlainDeformation : HtmlTable
	{
		private readonly PlaneDeformation initialPlane;
		private readonly PlaneDeformation planeDeformation;

		public HtmlTablePlainDeformation(PlaneDeformation initialPlane, PlaneDeformation planeDeformation, ResourceDictionary resources) : base(resources)
		{
			this.initialPlane = initialPlane;
			this.planeDeformation = planeDeformation;
		}

		public override SimpleTable Table()
		{
			// Null rather than an empty table, so the caller leaves the table out.
			if (this.initialPlane == null && this.planeDeformation == null)
			{
				return null;
			}

			List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
			AddColumns(columns, "EpsX", "ε", "x", Resources.DictionaryConcreteResultsString_CurvatureRxExplanation);
			AddColumns(columns, "EpsY", "r", "y", Resources.DictionaryConcreteResultsString_CurvatureRyExplanation);
			AddColumns(columns, "EpsZ", "r", "z", Resources.DictionaryConcreteResultsString_CurvatureRzExplanation);
			return new SimpleTable(new List<object>() { new PlainDeformationVM(this.initialPlane, this.planeDeformation) }, columns);
		}

		private static void AddColumns(List<TableColumnDefinition> columns, string name, string symbol, string axis, string explanation)
		{
			columns.Add(new TableColumnDefinition(name + "Ini", ProtocolHelpersCs.WriteSubscriptValue(symbol, axis + ",ini"), new StrainConverter(), explanation));
			columns.Add(new TableColumnDefinition(name + "Add", ProtocolHelpersCs.WriteSubscriptValue(symbol, axis + ",add"), new StrainConverter(), explanation));
			columns.Add(new TableColumnDefinition(name + "Tot", ProtocolHelpersCs.WriteSubscriptValue(symbol, axis + ",tot"), new StrainConverter(), explanation));
		}
	}
}
