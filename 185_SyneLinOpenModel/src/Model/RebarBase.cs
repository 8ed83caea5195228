namespace SyneLin.OpenModel.Model
{
	public abstract class RebarBase : OpenElementId
	{
		public string Name { get; set; }
		public int ModelId { get; set; }
	}
}
