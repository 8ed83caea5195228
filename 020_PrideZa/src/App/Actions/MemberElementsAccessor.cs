using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace App.Actions
{
	/// <summary>
	/// The elements of the member.
	/// </summary>
	internal static class MemberElementsAccessor
	{
		internal static IList<IElement1D> Invoke(IMember1D member) => member.Elements;
	}
}
