namespace SyneLin.Connections
{
  public interface IConnectorGridParam
  {
  }
}
