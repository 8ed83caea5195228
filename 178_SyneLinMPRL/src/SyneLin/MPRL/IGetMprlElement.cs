using System;
using SyneLin.MprlModel;

namespace SyneLin.MPRL
{
	/// <summary>
	/// Finds one element of the material and profile library by its name in a table.
	/// </summary>
	public interface IGetMprlElement
	{
		IMprlElement GetMprlElement(string elementName, Guid mprlTableId, IMprlFilter filter, string[] nameConversionTable = null);
	}
}
