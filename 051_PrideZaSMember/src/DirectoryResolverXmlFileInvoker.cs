using System.Collections.Generic;
using GALVENO.StructModel.Loading;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the values (amplitudes) of an imperfection.</summary>
	internal static class DirectoryResolverXmlFileInvoker
	{
		internal static IList<IImperfectionValue> UpdateDirectory(IImperfection imperfection)
		{
			return imperfection.GetValues();
		}
	}
}
