using System;
using System.Runtime.Serialization;

namespace SyneLin.Common.Parameters
{
	/// <summary>
	/// A link of a parameter to a property of the model: the number of the link, the number of the
	/// <see cref="ParameterData"/> it takes its value from and the id of the model property it sets
	/// (the text that ModelPropDescriptor.CreateFromPropId reads).
	/// </summary>
	[DataContract, Serializable]
	public class ParameterModelLink
	{
		/// <summary>Gets or sets the number of the link.</summary>
		[DataMember]
		public int Id { get; set; }

		/// <summary>Gets or sets the number of the linked parameter.</summary>
		[DataMember]
		public int ParameterId { get; set; }

		/// <summary>Gets or sets the id of the linked model property.</summary>
		[DataMember]
		public string PropertyId { get; set; }

		/// <summary>Copies every part of a link into another.</summary>
		public static void Copy(ParameterModelLink from, ParameterModelLink to)
		{
			to.Id = from.Id;
			to.ParameterId = from.ParameterId;
			to.PropertyId = from.PropertyId;
		}
	}
}
