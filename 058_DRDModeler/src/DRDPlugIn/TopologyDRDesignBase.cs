using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Base of the items of a DRD topology (the members, fixing devices, reinforcements, tendons and
	/// frame joints a predefined detail is made of), which the topology's XML and the service's data
	/// contracts carry. Each kind of item holds its own values.
	/// </summary>
	[DataContract]
	public abstract class TopologyDRDesignBase
	{
	}
}
