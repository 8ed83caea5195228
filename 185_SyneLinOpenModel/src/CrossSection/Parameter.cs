using System.Xml.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
	[XmlInclude(typeof(ParameterBool))]
	[XmlInclude(typeof(ParameterDouble))]
	[XmlInclude(typeof(ParameterReferenceElement))]
	[XmlInclude(typeof(ParameterString))]
	public abstract class Parameter
	{
		public string Name { get; set; }

		/// <summary>Another name of <see cref="Name"/>.</summary>
		[XmlIgnore]
		public string ParameterName { get => Name; set => Name = value; }
	}
}
