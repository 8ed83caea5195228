namespace SyneLin.OpenModel.Model
{
	public class LineSupportSegment : OpenElementId
	{
		public string Name { get; set; }
		public ReferenceElement Member { get; set; }
	}
}
