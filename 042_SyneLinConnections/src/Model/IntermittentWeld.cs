using System;
using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A weld laid in pieces of the given length, one every pitch, from the start of its line.
	/// </summary>
	public class IntermittentWeld : Weld, IIntermittentWeld
	{
		public IntermittentWeld(IWeldable part1, IWeldable part2)
			: base(part1, part2)
		{
		}

		/// <summary>The length of one piece.</summary>
		public double Length { get; set; }

		/// <summary>The distance from the start of one piece to the start of the next.</summary>
		public double Pitch { get; set; }

		public IWeldGeometry GetIntermittentSegments()
		{
			return new WeldGeometry
			{
				Line1 = Split(Geometry?.Line1),
				Line2 = Split(Geometry?.Line2),
				RelatedPltEdge = Geometry?.RelatedPltEdge,
			};
		}

		public override IWeld Clone()
		{
			var clone = new IntermittentWeld(null, null) { Length = Length, Pitch = Pitch };
			clone.ConnectedParts.Clear();
			CopyTo(clone);
			return clone;
		}

		private IPolyLine3D Split(IPolyLine3D line)
		{
			if (line == null || Length <= 0.0 || Pitch < Length)
			{
				return line;
			}

			var pieces = new PolyLine3D();
			double total = line.GetLength();
			for (double start = 0.0; start < total; start += Pitch)
			{
				double end = Math.Min(start + Length, total);
				pieces.Add(new LineSegment3D(GeomOperation.GetPointOnPolyLine(line, start / total), GeomOperation.GetPointOnPolyLine(line, end / total)));
			}

			return pieces;
		}
	}
}
