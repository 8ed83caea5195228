namespace SyneLin.OpenModel.Detail
{
	public class Wall : OpenElementId
	{
		public string Name { get; set; }
	}
}
