using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	/// <summary>
	/// A general reinforced cross-section: its names, whether it was edited, and its centroid.
	/// </summary>
	[DataContract]
	public class GrcsCrossSectionData
	{
		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string DisplayLabel { get; set; }

		[DataMember]
		public bool IsEdited { get; set; }

		/// <summary>Centroid X of the section.</summary>
		[DataMember]
		public double Cgx { get; set; }

		/// <summary>Centroid Y of the section.</summary>
		[DataMember]
		public double Cgy { get; set; }
	}
}
