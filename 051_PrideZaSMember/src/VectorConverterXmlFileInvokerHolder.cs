using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="VectorConverterXmlFileInvoker"/> (declared in SerializeExtensions.cs with its field only), given to it as a
	/// static extension member: gives the plates' results of an analysis.
	/// </summary>
	internal static class VectorConverterXmlFileInvokerHolder
	{
		extension(VectorConverterXmlFileInvoker)
		{
			internal static Dictionary<int, PlateResult> UpdateDirectory(PlasticityAnalysisResults results)
			{
				return results.Plates;
			}
		}
	}
}
