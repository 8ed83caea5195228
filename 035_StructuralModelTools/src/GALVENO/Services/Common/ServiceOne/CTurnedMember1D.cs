using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// A member as it lies in a buckling system: the member itself, and whether its axis runs
	/// against the system's direction.
	/// </summary>
	public class CTurnedMember1D
	{
		/// <summary>Gets the member.</summary>
		public IMember1D OriginalMember { get; private set; }

		/// <summary>Gets the member, as the system's parts name it.</summary>
		public IMember1D Member1D => this.OriginalMember;

		/// <summary>Gets or sets whether the member's axis runs against the system's direction.</summary>
		public bool TurnAxis { get; set; }

		/// <summary>Takes the member.</summary>
		public void Add(IMember1D member)
		{
			this.OriginalMember = member;
		}
	}
}
