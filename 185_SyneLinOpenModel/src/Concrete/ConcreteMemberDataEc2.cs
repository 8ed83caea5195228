namespace SyneLin.OpenModel.Concrete
{
	public class ConcreteMemberDataEc2 : OpenElementId
	{
		public string Name { get; set; }
		public ReferenceElement Member { get; set; }
	}
}
