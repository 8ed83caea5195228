using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A member joined in a connection point.
	/// </summary>
	public interface IConnectedMember : IModelItem
	{
		/// <summary>Gets or sets the member (a design member or a 1D member).</summary>
		IModelItem Member { get; set; }

		/// <summary>The design member that the connected member belongs to.</summary>
		CI.Common.CheckMember.IDesignMember DesignMember { get; set; }

		/// <summary>True where the member runs through the connection point.</summary>
		bool IsContinuous { get; set; }

		/// <summary>True where the member bears the other members of the connection.</summary>
		bool BearingMember { get; set; }

		/// <summary>The member's id in the model it was imported from.</summary>
		string OriginalModelId { get; set; }

		/// <summary>Gets or sets whether the member is designed in the substructure (real) or only taken in (theoretical).</summary>
		ConnectedMemberType MemberType { get; set; }
	}
}
