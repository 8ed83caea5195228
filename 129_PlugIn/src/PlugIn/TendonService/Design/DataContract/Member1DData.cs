namespace PlugIn.TendonService.Design.DataContract
{
	using System.Runtime.Serialization;

	/// <summary>
	/// A 1D member of the opened design group, as the tendon client needs it: its id and length
	/// (new restraints and member data take their length from it).
	/// </summary>
	[DataContract]
	public class Member1DData
	{
		public Member1DData()
		{
		}

		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public double Length { get; set; }
	}
}
