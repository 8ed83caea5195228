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
	public class WsLibEntityRepository : PrideZa.ILibEntityRepository, IWsLibEntityRepository
	{
		public WsLibEntityRepository(string libraryPath, SyneLin.OpenModel.CountryCode countryCode)
		{
			LibraryPath = libraryPath;
			CountryCode = countryCode;
			WsMaterials = new Dictionary<int, MaterialData>();
			WsCrossSections = new Dictionary<int, CrossSectionData>();
			WsBoltAssemblies = new Dictionary<int, BoltAssemblyData>();
		}

		/// <summary>The library folder that the repository stands for.</summary>
		public string LibraryPath { get; }

		public SyneLin.OpenModel.CountryCode CountryCode { get; }

		/// <summary>Raised when the repository's entities change (the project's lists then point at them again).</summary>
		public event EventHandler RepositoryChanged;

		// The shared lists that the projects' data point at, so that an entity one project adds is the
		// others' too; how the library folder stores them between sessions is in no file, so each
		// repository starts empty.

		/// <summary>The shared materials.</summary>
		public Dictionary<int, MaterialData> WsMaterials { get; }

		/// <summary>The shared cross-sections.</summary>
		public Dictionary<int, CrossSectionData> WsCrossSections { get; }

		/// <summary>The shared bolt assemblies.</summary>
		public Dictionary<int, BoltAssemblyData> WsBoltAssemblies { get; }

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

		event EventHandler IWsLibEntityRepository.Updated
		{
			add { RepositoryChanged += value; }
			remove { RepositoryChanged -= value; }
		}
	}
}
