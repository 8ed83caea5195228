namespace PlugIn.TendonService.Main.DataContract
{
	using System.Runtime.Serialization;

	/// <summary>
	/// The tendon client's setup that goes with each call to the service: the task and design
	/// member shown, the check classes, and how the member is drawn. The client keeps it in
	/// MainSetupDataWr.
	/// </summary>
	[DataContract]
	public class MainSetupData
	{
		public MainSetupData()
		{
			// As in the steel service's setup: no design member is selected yet (-1), the member
			// is drawn with its stationing, in the XV projection and unscaled.
			ActualDesignMember = -1;
			ActualTaskID = TaskIdent.Steel;
			DrawStationing = true;
			Projection = ProjectionType.XV;
			MemberScale = 1.0;
			CssScale = 1.0;
		}

		[DataMember]
		public TaskIdent ActualTaskID { get; set; }

		[DataMember]
		public int ActualDesignMember { get; set; }

		[DataMember]
		public int ActualCheckClassULS { get; set; }

		[DataMember]
		public int ActualCheckClassSLSCharacteristics { get; set; }

		[DataMember]
		public int ActualMemberId { get; set; }

		[DataMember]
		public bool DrawStationing { get; set; }

		[DataMember]
		public ProjectionType Projection { get; set; }

		[DataMember]
		public double MemberScale { get; set; }

		[DataMember]
		public double CssScale { get; set; }

		/// <summary>
		/// The design group (check member) the service opened; it sets this on each contract it
		/// returns.
		/// </summary>
		[DataMember]
		public SyneLin.Common.PlugIn.ModelItemIdentifier DesignGroup { get; set; }
	}
}
