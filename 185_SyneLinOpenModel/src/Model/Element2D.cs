namespace SyneLin.OpenModel.Model
{
	public class Element2D : OpenElementId
	{
		public string Name { get; set; }
		public ReferenceElement Material { get; set; }
		public double Thickness { get; set; }
	}
}
