using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Common.Parameters
{
	/// <summary>
	/// The kinds of parameter that a project offers.
	/// </summary>
	[DataContract]
	public class ParameterTypes
	{
		[DataMember]
		public List<ParameterTypeData> Types { get; set; } = new List<ParameterTypeData>();
	}
}
