/*
 * Re-expresses an internal force about a reference point by moving it by the negated coordinates,
 * and returns null at the origin.
 */
using CI.Common;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters
{
	public class ForceHelper
	{
		public static InternalForce Move(InternalForce Fd, Point ReferencePoint) {
			if (ReferencePoint.X.IsZero() && ReferencePoint.Y.IsZero())
				return null;

			return Fd.Move(-ReferencePoint.X, -ReferencePoint.Y);
		}
	}
}
