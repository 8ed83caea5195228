namespace PlugIn.TendonService.Design.DataContract
{
	using System.Runtime.Serialization;

	/// <summary>
	/// A design member of the opened group, which the tendon client lists and selects by id.
	/// </summary>
	[DataContract]
	public class DesignMemberData
	{
		public DesignMemberData()
		{
		}

		[DataMember]
		public int ID { get; set; }
	}
}
