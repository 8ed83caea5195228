namespace SyneLin.Connections.Model
{
  public interface IBolt : IConnector
  {
  }
}
