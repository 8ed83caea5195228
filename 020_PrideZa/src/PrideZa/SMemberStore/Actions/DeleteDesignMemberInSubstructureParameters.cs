/*
 * Inputs for DeleteDesignMemberInSubstructureAction, passed unchanged to the service's delete
 * call.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class DeleteDesignMemberInSubstructureParameters
	{
		public int SourceId { get; set; }

		public ISubStructure SubStructure { get; set; }
	}
}
