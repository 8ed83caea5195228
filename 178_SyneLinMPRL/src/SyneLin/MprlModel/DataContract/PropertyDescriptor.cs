using System.Runtime.Serialization;

namespace SyneLin.MprlModel.DataContract
{
	/// <summary>
	/// One property of an MPRL element as it is exchanged: its name (such as
	/// "IMprlMaterial.CountryCode"), its value and the name of the value's type.
	/// </summary>
	[DataContract]
	public class PropertyDescriptor
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public object Value { get; set; }

		/// <summary>Gets or sets the name of the value's type, by which a reader reads the value.</summary>
		[DataMember]
		public string Type { get; set; }
	}
}
