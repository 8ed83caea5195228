using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;

namespace App.Actions
{
	/// <summary>
	/// The cross-section at the element's beginning.
	/// </summary>
	internal static class ElementAccessor
	{
		internal static ICrossSection Invoke(IElement1D element) => element.CrossSectionBegin;
	}
}
