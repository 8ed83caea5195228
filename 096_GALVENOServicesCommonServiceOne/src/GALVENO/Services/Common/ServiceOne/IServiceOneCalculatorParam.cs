using GALVENO.StructModel.Loading;

namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// What a member check's calculation is given: the member's calc data, the point calculators
	/// to run on each section, the loading, the design group and a cache shared by the
	/// calculations.
	/// </summary>
	public interface IServiceOneCalculatorParam<SectionDataType>
	{
		IServiceOneCalcData<SectionDataType> CalcData { get; set; }

		IServicePointCalcProvider CalculatorProvider { get; set; }

		CombiDescription Loading { get; set; }

		ISynchronizedCache<string, object> Cache { get; set; }

		int DGId { get; set; }
	}
}
