namespace SyneLin.OpenModel.Model
{
	public class PointSupportNode : OpenElementId
	{
		public string Name { get; set; }
		public ReferenceElement Node { get; set; }
	}
}
