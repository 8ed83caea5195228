using SyneLin.Common;
using Unity;

namespace SyneLin.WsBase
{
  public abstract class WsDalModel<D, S, DP, I> : DalModel<D, DP, I>, IWsDalModel<D,S>
      where D : class
      where DP : class
      where I : class,IWsDataProviderDAL<D,S>
  {
    public WsDalModel(IUnityContainer container)
      : base(container)
    {
    }
    public IWsDataProviderDAL<D,S> Provider
    {
      get
      {
        return ProviderDAL;
      }
    }
  }
}
