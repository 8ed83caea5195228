using System;

namespace SyneLin.MprlModel
{
	/// <summary>
	/// Identifies one element of an MPRL table: its name, its id, the table it stands in and the
	/// kind of that table.
	/// </summary>
	public interface IMprlElementHeader
	{
		string Name { get; set; }

		Guid UniqueElementId { get; set; }

		Guid DatabaseTableUniqueId { get; set; }

		TableContainerType ElementTableType { get; set; }
	}
}
