using System;
using System.Linq;

namespace GALVENO.StructModel.Structure
{
	/// <summary>The geometry of a tendon: what it is laid along and the source geometry its path is worked out from.</summary>
	[Serializable]
	public class TendonGeometry : ITendonGeometry
	{
		/// <summary>
		/// Gets a value indicating whether the tendon has a path: it is laid along a curve of some
		/// length and its source geometry gives a curve in each projection.
		/// </summary>
		public bool IsValid
		{
			get
			{
				var curve = this.ReferenceGeometry?.ReferenceCurve;
				var source = this.SourceGeometry;
				return curve != null && curve.Segments.Any() && source != null
					&& source.CurveXY != null && source.CurveXY.Segments.Any()
					&& source.CurveXZ != null && source.CurveXZ.Segments.Any();
			}
		}

		/// <inheritdoc/>
		public ITendonReferenceGeometry ReferenceGeometry { get; set; }

		/// <inheritdoc/>
		public ITendonSourceGeometry SourceGeometry { get; set; }
	}
}
