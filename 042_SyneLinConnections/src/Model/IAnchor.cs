namespace SyneLin.Connections.Model
{
  public interface IAnchor : IConnector
  {
  }
}
