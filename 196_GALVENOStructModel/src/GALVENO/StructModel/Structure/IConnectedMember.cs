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
	}
}
