using System.Collections.Generic;

namespace StructuralModelTools
{
	/// <summary>
	/// An arbitrary (tapered or haunched) beam as the XML import reads it: the member it shapes and
	/// its spans, in order along the member.
	/// </summary>
	public class ArbitraryBeamDataXml
	{
		private IList<SpanBeamDataXml> spanList = new List<SpanBeamDataXml>();

		/// <summary>The source id of the member the beam shapes.</summary>
		public int IdeMember { get; set; }

		/// <summary>The source id of the member the beam shapes (the haunch import's name of <see cref="IdeMember"/>).</summary>
		public int idMember
		{
			get { return this.IdeMember; }
			set { this.IdeMember = value; }
		}

		/// <summary>The id of the beam's key point, under which its haunch conversion is kept.</summary>
		public int KeyPointID { get; set; }

		/// <summary>How the spans give their lengths.</summary>
		public ArbitraryBeamType Type { get; set; }

		/// <summary>True for a beam made from a standard haunch rather than read span by span.</summary>
		public bool standard { get; set; }

		/// <summary>The source id of the beam's shape.</summary>
		public int shapeId { get; set; }

		/// <summary>The beam's spans.</summary>
		public IList<SpanBeamDataXml> Spans
		{
			get { return this.spanList; }
			set { this.spanList = value ?? new List<SpanBeamDataXml>(); }
		}

		/// <summary>The beam's spans (another name of <see cref="Spans"/>).</summary>
		public IList<SpanBeamDataXml> Span
		{
			get { return this.Spans; }
			set { this.Spans = value; }
		}

		/// <summary>The beam's spans (another name of <see cref="Spans"/>).</summary>
		public IList<SpanBeamDataXml> spans
		{
			get { return this.Spans; }
			set { this.Spans = value; }
		}
	}
}
