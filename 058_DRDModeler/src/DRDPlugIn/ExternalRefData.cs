using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A reference that a library command's data makes to something outside it: the variable that
	/// names it and the path it points at.
	/// </summary>
	[DataContract]
	public class ExternalRefData
	{
		[DataMember]
		public string VariableName { get; set; }

		[DataMember]
		public string Path { get; set; }
	}
}
