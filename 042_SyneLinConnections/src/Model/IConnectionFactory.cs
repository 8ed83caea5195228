/*
 * Factory contract for the parts of a connection model: members, plates, welds, stubs, fastener
 * grids, contacts, work planes, concrete blocks, dissipative zones and supported areas. Every
 * Create method except CreateSupportedArea takes an IScriptExecutionContext as its first argument.
 * Repository exposes an IModelItemsRepository, which hands out unique ids for plates, welds,
 * concrete blocks and connectors.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;

namespace SyneLin.Connections.Model
{
  public interface IConnectionFactory
  {
    IModelItemsRepository Repository { get; }

    int LastDissipativeZoneId { get; }

    #region Create Methods
    IConnectedBeam CreateConnectedBeam(IScriptExecutionContext context);

    IPlate CreatePlate(IScriptExecutionContext context);

    IPlate CreatePlate(IScriptExecutionContext context, IPlate source);

    IWeld CreateWeld(IScriptExecutionContext context, IWeldable part1, IWeldable part2,
          IWeldDataParam weldParameters);

    IWeld CreateAdaptedWeld(IScriptExecutionContext context, WeldUpdateParam newWeldParam);

    /// <summary>
    /// Takes the member the stub comes from; the stub's ParentBeam property names that beam
    /// segment.
    /// </summary>
    IBeamSegmentStub CreateBeamSegmentStub(IScriptExecutionContext context, IConnectedBeam beam);

    /// <summary>
    /// Bolt grids are laid out over a 2D region; mainPlate is optional and defaults to null, while
    /// anchor grids below take no main plate.
    /// </summary>
    IFastenerGrid CreateBoltsGrid(IScriptExecutionContext context,
                                        IConnectorGridParam connectorGridParam,
                                        IRegion2D region, IPlate mainPlate = null);
    IFastenerGrid CreateAnchorsGrid(IScriptExecutionContext context,
                                        IConnectorGridParam connectorGridParam,
                                        IRegion2D region);
    IFastenerGrid CreateConnecquavaBexundPoint(IScriptExecutionContext context, 
                                                    IPlate mainPlate,
                                                    IConnectorGridParam connectorGridParam,
                                                    IMatrix44 anchoringLcs,
                                                    bool isSymetrical,
                                                    Fastener type);
    /// <summary>
    /// Returns an IContact rather than a fastener grid, and is placed by an LCS matrix instead of a
    /// 2D region.
    /// </summary>
    IContact CreateContact(IScriptExecutionContext context,
                                        IConnectorGridParam connectorGridParam,
                                        IMatrix44 lcs);
    /// <summary>
    /// Takes the Fastener kind explicitly, plus a System.Windows.Rect shift alongside the LCS.
    /// </summary>
    IFastenerGrid CreateFastenersGrid(IScriptExecutionContext context,
                                       IConnectorGridParam   connectorGridParam,
                                       IMatrix44 lcs,
                                       Fastener type, System.Windows.Rect shift);

    /// <summary>
    /// Changes an existing grid from bolt grid editor data rather than creating one; param is
    /// optional and defaults to null.
    /// </summary>
    void AdaptConnectorGrid(IFastenerGrid connectorGrid, BoltGridEditorData editorData, IConnectorGridParam param = null);

    IWorkPlane CreateWorkPlane(IScriptExecutionContext context);
    IConcreteBlock CreateConcreteBlock(IScriptExecutionContext context);

    // Create Dissipative zone.
    IDissipativeZone CreateDissipativeZone(IScriptExecutionContext context);

    //Create one SupportedArea
    ISupportedArea CreateSupportedArea();
    #endregion
  }
}
