using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CI.DataModel;

namespace CI.Common
{
	/// <summary>
	/// The manifest kept beside a database file (the database's path with ".manifest" added): the
	/// version of the application that wrote it and the version of each module that wrote into it.
	/// </summary>
	public class DatabaseManifest : IDatabaseManifest
	{
		/// <summary>A module that wrote into the database, and its version.</summary>
		public class Module
		{
			[XmlAttribute]
			public string Name { get; set; }

			[XmlAttribute]
			public int Version { get; set; }
		}

		/// <summary>The version of the application that wrote the database; null where not set.</summary>
		public string AssemblyVersion { get; set; }

		public List<Module> Modules { get; set; } = new List<Module>();

		/// <summary>The path of the manifest of the database at databasePath.</summary>
		public static string GetManifestFullPathName(string databasePath)
		{
			return databasePath + ".manifest";
		}

		/// <summary>
		/// Reads the manifest of the database at databasePath; a database without one gets an
		/// empty manifest.
		/// </summary>
		public static DatabaseManifest GetManifestForDatabase(string databasePath)
		{
			string manifestPath = GetManifestFullPathName(databasePath);
			if (!File.Exists(manifestPath))
			{
				return new DatabaseManifest();
			}

			using (var stream = File.OpenRead(manifestPath))
			{
				return (DatabaseManifest)new XmlSerializer(typeof(DatabaseManifest)).Deserialize(stream);
			}
		}

		/// <summary>Whether the module wrote into the database; version is its version, else 0.</summary>
		public bool IsModule(string moduleName, out int version)
		{
			Module module = Modules.FirstOrDefault(m => m.Name == moduleName);
			version = module?.Version ?? 0;
			return module != null;
		}

		public void UpdateModule(string moduleName, int version)
		{
			Module module = Modules.FirstOrDefault(m => m.Name == moduleName);
			if (module == null)
			{
				Modules.Add(new Module { Name = moduleName, Version = version });
			}
			else
			{
				module.Version = version;
			}
		}
	}
}
