/*
 * Builds a report table of concrete stress limitation results. Table defines eleven columns,
 * fetches the extreme combination points for CssCompModelAttribute.complete and the stored annex
 * code, wraps each point in a ConcreteStressLimitationResultVM built with that same annex, and
 * hands rows and columns to SimpleTable. The result object and the annex come in through the
 * constructor and are read again on each Table call. No table is produced when there are no
 * points.
 */
using CI.Common.UnitConverters;
using CI.Math;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Setup;
using System.Collections.Generic;
using System.Windows;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableConcreteStressLimitationResult : HtmlTable
	{
		/// <summary>
		/// Queried afresh on every Table call, so the rows reflect this object's state at that
		/// moment.
		/// </summary>
		private ResSLSStressLimitationEC2 resSLSStressLimitationEC2;
		/// <summary>
		/// Used twice per call: once to select the points and once to build each row model, so both
		/// steps see the same annex.
		/// </summary>
		private NationalAnnexCode annexCode;
		public HtmlTableConcreteStressLimitationResult(ResourceDictionary resources, ResSLSStressLimitationEC2 resSLSStressLimitationEC2, NationalAnnexCode annexCode)
			: base(resources)
		{
			this.resSLSStressLimitationEC2 = resSLSStressLimitationEC2;
			this.annexCode = annexCode;
		}

		public override SimpleTable Table()
		{
			// Coordinates use PLConverter, N uses ForceConverter, both moments use
			// BendMomentConverter, and actual and limit stress both use StressConverter.
			TableColumnDefinition colCheckType = new TableColumnDefinition("TypeOfCheck", Resources.DictionaryConcreteResultsString_ConcreteTypeOfCheck, null, Resources.DictionaryConcreteResultsString_ExplanationConcreteTypeOfCheck, true);
			TableColumnDefinition colNumber = new TableColumnDefinition("PointIndex", Resources.DictionaryConcreteResultsString_ConcreteFiber, null, Resources.DictionaryConcreteResultsString_ExplanationConcreteFiber, true);
			TableColumnDefinition colY = new TableColumnDefinition("Y", ProtocolHelpersCs.WriteSubscriptValue("y", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationYiCoordination, true);
			TableColumnDefinition colZ = new TableColumnDefinition("Z", ProtocolHelpersCs.WriteSubscriptValue("z", "i"), new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationZiCoordination, true);
			TableColumnDefinition colF = new TableColumnDefinition("N", "N", new ForceConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSNForce, true);
			TableColumnDefinition colMy = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSMyMoment, true);
			TableColumnDefinition colMz = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSMzMoment, true);
			TableColumnDefinition colStress = new TableColumnDefinition("Stress", "σ", new StressConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSStress, true);
			TableColumnDefinition colStressLim = new TableColumnDefinition("LimStress", ProtocolHelpersCs.WriteSubscriptValue("σ", "lim"), new StressConverter(), Resources.DictionaryConcreteResultsString_ExplanationSLSStressLim, true);
			TableColumnDefinition colValuation = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation, true);
			TableColumnDefinition colResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);

			// The parameter tells the shared force and moment converters which quantity a column
			// holds; the My and Mz columns use the same converter type and differ only in this
			// value.
			colF.ConverterParameter = "N";
			colMy.ConverterParameter = "My";
			colMz.ConverterParameter = "Mz";

			// The order of these Add calls is the column order handed to SimpleTable.
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
			columns.Add(colCheckType);
			columns.Add(colNumber);
			columns.Add(colY);
			columns.Add(colZ);
			columns.Add(colF);
			columns.Add(colMy);
			columns.Add(colMz);
			columns.Add(colStress);
			columns.Add(colStressLim);
			columns.Add(colValuation);
			columns.Add(colResult);

			List<object> tableData = new List<object>();
			// Each returned point becomes exactly one row, in the order the call yields them.
			foreach (var item in resSLSStressLimitationEC2.ListOfResultExtremeCombinationPoints(CssCompModelAttribute.complete, annexCode))
			{
				tableData.Add(new ConcreteStressLimitationResultVM(item, annexCode));
			}

			// An empty result gives null rather than an empty table, so callers must check for
			// null before using the return value.
			if (tableData.Count == 0)
				return null;

			return new SimpleTable(tableData, columns);
		}
	}
}
