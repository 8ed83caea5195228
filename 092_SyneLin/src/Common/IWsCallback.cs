using System;

namespace SyneLin.Common
{
    /// <summary>
    /// The service as its own modules see it: they report progress and errors to the client
    /// through it and learn of a cancellation.
    /// </summary>
    public interface IWsCallback
    {
        event EventHandler CancellationEvent;

        void RaiseProgress(double percent, string message);

        void RaiseProgress(double percent, string message, string iteration);

        void RaiseHeader(string header);

        void RaiseException(string function, Exception e);

        void RaiseException(string function, string message);
    }
}
