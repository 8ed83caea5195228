/*
 * Maps positions between two span layouts, master and slave, whose spans are matched by index.
 * Each list of span lengths becomes a list of cumulative node points. A position is converted by
 * locating its span in one layout, taking its fraction along that span and applying the same
 * fraction to the matching span of the other layout. For example master spans 10 and 20 with slave
 * spans 5 and 15 give nodes 0, 10, 30 and 0, 5, 20, so master position 20 lies halfway along span
 * 1 and maps to slave position 12.5.
 */
using System.Collections.Generic;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Helper class to compare two spans strucutres (beteen master and slave)
	/// </summary>
	internal class SpansMapper
	{
		/// <summary>
		/// Node positions start at 0, with one more node than there are spans.
		/// </summary>
		private IList<double> masterSpansPoints;
		private IList<double> slaveSpansPoints;

		public SpansMapper(IList<double> masterSpans, IList<double> slaveSpans)
		{
			masterSpansPoints = CreateSpansPoint(masterSpans);
			slaveSpansPoints = CreateSpansPoint(slaveSpans);
		}

		private IList<double> CreateSpansPoint(IList<double> spans)
		{
			double point = 0.0;
			IList<double> points = new List<double>();
			points.Add(point);
			foreach(double spanLenght in spans)
			{
				point += spanLenght;
				points.Add(point);
			}
			return points;
		}

		internal double GetSlavePosition(double masterPoint, bool begin)
		{
			int masterIndex1, masterIndex2;
			double relativeBetween;

			FindIntervalNodes(masterSpansPoints, masterPoint, begin, out masterIndex1, out masterIndex2, out relativeBetween);
			if(masterIndex1 < 0 || masterIndex2 < 0)
			{
				// NaN marks a position before the first node or past the last one.
				return double.NaN;
			}
			return slaveSpansPoints[masterIndex1] + (slaveSpansPoints[masterIndex2] - slaveSpansPoints[masterIndex1]) * relativeBetween;
		}

		internal double GetMasterPosition(double slavePoint, bool begin)
		{
			int masterIndex1, masterIndex2;
			double relativeBetween;

			FindIntervalNodes(slaveSpansPoints, slavePoint, begin, out masterIndex1, out masterIndex2, out relativeBetween);
			if(masterIndex1 < 0 || masterIndex2 < 0)
			{
				return double.NaN;
			}
			return masterSpansPoints[masterIndex1] + (masterSpansPoints[masterIndex2] - masterSpansPoints[masterIndex1]) * relativeBetween;
		}

		/// <summary>
		/// Ratio of the master span length to the slave span length, so 10 over 5 gives 2; an index
		/// out of range or a zero-length slave span yields 1.
		/// </summary>
		internal double GetMasterSpanRatio(int spanIndex)
		{
			if(spanIndex < 0 || masterSpansPoints.Count - 1 <= spanIndex)
			{
				return 1.0;
			}
			double masterSpanLength = masterSpansPoints[spanIndex + 1] - masterSpansPoints[spanIndex];
			double slaveSpanLength = slaveSpansPoints[spanIndex + 1] - slaveSpansPoints[spanIndex];
			if(slaveSpanLength.IsZero())
			{
				return 1;
			}
			return masterSpanLength / slaveSpanLength;
		}

		internal double GetSlaveSpanRatio(int spanIndex)
		{
			if(spanIndex < 0 || slaveSpansPoints.Count - 1 <= spanIndex)
			{
				return 1.0;
			}
			double slaveSpanLength = slaveSpansPoints[spanIndex + 1] - slaveSpansPoints[spanIndex];
			double masterSpanLength = masterSpansPoints[spanIndex + 1] - masterSpansPoints[spanIndex];
			if(masterSpanLength.IsZero())
			{
				return 1;
			}
			return slaveSpanLength / masterSpanLength;
		}

		/// <summary>
		/// Uses begin set to true, so a node belongs to the span that starts there, except the last
		/// node, which belongs to the last span; returns -1 when the position lies outside all
		/// spans.
		/// </summary>
		internal int GetMasterSpanIndex(double position)
		{
			int masterIndex1, masterIndex2;
			double relativeBetween;
			FindIntervalNodes(masterSpansPoints, position, true, out masterIndex1, out masterIndex2, out relativeBetween);
			if(masterIndex1 < 0 || masterIndex2 < 0)
			{
				return -1;
			}
			return masterIndex1;
		}

		internal int GetSlaveSpanIndex(double position)
		{
			int masterIndex1, masterIndex2;
			double relativeBetween;
			FindIntervalNodes(slaveSpansPoints, position, true, out masterIndex1, out masterIndex2, out relativeBetween);
			if(masterIndex1 < 0 || masterIndex2 < 0)
			{
				return -1;
			}
			return masterIndex1;
		}

		/// <summary>
		/// Scans the nodes with a tolerance of 0.01 and returns the indices of the bracketing span
		/// and the fraction along it; both indices stay -1 when no span contains the position.
		/// </summary>
		private void FindIntervalNodes(IList<double> points, double position, bool begin, out int start, out int stop, out double relativeBetween)
		{
			start = -1;
			stop = -1;
			relativeBetween = 0;
			for(int i = 0; i < points.Count; i++)
			{
				double point = points[i];
				if(point.IsEqual(position, 0.01))
				{
					// On a node, begin picks the span starting there and !begin the span ending
					// there, falling back to the only span available at the first or last node;
					// with nodes 0, 10, 30, position 10 gives span 0 to 1 when begin is false and
					// span 1 to 2 when it is true.
					if(begin && i + 1 < points.Count || !begin && i == 0)
					{
						// begin of span
						start = i;
						stop = i + 1;
						break;
					}
					stop = i;
					start = i - 1;
					break;
				}
				else if(point.IsGreater(position, 0.01))
				{
					stop = i;
					start = i - 1;
					break;
				}
			}
			if(start != -1 && stop != -1)
			{
				double totalIntervalWidth = points[stop] - points[start];
				// The fraction uses the exact position, so a match within the tolerance can give a
				// value slightly below 0 or above 1.
				relativeBetween = (position - points[start]) / totalIntervalWidth;
			}
		}
	}
}
