/*
 * Builds the HTML protocol table of decisive concrete fibres for one stress-limitation result.
 * Table() defines eleven columns, each with a string key, a header, an optional unit converter and
 * an explanation text. It then wraps each entry of DecisiveConcreteFibers in a
 * DecisiveConcreteFiberVM that also carries the annex code. The keys, such as "Y", "N" or
 * "CheckValue", are the same names as the properties of ConcreteStressLimitationResultVM. Table()
 * returns null instead of an empty table when there are no fibres.
 */
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using System.Collections.Generic;
namespace GALVENO.ConcServicePresentation.Presenters
{
	public class HtmlTableDecisiveConcreteFiber : UI.Common.HtmlProtocol.HtmlTable
	{
		/// <summary>
		/// Set once in the constructor and read only when Table() runs, so the table reflects the
		/// result's state at that moment.
		/// </summary>
		private Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2 resSLSStressLimitationEC2;
		private Services.Setup.NationalAnnexCode annexCode;
		public HtmlTableDecisiveConcreteFiber(System.Windows.ResourceDictionary resources, Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2 resSLSStressLimitationEC2, Services.Setup.NationalAnnexCode annexCode) : base(resources)
		{
			this.resSLSStressLimitationEC2 = resSLSStressLimitationEC2;
			this.annexCode = annexCode;
		}

		public override UI.Common.HtmlProtocol.SimpleTable Table()
		{
			// Unlike the other headers, which are fixed resource strings, this header is built
			// from the result's Extremes. The key "HeaderValueStressLimitationDecissiveFiberTable"
			// is passed as the converter parameter.
			string typeOfCheck = new UI.Services.Concrete.ServicePoint.Results.Converters.AddPhaseToOutputConveter().Convert(new object[] { resSLSStressLimitationEC2.Extremes }, null, "HeaderValueStressLimitationDecissiveFiberTable", null) as string;
			var typeOfCheckColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("TypeOfCheck", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteTypeOfCheck, null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteTypeOfCheck);
			// The fibre column takes the header computed above and has no converter of its own.
			var TableConcreteFiberColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("ConcreteFiber", typeOfCheck, null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteFiber);
			// The y and z coordinate columns share PLConverter. Their headers are subscripted
			// symbols, y with subscript i and z with subscript i.
			var yColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Y", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("y", "i"), new CI.Common.UnitConverters.PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationYiCoordination);
			var zColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Z", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("z", "i"), new CI.Common.UnitConverters.PLConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationZiCoordination);
			var nColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("N", "N", new CI.Common.UnitConverters.ForceConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSNForce);
			var myColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("My", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new CI.Common.UnitConverters.BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSMyMoment);
			var mzColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Mz", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new CI.Common.UnitConverters.BendMomentConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSMzMoment);
			var stressColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("Stress", "σ", new CI.Common.UnitConverters.StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSStress);
			var limStressColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("LimStress", UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("σ", "lim"), new CI.Common.UnitConverters.StressConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationSLSStressLim);
			var duColumnDef = new UI.Common.HtmlProtocol.TableColumnDefinition("CheckValue", PrideZa.Translation.Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CI.Common.UnitConverters.CheckValueConverter(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_ExplanationConcreteExploitation);
			// The state-of-section column uses the five-argument overload, with
			// StateOfCrossSectionConverter third and null fourth, in the same form as the Result
			// columns of the other tables.
			var condition = new UI.Common.HtmlProtocol.TableColumnDefinition("CrackedCrossSection", PrideZa.Translation.Resources.DictionaryConcreteResultsString_StressLimitationStateOfCSS, new UI.Services.Concrete.ServicePoint.Results.Converters.StateOfCrossSectionConverter(), null, PrideZa.Translation.Resources.DictionaryConcreteResultsString_StressLimitationStateOfCSSExplanation);

			// Only the force and moment columns get a converter parameter. Each one's parameter is
			// its own key.
			nColumnDef.ConverterParameter = "N";
			myColumnDef.ConverterParameter = "My";
			mzColumnDef.ConverterParameter = "Mz";
			// The order of this list is the left-to-right column order of the table.
			var columns = new List<UI.Common.HtmlProtocol.TableColumnDefinition> {
				typeOfCheckColumnDef,
				TableConcreteFiberColumnDef,
				yColumnDef,
				zColumnDef,
				nColumnDef,
				myColumnDef,
				mzColumnDef,
				stressColumnDef,
				limStressColumnDef,
				duColumnDef,
				condition
			};

			var rowViewModels = new List<object>();
			// Rows follow the enumeration order of DecisiveConcreteFibers. A null collection makes
			// the foreach throw.
			foreach (var item in resSLSStressLimitationEC2.DecisiveConcreteFibers)
			{
				rowViewModels.Add(new DecisiveConcreteFiberVM(item, annexCode));
			}
			// If there are no fibres, Table() returns null rather than a table with headers only,
			// so callers must handle null.
			if (rowViewModels.Count == 0)
			{
				return null;
			}
			return new UI.Common.HtmlProtocol.SimpleTable(rowViewModels, columns);
		}
	}
}
