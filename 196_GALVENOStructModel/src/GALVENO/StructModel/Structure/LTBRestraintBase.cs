using System;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// What the point and line restraints share: kind, orientation, symbol length and offset.
	/// </summary>
	[Serializable]
	public abstract class LTBRestraintBase : ElementBase, ILTBRestraint
	{
		protected LTBRestraintBase()
		{
		}

		protected LTBRestraintBase(LTBRestraintBase source)
		{
			this.RestraintType = source.RestraintType;
			this.RestraintOrientation = source.RestraintOrientation;
			this.RestraintLength = source.RestraintLength;
			this.Offset = source.Offset;
		}

		/// <inheritdoc/>
		public LTBRestraintType RestraintType { get; set; }

		/// <inheritdoc/>
		public LTBRestraintOrientation RestraintOrientation { get; set; }

		/// <inheritdoc/>
		public double RestraintLength { get; set; }

		/// <inheritdoc/>
		public double Offset { get; set; }
	}
}
