namespace SyneLin.OpenModel.Material
{
	public class MaterialStrength
	{
		public double Fy { get; set; }
		public double Fu { get; set; }
		public double MaxThickness { get; set; }
	}
}
