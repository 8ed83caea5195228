using System.Runtime.Serialization;

namespace SyneLin.Common.Parameters
{
	/// <summary>
	/// A property of the model that a parameter can set: the object that holds it (an operation's
	/// id, "Beam~{key}~{name}", "{key}_Css", ...), the property's id within that object, its name,
	/// description and parameter kind.
	/// </summary>
	[DataContract]
	public class ModelPropDescriptor
	{
		/// <summary>
		/// Separates the object's id from the property's in a link's property id (neither holds it).
		/// </summary>
		public const char Separator = '-';

		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string ObjectId { get; set; }

		[DataMember]
		public string PropertyId { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string PropertyType { get; set; }

		/// <summary>
		/// Reads the object's and the property's ids from a link's property id,
		/// "{ObjectId}-{PropertyId}".
		/// </summary>
		public static ModelPropDescriptor CreateFromPropId(string propId)
		{
			int at = propId.IndexOf(Separator);
			return new ModelPropDescriptor
			{
				ObjectId = propId.Substring(0, at),
				PropertyId = propId.Substring(at + 1),
			};
		}
	}
}
