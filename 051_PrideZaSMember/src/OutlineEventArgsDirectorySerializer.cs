using System.Collections.Generic;
using GALVENO.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Tells whether a node's deformation is already stored under its id.</summary>
	internal static class OutlineEventArgsDirectorySerializer
	{
		internal static bool UpdateDirectory(IDictionary<int, DeformationVector> deformations, int nodeId)
		{
			return deformations.ContainsKey(nodeId);
		}
	}
}
