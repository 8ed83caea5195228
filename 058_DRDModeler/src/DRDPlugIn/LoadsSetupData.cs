using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// What the loads scene draws: the selected tab (loads or load impulses), the actual load
	/// impulse and the calculation case chosen in a combination. The client keeps the same values by
	/// name (LoadsSetupDataWr).
	/// </summary>
	[DataContract]
	public class LoadsSetupData
	{
		[DataMember]
		public int SelectedLoadsTabIndex { get; set; }

		[DataMember]
		public int ActualLoadImpulse { get; set; }

		[DataMember]
		public int DrawImpulseSelectCalcCaseInCombi { get; set; }
	}
}
