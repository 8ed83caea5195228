using System.Xml.Serialization;

namespace SyneLin.OpenModel.Material
{
	[XmlInclude(typeof(MatSteelAISC))]
	[XmlInclude(typeof(MatSteelAUS))]
	[XmlInclude(typeof(MatSteelCHN))]
	[XmlInclude(typeof(MatSteelCISC))]
	[XmlInclude(typeof(MatSteelEc2))]
	[XmlInclude(typeof(MatSteelHKG))]
	[XmlInclude(typeof(MatSteelIND))]
	[XmlInclude(typeof(MatSteelRUS))]
	[OpenModelClass("GALVENO.StructModel.Libraries.Material.MaterialSteel", "GALVENO.StructModel.Libraries.Material.IMaterial")]
	public class MatSteel : Material
	{
		public double fy { get; set; }
		public double fu { get; set; }
		public double fy40 { get; set; }
		public double fu40 { get; set; }
		public MaterialStrengthProperty MaterialStrength { get; set; }
	}
}
