using System.IO;

namespace GALVENO.StructModel
{
	/// <summary>
	/// The database of the model's conversion tables, kept beside the model's database.
	/// </summary>
	public class ConversionTablesProvider
	{
		/// <summary>The file name of the conversion tables database.</summary>
		public const string ConversionTablesDatabase = "ConversionTables.db";

		private readonly string modelDirectory;

		public ConversionTablesProvider(string modelDirectory)
		{
			this.modelDirectory = modelDirectory;
		}

		/// <summary>Gets the path of the database; null for a model of no project.</summary>
		public string ConversionTablesDbFileName => modelDirectory == null ? null : Path.Combine(modelDirectory, ConversionTablesDatabase);

		/// <summary>
		/// Copies the database, where the model has one, into the folder of another project,
		/// replacing the one there.
		/// </summary>
		public void CopyConversionTablesDbFileName(string targetDirectory)
		{
			string source = ConversionTablesDbFileName;
			if (source != null && File.Exists(source))
			{
				File.Copy(source, Path.Combine(targetDirectory, ConversionTablesDatabase), true);
			}
		}
	}
}
