/*
 * Holds one element's name, its cost part and the list of error types recorded for it.
 */
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger
{
	public class CostEstimationErrorInfo
	{
		public CostEstimationErrorInfo(string elementName, CostEstimationPart costEstimationPart)
		{
			this.ElementName = elementName;
			this.CostEstimationPart = costEstimationPart;
			this.ErrorTypes = new List<CostEstimationErrorType>();
		}

		public string ElementName { get; private set; }
		public CostEstimationPart CostEstimationPart { get; private set; }
		/// <summary>
		/// The list starts empty, and CostEstimationLogger adds each error type to it once.
		/// </summary>
		public IList<CostEstimationErrorType> ErrorTypes { get; set; }
	}
}
