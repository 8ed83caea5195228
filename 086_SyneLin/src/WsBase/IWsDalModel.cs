using SyneLin.Common;

namespace SyneLin.WsBase
{
    /// <summary>
    /// A program's model of its Ws project service: a data model whose provider is a Ws data
    /// provider of model data D drawn with setup S.
    /// </summary>
    public interface IWsDalModel<D, S> : IDalModel<D> where D : class
    {
        new IWsDataProviderDAL<D, S> Provider { get; }
    }
}
