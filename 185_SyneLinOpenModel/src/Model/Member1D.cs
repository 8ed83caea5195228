using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Model
{
	[OpenModelClass("GALVENO.StructModel.Structure.Member1D", "GALVENO.StructModel.Structure.IMember1D")]
	public class Member1D : OpenElementId
	{
		public string Name { get; set; }
		[OpenModelProperty("OpenModelType")]
		public Member1DType Type { get; set; }
		public List<ReferenceElement> Elements1D { get; set; } = new List<ReferenceElement>();
		[XmlIgnore] public List<ReferenceElement> ReferenceElements => Elements1D;
		[XmlIgnore] public List<ReferenceElement> Element1D => Elements1D;
		public ReferenceElement StartHingeId { get; set; }
		public ReferenceElement EndHingeId { get; set; }
	}
}
