namespace SyneLin.OpenModel.Loading
{
	public class Settlement : OpenElementId
	{
		public ReferenceElement ReferenceElement { get; set; }
	}
}
