using System;
using System.Collections.Generic;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;

namespace SyneLin.MPRL
{
	/// <summary>
	/// Access to the material and profile library: finds its elements by name, table and header.
	/// </summary>
	public interface IMprlManager
	{
		StorageType TypeOfMprlStorage { get; }

		IMprlElementHeader GetMprlElementHeader(string name, Guid tableId, IMprlFilter filter);

		IMprlElement GetMprlElement(IMprlElementHeader header);

		IMprlElement GetMprlElement(string name, Guid tableId, IMprlFilter filter);

		IList<IMprlElementHeader> GetMprlElementsFromTable(Guid tableId);
	}
}
