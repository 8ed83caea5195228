/*
 * Builds an HTML protocol table with one row per joint of an SIA shear result. Table() defines
 * nine columns, copies the result's JointResults into the row list and passes both to SimpleTable.
 * It returns null when the collection is empty. The column set matches the joint code table except
 * that it has no β column.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.SIA;

public class HtmlTableShearJointsForcesSIA : HtmlTable
{
	/// <summary>
	/// Only JointResults is read from this result, when Table() runs.
	/// </summary>
	private IResULSShearOneCombiSIA actResult;

	public HtmlTableShearJointsForcesSIA(IResULSShearOneCombiSIA actResult, ResourceDictionary resources)
		: base(resources)
	{
		this.actResult = actResult;
	}

	public override SimpleTable Table()
	{
		// The Name column is given a null converter, so no conversion is requested for the joint
		// name.
		TableColumnDefinition Name_ = new TableColumnDefinition("Name", Resources.DictionaryConcreteResultsSiaString_JointName, null, Resources.DictionaryConcreteResultsSiaString_JointNameExplanation);
		TableColumnDefinition vedi_ = new TableColumnDefinition("vedi", ProtocolHelpersCs.WriteSubscriptValue("v", "Edi"), new StressConverter(), Resources.DictionaryConcreteResultsSiaString_JointVediExplanation);
		TableColumnDefinition c_ = new TableColumnDefinition("c", "c", new CoeffConverter(), Resources.DictionaryConcreteResultsSiaString_JointCExplanation);
		TableColumnDefinition mi_ = new TableColumnDefinition("mi", "μ", new CoeffConverter(), Resources.DictionaryConcreteResultsSiaString_JointMiExplanation);
		TableColumnDefinition vrdc_ = new TableColumnDefinition("vrdc", ProtocolHelpersCs.WriteSubscriptValue("v", "Rdci"), new StressConverter(), Resources.DictionaryConcreteResultsSiaString_JointVrdciExplanation);
		TableColumnDefinition vrds_ = new TableColumnDefinition("vrds", ProtocolHelpersCs.WriteSubscriptValue("v", "Rdsi"), new StressConverter(), Resources.DictionaryConcreteResultsSiaString_JointVrdsiExplanation);
		TableColumnDefinition vrdi_ = new TableColumnDefinition("vrdi", ProtocolHelpersCs.WriteSubscriptValue("v", "Rdi"), new StressConverter(), Resources.DictionaryConcreteResultsSiaString_JointVrdiExplanation);
		TableColumnDefinition LimitCheckValue_ = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
		// The explanation is passed as the fifth argument, with null in the fourth position, which
		// differs from the other columns.
		TableColumnDefinition Result_ = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);
		List<TableColumnDefinition> col = new List<TableColumnDefinition>
		{
			Name_, vedi_, c_, mi_, vrdc_, vrds_, vrdi_, LimitCheckValue_, Result_
		};
		// The list starts empty, so each joint in JointResults becomes exactly one row.
		List<object> listOfItems = new List<object>();
		// JointResults must not be null, because List.AddRange throws ArgumentNullException on a
		// null collection.
		listOfItems.AddRange(actResult.JointResults);
		// With zero joints there are no rows, so null is returned and no table is built.
		if (listOfItems.Count == 0)
		{
			return null;
		}
		return new SimpleTable(listOfItems, col);
	}
}
