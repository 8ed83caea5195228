using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;

namespace CI.Common.CheckMember
{
	/// <summary>
	/// Reads the members a design member is made of.
	/// </summary>
	public static class DesignMemberExtensions
	{
		/// <summary>
		/// The cross-section that every element of the members begins and ends with; null when they
		/// differ or there is none.
		/// </summary>
		public static ICrossSection GetCrossSection(this IList<IModelItem> members)
		{
			ICrossSection result = null;
			foreach (IModelItem item in members)
			{
				if (item is IMember1D member)
				{
					foreach (IElement1D element in member.Elements)
					{
						result = result ?? element.CrossSectionBegin;
						if (result?.Id != element.CrossSectionBegin?.Id || result?.Id != element.CrossSectionEnd?.Id)
						{
							return null;
						}
					}
				}
			}

			return result;
		}
	}
}
