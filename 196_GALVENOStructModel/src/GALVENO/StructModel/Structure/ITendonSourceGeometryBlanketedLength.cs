namespace GALVENO.StructModel.Structure
{
	/// <summary>The blanketed (debonded) lengths of a pretensioned strand group at the beam's ends.</summary>
	public interface ITendonSourceGeometryBlanketedLength
	{
		/// <summary>Gets or sets the blanketed length at the beam's beginning.</summary>
		double BlanketedLengthBegin { get; set; }

		/// <summary>Gets or sets the blanketed length at the beam's end.</summary>
		double BlanketedLengthEnd { get; set; }
	}
}
