using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace App.Actions
{
	/// <summary>
	/// The number of the design members.
	/// </summary>
	internal static class SingletonHolder1072
	{
		internal static int Invoke(IList<IDesignMemberInSubStructure> members) => members.Count;
	}
}
