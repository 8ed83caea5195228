using System.Runtime.Serialization;

namespace SyneLin.GeometricItems
{
	/// <summary>
	/// A general shape that a shape editor hands to the service: the region (outline and openings)
	/// being edited, from which the service draws the shape and gives back the cleaned region.
	/// </summary>
	[DataContract]
	public class GeneralShapeData
	{
		[DataMember]
		public Region Region { get; set; }
	}
}
