namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// The data a combination leaves on a section's extreme: the direction of its cracks.
	/// </summary>
	public interface ISectionExtremeAttributeCombi
	{
		/// <summary>Gets the direction of the cracks (radians), where the combination gives one.</summary>
		double? CrackAngle { get; }

		/// <summary>Gets the name of the combination.</summary>
		string CombiName { get; }

		/// <summary>Gets the description of the combination (its rule).</summary>
		string CombiDescription { get; }

		/// <summary>Gets the id of the combination.</summary>
		int CombiDescriptionId { get; }

		/// <summary>Gets the extreme the combination was taken for.</summary>
		string Extreme { get; }

		/// <summary>Gets the position the combination's forces were taken in.</summary>
		string Position { get; }
	}
}
