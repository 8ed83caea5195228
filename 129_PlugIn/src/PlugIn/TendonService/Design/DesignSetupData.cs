namespace PlugIn.TendonService.Design
{
	using System.Runtime.Serialization;
	using PlugIn.TendonService.Design.DataContract;

	/// <summary>
	/// The design task's setup that goes with each drawing request: the restraint chosen in the
	/// client's lists and which of the two lists (point or line restraints) it is in, so the
	/// scene can mark it.
	/// </summary>
	[DataContract]
	public class DesignSetupData
	{
		public DesignSetupData()
		{
			RestraintType = LTBRestraintType.PointRestraint;
		}

		[DataMember]
		public int ActualRestraintID { get; set; }

		[DataMember]
		public LTBRestraintType RestraintType { get; set; }
	}
}
