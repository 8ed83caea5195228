/*
 * Collects cost-estimation errors per element id and renders them as a text log with localized
 * part names and messages. AppendError merges repeats into one entry per id, and GetErrorLog
 * writes one tab-indented line per entry.
 */
using System.Collections.Generic;
using System.Text;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger
{
	public class CostEstimationLogger : ICostEstimationLogger
	{
		public CostEstimationLogger()
		{
			costEstimationErrors = new Dictionary<int, CostEstimationErrorInfo>();
		}
		private IDictionary<int, CostEstimationErrorInfo> costEstimationErrors { get; set; }

		public void AppendError(int elementId, string elementName, CostEstimationPart costEstimationPart, CostEstimationErrorType errorType)
		{
			CostEstimationErrorInfo existingErrorInfo;
			// An existing id keeps its first name and part and only gains a new error type, so a
			// plate error logged under an id a bolt already used lands in the bolt's entry.
			if (costEstimationErrors.TryGetValue(elementId, out existingErrorInfo))
			{
				if (!existingErrorInfo.ErrorTypes.Contains(errorType))
				{
					existingErrorInfo.ErrorTypes.Add(errorType);
				}
				return;
			}

			CostEstimationErrorInfo newErrorInfo = new CostEstimationErrorInfo(elementName, costEstimationPart);
            newErrorInfo.ErrorTypes.Add(errorType);

            costEstimationErrors.Add(elementId, newErrorInfo);
		}

		public string GetErrorLog()
		{
			StringBuilder log = new StringBuilder();

			foreach (var error in costEstimationErrors)
			{
				log.Append("\t " + GetResourceString(error.Value.CostEstimationPart.ToString()) + " " + error.Value.ElementName + ": ");

				// Messages for one element are appended back to back with no separator, and an
				// error type outside the four cases adds nothing.
				foreach (var errorType in error.Value.ErrorTypes)
				{
					switch (errorType)
					{
						case CostEstimationErrorType.Object:
							log.Append(Properties.Resources.CostEstimationInfoMsgUndefinedObject);
							break;
						case CostEstimationErrorType.Material:
							log.Append(Properties.Resources.CostEstimationInfoMsgMaterialMissing);
							break;
						case CostEstimationErrorType.Geometry:
							log.Append(Properties.Resources.CostEstimationInfoMsgGeometryErrors);
							break;
						case CostEstimationErrorType.UnitCost:
							log.Append(Properties.Resources.CostEstimationInfoMsgUnitCostMissing);
							break;
					}
				}

				log.AppendLine();
			}

			return log.ToString();
		}

		private string GetResourceString(string value)
		{
			string result = value;

			// GetString returns null for a missing key, and in that case the enum name itself is
			// printed.
			string resource = Properties.Resources.ResourceManager.GetString(value);
			if (resource != null)
				result = resource;

			return result;
		}
	}
}
