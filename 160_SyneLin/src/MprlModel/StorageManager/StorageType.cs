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
		/// <summary>The kind that 028's connection service Initializer takes by default; no storage of
		/// its own is written for it, so StorageManager opens it as its default (XAML) storage.</summary>
		ABD,
		/// <summary>The kind the slab modeler opens its library in (134's ShearAppDataInitializer); no storage of
		/// its own is written for it, so StorageManager opens it as its default (XAML) storage.</summary>
		Tools,
		/// <summary>The kind the bracket modeler opens its library in (147's ShearAppDataInitializer); no storage
		/// of its own is written for it, so StorageManager opens it as its default (XAML) storage.</summary>
		Application,
	}
}
