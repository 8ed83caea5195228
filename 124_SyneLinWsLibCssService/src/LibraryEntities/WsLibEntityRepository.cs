using System;
using System.Collections.Generic;
using SyneLin.WsLibCssService;

namespace SyneLin.WsLibCssService.LibraryEntities
{
	/// <summary>
	/// The shared repository of a project's library entities (materials, cross-sections, bolt
	/// assemblies) in the project's library folder, for one design code: the connection app points
	/// its data's lists at it, saves it with the project and disposes it on close; the links read
	/// its entities as the structural model's materials and sections.
	/// </summary>
	public class WsLibEntityRepository : PrideZa.ILibEntityRepository
	{
		public WsLibEntityRepository(string libraryPath, SyneLin.OpenModel.CountryCode countryCode)
		{
			LibraryPath = libraryPath;
			CountryCode = countryCode;
		}

		/// <summary>The library folder that the repository stands for.</summary>
		public string LibraryPath { get; }

		public SyneLin.OpenModel.CountryCode CountryCode { get; }

		/// <summary>Raised when the repository's entities change (the project's lists then point at them again).</summary>
		public event EventHandler RepositoryChanged;

		// What it stands for (the library folder's store of the project's materials) is in no file.
		public Dictionary<int, MaterialData> WsMaterials => default(Dictionary<int, MaterialData>);

		// What it stands for (the library folder's store of the project's cross-sections) is in no file.
		public Dictionary<int, CrossSectionData> WsCrossSections => default(Dictionary<int, CrossSectionData>);

		// What it stands for (the library folder's store of the project's bolt assemblies) is in no file.
		public Dictionary<int, BoltAssemblyData> WsBoltAssemblies => default(Dictionary<int, BoltAssemblyData>);

		// What it stands for (the library entities as the structural model's objects) is in no file.
		public List<T> GetContainer<T>() => default(List<T>);

		// What it stands for (the ids of the library's materials paired with the model's) is in no file.
		public GALVENO.StructModel.Sync.IMaterialContainerConversionTable ConversionTable => default(GALVENO.StructModel.Sync.IMaterialContainerConversionTable);

		public void Save()
		{
			// What it stands for (writing the library folder's store) is in no file.
		}

		public void ExportToFile(string fileName)
		{
			// What it stands for (writing the library's items to a file) is in no file.
		}

		public void Dispose()
		{
			RepositoryChanged = null;
		}
	}
}
