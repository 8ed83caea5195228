using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A result of the optimization of the reinforcement area.
	/// </summary>
	[DataContract]
	public class AreaOptimizationResData : BaseCheckResData
	{
	}
}
