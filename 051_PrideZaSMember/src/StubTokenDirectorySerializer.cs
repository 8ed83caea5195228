using System.Collections.Generic;
using GALVENO.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Makes the empty map of node deformations by node id.</summary>
	internal static class StubTokenDirectorySerializer
	{
		internal static IDictionary<int, DeformationVector> UpdateDirectory()
		{
			return new Dictionary<int, DeformationVector>();
		}
	}
}
