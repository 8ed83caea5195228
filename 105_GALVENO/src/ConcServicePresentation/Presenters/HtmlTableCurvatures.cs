/*
 * Builds a table of forces, bending and axial stiffnesses and curvatures for one stiffness
 * combination. The class carries the Obsolete attribute, so any code that uses it gets a compiler
 * warning. It follows the same pattern as the cross-section characteristics table: the constructor
 * stores the result and a flag, and Table() defines fixed columns, builds SummaryStiffnessVM rows
 * and wraps both in a SimpleTable. Rows 0 and 1 are always produced, and row 2 is added only when
 * the section is cracked.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters
{

	/// <summary>
	/// Class for creating table with detailed response stiffness in one combination ULS/SLS
	/// </summary>
	[System.Obsolete]
	public class HtmlTableCurvatures : HtmlTable
	{
		/// <summary>
		/// Read only in Table(); its CrackedCrossSection flag decides whether a third row exists.
		/// </summary>
		ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;
		/// <summary>
		/// Not used here except to be forwarded to each SummaryStiffnessVM row.
		/// </summary>
		bool toCenterOfGravityOfTransformedCSS;

		/// <summary>
		/// Constructor of the table
		/// </summary>
		/// <param name="resources">Resoucres for XAML localization</param>
		/// <param name="resSLSStiffnessOneCombi">Detailed stiffness data for one combination</param>
		/// <param name="toCenterOfGravityOfTransformedCSS">Moment for incompatible deformations are calculated to center of gravity of CSS</param>
		public HtmlTableCurvatures(ResourceDictionary resources, ResSLSStiffnessOneCombi resSLSStiffnessOneCombi, bool toCenterOfGravityOfTransformedCSS) : base(resources)
		{
			this.resSLSStiffnessOneCombi = resSLSStiffnessOneCombi;
			this.toCenterOfGravityOfTransformedCSS = toCenterOfGravityOfTransformedCSS;
		}

		/// <inheritdoc/>
		public override SimpleTable Table()
		{
			// columns' definition

			TableColumnDefinition StiffnessTypeColumn = new TableColumnDefinition("TableStiffnessType",
					Resources.DictionaryConcreteResultsString_TableStiffnessType, null, Resources.DictionaryConcreteResultsString_StiffnessTypeExplanation);
			// The force and moment columns are the only ones that receive a ConverterParameter
			// below; the stiffness and curvature columns rely on the converter alone.
			TableColumnDefinition NColumn = new TableColumnDefinition("N", "N", new ForceConverter(),
                    Resources.DictionaryConcreteResultsString_QuasiSLSNForce);
			TableColumnDefinition MyColumn = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"),
				new BendMomentConverter(),
                    Resources.DictionaryConcreteResultsString_QuasiSLSMyMoment);
			TableColumnDefinition MzColumn = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"),
				new BendMomentConverter(),
                    Resources.DictionaryConcreteResultsString_QuasiSLSMzMoment);
			TableColumnDefinition EIyColumn = new TableColumnDefinition("EIy", ProtocolHelpersCs.WriteSubscriptValue("EI", "y"),
					new BendingStiffnessConverter(),
                    Resources.DictionaryConcreteResultsString_StiffnessEIyExplanation);
			TableColumnDefinition EIzColumn = new TableColumnDefinition("EIz", ProtocolHelpersCs.WriteSubscriptValue("EI", "z"),
				new BendingStiffnessConverter(),
                    Resources.DictionaryConcreteResultsString_StiffnessEIzExplanation);
			TableColumnDefinition EAColumn = new TableColumnDefinition("EAx", ProtocolHelpersCs.WriteSubscriptValue("EA", "x"),
					new AxialStiffnessConverter(), Resources.DictionaryConcreteResultsString_StiffnessEAExplanation);
			// The curvatures ry and rz and the axial strain εx all use StrainConverter, so they
			// share the same display unit.
			TableColumnDefinition RyColumn = new TableColumnDefinition("Ry", ProtocolHelpersCs.WriteSubscriptValue("r", "y"),
					new StrainConverter(),
                    Resources.DictionaryConcreteResultsString_CurvatureRyExplanation);
			TableColumnDefinition RzColumn = new TableColumnDefinition("Rz", ProtocolHelpersCs.WriteSubscriptValue("r", "z"),
					new StrainConverter(),
                    Resources.DictionaryConcreteResultsString_CurvatureRzExplanation);
			TableColumnDefinition RxColumn = new TableColumnDefinition("Rx", ProtocolHelpersCs.WriteSubscriptValue("ε", "x"),
					new StrainConverter(),
                    Resources.DictionaryConcreteResultsString_CurvatureRxExplanation);

			//converter parameters
			NColumn.ConverterParameter = "N";
			// The strings "N", "My" and "Mz" are handed to the converter with each value. The
			// force-component and summary-response tables use the same strings for their force
			// columns, so they should be kept consistent.
			MyColumn.ConverterParameter = "My";
			MzColumn.ConverterParameter = "Mz";

			List<TableColumnDefinition> columns = new List<TableColumnDefinition>()
			{
				StiffnessTypeColumn,
				NColumn,
				MyColumn,
				MzColumn,
				EIyColumn,
				EIzColumn,
				EAColumn,
				RyColumn,
				RzColumn,
				RxColumn
			};

			List<object> source = new List<object>();
			// Both of these rows are unconditional, so the table has two rows for an uncracked
			// section and three for a cracked one.
			source.Add(new SummaryStiffnessVM(resources, resSLSStiffnessOneCombi, 0, toCenterOfGravityOfTransformedCSS));
			source.Add(new SummaryStiffnessVM(resources, resSLSStiffnessOneCombi, 1, toCenterOfGravityOfTransformedCSS));
			if (resSLSStiffnessOneCombi.CrackedCrossSection)
			{
				// Row index 2 exists only for a cracked section.
				source.Add(new SummaryStiffnessVM(resources, resSLSStiffnessOneCombi, 2, toCenterOfGravityOfTransformedCSS));
			}

			if (source.Count == 0)
			{
				return null;
			}

			SimpleTable simpleTable = new SimpleTable(source, columns);

			return simpleTable;
		}
	}
}
