using System;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.MprlModel;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	public interface ICssFactory
	{
		/// <summary>The cross-section of the library's name (in the table, or in any table when empty) of the material.</summary>
		ICrossSection CreateCrossSection(string mprlName, IMaterial material, Guid tableId, IMprlFilter filter = null);
	}
}
