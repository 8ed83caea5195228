using System;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A lateral-torsional buckling restraint at a point of a member.
	/// </summary>
	[Serializable]
	public class LTBRestraintPoint : LTBRestraintBase, ILTBRestraintPoint
	{
		public LTBRestraintPoint()
		{
		}

		/// <summary>
		/// A copy of the source restraint; it shares the source's point.
		/// </summary>
		public LTBRestraintPoint(LTBRestraintPoint source)
			: base(source)
		{
			this.Point = source.Point;
			this.IsRepeated = source.IsRepeated;
			this.RepeatN = source.RepeatN;
			this.IsDistributed = source.IsDistributed;
			this.Distance = source.Distance;
		}

		/// <inheritdoc/>
		public IPointOnLine Point { get; set; }

		/// <inheritdoc/>
		public bool IsRepeated { get; set; }

		/// <inheritdoc/>
		public int RepeatN { get; set; }

		/// <inheritdoc/>
		public bool IsDistributed { get; set; }

		/// <inheritdoc/>
		public double Distance { get; set; }
	}
}
