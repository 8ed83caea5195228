namespace SyneLin.OpenModel.Material
{
	public class MaterialBoltGrade : Material
	{
		public double Fy { get; set; }
		public double Fu { get; set; }
	}
}
