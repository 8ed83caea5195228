namespace SyneLin.OpenModel.Detail
{
	public class DappedEnd : OpenElementId
	{
		public string Name { get; set; }
	}
}
