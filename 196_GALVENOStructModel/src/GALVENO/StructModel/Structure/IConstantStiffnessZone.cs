namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A zone of a member with a constant stiffness, ending at its parameter on the member's curve.
	/// </summary>
	public interface IConstantStiffnessZone
	{
		/// <summary>Gets the parameter of the zone's end on the member's curve.</summary>
		double CurveParam { get; }
	}
}
