using System;
using System.Threading;

namespace SyneLin.WsBase.DataProvider
{
    /// <summary>The result of a Ws service call that has already completed, holding its data.</summary>
    public class CompletedAsyncResult<T> : IAsyncResult
    {
        private ManualResetEvent myWaitHandle;

        public CompletedAsyncResult(T data)
        {
            Data = data;
        }

        public T Data { get; private set; }

        public object AsyncState => Data;

        public WaitHandle AsyncWaitHandle => myWaitHandle ?? (myWaitHandle = new ManualResetEvent(true));

        public bool CompletedSynchronously => true;

        public bool IsCompleted => true;
    }
}
