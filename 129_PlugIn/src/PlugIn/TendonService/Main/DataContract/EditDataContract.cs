namespace PlugIn.TendonService.Main.DataContract
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using PlugIn.TendonService.Design.DataContract;

	/// <summary>
	/// The data the tendon client edits, each collection keyed by its items' ids: the LTB point
	/// and line restraints, the 1D members (CblData) and the tendon member data.
	/// </summary>
	[DataContract]
	public class EditDataContract
	{
		public EditDataContract()
		{
			LTBPointRestraints = new Dictionary<int, LTBRestraintData>();
			LTBLineRestraints = new Dictionary<int, LTBRestraintData>();
			CblData = new Dictionary<int, Member1DData>();
			TendonMemberData = new Dictionary<int, TendonMemberData>();
		}

		[DataMember]
		public Dictionary<int, LTBRestraintData> LTBPointRestraints { get; set; }

		[DataMember]
		public Dictionary<int, LTBRestraintData> LTBLineRestraints { get; set; }

		[DataMember]
		public Dictionary<int, Member1DData> CblData { get; set; }

		[DataMember]
		public Dictionary<int, TendonMemberData> TendonMemberData { get; set; }
	}
}
