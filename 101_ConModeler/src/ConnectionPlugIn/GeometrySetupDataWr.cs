/*
 * Holds GeometrySetupData as a UrClientComplex of type UrClientType.Data, adding nothing to its
 * base.
 */
using SyneLin.WsLib;
using SyneLin.DataContractTools;

using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
  public class GeometrySetupDataWr : UrClientComplex<GeometrySetupData>
  {
    public GeometrySetupDataWr() : base(UrClientType.Data)
    {
    }
  }
}
