using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A connection point told by the structure node it stands on.
	/// </summary>
	public static class ConnectionPointExtensions
	{
		/// <summary>Gets the node of the connection point (the point of the structure it stands on), or null for no connection point.</summary>
		/// <param name="connectionPoint">The connection point.</param>
		public static IPoint3D AsNodeId(this IConnectionPoint connectionPoint)
		{
			return connectionPoint?.Node;
		}
	}
}
