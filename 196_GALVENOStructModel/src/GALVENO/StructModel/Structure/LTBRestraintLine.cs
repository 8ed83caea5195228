using System;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A lateral-torsional buckling restraint along a part of a member.
	/// </summary>
	[Serializable]
	public class LTBRestraintLine : LTBRestraintBase, ILTBRestraintLine
	{
		public LTBRestraintLine()
		{
		}

		/// <summary>
		/// A copy of the source restraint; it shares the source's begin and end points.
		/// </summary>
		public LTBRestraintLine(LTBRestraintLine source)
			: base(source)
		{
			this.BeginPoint = source.BeginPoint;
			this.EndPoint = source.EndPoint;
			this.Spacing = source.Spacing;
		}

		/// <inheritdoc/>
		public IPointOnLine BeginPoint { get; set; }

		/// <inheritdoc/>
		public IPointOnLine EndPoint { get; set; }

		/// <inheritdoc/>
		public double Spacing { get; set; }
	}
}
