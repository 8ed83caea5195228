using System;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A 1D element of a member, on one segment of the member's axis.
	/// </summary>
	[Serializable]
	public class Element1D : ElementBase, IElement1D
	{
		private ISegment3D segment;

		/// <inheritdoc/>
		public ISegment3D Segment
		{
			get
			{
				return this.segment;
			}

			set
			{
				this.segment = value;
				this.NotifyPropertyChanged(nameof(this.Segment));
			}
		}

		/// <inheritdoc/>
		public ILineSegment3D LineSegment => this.segment as ILineSegment3D;

		/// <inheritdoc/>
		public GALVENO.StructModel.Libraries.CrossSection.ICrossSection CrossSectionBegin { get; set; }

		/// <inheritdoc/>
		public GALVENO.StructModel.Libraries.CrossSection.ICrossSection CrossSectionEnd { get; set; }

		/// <summary>The section's offsets from the member's axis at the element's ends, in local y and z.</summary>
		public double EccentricityBeginY { get; set; }

		public double EccentricityEndY { get; set; }

		public double EccentricityBeginZ { get; set; }

		public double EccentricityEndZ { get; set; }

		/// <inheritdoc/>
		public double RotationRx { get; set; }

		/// <inheritdoc/>
		public IMatrix44 GetLcsOnPositionNoRotation(double relativePosition)
		{
			return GeomOperation.GetTransformation(this.segment, relativePosition);
		}
	}
}
