using System.Runtime.Serialization;

namespace SyneLin.Services
{
	[DataContract]
	public class IdeaServiceState : IIdeaServiceState
	{
		public IdeaServiceState(ServiceState state)
		{
			this.State = state;
		}

		[DataMember]
		public ServiceState State { get; set; }

		[DataMember]
		public bool IsSolverCalculated { get; set; }

		[DataMember]
		public bool CalculationNeeded { get; set; }

		[DataMember]
		public bool DataSynchronizationNeeded { get; set; }
	}
}
