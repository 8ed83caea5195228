namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A node of a system length: where it lies along the system, the model node it stands on and
	/// the directions it restrains.
	/// </summary>
	public interface INodeOnSystemLength
	{
		/// <summary>Gets or sets the distance of the node from the start of the system length.</summary>
		double PositionOnSystemLength { get; set; }

		/// <summary>Gets or sets the id of the model node the node stands on.</summary>
		int IdNode { get; set; }

		/// <summary>Gets the directions the node restrains.</summary>
		INodalRestraining Restraining { get; }
	}
}
