namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// The data a combination leaves on a section's extreme: the direction of its cracks.
	/// </summary>
	public interface ISectionExtremeAttributeCombi
	{
		/// <summary>Gets the direction of the cracks (radians), where the combination gives one.</summary>
		double? CrackAngle { get; }
	}
}
