namespace CI.DataModel
{
	/// <summary>
	/// What a transaction on a container storage may do.
	/// </summary>
	public enum TransactionType
	{
		/// <summary>Reads and writes.</summary>
		ReadWrite,

		/// <summary>Only reads.</summary>
		ReadOnly,

		Backup,

		/// <summary>The names other callers give the two.</summary>
		Read = ReadOnly,

		Readonly = ReadOnly,

		Write = ReadWrite,

		Update = ReadWrite,

		/// <summary>Writes the items of a model being opened (imported) into the storage.</summary>
		Opening = ReadWrite,

		/// <summary>A write that keeps no undo step (020's ProjectSynchronizer saves the fingerprint so).</summary>
		NoUndo = ReadWrite,

		/// <summary>A transaction of no kind of its own (051's ProjectService): it reads and writes.</summary>
		UNDEFINED = ReadWrite,
	}
}
