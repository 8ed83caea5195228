using System.Windows;
using GALVENO.StructModel.Libraries.CrossSection;

namespace StructuralModelTools
{
	/// <summary>
	/// One span of an arbitrary (tapered or haunched) beam as the XML import reads it: its length,
	/// the sections at its ends and their eccentricities, and the haunch it carries.
	/// </summary>
	public class SpanBeamDataXml
	{
		/// <summary>The span's index in its beam.</summary>
		public int Id { get; set; }

		/// <summary>The span's index in its beam, as the generated sections record it.</summary>
		public int InxSpan
		{
			get { return this.Id; }
			set { this.Id = value; }
		}

		/// <summary>The span's length: a length, or a fraction of the beam for <see cref="ArbitraryBeamType.PolyLinePercentage"/>.</summary>
		public double Value { get; set; }

		/// <summary>The span's length relative to the beam (the haunch spans' name of <see cref="Value"/>).</summary>
		public double useLengthRel
		{
			get { return this.Value; }
			set { this.Value = value; }
		}

		/// <summary>The id of the span's section in the source file, when it names one.</summary>
		public int? CrossId { get; set; }

		/// <summary>The id of the span's shape in the source file.</summary>
		public int CrosshapeId { get; set; }

		/// <summary>The source id of the span's begin section.</summary>
		public int shapeId { get; set; }

		/// <summary>The source id of the span's end section.</summary>
		public int shapeEndId { get; set; }

		/// <summary>The section at the span's start.</summary>
		public ICrossSection CrossSectionBegin { get; set; }

		/// <summary>The section at the span's end.</summary>
		public ICrossSection CrossSectionEnd { get; set; }

		/// <summary>The section at the span's start (the haunch spans' name of <see cref="CrossSectionBegin"/>).</summary>
		public ICrossSection SectionBeginId
		{
			get { return this.CrossSectionBegin; }
			set { this.CrossSectionBegin = value; }
		}

		/// <summary>The section at the span's end (the haunch spans' name of <see cref="CrossSectionEnd"/>).</summary>
		public ICrossSection SectionEndId
		{
			get { return this.CrossSectionEnd; }
			set { this.CrossSectionEnd = value; }
		}

		/// <summary>0 for a span of one section, 2 for a span tapering from one section to another.</summary>
		public int sectionType { get; set; }

		/// <summary>How the span's sections are aligned to one another.</summary>
		public int alignment { get; set; }

		/// <summary>How the span's fragment is oriented against the previous one (0 starts anew).</summary>
		public int FragmentOrientationId { get; set; }

		/// <summary>The level of the span's web.</summary>
		public int WebLevel { get; set; }

		/// <summary>The eccentricity of the span's begin section.</summary>
		public Point EccentricityBegin { get; set; }

		/// <summary>The eccentricity of the span's end section.</summary>
		public Point EccentricityEnd { get; set; }

		/// <summary>The width of the span's haunch.</summary>
		public double HaunchWidth { get; set; }

		/// <summary>The height of the span's haunch.</summary>
		public double HaunchHeight { get; set; }

		/// <summary>The id of the arbitrary beam's physical section the span belongs to.</summary>
		public int ArbPhysCSID { get; set; }

		/// <summary>The physical section at the span's start.</summary>
		public ICrossSection StartPhysicalCS { get; set; }

		/// <summary>The physical section at the span's end.</summary>
		public ICrossSection EndPhysicalCS { get; set; }

		/// <summary>The section the span's generated sections are cut from.</summary>
		public ICrossSection IdeaCutCSID { get; set; }

		/// <summary>The number of the span's transition segments (0: the section is constant).</summary>
		public int TransPhyCSSegs { get; set; }

		/// <summary>The offset of the physical section at the span's start.</summary>
		public Point EccPhysCSOffsetStart { get; set; }

		/// <summary>The offset of the physical section at the span's end.</summary>
		public Point EccPhysCSOffsetEnd { get; set; }
	}
}
