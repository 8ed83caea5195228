/*
 * Declares three data-contract classes; only DesignSetupData carries a serialized member,
 * ActualItem.
 */
using SyneLin.OpenModel;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	[DataContract]
	public class GeometrySetupData
	{
	}

	[DataContract]
	public class LoadsSetupData
	{
	}

	[DataContract]
	public class DesignSetupData
	{
		[DataMember]
		public int ActualItem { get; set; }
	}
}
