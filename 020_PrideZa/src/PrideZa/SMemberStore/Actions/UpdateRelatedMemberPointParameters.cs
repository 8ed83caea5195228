/*
 * Inputs for UpdateRelatedMemberPointAction: the member, its newly cloned points and both support
 * collections go to the service together, and none is checked for null here.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class UpdateRelatedMemberPointParameters
	{
		public IDesignMemberInSubStructure DesignMember { get; set; }

		public IEnumerable<IPoint3D> NewClonedPoints { get; set; }

		public IEnumerable<IStructurePointSupportNode> SubstrSupports { get; set; }

		public IEnumerable<IPointSupportNode> Supports { get; set; }
	}
}
