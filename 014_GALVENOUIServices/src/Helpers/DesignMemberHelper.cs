using System.Collections.Generic;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.Helpers
{
	/// <summary>
	/// Reads the 1D members that a design member is made of.
	/// </summary>
	public static class DesignMemberHelper
	{
		/// <summary>
		/// Gets the 1D members of the design member in order; a member that is itself a design
		/// member gives its own members in its place.
		/// </summary>
		/// <param name="designMember">The design member.</param>
		public static IEnumerable<IMember1D> GetAllMembers(this IDesignMember designMember)
		{
			if (designMember?.Members == null)
				yield break;

			foreach (IModelItem item in designMember.Members)
			{
				if (item is IMember1D member)
					yield return member;
				else if (item is IDesignMember nested && !ReferenceEquals(nested, designMember))
				{
					foreach (IMember1D inner in nested.GetAllMembers())
						yield return inner;
				}
			}
		}
	}
}
