/*
 * Pre-design strategy contract that turns a pre-design input into design data.
 */
using CI.ApplicationSettings.PreDesign;

namespace SyneLin.Connections.PDesign
{
  public interface IPDStrategy
  {
    IPDDesignData Design(IPDInput pDInput, PreDesignType preDesignType);
  }
}
