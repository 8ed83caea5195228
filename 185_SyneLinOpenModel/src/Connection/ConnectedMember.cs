namespace SyneLin.OpenModel.Connection
{
	public class ConnectedMember : OpenElementId
	{
		public ReferenceElement MemberId { get; set; }
		public ReferenceElement IdEntityRef { get; set; }
		public double RotationAngle { get; set; }
		public bool IsContinuous { get; set; }
	}
}
