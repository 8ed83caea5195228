/*
 * Holds the settings of a fixing device as plain auto-properties that are marked for both the data
 * contract serializer and the XML serializer, with each value written as an XML attribute. No
 * property checks its value, so values are kept as given.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DRDModeler.DRDPlugIn
{

	/// <summary>
	/// This class represents the TopologyDRDesignFixingDevice Class
	/// </summary>
	[DataContract]
	public class TopologyDRDesignFixingDevice : TopologyDRDesignBase
	{
		#region Properties

		[XmlAttribute]
		[DataMember]
		public bool IsSupport { get; set; }

		[XmlAttribute]
		[DataMember]
		public bool SupportX { get; set; }

		[XmlAttribute]
		[DataMember]
		public bool SupportZ { get; set; }

		[XmlAttribute]
		[DataMember]
		public double SupportRotation { get; set; }

		[XmlAttribute]
		[DataMember]
		public double Radius { get; set; }
		
		[XmlAttribute]
		[DataMember]
		public int MasterPoint { get; set; }

		[XmlAttribute]
		[DataMember]
		public double PositionX { get; set; }

		[XmlAttribute]
		[DataMember]
		public double PositionZ { get; set; }

		#endregion Properties

		#region ctors

		/// <summary>
		/// The XML serializer needs this public parameterless constructor to create the object
		/// before it sets the attributes.
		/// </summary>
		public TopologyDRDesignFixingDevice()
		{
		}

		#endregion ctors

		#region Public

		#endregion Public

		#region Private

		#endregion Private
	}
}
