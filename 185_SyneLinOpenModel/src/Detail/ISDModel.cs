namespace SyneLin.OpenModel.Detail
{
	public class ISDModel : OpenElementId
	{
		public string Name { get; set; }
	}
}
