namespace SyneLin.OpenModel.Detail
{
	public class PatchDevice : OpenElementId
	{
		public string Name { get; set; }
	}
}
