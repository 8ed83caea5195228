namespace CI.DataModel
{
	/// <summary>
	/// The manifest of a database: which modules wrote into it, and in which version.
	/// </summary>
	public interface IDatabaseManifest
	{
		/// <summary>Records that the module writes the database in the given version.</summary>
		void UpdateModule(string moduleName, int version);
	}
}
