using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// Sums of loads: two lists of loads, each scaled by its factor, give new loads made by the
	/// factory, where loads that act on the same place are added into one.
	/// </summary>
	public static class LoadExtension
	{
		private const double Tolerance = 1e-9;

		/// <summary>
		/// Gives mult1 * loads1 + mult2 * loads2 as new line loads; loads on the same line and the
		/// same stretch, of one type and direction, are added into one.
		/// </summary>
		public static IEnumerable<ILoadOnLine> MergeLoadsOnLine(this IEnumerable<ILoadOnLine> loads1, double mult1, IEnumerable<ILoadOnLine> loads2, double mult2, ILoadingItemFactory factory)
		{
			var merged = new List<ILoadOnLine>();
			foreach (var pair in Scaled(loads1, mult1).Concat(Scaled(loads2, mult2)))
			{
				ILoadOnLine load = pair.Item1;
				double factor = pair.Item2;
				ILoadOnLine same = merged.FirstOrDefault(m => m.GeometryPolyLine == load.GeometryPolyLine && m.Member == load.Member
					&& m.Type == load.Type && m.Direction == load.Direction
					&& Math.Abs(m.RelativeBeginPosition - load.RelativeBeginPosition) < Tolerance
					&& Math.Abs(m.RelativeEndPosition - load.RelativeEndPosition) < Tolerance);
				if (same == null)
				{
					same = factory.CreateLoadOnLine();
					same.Name = load.Name;
					same.GeometryPolyLine = load.GeometryPolyLine;
					same.Member = load.Member;
					same.Type = load.Type;
					same.Direction = load.Direction;
					same.RelativeBeginPosition = load.RelativeBeginPosition;
					same.RelativeEndPosition = load.RelativeEndPosition;
					merged.Add(same);
				}

				same.Bimp = same.Bimp + Scale(load.Bimp, factor);
				same.Eimp = same.Eimp + Scale(load.Eimp, factor);
			}

			return merged;
		}

		/// <summary>
		/// Gives mult1 * loads1 + mult2 * loads2 as new point loads; loads in the same point are
		/// added into one.
		/// </summary>
		public static IEnumerable<ILoadInPoint> MergeLoadsInPoint(this IEnumerable<ILoadInPoint> loads1, double mult1, IEnumerable<ILoadInPoint> loads2, double mult2, ILoadingItemFactory factory)
		{
			var merged = new List<ILoadInPoint>();
			foreach (var pair in Scaled(loads1, mult1).Concat(Scaled(loads2, mult2)))
			{
				ILoadInPoint load = pair.Item1;
				ILoadInPoint same = merged.FirstOrDefault(m => m.Geometry == load.Geometry || (m.Geometry != null && load.Geometry != null
					&& Math.Abs(m.Geometry.X - load.Geometry.X) < Tolerance && Math.Abs(m.Geometry.Y - load.Geometry.Y) < Tolerance
					&& Math.Abs(m.Geometry.Z - load.Geometry.Z) < Tolerance));
				if (same == null)
				{
					same = factory.CreateLoadInPoint();
					same.Name = load.Name;
					same.Geometry = load.Geometry;
					merged.Add(same);
				}

				foreach (LoadImpulseComponent component in Enum.GetValues(typeof(LoadImpulseComponent)))
				{
					same.SetValue(component, same.GetValue(component) + pair.Item2 * load.GetValue(component));
				}
			}

			return merged;
		}

		/// <summary>Gives whether the load case holds any load.</summary>
		public static bool Any(ILoadCase loadCase)
		{
			return loadCase != null && ((loadCase.LoadsOnLine?.Any() ?? false) || (loadCase.LoadsInPoint?.Any() ?? false) || (loadCase.LoadsOnSurface?.Any() ?? false));
		}

		private static IEnumerable<Tuple<T, double>> Scaled<T>(IEnumerable<T> loads, double factor)
		{
			return (loads ?? Enumerable.Empty<T>()).Where(l => l != null).Select(l => Tuple.Create(l, factor));
		}

		private static LoadImpulse Scale(LoadImpulse impulse, double factor)
		{
			return new LoadImpulse(impulse.X * factor, impulse.Y * factor, impulse.Z * factor);
		}
	}
}
