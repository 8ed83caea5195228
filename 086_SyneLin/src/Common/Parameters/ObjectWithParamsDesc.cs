using System.Runtime.Serialization;

namespace SyneLin.Common.Parameters
{
	/// <summary>
	/// An object of the model whose properties parameters can set: the id that its
	/// <see cref="ModelPropDescriptor"/>s name and its name.
	/// </summary>
	[DataContract]
	public class ObjectWithParamsDesc
	{
		[DataMember]
		public string ObjectId { get; set; }

		[DataMember]
		public string Name { get; set; }
	}
}
