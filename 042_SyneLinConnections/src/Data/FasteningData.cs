namespace SyneLin.Connections.Data
{
  public class FasteningData
  {
  }
}
