/*
 * Carries load effects together with the internal-force records their InternalForces Id lists
 * point to, both in int-keyed dictionaries.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn
{
	[DataContract]
	public class CopyLoadsResponse
	{
		[DataMember]
		public Dictionary<int, LoadEffectData> Loads { get; set; }
		[DataMember]
		public Dictionary<int, InternalForcesData> Forces { get; set; }
	}
}
