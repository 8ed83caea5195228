namespace GALVENO.UI.Services.Prestress
{
    using SyneLin.Common;
    using SyneLin.Prestress.DxfSelector;
    using SyneLin.WsLib;
    using PrideZa.Diagnostics;
    using System;
    using System.Runtime.Serialization.Json;

    /// <summary>
    /// Client-side pipe to the IIPProvider service, kept as a single shared instance per process.
    /// </summary>
    public class DalIPProvider : WsPipe<IIPProvider>, IWsServiceCallback
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("prestress.ui.dalprovider");

        private DalIPProvider() : base(null)
        {
            base.InitializeServiceProvider(() => new IPProvider(this));
        }

        private static DalIPProvider myPipe = null;
        /// <summary>
        /// Opens the pipe on first use. If opening returns false, nothing is cached and the
        /// callback is not invoked, so a later call tries again.
        /// </summary>
        public static void GetService(Action<IWsPipe> callback)
        {
            if (myPipe == null)
            {
                DalIPProvider pipe = new DalIPProvider();
                if (pipe.OpenService<StringParam, BoolParam>(new StringParam { Value = "" }).Value)
                {
                    myPipe = pipe;
                    callback?.Invoke(myPipe);
                }
            }
            else
            {
                callback?.Invoke(myPipe);
            }
        }

        /// <summary>
        /// Closes and disposes the shared pipe, then clears it so the next GetService opens a fresh
        /// one.
        /// </summary>
        public static void CloseServiceStatic()
        {
            if (myPipe != null)
            {
                myPipe.CloseService();
                myPipe.Dispose();
                myPipe = null;
            }
        }

        public static IWsPipe Pipe
        {
            get { return myPipe; }
        }


        /// <summary>
        /// Failures in pipe functions are logged instead of rethrown.
        /// </summary>
        protected override void GoException(string function, Exception ex)
        {
          ideaLogger.LogError("Function {Function} failed", ex, function);
        }
    }
}
