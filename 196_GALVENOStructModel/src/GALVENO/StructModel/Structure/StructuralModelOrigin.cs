namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The generator that made a structural model (its assembly and type) and the file it was made
	/// from.
	/// </summary>
	public class StructuralModelOrigin : IStructuralModelOrigin
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StructuralModelOrigin"/> class.
		/// </summary>
		/// <param name="generatorAssemblyName">The name of the generator's assembly.</param>
		/// <param name="generatorTypeName">The full name of the generator's type.</param>
		/// <param name="sourcePath">The file the model was made from.</param>
		public StructuralModelOrigin(string generatorAssemblyName, string generatorTypeName, string sourcePath)
		{
			this.GeneratorAssemblyName = generatorAssemblyName;
			this.GeneratorTypeName = generatorTypeName;
			this.SourcePath = sourcePath;
		}

		/// <summary>Gets the name of the generator's assembly.</summary>
		public string GeneratorAssemblyName { get; }

		/// <summary>Gets the full name of the generator's type.</summary>
		public string GeneratorTypeName { get; }

		/// <summary>Gets the file the model was made from.</summary>
		public string SourcePath { get; }

		/// <inheritdoc/>
		public object GeneratorData { get; set; }

		/// <summary>Gets or sets the generator's data, as <see cref="GeneratorData"/> (111's overall check reads it under this name).</summary>
		public object Data
		{
			get => this.GeneratorData;
			set => this.GeneratorData = value;
		}

		/// <summary>Gets or sets the generator's data, as <see cref="GeneratorData"/> (129's tendon editor reads the structure explorer's data under this name).</summary>
		public object WSStructureExplorerModelType
		{
			get => this.GeneratorData;
			set => this.GeneratorData = value;
		}

		/// <inheritdoc/>
		public string Version { get; set; }
	}
}
