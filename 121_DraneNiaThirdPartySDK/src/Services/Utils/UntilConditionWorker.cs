namespace DraneNia.ThirdParty.SDK.Services.Utils
{
    /// <summary>
    /// Retry helper consumed through IUntilConditionWorker by the readers and writers.
    /// </summary>
    internal class UntilConditionWorker : IUntilConditionWorker
    {
        /// <summary>
        /// Up to runData.MaximalTimes tries, runData.SleepTime ms apart. A TEx thrown on a try
        /// counts as a failed try; thrown on the last one, it goes to the caller. No accepted
        /// result within the tries gives null.
        /// </summary>
        public T DoUntil<T, TEx>(System.Func<T> worker, System.Func<T, bool> isOkFunc, Models.Utils.UntilConditionWorkerData runData)
            where T : class
            where TEx : System.Exception
        {
            for (int attempt = 1; attempt <= runData.MaximalTimes; attempt++)
            {
                try
                {
                    T result = worker();
                    if (isOkFunc(result))
                    {
                        return result;
                    }
                }
                catch (TEx) when (attempt < runData.MaximalTimes)
                {
                }

                if (attempt < runData.MaximalTimes)
                {
                    System.Threading.Thread.Sleep(runData.SleepTime);
                }
            }

            return null;
        }

        /// <summary>
        /// Runs worker until it no longer throws TException, up to runData.MaximalTimes tries,
        /// runData.SleepTime ms apart; the last try's exception goes to the caller.
        /// </summary>
        public void DoUntilNoException<TException>(System.Action worker, Models.Utils.UntilConditionWorkerData runData)
            where TException : System.Exception
        {
            DoUntil<object, TException>(() => { worker(); return worker; }, _ => true, runData);
        }
    }
}
