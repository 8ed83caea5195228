using System;
using System.Collections.Generic;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Common.ServiceOne
{
	/// <summary>
	/// Look-ups over a system length that its dialog and its picture share.
	/// </summary>
	public static class SystemLengthHelper
	{
		/// <summary>
		/// Tells whether a lateral-torsional restraint (a point or a line of the model) holds the
		/// side of the direction (the bottom or the upper flange, or both) inside a buckling length:
		/// the length runs over the members in their order, from the begin position on the first
		/// to the end position on the last (positions relative to the member's length, as the
		/// system length's parts keep them). A restraint lies on a member when it lies on the
		/// member's geometry line. Restraints at the length's ends do not count.
		/// </summary>
		public static bool CheckLTBRestrainsInsideBucklingLength(IContainerStorage storage, BucklingDirection dir, IList<IMember1D> members, double begPos, double endPos, double bucklingLength)
		{
			if (storage == null || members == null || members.Count == 0)
			{
				return false;
			}

			for (int i = 0; i < members.Count; i++)
			{
				IMember1D member = members[i];
				if (member?.Geometry == null)
				{
					continue;
				}

				double from = i == 0 ? begPos : 0.0;
				double to = i == members.Count - 1 ? endPos : 1.0;
				double lo = Math.Min(from, to);
				double hi = Math.Max(from, to);
				// Only the length's own ends leave a restraint out; one where two of its members meet lies inside it.
				double loGap = i == 0 ? Tolerance : -Tolerance;
				double hiGap = i == members.Count - 1 ? Tolerance : -Tolerance;

				foreach (ILTBRestraintPoint point in storage.GetContainer<ILTBRestraintPoint>().GetElements().Values)
				{
					if (HoldsSide(point, dir) && point.Point?.PolyLine != null && point.Point.PolyLine.Id == member.Geometry.Id)
					{
						double pos = point.Point.RelativePositionFromStart;
						if (pos > lo + loGap && pos < hi - hiGap)
						{
							return true;
						}
					}
				}

				foreach (ILTBRestraintLine line in storage.GetContainer<ILTBRestraintLine>().GetElements().Values)
				{
					if (HoldsSide(line, dir) && line.BeginPoint?.PolyLine != null && line.BeginPoint.PolyLine.Id == member.Geometry.Id)
					{
						double a = Math.Min(line.BeginPoint.RelativePositionFromStart, line.EndPoint.RelativePositionFromStart);
						double b = Math.Max(line.BeginPoint.RelativePositionFromStart, line.EndPoint.RelativePositionFromStart);
						if (a < hi - hiGap && b > lo + loGap)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		private const double Tolerance = 1e-6;

		private static bool HoldsSide(ILTBRestraint restraint, BucklingDirection dir)
		{
			switch (dir)
			{
				case BucklingDirection.LtbBottomSide:
					return restraint.RestraintOrientation == LTBRestraintOrientation.Bottom || restraint.RestraintOrientation == LTBRestraintOrientation.Both;
				case BucklingDirection.LtbUpperSide:
					return restraint.RestraintOrientation == LTBRestraintOrientation.Top || restraint.RestraintOrientation == LTBRestraintOrientation.Both;
				default:
					return true;
			}
		}
	}
}
