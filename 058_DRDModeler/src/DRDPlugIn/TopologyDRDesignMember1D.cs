/*
 * Holds the settings of a member as auto-properties that both the data contract serializer and the
 * XML serializer can write and read back. These cover CssName and CssParams, the haunch values,
 * position, trim and orientation, and the XML serializer writes each one as an attribute. No
 * property checks or links its value to another property.
 */
using System.Runtime.Serialization;
using SyneLin.DRDesign.Data;
using System.Xml.Serialization;
using SyneLin.DRDesign;

namespace DRDModeler.DRDPlugIn
{

	[DataContract]
	public class TopologyDRDesignMember1D : TopologyDRDesignBase
	{
		#region Properties

		[DataMember]
		[XmlAttribute]
		public bool Active { get; set; }

		[XmlAttribute]
		[DataMember]
		public TopoCssFormcode CssFormCode { get; set; }

		[XmlAttribute]
		[DataMember]
		public string CssName { get; set; }

		[XmlAttribute]
		[DataMember]
		public string CssParams { get; set; }
		
		/// <summary>
		/// Length is kept as a string, and nothing in this class parses or checks it.
		/// </summary>
		[DataMember]
		[XmlAttribute]
		public string Length { get; set; }

		[XmlAttribute]
		[DataMember]
		public double InclinationXZ { get; set; }

		/// <summary>
		/// The XML serializer writes enum-typed properties as the name of the enum member in the
		/// attribute text.
		/// </summary>
		[DataMember]
		[XmlAttribute]
		public TrimMemberType TrimMember { get; set; }

		[DataMember]
		[XmlAttribute]
		public int MasterPoint { get; set; }
		
		[XmlAttribute]
		[DataMember]
		public int InsertPoint { get; set; }

		[XmlAttribute]
		[DataMember]
		public bool Haunch { get; set; }

		[XmlAttribute]
		[DataMember]
		public string CssNameHaunch { get; set; }

		[DataMember]
		[XmlAttribute]
		public string CssParamsHaunch { get; set; }

		[DataMember]
		[XmlAttribute]
		public double PositionX { get; set; }

		[DataMember]
		[XmlAttribute]
		public double PositionZ { get; set; }

		[XmlAttribute]
		[DataMember]
		public HaunchAlignment HaunchAlignment { get; set; }

		[XmlAttribute]
		[DataMember]
		public OrientationType Orientation { get; set; }

		#endregion Properties

		#region ctors

		/// <summary>
		/// The XML serializer uses this public parameterless constructor to create the object
		/// before it sets the properties.
		/// </summary>
		public TopologyDRDesignMember1D()
		{
		}

		#endregion ctors

		#region Public

		#endregion Public

		#region Private


		#endregion Private
	}
}
