using System.Runtime.Serialization;

namespace DRDModeler.Data
{
	/// <summary>
	/// What the project's main picture shows: the active task. The client keeps it through
	/// MainPresenterSetupWr.
	/// </summary>
	[DataContract]
	public class MainPresenterSetup
	{
		[DataMember]
		public TaskID ActualTaskID { get; set; }
	}
}
