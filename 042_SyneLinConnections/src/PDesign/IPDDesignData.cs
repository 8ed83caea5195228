/*
 * Pre-design result: the array of connection command data produced.
 */
using SyneLin.Connections.Data;

namespace SyneLin.Connections.PDesign
{
  public interface IPDDesignData
  {
    IConnectionCmdData[] ConnectionCmdDatas { get; set; }
  }
}
