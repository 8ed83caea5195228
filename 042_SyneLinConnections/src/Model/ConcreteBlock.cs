using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The concrete block under a base plate: its top face and its depth.
	/// </summary>
	public class ConcreteBlock : ConnectionPartBase, IConcreteBlock
	{
		public IRegion3D Geometry { get; set; }

		public double Depth { get; set; }
	}
}
