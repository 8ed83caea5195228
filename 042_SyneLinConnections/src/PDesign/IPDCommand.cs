using CI.ApplicationSettings.PreDesign;
using CI.Geometry3D;
using CI.Machine.Input;
using GALVENO.StructModel;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.PDesign
{
  /// <summary>
  /// Entry point for pre-design, building command data from the joint model, the input and the
  /// settings.
  /// </summary>
  public interface IPDCommand
  {
    /// <summary>
    /// Generates connection commands based on:
    /// model represented by mesh 
    /// forces
    /// pDsettings
    /// pDInput 
    /// connectionModel
    /// </summary>
    IPDDesignData ExecutePreDesign(IConnectionModel connectionModel, IPDInput pDinput,
      IPDSettings pDSettings, PreDesignType preDesignType);
  }
}
