namespace SyneLin.OpenModel.Model
{
	public class RigidLink : OpenElementId
	{
		public string Name { get; set; }
		public ReferenceElement MasterNode { get; set; }
	}
}
