namespace SyneLin.OpenModel.Detail
{
	public class Reinforcement : OpenElementId
	{
		public string Name { get; set; }
	}
}
