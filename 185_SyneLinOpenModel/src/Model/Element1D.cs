namespace SyneLin.OpenModel.Model
{
	[OpenModelClass("GALVENO.StructModel.Structure.Element1D", "GALVENO.StructModel.Structure.IElement1D")]
	public class Element1D : OpenElementId
	{
		public string Name { get; set; }
		public ReferenceElement Segment { get; set; }
		public ReferenceElement CrossSectionBegin { get; set; }
		public ReferenceElement CrossSectionEnd { get; set; }
		public double RotationRx { get; set; }

		/// <summary>Other names of <see cref="CrossSectionBegin"/> and <see cref="CrossSectionEnd"/>, as the open model's creator sets them.</summary>
		[System.Xml.Serialization.XmlIgnore]
		public ReferenceElement CrossSection1 { get => CrossSectionBegin; set => CrossSectionBegin = value; }
		[System.Xml.Serialization.XmlIgnore]
		public ReferenceElement CrossSection2 { get => CrossSectionEnd; set => CrossSectionEnd = value; }
		public double EccentricityBeginX { get; set; }
		public double EccentricityBeginY { get; set; }
		public double EccentricityBeginZ { get; set; }
		public double EccentricityEndX { get; set; }
		public double EccentricityEndY { get; set; }
		public double EccentricityEndZ { get; set; }

		/// <summary>
		/// The element's cross-section, as the structural model's creator reads it: the section at its
		/// begin (<see cref="CrossSectionBegin"/>).
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		[System.Xml.Serialization.XmlIgnore]
		public ReferenceElement CrossSection { get => CrossSectionBegin; set => CrossSectionBegin = value; }

		/// <summary>The section the element's stiffness is taken from where it differs from its cross-section; null where none.</summary>
		public ReferenceElement ElasticCrossSection { get; set; }
	}
}
