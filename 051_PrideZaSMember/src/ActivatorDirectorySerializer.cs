using PrideZa.Structure.Presentation;
using PrideZa.Structure.Services.CalculationSettings;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the calculation settings of the presented data.</summary>
	internal static class ActivatorDirectorySerializer
	{
		internal static ICalculationSettings UpdateDirectory(IPresentationData source)
		{
			return source.CalculationSettings;
		}
	}
}
