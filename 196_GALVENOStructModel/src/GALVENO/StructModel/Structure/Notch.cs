using System;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A notch cut into a steel member (an attribute of the member): its kind, its widths at the
	/// upper and lower flange and its height, and its place on the member (a point on the member's
	/// line).
	/// </summary>
	[Serializable]
	public class Notch : ElementBase, INotch, IGeometryElementBase
	{
		public Notch()
		{
		}

		/// <summary>
		/// A copy of the source notch's kind and sizes; it shares the source's place.
		/// </summary>
		public Notch(INotch source)
		{
			this.NotchType = source.NotchType;
			this.WidthUpper = source.WidthUpper;
			this.WidthLower = source.WidthLower;
			this.Height = source.Height;
			this.Geometry = (source as IGeometryElementBase)?.Geometry;
		}

		/// <inheritdoc/>
		public NotchType NotchType { get; set; }

		/// <inheritdoc/>
		public double WidthUpper { get; set; }

		/// <inheritdoc/>
		public double WidthLower { get; set; }

		/// <inheritdoc/>
		public double Height { get; set; }

		/// <summary>
		/// Where the notch is: a point on the member's line.
		/// </summary>
		public ElementBase Geometry { get; set; }
	}
}
