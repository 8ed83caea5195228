using System.ServiceModel;

namespace SyneLin.Common
{
    /// <summary>What a Ws service reports back to its client: errors, progress and its header.</summary>
    public interface IWsServiceCallback
    {
        [OperationContract(IsOneWay = true)]
        void ExceptionMessage(string function, string message);

        [OperationContract(IsOneWay = true)]
        void ProgressMessage(double percent, string message);

        [OperationContract(IsOneWay = true)]
        void ProgressMessage(double percent, string message, string iteration);

        [OperationContract(IsOneWay = true)]
        void ProgressHeader(string header);
    }
}
