/*
 * Inputs for AddDesignMemberInSubstructureAction, passed unchanged to the service; nothing checks
 * them, and unset ones stay null or zero.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class CreateDesignMemberInSubstructureParameters
	{
		public IPoint3D BeginPoint { get; set; }

		public IConnectionPoint Connection { get; set; }

		public int CrossSectionId { get; set; }

		public IPoint3D EndPoint { get; set; }

		public ISubStructure SubStructure { get; set; }
	}
}
