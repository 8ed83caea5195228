using System.Collections.Generic;
using SyneLin.Connections.Structure;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives the point supports of a geometrical model.</summary>
	internal static class BitmapTokenDirectorySerializer
	{
		internal static IList<IPointSupportNode> UpdateDirectory(IGeometricalModel geometry)
		{
			return geometry.Supports;
		}
	}
}
