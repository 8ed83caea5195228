namespace PlugIn.TendonService.Main.DataContract
{
	using System.Runtime.Serialization;

	/// <summary>
	/// What the tendon service hands the client when a design group is opened or data is copied
	/// onto it: the data the client edits, the data it only reads, and the setup that names the
	/// group. The client's TendonEditorWr fills its collections from it.
	/// </summary>
	[DataContract]
	public class MainDataContract
	{
		public MainDataContract()
		{
		}

		[DataMember]
		public EditDataContract EditDataContract { get; set; }

		[DataMember]
		public ReadOnlyDataContract ReadOnlyDataContract { get; set; }

		/// <summary>
		/// The service writes the opened design group here before it returns the contract.
		/// </summary>
		[DataMember]
		public MainSetupData Setup { get; set; }

		/// <summary>
		/// Each read builds a new instance with all parts filled, so callers never share one
		/// default.
		/// </summary>
		public static MainDataContract Default
		{
			get
			{
				MainDataContract dataContract = new MainDataContract();
				dataContract.EditDataContract = new EditDataContract();
				dataContract.ReadOnlyDataContract = new ReadOnlyDataContract();
				dataContract.Setup = new MainSetupData();
				return dataContract;
			}
		}
	}
}
