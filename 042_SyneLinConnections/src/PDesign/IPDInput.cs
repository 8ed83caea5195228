/*
 * Input for a pre-design: custom parameters with their Category, the connection model, the design
 * code type and an untyped parameter object.
 */
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Reference;
using GALVENO.StructModel.Repositories;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace SyneLin.Connections.PDesign
{
  public interface IPDInput
  {
    IPDCustomParams PDCustomParams { get; set; }
    IConnectionModel ConnectionModel { get; set; }
    /// <summary>
    /// Gets or sets the code type
    /// </summary>
    CodeType CodeType { get; set; }

    object Parameter { get; set; }
  }
}
