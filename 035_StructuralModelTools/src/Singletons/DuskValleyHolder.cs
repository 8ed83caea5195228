using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;

namespace Singletons
{
	/// <summary>
	/// Reads a structural-model section's name. A holder of the open-model section writers (StructuralModelTools.Creator.OpenModelCssFactory).
	/// </summary>
	internal static class DuskValleyHolder
	{
		internal static string Convert(ICrossSection crossSection)
		{
			return crossSection.Name;
		}

		/// <summary>Reads a member's name, as StructuralModelOperations.DelegateCache's connected-member filter compares members.</summary>
		internal static string Convert(IMember1D member)
		{
			return member?.Name;
		}
	}
}
