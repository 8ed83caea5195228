using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
	[XmlInclude(typeof(CrossSectionGeneralColdFormed))]
	public class CrossSectionParameter : CrossSection
	{
		/// <summary>The name of the string parameter that holds the catalogue profile's GUID.</summary>
		public const string ProfileGuid = nameof(ProfileGuid);

		/// <summary>The section's id, as the conversion's messages name it.</summary>
		[XmlIgnore]
		public int CrossSectionId => Id;

		public CrossSectionType CrossSectionType { get; set; }
		public ReferenceElement Material { get; set; }
		public double CrossSectionRotation { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public List<Parameter> Parameters { get; set; } = new List<Parameter>();
	}
}
