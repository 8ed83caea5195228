namespace DraneNia.ThirdParty.SDK.Services.Utils
{
    /// <summary>
    /// Retry helper consumed through IUntilConditionWorker by the readers and writers.
    /// </summary>
    internal class UntilConditionWorker : IUntilConditionWorker
    {
    }
}
