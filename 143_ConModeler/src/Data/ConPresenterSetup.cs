using System.Runtime.Serialization;

namespace ConModeler.Data
{
	/// <summary>
	/// How the connection project's picture is drawn: the task (project, materials, cross-sections,
	/// connections, bolt assemblies) whose data the picture shows.
	/// </summary>
	[DataContract]
	public class ConPresenterSetup
	{
		[DataMember]
		public TaskID ActualTaskID { get; set; }
	}
}
