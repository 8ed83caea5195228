using System.Collections.Generic;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Structure;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// A check position's results: the section built at the position, the tendons that the section's
	/// prestress takes, and the position's overall check.
	/// </summary>
	public class DesignMemberCheckPositionResult
	{
		public DesignMemberCheckPositionResult(ICheckPositionOnDesignMember1D checkPosition)
		{
			CheckPosition = checkPosition;
		}

		public ICheckPositionOnDesignMember1D CheckPosition { get; }

		public ISingleCheckSection SingleCheckSection { get; set; }

		public IEnumerable<ITendon> TendonsInLpt { get; set; }

		public IResultCheckBase Result { get; set; }
	}
}
