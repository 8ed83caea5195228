namespace PrideZa.Diagnostics
{
    /// <summary>
    /// A calculation of a member model that the telemetry records (020's calculation creator
    /// reports a failed run): the model's design code and name.
    /// </summary>
    public class CalculationTelemetryEvent
    {
        public CalculationTelemetryEvent(object designCode, string modelName)
        {
            DesignCode = designCode?.ToString();
            ModelName = modelName;
        }

        public string DesignCode { get; }

        public string ModelName { get; }
    }
}
