using System;

namespace CI.DataModel
{
	/// <summary>
	/// What a library item (material, cross-section, bolt assembly) is in a project: a default
	/// item, read only, pinned, customized, or waiting to be updated from the library.
	/// </summary>
	[Flags]
	public enum LibraryItemFlags
	{
		None = 0,
		DefaultItem = 1,
		ReadOnly = 2,
		Pin = 4,
		CustomizedLibraryItem = 8,
		NeedUpdate = 16,
	}
}
