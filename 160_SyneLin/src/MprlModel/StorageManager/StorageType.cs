namespace SyneLin.MprlModel.StorageManager
{
	/// <summary>
	/// The kind of storage that holds the MPRL tables.
	/// </summary>
	public enum StorageType
	{
		PERST,
		PERST_USER_TABLES,
		XAML,
		XAML_USER_TABLES,
		XML,
		CSM,
		Database,
		AXIS,
		Document,
		/// <summary>The tables that a connection project holds, read and written with the project (the hidden calculator's storage).</summary>
		ReadWriteByCPrj,
	}
}
