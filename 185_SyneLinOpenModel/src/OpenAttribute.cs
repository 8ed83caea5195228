namespace SyneLin.OpenModel
{
	public class OpenAttribute : OpenElementId
	{
		public ReferenceElement CommonElement { get; set; }
		public string Name { get; set; }
		public string Value { get; set; }
	}
}
