/*
 * Builds an HTML protocol table with one row per joint of an SIA shear result. Table() defines ten
 * columns, copies every item of the result's JointResults into the row list and passes both to
 * SimpleTable. It returns null when there are no joints. The columns are the same as in the joint
 * forces table, plus a β column placed after vEdi.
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

public class HtmlTableShearJointsCodeSIA : HtmlTable
{
	/// <summary>
	/// Only its JointResults collection is read, once per Table() call.
	/// </summary>
	private IResULSShearOneCombiSIA actResult;

	public HtmlTableShearJointsCodeSIA(IResULSShearOneCombiSIA actResult, ResourceDictionary resources)
		: base(resources)
	{
		this.actResult = actResult;
	}

	public override SimpleTable Table()
	{
		// The Name column is given a null converter, so no unit conversion is requested for it.
		TableColumnDefinition Name_ = new TableColumnDefinition("Name", Resources.DictionaryConcreteResultsSiaString_JointName, null, Resources.DictionaryConcreteResultsSiaString_JointNameExplanation);
		TableColumnDefinition vedi_ = new TableColumnDefinition("vedi", ProtocolHelpersCs.WriteSubscriptValue("v", "Edi"), new StressConverter(), Resources.DictionaryConcreteResultsSiaString_JointVediExplanation);
		TableColumnDefinition beta_ = new TableColumnDefinition("beta", "β", new CoeffConverter(), Resources.DictionaryConcreteResultsSiaString_JointBetaExplanation);
		TableColumnDefinition c_ = new TableColumnDefinition("c", "c", new CoeffConverter(), Resources.DictionaryConcreteResultsSiaString_JointCExplanation);
		TableColumnDefinition mi_ = new TableColumnDefinition("mi", "μ", new CoeffConverter(), Resources.DictionaryConcreteResultsSiaString_JointMiExplanation);
		TableColumnDefinition vrdc_ = new TableColumnDefinition("vrdc", ProtocolHelpersCs.WriteSubscriptValue("v", "Rdci"), new StressConverter(), Resources.DictionaryConcreteResultsSiaString_JointVrdciExplanation);
		TableColumnDefinition vrds_ = new TableColumnDefinition("vrds", ProtocolHelpersCs.WriteSubscriptValue("v", "Rdsi"), new StressConverter(), Resources.DictionaryConcreteResultsSiaString_JointVrdsiExplanation);
		TableColumnDefinition vrdi_ = new TableColumnDefinition("vrdi", ProtocolHelpersCs.WriteSubscriptValue("v", "Rdi"), new StressConverter(), Resources.DictionaryConcreteResultsSiaString_JointVrdiExplanation);
		// CheckValueConverter and CheckResultConverter come from the concrete results converters
		// namespace rather than from the common unit converters.
		TableColumnDefinition LimitCheckValue_ = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteLimit, new CheckValueConverter(), Resources.DictionaryConcreteResultsString_ExplanationConcreteLimit);
		// Unlike the other columns, null is passed as the fourth argument here and the explanation
		// is passed as the fifth.
		TableColumnDefinition Result_ = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, Resources.DictionaryConcreteResultsString_ExplanationConcreteCheck);
		List<TableColumnDefinition> col = new List<TableColumnDefinition>
		{
			Name_, vedi_, beta_, c_, mi_, vrdc_, vrds_, vrdi_, LimitCheckValue_, Result_
		};
		// The list starts empty so that the number of rows follows the number of joints.
		List<object> listOfItems = new List<object>();
		// AddRange throws ArgumentNullException if JointResults is null, so the result must
		// provide a collection, even an empty one.
		listOfItems.AddRange(actResult.JointResults);
		// A result with no joints produces null instead of an empty table, and callers must handle
		// that.
		if (listOfItems.Count == 0)
		{
			return null;
		}
		return new SimpleTable(listOfItems, col);
	}
}
