using System;

namespace PrideZa
{
	/// <summary>
	/// The project's shared repository of library entities (materials, sections, bolts). A project
	/// saves it with itself and disposes it when it closes.
	/// </summary>
	public interface ILibEntityRepository : IDisposable
	{
		void Save();

		/// <summary>Writes the library's items to the file.</summary>
		void ExportToFile(string fileName);

		/// <summary>Pairs the ids of the library's materials with the structural model's materials.</summary>
		GALVENO.StructModel.Sync.IMaterialContainerConversionTable ConversionTable { get; }
	}
}
