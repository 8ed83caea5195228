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

		/// <summary>The structural model's materials of the library, by the library's material ids.</summary>
		GALVENO.StructModel.Sync.IMaterialContainerConversionTable ConversionTable { get; }
	}
}
