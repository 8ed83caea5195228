using CI.Geometry2D;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas
{
	/// <summary>
	/// Geometry of the concrete block that the supporting area calculators work with.
	/// </summary>
	public static class CrtBlockSupportAreasHelper
	{
		/// <summary>The outline of the block's top face in the x-y plane of the base plate's LCS.</summary>
		public static IPolyLine2D CreateFoundationGeometry(IPlate basePlate, IConcreteBlock concreteBlock)
		{
			return GeometryTools.ConvertTo2D(concreteBlock.Geometry.Outline, basePlate.LCS);
		}
	}
}
