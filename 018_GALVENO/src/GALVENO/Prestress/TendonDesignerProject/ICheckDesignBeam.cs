using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>The check member of design beams: the beams checked together and the positions they are checked at.</summary>
	public interface ICheckDesignBeam : ICheckMember
	{
		IEnumerable<IDesignBeam> GroupMembers { get; }

		IEnumerable<ICheckDesignBeamPosition> CheckPositions { get; }

		void AddMember(IDesignBeam designBeam);

		void RemoveMember(IDesignBeam designBeam);

		void AddCheckPosition(ICheckDesignBeamPosition position);

		void RemoveCheckPosition(ICheckDesignBeamPosition position);
	}
}
