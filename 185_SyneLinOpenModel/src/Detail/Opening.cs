namespace SyneLin.OpenModel.Detail
{
	public class Opening : OpenElementId
	{
		public string Name { get; set; }
	}
}
