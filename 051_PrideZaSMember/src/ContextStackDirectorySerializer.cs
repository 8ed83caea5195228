using System.Collections.Generic;
using GALVENO.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Stores a node's deformation under its id.</summary>
	internal static class ContextStackDirectorySerializer
	{
		internal static void UpdateDirectory(IDictionary<int, DeformationVector> deformations, int nodeId, DeformationVector deformation)
		{
			deformations.Add(nodeId, deformation);
		}
	}
}
