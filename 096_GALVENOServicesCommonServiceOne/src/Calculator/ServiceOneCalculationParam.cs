/*
 * Bundles the inputs of one calculation run: section calculation data, the service point
 * calculator provider, a load combination, a design group id and a shared synchronized cache.
 */
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;

namespace GALVENO.Services.Common.ServiceOne.Calculator
{
	/// <inheritdoc/>
	public class ServiceOneCalculationParam<SectionDataType> : IServiceOneCalculatorParam<SectionDataType>
	{
		public IServiceOneCalcData<SectionDataType> CalcData { get; set; }
		public IServicePointCalcProvider CalculatorProvider { get; set; }
		public CombiDescription Loading { get; set; }
		public ISynchronizedCache<string, object> Cache { set; get; }
		public int DGId { get; set; }
		/// <summary>
		/// Constructor
		/// </summary>
		public ServiceOneCalculationParam(IServiceOneCalcData<SectionDataType> calcSectionData,IServicePointCalcProvider calcProvider,CombiDescription loading,int designGroupID,
		ISynchronizedCache<string, object> cache)
		{
			CalcData = calcSectionData;
			CalculatorProvider = calcProvider;
			Loading = loading;
			Cache = cache;
			// The designGroupID argument is stored in DGId; no argument is checked for null, and
			// public setters allow each value to be replaced later.
			DGId = designGroupID;
		}
	}
}
