namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Where a structural model came from: the generator that made it, kept in the storage's named
	/// instances under "ModelGenerator".
	/// </summary>
	public interface IStructuralModelOrigin
	{
		/// <summary>Gets or sets the data that the generating application keeps with the model.</summary>
		object GeneratorData { get; set; }

		/// <summary>Gets or sets the version of the generating application.</summary>
		string Version { get; set; }
	}
}
