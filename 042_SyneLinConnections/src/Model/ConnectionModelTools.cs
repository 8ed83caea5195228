using System;
using System.Collections.Generic;
using CI.Geometry3D;
using Media3D = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// The identifier of a part by the operation that made it (the operation id in the low 16
	/// bits, the part's id within the operation above them, as the templates' paths carry it), and
	/// the plates that lie along or across a direction.
	/// </summary>
	public static class ConnectionModelTools
	{
		public static uint GetIdentifier(uint operationId, uint partId)
		{
			return operationId | (partId << 16);
		}

		public static uint GetIdentifier(uint operationId, IdentifierType type)
		{
			return GetIdentifier(operationId, (uint)type);
		}

		/// <summary>The plates whose plane runs along the direction (the sine of the angle between them at most the precision); false when none does.</summary>
		public static bool GetParallelPlatesToVector(this IEnumerable<IPlate> plates, Vector3D direction, out List<IPlate> parallelPlates, double precision = 1e-6)
		{
			parallelPlates = Select(plates, direction.X, direction.Y, direction.Z, (n, d) => Math.Abs(Dot(n, d)) <= precision);
			return parallelPlates.Count > 0;
		}

		public static bool GetParallelPlatesToVector(this IEnumerable<IPlate> plates, Media3D.Vector3D direction, out List<IPlate> parallelPlates, double precision = 1e-6)
		{
			parallelPlates = Select(plates, direction.X, direction.Y, direction.Z, (n, d) => Math.Abs(Dot(n, d)) <= precision);
			return parallelPlates.Count > 0;
		}

		/// <summary>The plates that stand across the direction, their normal along it (the sine of the angle between them at most the precision); false when none does.</summary>
		public static bool GetPerpendicularPlatesToVector(this IEnumerable<IPlate> plates, Vector3D direction, out List<IPlate> perpendicularPlates, double precision = 1e-6)
		{
			perpendicularPlates = Select(plates, direction.X, direction.Y, direction.Z, (n, d) => CrossLength(n, d) <= precision);
			return perpendicularPlates.Count > 0;
		}

		public static bool GetPerpendicularPlatesToVector(this IEnumerable<IPlate> plates, Media3D.Vector3D direction, out List<IPlate> perpendicularPlates, double precision = 1e-6)
		{
			perpendicularPlates = Select(plates, direction.X, direction.Y, direction.Z, (n, d) => CrossLength(n, d) <= precision);
			return perpendicularPlates.Count > 0;
		}

		/// <summary>The plates, in their order, whose unit normal and the unit direction pass the test.</summary>
		private static List<IPlate> Select(IEnumerable<IPlate> plates, double x, double y, double z, Func<double[], double[], bool> test)
		{
			double[] direction = Unit(x, y, z);
			List<IPlate> result = new List<IPlate>();
			if (direction == null || plates == null)
			{
				return result;
			}
			foreach (IPlate plate in plates)
			{
				Media3D.Vector3D? n = plate?.CenterPlane?.NormalVector;
				double[] normal = n == null ? null : Unit(n.Value.X, n.Value.Y, n.Value.Z);
				if (normal != null && test(normal, direction))
				{
					result.Add(plate);
				}
			}
			return result;
		}

		private static double[] Unit(double x, double y, double z)
		{
			double length = Math.Sqrt(x * x + y * y + z * z);
			return length < 1e-12 ? null : new[] { x / length, y / length, z / length };
		}

		private static double Dot(double[] a, double[] b)
		{
			return a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
		}

		private static double CrossLength(double[] a, double[] b)
		{
			double x = a[1] * b[2] - a[2] * b[1];
			double y = a[2] * b[0] - a[0] * b[2];
			double z = a[0] * b[1] - a[1] * b[0];
			return Math.Sqrt(x * x + y * y + z * z);
		}
	}
}
