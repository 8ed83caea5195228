namespace PlugIn.TendonService.Design.DataContract
{
	using System.Runtime.Serialization;

	/// <summary>
	/// The tendon design data of one 1D member: which member it belongs to and over what length.
	/// </summary>
	[DataContract]
	public class TendonMemberData
	{
		public TendonMemberData()
		{
		}

		[DataMember]
		public int ID { get; set; }

		[DataMember]
		public int TendonMemberID { get; set; }

		[DataMember]
		public double Length { get; set; }

		/// <summary>
		/// New data belongs to no member yet and has no length; the caller sets both.
		/// </summary>
		public void InitializeDefault()
		{
			TendonMemberID = 0;
			Length = 0.0;
		}
	}
}
