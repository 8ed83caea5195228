using System;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load along a stretch of a line: its impulses at the begin and end of the stretch, given
	/// by positions relative to the line.
	/// </summary>
	[Serializable]
	public class LoadOnLine : ElementBase, ILoadOnLine
	{
		public LoadImpulse Bimp { get; set; }

		public LoadImpulse Eimp { get; set; }

		public LoadType Type { get; set; }

		public LoadDirection Direction { get; set; }

		public int Member { get; set; }

		public IPolyLine3D GeometryPolyLine { get; set; }

		public double RelativeBeginPosition { get; set; }

		public double RelativeEndPosition { get; set; } = 1.0;
	}
}
