/*
 * Registers a fixed list of library command types for the connection plug-in and gives each
 * created item a back-reference to this factory. The constructor passes the Unity container to the
 * base WsLibFactory and keeps the connection command factory it is given. Initialize lists the
 * supported types. InitializeTypeItem calls each item's Initialize with this factory. That is how
 * a LibCommandItem reaches ConnectionCommandFactory when ToCM or DefaultCommandData create command
 * data from the item's type GUID.
 */
using SyneLin.WsLib;using GALVENO.UI; 
using SyneLin.WsLib.PlugIn;
using SyneLin.Connections;
using Unity;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn {
  public class LibCommandFactory : WsLibFactory<ILibCmdItem> {

    /// <summary>
    /// Shared command-data factory. Items reach it through ConnectionCommandFactory to create a
    /// command object keyed by their own type GUID.
    /// </summary>
    private IConnectionCommandFactory myConnFactory;

    #region Constructor and initialization 
    public LibCommandFactory(IUnityContainer container, IConnectionCommandFactory connFactory)
      : base(container) {
      // Create Shared CommandData Factory 
      myConnFactory = connFactory;
    }
    #endregion

    #region Properties
    /// <summary>
    /// ConnectionCommandFactory in Shared
    /// </summary> 
    public IConnectionCommandFactory ConnectionCommandFactory {
      get { return myConnFactory; }
    }
    #endregion

    #region Overriden Methods
    /// <summary>
    /// Registered types receive the ILibCmdItem setup in InitializeTypeItem, so each one must
    /// implement that interface. A registered type's GUID is what items later pass to the command
    /// factory.
    /// </summary>
    protected override void Initialize() {
      //--- Register supported  types
      RegisterType(typeof(SegmentLibCmd));
      RegisterType(typeof(BasePlateLibCmd));
      RegisterType(typeof(CutBeamByBeamLibCmd));
      RegisterType(typeof(WidenerLibCmd));
      RegisterType(typeof(RibLibCmd));
      RegisterType(typeof(StiffenerLibCmd));
      RegisterType(typeof(GussetLibCmd));
      RegisterType(typeof(GussetLibCmd2));
      RegisterType(typeof(GussetLibCmd3));
      RegisterType(typeof(OpeningLibCmd));
      RegisterType(typeof(Plate2PlateLibCmd));
      RegisterType(typeof(StubLibCmd));
      RegisterType(typeof(EndPlateLibCmd));
      RegisterType(typeof(EndPlateOnFlangesLibCmd));
      RegisterType(typeof(FinPlateLibCmd));
      RegisterType(typeof(ConnectorGridCmd));
      RegisterType(typeof(SpliceLibCmd));
      RegisterType(typeof(TonguePlateLibCmd));
      RegisterType(typeof(TonguePlateLibCmd2));
      RegisterType(typeof(GeneralPlateLibCmd));
      RegisterType(typeof(CleatLibCmd));
      RegisterType(typeof(CutPlateCmd));
      // WorkPlaneCmd is registered like the rest, and its Guid attribute selects WorkPlaneData
      // when the item creates command data.
      RegisterType(typeof(WorkPlaneCmd));      
      RegisterType(typeof(GeneralWeldLibCmd));
      RegisterType(typeof(AddedMemberCmd));
      RegisterType(typeof(FinPlateLibCmd2));
      RegisterType(typeof(DissipativeItemEcenLibCmd));
      RegisterType(typeof(DissipativeItemAmericanLibCmd));
      RegisterType(typeof(DissipativeItemAusLibCmd));
      RegisterType(typeof(DissipativeItemCanadaLibCmd));
      RegisterType(typeof(DissipativeItemRusLibCmd));
      RegisterType(typeof(DissipativeItemChnLibCmd));
      RegisterType(typeof(DissipativeItemINDLibCmd));
      RegisterType(typeof(DissipativeItemHKGLibCmd));
      RegisterType(typeof(CutBeamLibCmd));
      RegisterType(typeof(SolidLibCmd));
      RegisterType(typeof(TimberGussetPlateLibCmd));
      RegisterType(typeof(TimberConnectingPlateLibCmd));
      RegisterType(typeof(LineSupportLibCmd));
    }
    #endregion

    #region Internal Methods
    /// <summary>
    /// Stores this factory in the item. Until this has run, the item's ToCM and DefaultCommandData
    /// have no factory to create command data from.
    /// </summary>
    protected override void InitializeTypeItem(ILibCmdItem newItem) {
      newItem.Initialize(this);
    }
    #endregion
  }
}
