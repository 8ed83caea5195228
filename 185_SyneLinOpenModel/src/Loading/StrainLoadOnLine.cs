namespace SyneLin.OpenModel.Loading
{
	public class StrainLoadOnLine : OpenElementId
	{
		public string Label { get; set; }
		public StrainImpulse Impulse { get; set; }
		public StrainImpulse LimitedImpulse { get; set; }
		public double FirstPosition { get; set; }
		public double LastPosition { get; set; }
		public ReferenceElement ReferenceElement { get; set; }
		public StrainImpulse ValueImpulseStart { get; set; }
		public StrainImpulse ValueImpulseEnd { get; set; }
		public double StartAtX { get; set; }
		public double StopAtX { get; set; }
	}
}
