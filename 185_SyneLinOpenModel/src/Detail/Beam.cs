namespace SyneLin.OpenModel.Detail
{
	public class Beam : OpenElementId
	{
		public string Name { get; set; }
	}
}
