using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// A non-conformity found in the model or its results: its text, severity and the items it names, and whether the table of non-conformities lists it.
	/// </summary>
	[DataContract]
	public class NonconformityResData : BaseCheckResData
	{
		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public int Severity { get; set; }

		[DataMember]
		public List<string> ItemNames { get; set; }

		[DataMember]
		public bool PresentInNoncTable { get; set; }
	}
}
