using System.Collections.Generic;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// Turns a tendon's stresses after its short-term losses into the loads it puts on the
	/// concrete: a force at each anchorage along the tendon and, at points at most the given
	/// distance apart, the deviation force P(i) * t(i) - P(i-1) * t(i-1) of the forces in the
	/// chords that meet there. The loads are in equilibrium and go into the result's load case.
	/// </summary>
	public class EquivalentLoadCalculator
	{
		private readonly ILoadingItemFactory loadingFactory;
		private readonly IGeomItemFactory3D geometryFactory;

		public EquivalentLoadCalculator(ILoadingItemFactory loadingFactory, IGeomItemFactory3D geometryFactory)
		{
			this.loadingFactory = loadingFactory;
			this.geometryFactory = geometryFactory;
		}

		/// <summary>
		/// Calculates the equivalent load of the result, whose short-term losses must be
		/// calculated. With longTermLosses the stresses after the long-term losses are taken where
		/// they are known.
		/// </summary>
		public void Calculate(ITendonResult result, double maxDistance, bool longTermLosses)
		{
			if (result == null || !result.IsShortTermLossesCalculated || result.ListShortTermLosses.Count < 2)
			{
				return;
			}

			// A station is the last calculated point still within maxDistance of the one before.
			IList<IShortTermLosses> all = result.ListShortTermLosses;
			var stations = new List<IShortTermLosses> { all[0] };
			for (int i = 1; i < all.Count; i++)
			{
				if (all[i].Point.Position - stations[stations.Count - 1].Point.Position > maxDistance + 1e-9 && all[i - 1] != stations[stations.Count - 1])
				{
					stations.Add(all[i - 1]);
				}
			}

			IShortTermLosses last = result.ListShortTermLosses[result.ListShortTermLosses.Count - 1];
			if (stations[stations.Count - 1] != last)
			{
				stations.Add(last);
			}

			double area = result.Tendon != null ? result.Tendon.Area : 0.0;
			var loadCase = new LoadCase
			{
				Name = result.Tendon?.Name,
				LoadType = LoadCaseType.PermanentPrestressing,
			};
			Vector3D previous = new Vector3D(0.0, 0.0, 0.0);
			for (int i = 0; i < stations.Count; i++)
			{
				Vector3D next = new Vector3D(0.0, 0.0, 0.0);
				if (i < stations.Count - 1)
				{
					Vector3D chord = GeomOperation.Subtract(stations[i + 1].Point, stations[i].Point).Normalize;
					double force = 0.5 * (Stress(stations[i], longTermLosses) + Stress(stations[i + 1], longTermLosses)) * area;
					next = GeomOperation.Multiply(chord, force);
				}

				IPoint3D point = stations[i].Point;
				loadCase.LoadsInPoint.Add(new LoadInPoint
				{
					Fx = next.X - previous.X,
					Fy = next.Y - previous.Y,
					Fz = next.Z - previous.Z,
					Geometry = this.geometryFactory != null ? this.geometryFactory.CreatePoint3D(point.X, point.Y, point.Z) : new Point3D(point),
				});
				previous = next;
			}

			result.EquivalentLoad = loadCase;
		}

		private static double Stress(IShortTermLosses losses, bool longTermLosses)
		{
			return longTermLosses && !double.IsNaN(losses.SigmaLTL) ? losses.SigmaLTL : losses.SigmaTransfer;
		}
	}
}
