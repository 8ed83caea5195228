/*
 * Builds a table that splits the internal forces of one ULS combination into components, with each
 * component's area and coordinates yi and zi. Table() first checks the section's nonconformity
 * severity and produces no table when it is Error or Warning. Otherwise it adds one row per
 * component that the combination's extremes actually contain: concrete, reinforcement in tension,
 * reinforcement in compression and tendons. A total row always follows.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
	/// <summary>
	/// Class for creating table with detailed response internal forces in one combi
	/// </summary>
	public class HtmlTableForceInComponent : HtmlTable
	{
		/// <summary>
		/// The single data source for this table; each row view model receives the whole object
		/// plus a component index.
		/// </summary>
		private ResULSCheckResponseOneCombi resULSCheckResponseOneCombi;

		/// <summary>
		/// Constructor of the table
		/// </summary>
		/// <param name="resULSCheckResponseOneCombi">Detailed response data for ULS</param>
		/// <param name="resources">Resoucres for XAML localization</param>
		public HtmlTableForceInComponent(ResULSCheckResponseOneCombi resULSCheckResponseOneCombi, ResourceDictionary resources) : base(resources)
		{
			// No null check is made here, so a null argument only surfaces as an exception when
			// Table() dereferences it.
			this.resULSCheckResponseOneCombi = resULSCheckResponseOneCombi;
		}

		/// <inheritdoc/>
		public override SimpleTable Table()
		{
			// Only the Error and Warning severities suppress the table; any other severity
			// continues to build it. A null return means no table, so callers must handle null.
			if (resULSCheckResponseOneCombi.NonConformityInSection.ExtremeSeverity == GALVENO.Services.NonConformity.NonConformitySeverity.Error || resULSCheckResponseOneCombi.NonConformityInSection.ExtremeSeverity == GALVENO.Services.NonConformity.NonConformitySeverity.Warning)
			{
				return null;
			}
			// columns' definition
			TableColumnDefinition nameColumn = new TableColumnDefinition("Name", Resources.DictionaryConcreteResultsString_CapacityComponentOfCSS, null,
					Resources.DictionaryConcreteResultsString_CapacityComponentOfCSSexplanation);
			TableColumnDefinition NColumn = new TableColumnDefinition("N", "N", new ForceConverter(),
                    Resources.DictionaryConcreteResultsString_ConcreteForceNExplanation);
			TableColumnDefinition MyColumn = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"),
					new BendMomentConverter(),
                    Resources.DictionaryConcreteResultsString_ConcreteForceMyExplanation);
			TableColumnDefinition MzColumn = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"),
					new BendMomentConverter(),
                    Resources.DictionaryConcreteResultsString_ConcreteForceMzExplanation);
			// Area uses PLLConverter, the same area converter as the cross-section table, while
			// the coordinates yi and zi are lengths and use PLConverter.
			TableColumnDefinition AreaColumn= new TableColumnDefinition("A", "A", new PLLConverter(),
					Resources.DictionaryConcreteResultsString_ResponseForceComponentsAreaExplanation);
			TableColumnDefinition yiColumn = new TableColumnDefinition("yi", ProtocolHelpersCs.WriteSubscriptValue("y", "i"),
					new PLConverter(),
                    Resources.DictionaryConcreteResultsString_ExplanationYiCoordination);
			TableColumnDefinition ziColumn = new TableColumnDefinition("zi", ProtocolHelpersCs.WriteSubscriptValue("z", "i"),
					new PLConverter(),
                    Resources.DictionaryConcreteResultsString_ExplanationZiCoordination);

			//converter parameters
			NColumn.ConverterParameter = "N";
			// The same "N", "My" and "Mz" parameter strings as the other force tables are used
			// here.
			MyColumn.ConverterParameter = "My";
			MzColumn.ConverterParameter = "Mz";


			List<TableColumnDefinition> columns = new List<TableColumnDefinition>()
			{
				nameColumn,
				NColumn,
				MyColumn,
				MzColumn,
				AreaColumn,
				yiColumn,
				ziColumn,
			};

			List<object> source = new List<object>();
			//only concrete
			if (resULSCheckResponseOneCombi.Extremes != null && resULSCheckResponseOneCombi.Extremes.ResultComponentWithEpscc != null)
			{
				// The component indices 0 to 3 are fixed per component, not per row position. For
				// example, without a concrete row, the tension reinforcement row is still index 1.
				source.Add(new ForceInComponentVM(Resources.DictionaryConcreteResultsString_ResponseForceConcrete, resULSCheckResponseOneCombi, 0));
			}

			//only reinforcement in tension
			if (resULSCheckResponseOneCombi.Extremes != null && resULSCheckResponseOneCombi.Extremes.ResultComponentWithEpsrt != null)
			{
				source.Add(new ForceInComponentVM(Resources.DictionaryConcreteResultsString_ResponseForceReinforcementInTension, resULSCheckResponseOneCombi, 1));
			}

			//only reinforcement in compression
			if (resULSCheckResponseOneCombi.Extremes != null && resULSCheckResponseOneCombi.Extremes.ResultComponentWithEpsrc != null)
			{
				source.Add(new ForceInComponentVM(Resources.DictionaryConcreteResultsString_ResponseForceReinforcementInCompression, resULSCheckResponseOneCombi, 2));
			}

			//only tendon
			if (resULSCheckResponseOneCombi.Extremes != null && resULSCheckResponseOneCombi.Extremes.ResultComponentWithEpstt != null)
			{
				source.Add(new ForceInComponentVM(Resources.DictionaryConcreteResultsString_ResponseForceTendons, resULSCheckResponseOneCombi, 3));
			}

			//always total
			source.Add(new ForceInComponentVM(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Total, resULSCheckResponseOneCombi, 4));
			if(source.Count == 0)
			{
				return null;
			}

			// The table has between one row (the total only) and five rows.
			SimpleTable simpleTable = new SimpleTable(source, columns);

			return simpleTable;
		}
	}
}
