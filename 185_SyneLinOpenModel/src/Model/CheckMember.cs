namespace SyneLin.OpenModel.Model
{
	public class CheckMember : OpenElementId
	{
		public string Name { get; set; }
		public ReferenceElement Member { get; set; }
	}
}
