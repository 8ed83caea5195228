/*
 * Provides a disposable base for result readers and two holders of values sampled along a 2D
 * segment. DataReader builds the index and value file paths inside a result directory, wraps
 * opening of block files and runs a derived class's cleanup at most once. SegmentPointValue stores
 * one sample with its point, position and three values, and SegmentValues gathers such samples for
 * one segment and asks a helper for the tangent at a position.
 */
using CI.Geometry2D;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Result
{
	public abstract class DataReader : IDisposable
	{
		/// <summary>
		/// Set on the first Dispose so a second call does not run Disposing again.
		/// </summary>
		private bool disposed = false;

		protected DataReader()
		{
		}

		protected abstract void Disposing();

		/// <summary>
		/// Close only runs the derived cleanup in Closing; it does not mark the object disposed, so
		/// Dispose can still run Disposing later.
		/// </summary>
		public void Close()
		{
			Closing();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// For example, directory "res" and extension "dat" give "res\index.dat" on Windows.
		/// </summary>
		protected string GetIndexFileName(string filePath, string extension)
		{
			string fileName = $"index.{extension}";
			return Path.Combine(filePath, fileName);
		}

		protected string GetValueFileName(string filePath, string extension)
		{
			string fileName = $"val.{extension}";
			return Path.Combine(filePath, fileName);
		}

		// The names the group and 2D data readers give the same files and calls.
		protected string GetDataFileName(string filePath, string extension)
		{
			return GetValueFileName(filePath, extension);
		}

		protected string GetFileName(string filePath, string extension)
		{
			return GetValueFileName(filePath, extension);
		}

		protected static bool Open(GALVENO.Results.Int64BlockReader reader, string fileName)
		{
			return reader.Open(fileName);
		}

		protected static bool Open(GALVENO.Results.FloatBlockFile file, string fileName, bool write)
		{
			return file.Open(fileName, write);
		}

		protected abstract void Closing();

		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					Disposing();
				}
				disposed = true;
			}
		}
	}

	public class SegmentPointValue
	{
		private Point point;

		private readonly double valA;

		private readonly double valB;

		private readonly double valC;

		private readonly double pos;

		public double ValA => valA;

		public double ValB => valB;

		public double ValC => valC;

		public Point Point => point;

		public double Pos => pos;

		public SegmentPointValue(Point point, double pos, double valA, double valB, double valC)
		{
			this.point = point;
			this.pos = pos;
			this.valA = valA;
			this.valB = valB;
			this.valC = valC;
		}

		/// <summary>
		/// Index 0, 1 and 2 map to ValA, ValB and ValC; any other index throws.
		/// </summary>
		public double GetValue(int inx)
		{
			switch (inx)
			{
			case 0:
				return ValA;
			case 1:
				return ValB;
			case 2:
				return ValC;
			default:
				throw new Exception("Index out of range");
			}
		}
	}

	public class SegmentValues
	{
		/// <summary>
		/// Kept non-readonly because GetTangent passes it by ref, so the helper call may replace
		/// it.
		/// </summary>
		private Point point;

		private readonly IList<SegmentPointValue> values;

		private readonly ISegment2D Seg;

		public IList<SegmentPointValue> Values => values;

		public ISegment2D Segment => Seg;

		public Point Point => point;

		public SegmentValues(Point point, ISegment2D segment)
		{
			Seg = segment;
			this.point = point;
			values = new List<SegmentPointValue>();
		}

		/// <summary>
		/// Hands the sample list, the stored point and the position to ValueTangetLineList, which
		/// returns the tangent vector.
		/// </summary>
		public Vector GetTangent(double pos)
		{
			return ValueTangetLineList.GetTangetAndPoint(Values, ref point, pos);
		}
	}
}
