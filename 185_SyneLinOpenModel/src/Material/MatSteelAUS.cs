namespace SyneLin.OpenModel.Material
{
	[OpenModelClass("GALVENO.StructModel.Libraries.Material.AUS.MatSteelAUS", "GALVENO.StructModel.Libraries.Material.IMaterial")]
	public class MatSteelAUS : MatSteel
	{
		public double PhiOMFy { get; set; }
		public double PhiOMFu { get; set; }
	}
}
