using System.Collections.Generic;

namespace AnalysisModelCreator
{
	/// <summary>
	/// Compares keys of physical types: the same section object with the same imperfection record.
	/// </summary>
	public class SectionKeyComparer : IEqualityComparer<ElementKey>
	{
		public bool Equals(ElementKey x, ElementKey y)
		{
			if (ReferenceEquals(x, y))
			{
				return true;
			}
			if (x == null || y == null)
			{
				return false;
			}
			return ReferenceEquals(x.Section, y.Section) && ReferenceEquals(x.Imperfection, y.Imperfection);
		}

		public int GetHashCode(ElementKey obj)
		{
			int hash = obj.Section == null ? 0 : obj.Section.GetHashCode();
			return hash * 31 + (obj.Imperfection == null ? 0 : obj.Imperfection.GetHashCode());
		}
	}
}
