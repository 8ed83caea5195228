namespace PlugIn.TendonService.Main.DataContract
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using PlugIn.TendonService.Design.DataContract;

	/// <summary>
	/// The data the tendon client shows but never writes back: the design members of the opened
	/// group, keyed by their ids.
	/// </summary>
	[DataContract]
	public class ReadOnlyDataContract
	{
		public ReadOnlyDataContract()
		{
			DesignMemberData = new Dictionary<int, DesignMemberData>();
		}

		[DataMember]
		public Dictionary<int, DesignMemberData> DesignMemberData { get; set; }
	}
}
