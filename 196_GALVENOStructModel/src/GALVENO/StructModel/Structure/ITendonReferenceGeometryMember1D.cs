using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A reference geometry made of the 1D members a tendon runs along, joined end to end.</summary>
	public interface ITendonReferenceGeometryMember1D : ITendonReferenceGeometry
	{
		/// <summary>Gets the members the tendon runs along.</summary>
		IList<IMember1D> ListMember { get; }

		/// <summary>Gets the members in their order along the tendon, each joined to the end of the one before.</summary>
		IEnumerable<IMember1D> SortedMembers { get; }

		/// <summary>Gets or sets whether the members' local axes are turned over.</summary>
		bool AxesRotation { get; set; }
	}
}
