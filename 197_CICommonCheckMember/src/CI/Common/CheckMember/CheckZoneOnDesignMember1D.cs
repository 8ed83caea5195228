using System;
using CI.DataModel;

namespace CI.Common.CheckMember
{
	/// <summary>
	/// A zone of a design member that is checked with one set of data, between two relative
	/// positions along the member (0 at its start, 1 at its end).
	/// </summary>
	[Serializable]
	public class CheckZoneOnDesignMember1D : GALVENO.StructModel.StructuralElements.ElementWithAttributes, GALVENO.StructModel.Structure.CheckMember.ICheckZone
	{
		/// <summary>Gets or sets the relative position where the zone begins.</summary>
		public double DivMin { get; set; }

		/// <summary>Gets or sets the relative position where the zone ends.</summary>
		public double DivMax { get; set; }

		/// <summary>
		/// Gets or sets the zone's relative position along the member: the place the model's
		/// creator puts it at (<see cref="DivMax"/>), read as a zone boundary by the member's zoning.
		/// </summary>
		public double Position { get => this.DivMax; set => this.DivMax = value; }
	}
}
