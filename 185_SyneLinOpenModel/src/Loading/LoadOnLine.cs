using System.Xml.Serialization;

namespace SyneLin.OpenModel.Loading
{
	public class LoadOnLine : OpenElementId
	{
		public string Label { get; set; }
		public LoadImpulse Impulse { get; set; }
		public LoadImpulse LimitedImpulse { get; set; }
		public double FirstPosition { get; set; }
		public double LastPosition { get; set; }
		public double Distance { get; set; }
		public LoadProjection LoadProjection { get; set; }
		[XmlIgnore] public LoadProjection Projection => LoadProjection;
		public ReferenceElement Member { get; set; }
		public ReferenceElement ReferenceElement { get; set; }
		public LoadImpulse ValueImpulseStart { get; set; }
		public LoadImpulse ValueImpulseEnd { get; set; }
		public double StartAtX { get; set; }
		public double StopAtX { get; set; }
		public LoadDirection Direction { get; set; }
		public LoadType Type { get; set; }
	}
}
