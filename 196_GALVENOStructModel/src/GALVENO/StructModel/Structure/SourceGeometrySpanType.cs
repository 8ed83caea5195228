namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The shape of a span of a tendon's source geometry: the lettered and numbered span kinds of
	/// the span editor (lines, poly-parabolas and their reverse curves, circular arcs) and the
	/// kinds a span is made with from a beam's spans and support points.
	/// </summary>
	public enum SourceGeometrySpanType
	{
		NotDefined,
		Line,
		Parabola,
		Arc,
		Clough,
		PolyParabola,
		PolyParabolaLine,
		LineReversePolyParabola,
		PolyParabolaReversePolyParabola,
		ReversePolyParabolaPolyParabola,
		ReversePolyParabolaPolyParabolaReversePolyParabola,
		LeftCircular,
		RightCircular,
		CompoundCircular,
		TypeA,
		TypeB,
		TypeC,
		TypeD,
		TypeE,
		TypeF,
		Type1,
		Type2,
		Type3,
		Type4,
		Type5,
		Type6,
		Type7,
		Span,
		SpanPoint,
		SpanZero,
		ZeroSpan,
		ZeroZero,
		LineZero,
		ZeroLine,
	}
}
