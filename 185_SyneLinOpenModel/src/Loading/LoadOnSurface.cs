namespace SyneLin.OpenModel.Loading
{
	public class LoadOnSurface : OpenElementId
	{
		public ReferenceElement ReferenceElement { get; set; }
	}
}
