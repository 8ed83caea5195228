/*
 * Declares the Init-then-Execute contract for one side of the exchange, with TRead declared out
 * and TWrite declared in for variance.
 */
using System;
using DraneNia.ThirdParty.SDK.Models.Commands;

namespace DraneNia.ThirdParty.SDK.Services.Communication {
    public interface IApiCommunicator<out TRead, in TWrite> : IDisposable where TRead : ApiBase where TWrite : ApiBase {

        void Init(Models.Configuration.ApiConfiguration configurationInput, Action<TRead> userCallback);
        void Execute(TWrite command);
    }
}
