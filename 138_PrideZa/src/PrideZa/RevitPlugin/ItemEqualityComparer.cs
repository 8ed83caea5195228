using System.Collections.Generic;
using Autodesk.AdvanceSteel.CADAccess;
using PrideZa.BIM.Common;

namespace PrideZa.RevitPlugin
{
	/// <summary>
	/// Compares the items of a Revit selection by what they stand on: a steel fabrication object by its
	/// Advance Steel id, a Revit element (a connection's anchor grid) by its element id.
	/// </summary>
	internal class ItemEqualityComparer : IEqualityComparer<Item>
	{
		public bool Equals(Item x, Item y)
		{
			return Equals(Key(x), Key(y));
		}

		public int GetHashCode(Item obj)
		{
			return Key(obj)?.GetHashCode() ?? 0;
		}

		private static object Key(Item item)
		{
			switch (item?.Parent)
			{
				case FilerObject filerObject:
					return filerObject.ASId;
				case Autodesk.Revit.DB.Element element:
					return element.Id;
				default:
					return item?.Parent;
			}
		}
	}
}
