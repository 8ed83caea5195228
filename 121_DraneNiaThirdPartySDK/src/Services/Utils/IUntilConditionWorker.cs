/*
 * Declares retry helpers paced by UntilConditionWorkerData: DoUntil takes a producer and an
 * acceptance test, and DoUntilNoException takes an action, each with an exception type parameter.
 */
using System;
using DraneNia.ThirdParty.SDK.Models.Utils;

namespace DraneNia.ThirdParty.SDK.Services.Utils {
    internal interface IUntilConditionWorker {

        T DoUntil<T, TEx>(Func<T> worker, Func<T, bool> isOkFunc, UntilConditionWorkerData runData)
            where T : class
            where TEx : Exception;

        void DoUntilNoException<TException>(Action worker, UntilConditionWorkerData runData)
            where TException : Exception;
    }
}
