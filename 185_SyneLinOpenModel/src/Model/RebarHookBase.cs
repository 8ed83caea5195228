using System.Xml.Serialization;

namespace SyneLin.OpenModel.Model
{
	[XmlInclude(typeof(RebarHookBend))]
	public abstract class RebarHookBase
	{
		public double Length { get; set; }
	}
}
