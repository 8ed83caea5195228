using System.Collections.Generic;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// What the presenters of a member read from the cross-sections of its elements.
	/// </summary>
	public static class CrossSectionHelper
	{
		/// <summary>
		/// The lowest and the highest points of the member's cross-sections (the sections at the begin
		/// and at the end of each element), in the sections' own plane: their Y is the section's
		/// extent below and above its origin. Both stay as given when no element has a section.
		/// </summary>
		public static void GetCrossectionBoundPoints(IList<IElement1D> elements1D, ref IPoint3D downPoint, ref IPoint3D upPoint)
		{
			bool found = false;
			double bottom = 0.0;
			double top = 0.0;
			foreach (IElement1D element in elements1D ?? new List<IElement1D>())
			{
				foreach (ICrossSection crossSection in new[] { element.CrossSectionBegin, element.CrossSectionEnd })
				{
					if (crossSection == null || crossSection.Bounds.IsEmpty)
					{
						continue;
					}

					if (!found || crossSection.Bounds.Top < bottom)
					{
						bottom = crossSection.Bounds.Top;
					}

					if (!found || crossSection.Bounds.Bottom > top)
					{
						top = crossSection.Bounds.Bottom;
					}

					found = true;
				}
			}

			if (found)
			{
				downPoint = new Point3D(0.0, bottom, 0.0);
				upPoint = new Point3D(0.0, top, 0.0);
			}
		}
	}
}
