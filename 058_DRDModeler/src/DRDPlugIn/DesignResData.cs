using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A result of the linear or topology design of the reinforcement.
	/// </summary>
	[DataContract]
	public class DesignResData : BaseCheckResData
	{
	}
}
