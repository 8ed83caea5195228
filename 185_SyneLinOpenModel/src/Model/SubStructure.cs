namespace SyneLin.OpenModel.Model
{
	public class SubStructure : OpenElementId
	{
		public string Name { get; set; }
	}
}
