namespace SyneLin.Common
{
    /// <summary>A module of a Ws service: it registers its interfaces and instances in the service's container.</summary>
    public interface IWsServiceModule
    {
        void Registre(WsServiceContainer container);
    }
}
