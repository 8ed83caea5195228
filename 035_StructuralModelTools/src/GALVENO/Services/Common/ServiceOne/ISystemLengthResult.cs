using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// The buckling system that a position of a member lies in: where it starts and ends (member
	/// and position on it), the members turned against the system's direction, and its buckling
	/// values.
	/// </summary>
	public interface ISystemLengthResult
	{
		/// <summary>Gets the position on the start member where the system starts.</summary>
		double Start { get; }

		/// <summary>Gets the position on the end member where the system ends.</summary>
		double End { get; }

		/// <summary>Gets the member the system starts on.</summary>
		IMember1D StartMember { get; }

		/// <summary>Gets the member the system ends on.</summary>
		IMember1D EndMember { get; }

		/// <summary>Gets the system's members with the direction each lies in.</summary>
		IEnumerable<CTurnedMember1D> TurnedMembers { get; }
	}
}
