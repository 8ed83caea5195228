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
	}
}
