using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry2D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A span of a tendon's source geometry in one projection: its kind, its start and end
	/// points, the top and bottom lines of the beam it runs between, and the curve worked out
	/// from them.
	/// </summary>
	public interface ITendonSourceGeometrySpan : IModelItem
	{
		/// <summary>Gets the kind of the span.</summary>
		SourceGeometrySpanType SpanType { get; }

		/// <summary>Gets or sets the projection the span lies in.</summary>
		Projection2D Projection { get; set; }

		/// <summary>Gets or sets the point the span starts at (the previous span's end point).</summary>
		ITendonSourceGeometrySpanPointBase StartPoint { get; set; }

		/// <summary>Gets or sets the point the span ends at.</summary>
		ITendonSourceGeometrySpanPointBase EndPoint { get; set; }

		/// <summary>Gets the span's points: its start, its middle points and its end.</summary>
		IList<ITendonSourceGeometrySpanPointBase> Points { get; }

		/// <summary>Gets the points of the span's curve, one for each of its points.</summary>
		IList<IdaComPoint2D> RealPoints { get; }

		/// <summary>Gets or sets the top line of the beam along the span.</summary>
		IPolyLine2D TopLine { get; set; }

		/// <summary>Gets or sets the bottom line of the beam along the span.</summary>
		IPolyLine2D BottomLine { get; set; }

		/// <summary>Gets the curve of the tendon along the span.</summary>
		IPolyLine2D Curve { get; }

		/// <summary>Gets or sets the reference geometry the span is laid along.</summary>
		ITendonReferenceGeometry ReferenceGeometry { get; set; }

		/// <summary>Gets a value indicating whether the span gives a curve.</summary>
		bool IsValid { get; }

		/// <summary>
		/// Cuts a length off the span at its beginning or end: gives the piece cut off and the
		/// piece left; false where the span is too short.
		/// </summary>
		bool Trim(double length, bool atBegin, out IPolyLine2D trimCurve, out IPolyLine2D extendCurve);

		/// <summary>Lengthens the span at its beginning or end by the given curves.</summary>
		void Extend(IPolyLine2D extendCurve, IPolyLine2D trimCurve, bool atBegin);

		/// <summary>Lengthens (or, given a negative length, shortens) the span at its beginning or end.</summary>
		void Extend(double length, bool atBegin);
	}
}
