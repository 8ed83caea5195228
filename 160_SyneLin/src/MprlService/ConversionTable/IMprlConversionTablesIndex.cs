using System.Collections.Generic;

namespace SyneLin.MprlService.ConversionTable
{
	/// <summary>
	/// The name conversion tables of the library, each under its key.
	/// </summary>
	public interface IMprlConversionTablesIndex
	{
		IDictionary<string, IMprlNameConversionTable> Index { get; }
	}
}
