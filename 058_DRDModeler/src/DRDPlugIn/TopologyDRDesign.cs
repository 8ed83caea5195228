using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// One topology of a DR-design group, as the topology dialog offers it: its type key, the
	/// picture of its button, and whether its member sketch page is empty.
	/// </summary>
	[DataContract]
	public class TopologyDRDesign
	{
		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public string TopologyType { get; set; }

		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public string ButtonPicture { get; set; }

		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public bool PageMemberSketchEmpty { get; set; }

		public override string ToString()
		{
			return TopologyType;
		}
	}
}
