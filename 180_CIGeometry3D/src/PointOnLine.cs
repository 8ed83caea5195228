using CI.DataModel;

namespace CI.Geometry3D
{
	/// <summary>
	/// A point on a polyline at a position along it, relative to its length unless set otherwise,
	/// from its start unless set otherwise. Its coordinates follow the polyline; a point on no
	/// polyline keeps the coordinates that are set. It is a model item, so the handlers store
	/// it and tell its changes.
	/// </summary>
	public class PointOnLine : ElementBase, IPointOnLine
	{
		private readonly Point3D free = new Point3D();

		public PointOnLine()
		{
		}

		public PointOnLine(IPolyLine3D polyLine, double position)
		{
			PolyLine = polyLine;
			Position = position;
		}

		/// <summary>
		/// A point at the position, relative to the line's length or absolute, from either end.
		/// </summary>
		public PointOnLine(IPolyLine3D polyLine, double position, bool isRelative, bool isFromStart)
			: this(polyLine, position)
		{
			IsRelative = isRelative;
			IsFromStart = isFromStart;
		}

		public IPolyLine3D PolyLine { get; set; }

		public double Position { get; set; }

		public bool IsRelative { get; set; } = true;

		public bool IsFromStart { get; set; } = true;

		public double RelativePositionFromStart
		{
			get
			{
				double length = PolyLine != null && PolyLine.Count > 0 ? PolyLine.GetLength() : 0.0;
				double relative = IsRelative ? Position : (length > 0.0 ? Position / length : 0.0);
				return IsFromStart ? relative : 1.0 - relative;
			}
		}

		public double AbsolutePositionFromStart => RelativePositionFromStart * (PolyLine != null && PolyLine.Count > 0 ? PolyLine.GetLength() : 0.0);

		public double GetAbsolutePosition() => IsRelative ? Position * (PolyLine != null && PolyLine.Count > 0 ? PolyLine.GetLength() : 0.0) : Position;

		public double X { get => Location.X; set => free.X = value; }

		public double Y { get => Location.Y; set => free.Y = value; }

		public double Z { get => Location.Z; set => free.Z = value; }

		private IPoint3D Location => (PolyLine != null && PolyLine.Count > 0 ? GeomOperation.GetPointOnPolyLine(PolyLine, RelativePositionFromStart) : null) ?? free;
	}
}
