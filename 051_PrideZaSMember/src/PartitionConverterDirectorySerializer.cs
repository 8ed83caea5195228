using System.Collections.Generic;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives the transformation of a node by its id.</summary>
	internal static class PartitionConverterDirectorySerializer
	{
		internal static TransformationNodes UpdateDirectory(IDictionary<int, TransformationNodes> transformations, int nodeId)
		{
			return transformations[nodeId];
		}
	}
}
