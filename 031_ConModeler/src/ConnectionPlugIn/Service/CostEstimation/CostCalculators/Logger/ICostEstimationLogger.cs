namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger
{
    /// <summary>
    /// Collects elements skipped during cost estimation.
    /// </summary>
    public interface ICostEstimationLogger
    {

        /// <summary>
        /// Logs elements that could not be estimated due to incomplete data
        /// 
        /// assume value == null means element can not be evaluated     
        /// </summary>
        void AppendError(int elementId, string elementName, CostEstimationPart costEstimationPart, CostEstimationErrorType errorType);

        /// <summary>
        /// Returns the collected errors as one text for display.
        /// </summary>
        string GetErrorLog();
    }
}
