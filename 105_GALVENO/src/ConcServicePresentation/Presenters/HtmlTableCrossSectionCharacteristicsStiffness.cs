/*
 * Builds a report table of cross-section characteristics for one stiffness result combination:
 * area, first and second moments of area, centroid positions and compression-zone depth. Table()
 * defines nine fixed columns, then builds one row view model per section state and passes both
 * lists to SimpleTable. The constructor only stores the result and the centre-of-gravity flag.
 * Table() reads them again on each call, so the table reflects the result object as it is at that
 * moment.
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
	public class HtmlTableCrossSectionCharacteristicsStiffness : HtmlTable
	{
		/// <summary>
		/// Read only in Table(), where its CrackedCrossSection flag decides whether one or two rows
		/// are produced.
		/// </summary>
		ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;
		/// <summary>
		/// This class never uses the flag itself; it passes it unchanged to every row view model.
		/// </summary>
		bool toCenterOfGravityOfTransformedCSS;

		/// <summary>
		/// Constructor of the table
		/// </summary>
		/// <param name="resources">Resoucres for XAML localization</param>
		/// <param name="resSLSStiffnessOneCombi">Detailed stiffness data for one combination</param>
		/// <param name="toCenterOfGravityOfTransformedCSS">Moment for incompatible deformations are calculated to center of gravity of CSS</param>
		public HtmlTableCrossSectionCharacteristicsStiffness(ResourceDictionary resources, ResSLSStiffnessOneCombi resSLSStiffnessOneCombi, bool toCenterOfGravityOfTransformedCSS) : base(resources)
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
			// The converter follows the dimension of the value: PLL for area, PLLL for first
			// moments Sy and Sz, PLLLL for second moments Iy and Iz, and PL for lengths such as
			// ty, tz and x.
			TableColumnDefinition AreaColumn = new TableColumnDefinition("A", "A", new PLLConverter(),
                    Resources.DictionaryConcreteResultsString_AIdealCharacteristicsExplanation);
			TableColumnDefinition SyColumn = new TableColumnDefinition("Sy", ProtocolHelpersCs.WriteSubscriptValue("S", "y"), new PLLLConverter(),
                    Resources.DictionaryConcreteResultsString_SyIdealCharacteristicsExplanation);
			TableColumnDefinition SzColumn = new TableColumnDefinition("Sz", ProtocolHelpersCs.WriteSubscriptValue("S", "z"), new PLLLConverter(),
                    Resources.DictionaryConcreteResultsString_SzIdealCharacteristicsExplanation);
			TableColumnDefinition IyColumn = new TableColumnDefinition("Iy", ProtocolHelpersCs.WriteSubscriptValue("I", "y"), new PLLLLConverter(),
                    Resources.DictionaryConcreteResultsString_IyIdealCharacteristicsExplanation);
			TableColumnDefinition IzColumn = new TableColumnDefinition("Iz", ProtocolHelpersCs.WriteSubscriptValue("I", "z"), new PLLLLConverter(),
                    Resources.DictionaryConcreteResultsString_IzIdealCharacteristicsExplanation);
			TableColumnDefinition CgyColumn = new TableColumnDefinition("Cgy", ProtocolHelpersCs.WriteSubscriptValue("t", "y"), new PLConverter(),
                    Resources.DictionaryConcreteResultsString_StiffnessTyExplanation);
			TableColumnDefinition CgzColumn = new TableColumnDefinition("Cgz", ProtocolHelpersCs.WriteSubscriptValue("t", "z"), new PLConverter(),
                    Resources.DictionaryConcreteResultsString_StiffnessTzExplanation);
			TableColumnDefinition XuColumn = new TableColumnDefinition("Xu", "x", new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationDepthOfCompressionZone);


			// The order of this list is the left-to-right column order of the printed table.
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>()
			{
				StiffnessTypeColumn,
				AreaColumn,
				SyColumn,
				SzColumn,
				IyColumn,
				IzColumn,
				CgyColumn,
				CgzColumn,
				XuColumn
			};

			List<object> source = new List<object>();
			// Row index 0 is always added. The index tells the view model which state of the
			// section to present.
			source.Add(new CrossSectionCharacteristicsStiffnessVM(resources, resSLSStiffnessOneCombi, 0, toCenterOfGravityOfTransformedCSS));
			if (resSLSStiffnessOneCombi.CrackedCrossSection)
			{
				// Index 1 is added only for a cracked section, so an uncracked combination yields
				// a one-row table.
				source.Add(new CrossSectionCharacteristicsStiffnessVM(resources, resSLSStiffnessOneCombi, 1, toCenterOfGravityOfTransformedCSS));
			}

			if (source.Count == 0)
			{
				return null;
			}

			// Every row is displayed with the same column set; each column reads its value from
			// each row object.
			SimpleTable simpleTable = new SimpleTable(source, columns);

			return simpleTable;
		}
	}
}
