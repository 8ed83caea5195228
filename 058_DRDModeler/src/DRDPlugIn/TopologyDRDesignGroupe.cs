using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A named group of DR-design topologies (MAIN_CONTINUITY, BRANCHING, ...), as the service
	/// reads it from its XML file and the topology dialog shows it, one button an item.
	/// </summary>
	[DataContract]
	public class TopologyDRDesignGroupe
	{
		[DataMember]
		[System.Xml.Serialization.XmlAttribute]
		public string GroupName { get; set; }

		/// <summary>
		/// In XML each list item is written as a "Topology" element.
		/// </summary>
		[DataMember]
		[System.Xml.Serialization.XmlArrayItem(ElementName = "Topology", Type = typeof(TopologyDRDesign))]
		public List<TopologyDRDesign> Items { get; set; } = new List<TopologyDRDesign>();
	}
}
