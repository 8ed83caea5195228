using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace App.Actions
{
	/// <summary>
	/// The design member at the index given.
	/// </summary>
	internal static class SingletonHolder73
	{
		internal static IDesignMemberInSubStructure Invoke(IList<IDesignMemberInSubStructure> members, int index) => members[index];
	}
}
