using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A force that the model gives or takes at a point: its components, its kind and subkind, and
	/// the item it belongs to.
	/// </summary>
	[DataContract]
	public class ReactionResData : BaseCheckResData
	{
		/// <summary>The kinds of forces that the results list.</summary>
		public enum ReactionType
		{
			Load,
			Anchors,
			ConnectedBars,
			SectionCut,
			ULS,
			SLS,
			ConntectionForce
		}

		[DataMember]
		public double Fx { get; set; }

		[DataMember]
		public double Fz { get; set; }

		[DataMember]
		public double My { get; set; }

		[DataMember]
		public ReactionType Type { get; set; }

		[DataMember]
		public ReactionType SubType { get; set; }

		[DataMember]
		public int WsDataId { get; set; }

		[DataMember]
		public string WsDataName { get; set; }
	}
}
