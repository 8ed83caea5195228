/*
 * Builds a one-row summary table for a single SIA ULS detailing result: the design forces N, My
 * and Mz, the reinforcement ratio columns that apply, then the governing ratio, its limit and the
 * verdict. The result object itself is the only row. The ratio columns depend on member type and
 * on the prestress flags, so the table has seven to nine columns. For example, a prestressed beam
 * gets 3 force columns, 2 ratio columns, 1 prestress column and 3 closing columns, which makes
 * nine.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.ConcServicePresentation.Presenters.SIA
{
	public class HtmlTableSummaryDetailingSIA : HtmlTable
	{
		public HtmlTableSummaryDetailingSIA(IResULSDetailingOneCombiSIA actResult, ResourceDictionary resources) : base(resources)
		{
			this.actResult = actResult;
		}

		public override SimpleTable Table()
		{
			// N uses ForceConverter and both moments use BendMomentConverter; the component each
			// column shows is told to its converter through ConverterParameter below.
			TableColumnDefinition nColumn = new TableColumnDefinition("Fd.N", ProtocolHelpersCs.WriteSubscriptValue("N", "d"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteNEdExplanation, true);
			TableColumnDefinition myColumn = new TableColumnDefinition("Fd.My", ProtocolHelpersCs.WriteSubscriptValue("M", "d,y"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteMEydExplanation, true);
			TableColumnDefinition mzColumn = new TableColumnDefinition("Fd.Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "d,z"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteMEzdExplanation, true);
			TableColumnDefinition longReinfColumn = new TableColumnDefinition("CheckValueLongReinf", ProtocolHelpersCs.WriteSubscriptValue(PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingRatio, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingSubscriptLong), new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingRatioLongExplanation, true);
			TableColumnDefinition shearReinfColumn = new TableColumnDefinition("CheckValueShearReinf", ProtocolHelpersCs.WriteSubscriptValue(PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingRatio, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingSubscriptShear), new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingRatioShearExplanation, true);
			TableColumnDefinition prestressColumn = new TableColumnDefinition("CheckValuePrestress", ProtocolHelpersCs.WriteSubscriptValue(PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingRatio, PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingSubscriptPrestressing), new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingRatioPrestressingExplanation, true);
			TableColumnDefinition governingColumn = new TableColumnDefinition("CheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailinGoverning, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingGoverningExplanation, true);
			TableColumnDefinition limitColumn = new TableColumnDefinition("LimitCheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingLimit, new CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingLimitExplanation, true);
			// The verdict column passes null as the fourth argument and its explanation as the
			// fifth, unlike the other columns, which pass the explanation fourth and true fifth.
			TableColumnDefinition resultColumn = new TableColumnDefinition("Result", PrideZa.Translation.Resources.DictionaryConcreteResultsString_DetailingCheck, new CheckResultConverter(), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);
			nColumn.ConverterParameter = "N";
			myColumn.ConverterParameter = "My";
			mzColumn.ConverterParameter = "Mz";
			List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
			columns.Add(nColumn);
			columns.Add(myColumn);
			columns.Add(mzColumn);
			MemberType memberType = this.actResult.MemberType;
			// Column foundations, shells and walls show only the longitudinal ratio, while every
			// other member type adds the shear ratio right after it.
			if (memberType == MemberType.COL_FOUNDATION || memberType == MemberType.SHELL || memberType == MemberType.WALL)
			{
				columns.Add(longReinfColumn);
			}
			else
			{
				columns.Add(longReinfColumn);
				columns.Add(shearReinfColumn);
			}
			// The prestress column is added when either the Prestress flag or the PrestressCase
			// flag is set in the result's type; a type that carries only PrestressCase still gets
			// it.
			if ((this.actResult.type & (ResULSDetailingType.Prestress | ResULSDetailingType.PrestressCase)) != ResULSDetailingType.None)
			{
				columns.Add(prestressColumn);
			}
			// The governing ratio, the limit and the verdict always close the table, after any
			// optional columns.
			columns.Add(governingColumn);
			columns.Add(limitColumn);
			columns.Add(resultColumn);
			List<object> rows = new List<object>();
			rows.Add(this.actResult);
			if (rows.Count == 0)
			{
				return null;
			}
			return new SimpleTable(rows, columns);
		}

		private IResULSDetailingOneCombiSIA actResult;
	}
}
