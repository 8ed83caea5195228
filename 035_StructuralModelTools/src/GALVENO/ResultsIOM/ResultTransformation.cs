using System;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace GALVENO.ResultsIOM
{
	/// <summary>
	/// Turns a bar's result values between the global axes, the element's local axes and the
	/// principal axes of its section (the pairs are the y and z components).
	/// </summary>
	public static class ResultTransformation
	{
		/// <summary>
		/// A pair in the local axes turned into the principal axes of the element's section (its
		/// start section's principal angle; none gives the pair as it is).
		/// </summary>
		public static void LocalToPrincipal(double valY, double valZ, out double val1, out double val2, IElement1D element)
		{
			double alpha = element?.CrossSectionBegin?.CssCharact?.Alpha ?? 0.0;
			double cos = Math.Cos(alpha), sin = Math.Sin(alpha);
			val1 = valY * cos + valZ * sin;
			val2 = -valY * sin + valZ * cos;
		}

		/// <summary>
		/// A pair in the principal axes (at the angle alpha from the local ones) turned into the
		/// element's local axes.
		/// </summary>
		public static void PrincipalToLocal(double val1, double val2, out double valY, out double valZ, IElement1D element, double alpha)
		{
			double cos = Math.Cos(alpha), sin = Math.Sin(alpha);
			valY = val1 * cos - val2 * sin;
			valZ = val1 * sin + val2 * cos;
		}

		/// <summary>
		/// A vector in the global axes given in the element's local axes at the relative position
		/// on its segment, its rotation about its axis applied.
		/// </summary>
		public static Vector3D GlobalToLocal(IPoint3D vectorInGcs, IElement1D element, double relativePosition)
		{
			IMatrix44 lcs = element.GetLcsOnPositionNoRotation(relativePosition);
			Vector3D local = lcs.TransformToLCS(new Vector3D(vectorInGcs.X, vectorInGcs.Y, vectorInGcs.Z));
			double cos = Math.Cos(element.RotationRx), sin = Math.Sin(element.RotationRx);
			return new Vector3D(local.X, local.Y * cos + local.Z * sin, -local.Y * sin + local.Z * cos);
		}
	}
}
