using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConModeler.DataProviderService
{
	/// <summary>
	/// What a calculation of the whole connection project hands back: the load cases that were
	/// calculated (ConDataProviderService.CalculateAll/CalculateProject/PrepareForCreateReport).
	/// </summary>
	[DataContract]
	public class CalculateAllResult
	{
		public CalculateAllResult()
		{
			CalculatedLoadceses = new List<LoadCaseResult>();
		}

		[DataMember]
		public List<LoadCaseResult> CalculatedLoadceses { get; set; }
	}
}
