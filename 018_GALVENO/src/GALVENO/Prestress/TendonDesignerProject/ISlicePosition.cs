using System.Collections.Generic;
using CI.DataModel;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Structure;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>A position (slice) on a design beam or one of its members where the beam is checked.</summary>
	public interface ISlicePosition : IPersistentObj
	{
		string Description { get; }

		string ShortDescription { get; }

		IMember1D Member { get; set; }

		IDesignBeam DesignBeam { get; set; }

		double Position { get; set; }

		bool Relative { get; set; }

		bool OnMember { get; set; }

		double AbsolutePositionOnMember { get; }

		double RelativePositionOnMember { get; }

		double TotalPosition { get; }

		ICheckDesignBeamPosition CheckPositon { get; }

		ISingleCheckSection SingleCheckSection { get; set; }

		bool IsAssignedCheckPosition { get; }

		IEnumerable<ITendon> TendonsInLpt { get; set; }

		IResultCheckBase Result { get; set; }

		bool Check { get; set; }
	}
}
