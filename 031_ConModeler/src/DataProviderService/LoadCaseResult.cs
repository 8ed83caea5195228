using System.Runtime.Serialization;

namespace ConModeler.DataProviderService
{
	/// <summary>
	/// One calculated load case of one connection and the solver's input file it was run from.
	/// </summary>
	[DataContract]
	public class LoadCaseResult
	{
		[DataMember]
		public int ConnectionId { get; set; }

		[DataMember]
		public int LoadCaseId { get; set; }

		[DataMember]
		public string SolverInputFile { get; set; }
	}
}
