/*
 * Inputs for SetDesignMemberRotationXAction; the member, the rotation value and both support
 * collections go to the service together, and nothing here checks them.
 */
using GALVENO.StructModel.Structure;
using System.Collections.Generic;

namespace PrideZa.SMemberStore.Actions
{
	public sealed class SetDesignMemberRotationXParams
	{
		public IDesignMemberInSubStructure DesignMember { get; set; }

		public double RotationX { get; set; }

		public IEnumerable<IStructurePointSupportNode> SubstrSupports { get; set; }

		public IEnumerable<IPointSupportNode> Supports { get; set; }
	}
}
