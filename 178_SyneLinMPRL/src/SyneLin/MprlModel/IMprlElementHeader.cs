using System;

namespace SyneLin.MprlModel
{
	/// <summary>
	/// Identifies one element of an MPRL table: its name, its id and the table it stands in.
	/// </summary>
	public interface IMprlElementHeader
	{
		string Name { get; }

		Guid UniqueElementId { get; }

		Guid DatabaseTableUniqueId { get; }
	}
}
