using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GALVENO
{
	/// <summary>
	/// Comparisons of real numbers within a tolerance (see <see cref="CI.Math.Numerical"/>), and
	/// small helpers on sequences, points and exceptions; written as extensions of their types.
	/// </summary>
	public static class Extension
	{
		public static bool IsZero(this double value, double tolerance = CI.Math.Numerical.DefaultTolerance) => CI.Math.Numerical.IsZero(value, tolerance);

		public static bool IsZero(this float value, float tolerance) => CI.Math.Numerical.IsZero(value, tolerance);

		public static bool IsEqual(this double value, double other, double tolerance = CI.Math.Numerical.DefaultTolerance) => CI.Math.Numerical.IsEqual(value, other, tolerance);

		/// <summary>
		/// True where the value is zero within the given tolerance: 009's isometric arrow asks it of a
		/// direction's components (<c>!(vect.X).EQL(1e-9)</c>: the first component that is not zero).
		/// </summary>
		public static bool EQL(this double value, double tolerance) => CI.Math.Numerical.IsZero(value, tolerance);

		public static bool IsGreater(this double value, double other, double tolerance = CI.Math.Numerical.DefaultTolerance) => CI.Math.Numerical.IsGreater(value, other, tolerance);

		public static bool IsLesser(this double value, double other, double tolerance = CI.Math.Numerical.DefaultTolerance) => CI.Math.Numerical.IsLesser(value, other, tolerance);

		public static bool IsGreaterOrEqual(this double value, double other, double tolerance = CI.Math.Numerical.DefaultTolerance) => CI.Math.Numerical.IsGreaterOrEqual(value, other, tolerance);

		public static bool IsLesserOrEqual(this double value, double other, double tolerance = CI.Math.Numerical.DefaultTolerance) => CI.Math.Numerical.IsLesserOrEqual(value, other, tolerance);

		public static double Distance(this System.Windows.Point point, System.Windows.Point other) => (other - point).Length;

		/// <summary>
		/// True where the points are the tolerance or less apart.
		/// </summary>
		public static bool IsEqualWithTolerance(this System.Windows.Point point, System.Windows.Point other, double tolerance) => Distance(point, other) <= tolerance;

		/// <summary>
		/// The value rounded to the nearest whole multiple of step (a coordinate cleaned of noise
		/// below the step, a slider's value as a whole number of its steps).
		/// </summary>
		public static double Correct(this double value, double step) => System.Math.Round(value / step) * step;

		/// <summary>The date and time in the current culture's short form (short date, short time).</summary>
		public static string ToShortString(this DateTime value) => value.ToString("g");

		/// <summary>The date and time in the current culture's long form (long date, long time).</summary>
		public static string ToLongString(this DateTime value) => value.ToString("F");

		/// <summary>The short form under the name 051's project records call.</summary>
		public static string ToIdeaShortString(this DateTime value) => ToShortString(value);

		/// <summary>The long form under the name 051's project records call.</summary>
		public static string ToIdeaString(this DateTime value) => ToLongString(value);

		/// <summary>The item alone in an array.</summary>
		public static T[] AsArray<T>(this T item) => new[] { item };

		/// <summary>
		/// The first item with the biggest key (an empty sequence throws).
		/// </summary>
		public static T MaxBy<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key) => Extreme(items, key, 1);

		/// <summary>
		/// The first item with the smallest key (an empty sequence throws).
		/// </summary>
		public static T MinBy<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key) => Extreme(items, key, -1);

		private static T Extreme<T, TKey>(IEnumerable<T> items, Func<T, TKey> key, int sign)
		{
			Comparer<TKey> comparer = Comparer<TKey>.Default;
			T best = items.First();
			TKey bestKey = key(best);
			foreach (T item in items.Skip(1))
			{
				TKey itemKey = key(item);
				if (sign * comparer.Compare(itemKey, bestKey) > 0)
				{
					best = item;
					bestKey = itemKey;
				}
			}

			return best;
		}

		/// <summary>
		/// Appends the items in their order, as List.AddRange does, to any list.
		/// </summary>
		public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
		{
			foreach (T item in items)
			{
				list.Add(item);
			}
		}

		/// <summary>An angle in radians in degrees.</summary>
		public static double Degrees(this double radians) => radians * 180.0 / Math.PI;

		/// <summary>
		/// The items ordered so that each comes after the items it depends on (a topological sort);
		/// a dependency cycle throws an InvalidOperationException when throwOnCycle is set, and is
		/// otherwise broken where it is met.
		/// </summary>
		public static IEnumerable<T> TSort<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> dependencies, bool throwOnCycle = false)
		{
			var sorted = new List<T>();
			var visiting = new HashSet<T>();
			var done = new HashSet<T>();
			void Visit(T item)
			{
				if (done.Contains(item))
				{
					return;
				}

				if (!visiting.Add(item))
				{
					if (throwOnCycle)
					{
						throw new InvalidOperationException("Cyclic dependency found.");
					}

					return;
				}

				foreach (T dependency in dependencies(item))
				{
					Visit(dependency);
				}

				visiting.Remove(item);
				done.Add(item);
				sorted.Add(item);
			}

			foreach (T item in items)
			{
				Visit(item);
			}

			return sorted;
		}

		public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
		{
			foreach (T item in items)
			{
				action(item);
			}
		}

		/// <summary>
		/// The index of the first item that matches, or -1.
		/// </summary>
		public static int FirstIndexOf<T>(this IEnumerable<T> items, Func<T, bool> match)
		{
			int index = 0;
			foreach (T item in items)
			{
				if (match(item))
				{
					return index;
				}

				index++;
			}

			return -1;
		}

		/// <summary>
		/// The first item of the least value (values within the tolerance count as equal), or the
		/// default of an empty sequence.
		/// </summary>
		public static T MinByOrDefault<T>(this IEnumerable<T> items, Func<T, double> value, double tolerance)
		{
			T best = default(T);
			double least = double.NaN;
			foreach (T item in items)
			{
				double current = value(item);
				if (double.IsNaN(least) || current.IsLesser(least, tolerance))
				{
					best = item;
					least = current;
				}
			}

			return best;
		}

		/// <summary>
		/// The first item of the greatest value, or the default of an empty sequence.
		/// </summary>
		public static T MaxByOrDefault<T, TValue>(this IEnumerable<T> items, Func<T, TValue> value)
			where TValue : IComparable<TValue>
		{
			T best = default(T);
			TValue greatest = default(TValue);
			bool any = false;
			foreach (T item in items)
			{
				TValue current = value(item);
				if (!any || current.CompareTo(greatest) > 0)
				{
					best = item;
					greatest = current;
					any = true;
				}
			}

			return best;
		}

		/// <summary>
		/// The message of the exception with the messages of its inner exceptions.
		/// </summary>
		public static string GetDescription(this Exception exception)
		{
			return exception.GetDescription(int.MaxValue);
		}

		/// <summary>
		/// The message of the exception with the messages of its inner exceptions, down to
		/// <paramref name="levels"/> exceptions in all.
		/// </summary>
		public static string GetDescription(this Exception exception, int levels)
		{
			var text = new StringBuilder();
			int level = 0;
			for (Exception current = exception; current != null && level < levels; current = current.InnerException, level++)
			{
				if (text.Length > 0)
				{
					text.Append(" -> ");
				}

				text.Append(current.GetType().Name).Append(": ").Append(current.Message);
			}

			return text.ToString();
		}

		/// <summary>
		/// The first item of the least value (values within the tolerance count as equal); items
		/// with no value are passed over, and the default is given where none has one.
		/// </summary>
		public static T MinByOrDefault<T>(this IEnumerable<T> items, Func<T, double?> value, double tolerance)
		{
			return items.Where(i => value(i).HasValue).MinByOrDefault(i => value(i).Value, tolerance);
		}

		/// <summary>
		/// The first item of the greatest value (values within the tolerance count as equal); items
		/// with no value are passed over, and the default is given where none has one.
		/// </summary>
		public static T MaxByOrDefault<T>(this IEnumerable<T> items, Func<T, double?> value, double tolerance)
		{
			T best = default(T);
			double greatest = double.NaN;
			foreach (T item in items)
			{
				double? current = value(item);
				if (current.HasValue && (double.IsNaN(greatest) || current.Value.IsGreater(greatest, tolerance)))
				{
					best = item;
					greatest = current.Value;
				}
			}

			return best;
		}
	}
}
