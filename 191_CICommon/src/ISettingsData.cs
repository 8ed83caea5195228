namespace CI.Common
{
	/// <summary>
	/// A section of the user's presentation settings that the settings windows save, reset,
	/// export and import.
	/// </summary>
	public interface ISettingsData
	{
		/// <summary>Reads the stored values again.</summary>
		void Reload();

		/// <summary>Restores the default values.</summary>
		void Reset();

		/// <summary>Stores the current values.</summary>
		void Save();

		/// <summary>Writes the current values to a file.</summary>
		void SaveAs(string filename);

		/// <summary>Takes the values from a file written by <see cref="SaveAs"/>.</summary>
		void Load(string filename);
	}
}
