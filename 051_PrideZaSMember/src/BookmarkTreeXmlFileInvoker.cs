using System.Collections.Generic;
using GALVENO.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives the deformation of one result in a node's list of deformations.</summary>
	internal static class BookmarkTreeXmlFileInvoker
	{
		internal static DeformationVector UpdateDirectory(IList<DeformationVector> deformations, int index)
		{
			return deformations[index];
		}
	}
}
