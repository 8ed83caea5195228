namespace SyneLin.MprlModel
{
	/// <summary>
	/// A storage kept in an object database.
	/// </summary>
	public interface IPerstStorage : IStorage
	{
		/// <summary>Opens the database of the storage's path, a new empty one when createNew is set.</summary>
		void Load(bool createNew, bool readOnly);

		/// <summary>Takes the user tables of another storage into this one.</summary>
		void AssignUserTables(IStorage userTables);
	}
}
