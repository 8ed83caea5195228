namespace SyneLin.OpenModel.Model
{
	public class HingeElement1D : OpenElementId
	{
		public string Name { get; set; }
	}
}
