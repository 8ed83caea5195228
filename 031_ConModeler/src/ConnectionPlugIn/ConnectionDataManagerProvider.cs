/*
 * Builds a new connection model from a topology description and holds the server-side manager that
 * later reads and commits it. CreateNewDataFromTopology starts from default data, copies in the
 * header values and the supplied material, cross-section and bolt tables, and adds one load. It
 * then turns each topology segment into a cross section, a beam, an optional base plate and
 * internal forces, recording every added item in RecorderInfo. Ids in every table are allocated as
 * the current maximum key plus one, or 1 when the table is empty. InitializeWS must have been
 * called with data before ResultData or ActualManager return a manager. Topology groups are read
 * from XML files inside a fixed folder under the application base directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.WsLibCssService;
using SyneLin.Connections.Model;
using System.IO;
using SyneLin.Common;
using CI.ApplicationSettings.PreDesign;
using SyneLin.WsLib;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using Unity;
using ConModeler.Ws.ConModelerService.PlugIns;
using KappaControl.ConnectionConHelper;
using static ConModeler.ConnectionPlugIn.ConnectionDataManagerWS;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Data.Helpers;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// DataProvider
  /// </summary>
  public class ConnectionDataManagerProvider : IConnectionDataManagerProvider
  {
    /// <summary>
    /// Used both to resolve services and to swap the editor context provider temporarily while a
    /// model is built.
    /// </summary>
    IUnityContainer myContainer;
    #region constructors

    public ConnectionDataManagerProvider(IUnityContainer container)
    {
      myContainer = container;
    }

    /// <summary>
    /// A non-null argument replaces the manager with a new one wrapping wsData, which starts with
    /// IsChanged set. A null argument keeps the current manager and only clears its IsChanged flag,
    /// so it relies on an earlier call that passed data.
    /// </summary>
    public void
    InitializeWS(
      ConnectionDataManagerData wsData
    )
    {
      if (wsData != null)
      {
        myActual = new ConnectionDataManagerWS(myContainer,wsData);
      }
      else
      {
        myActual.IsChanged = false;
      }
    }

    /// <summary>
    /// Returns the data held by the current manager, which is whatever was passed to InitializeWS
    /// or last stored by CommitData.
    /// </summary>
    public
    ConnectionDataManagerData
    ResultData()
    {
      return myActual.ResultData;
    }

    #endregion

    #region IConnectionDataManagerProvider Members


    public IConnectionIO ActualManager
    {
      get
      {
        return myActual;
      }
    }

    #endregion

    #region members

    private ConnectionDataManagerWS myActual;

    /// <summary>
    /// The order of steps matters: the cross section is added before the beam because the beam
    /// refers to it as "#" plus its id, and the beam is added before the base plate and forces
    /// because both refer to the beam id. The returned object is not attached to myActual.
    /// </summary>
    public ConnectionDataManagerData CreateNewDataFromTopology(TopologyConnection topo,
    Dictionary<int, MaterialData> materials,
    Dictionary<int, CrossSectionData> crossSections,
    Dictionary<int, BoltAssemblyData> boltAssembly,
    StringParam newName, IntParam designCode)
    {
      // Maps a cross-section name to its id for this call only, so segments that use the same
      // section string share one cross-section entry.
      Dictionary<string, int> cssMap = new Dictionary<string, int>();
      ConnectionDataManagerData result = ConnectionDataManagerData.Default;
      result.RecorderInfo.AddRecord(TypeIdent.Header.ToString(), 1, WsDataRecordAction.Edit);


      result.Data.HeaderData.Is3D = topo.Is3D;
      result.Data.HeaderData.Name = newName.Value;
      // The integer design code is cast directly to CodeType without any range check.
      result.Data.HeaderData.DesignCode = (CodeType)designCode.Value;

      result.Data.Materials = materials;
      result.Data.CrossSections = crossSections;
      result.Data.BoltAssembly = boltAssembly;

      // The currently registered provider, if any, is kept so it can be put back after the build.
      IConnectionEditorContextProvider context = null;
      if (myContainer.IsRegistered<IConnectionEditorContextProvider>())
      {
        context = myContainer.Resolve<IConnectionEditorContextProvider>();
      }

      DataProviderService.ConDataProviderService service = (DataProviderService.ConDataProviderService)myContainer.Resolve<IWsPipe>().GetService();
      IPDSettings settings = service.GetPreDesignSettings();

      // Registers a temporary context over result.Data, using the preferred rounding from the
      // pre-design settings, in place of any existing provider.
      myContainer.RegisterInstance<IConnectionEditorContextProvider>(new SelfConnectionEditorContextProvider(result.Data, null, settings.PreferredRounding));

      try
      {
        // A single load is created before the loop, so the internal forces of every segment attach
        // to that same load.
        int idLoad = AddDefaultLoad(result);
        foreach (TopologySegment item in topo.ListSegments)
        {
          int idCss = AddCss(item.CssFormCode, item.CrossSection, result, cssMap, newName.Value);
          int idBm = AddBeam(item, idCss, result);
          AddBasePlate(idBm, item, result);
          AddInternalForces(idBm, idLoad, item, result);
        }
      }
      finally
      {
        // The earlier provider is restored only if one existed; otherwise the temporary provider
        // stays registered after the method returns.
        if (context != null)
        {
          myContainer.RegisterInstance<IConnectionEditorContextProvider>(context);
        }
      }

      return result;
    }

    /// <summary>
    /// Adds one or two force records for the beam, taking the next free ids. Only the low two bits
    /// of InsertPoint are used: value 1 gives a begin record plus a second end record, value 2 or 3
    /// gives one begin record, and 0 or 4 give one record with IsBegin false.
    /// </summary>
    private void AddInternalForces(int idBm, int idLoad, TopologySegment item, ConnectionDataManagerData result)
    {
      int idFce = 0;
      if (result.Data.Forces.Any())
      {
        idFce = result.Data.Forces.Keys.Max();
      }


      // The load must already exist under idLoad; AddDefaultLoad runs before any segment is
      // processed, so the lookup succeeds.
      var load = result.Data.Loads[idLoad];
      var insertItem = new InternalForcesData()
      {
        Id = ++idFce,
        LoadId = idLoad,
        BeamId = idBm,
        IsBegin = ((int)item.InsertPoint & 3) != 0,
      };
      result.Data.Forces.Add(insertItem.Id, insertItem);
      result.RecorderInfo.AddRecord(TypeIdent.InternalForces.ToString(), insertItem.Id, WsDataRecordAction.Edit);
      load.InternalForces.Add(insertItem.Id);


      // The extra record with IsBegin false is added only when the low two bits equal exactly 1.
      if (((int)item.InsertPoint & 3) == 1)
      {
        insertItem = new InternalForcesData()
        {
          Id = ++idFce,
          LoadId = idLoad,
          BeamId = idBm,
          IsBegin = false,
        };
        result.Data.Forces.Add(insertItem.Id, insertItem);
        result.RecorderInfo.AddRecord(TypeIdent.InternalForces.ToString(), insertItem.Id, WsDataRecordAction.Edit);
        load.InternalForces.Add(insertItem.Id);
      }
    }

    /// <summary>
    /// Creates a load from LoadEffectData.Default with the next free id and names it "LE" plus that
    /// id, so on an empty table it gets id 1 and name "LE1".
    /// </summary>
    private int AddDefaultLoad(ConnectionDataManagerData result)
    {
      int id = 0;
      if (result.Data.Loads.Any())
      {
        id = result.Data.Loads.Keys.Max();
      }
      
      LoadEffectData data = LoadEffectData.Default;
      data.Id = ++id;
      data.Name = "LE" + id;
      
      result.Data.Loads.Add(data.Id, data);
      result.RecorderInfo.AddRecord(TypeIdent.LoadEffect.ToString(), id, WsDataRecordAction.Edit);

      return id;
    }

    /// <summary>
    /// Does nothing unless the segment is marked as a base plate. Otherwise it builds a base-plate
    /// command that references the beam, a concrete material and an anchoring bolt assembly by "#"
    /// plus their ids, creating the material and the assembly when they are missing.
    /// </summary>
    private void AddBasePlate(int idBeam, TopologySegment item, ConnectionDataManagerData result)
    {
      if (item.IsBasePlate)
      {
        int idOp = 0;
        if (result.Data.OpCommands.Any())
        {
          idOp = result.Data.OpCommands.Keys.Max();
        }
        // The command factory resolved from the container supplies the command type and its
        // default arguments, which are cast to BasePlateData and then filled in.
        var commandItem = myContainer.Resolve<LibCommandFactory>().CreateType(ConnectionCmdTypes.CreateBasePlateCommandGuid);
        var arguments = commandItem.GetDefaultCommandData() as BasePlateData;
        arguments.ColumnPath = "#" + idBeam;
        arguments.IsWeld = true;

        // The first concrete material in the table is reused if one exists.
        var materialData = result.Data.Materials.Values.FirstOrDefault(o => o.IdMprl.Type == SyneLin.WsLibCssService.MaterialType.Concrete);
        if (materialData == null)
        {
          // The new material id is the id of the last enumerated material plus one, so a last id
          // of 3 gives 4. Last throws when Materials is empty, so at least one material must be
          // present here.
          var last = result.Data.Materials.Values.Last();
          materialData = new MaterialData() { IdMprl = MaterialMprlData.DefaultConcrete(last.IdMprl.CountryCode) };
          materialData.IdMprl.Id = last.IdMprl.Id + 1;
          materialData.Id = materialData.IdMprl.Id;
          result.Data.Materials.Add(materialData.IdMprl.Id, materialData);
          result.RecorderInfo.AddRecord(TypeIdent.Mprl.ToString(), materialData.IdMprl.Id, WsDataRecordAction.Edit);

        }
        arguments.MatConcreteName = "#" + materialData.IdMprl.Id;

        var anchoring = result.Data.BoltAssembly.Values.FirstOrDefault();
        if (anchoring == null)
        {
          GALVENO.StructModel.Sync.IMaterialContainerConversionTable conversionTable = new SyneLin.WsLibCssService.Gcss.Service.ConversionTableAdapter(result.Data.Materials);
          anchoring = Service.Tools.ConnectionModelHelperLite.GetBoltAssemblyData(myContainer, null, result.Data.HeaderData.DesignCode, conversionTable);
          // The id is fixed at 1 because this branch runs only when the bolt-assembly table is
          // empty.
          anchoring.Id = 1;
          result.Data.BoltAssembly.Add(anchoring.Id, anchoring);
          result.RecorderInfo.AddRecord(TypeIdent.Bolt.ToString(), anchoring.Id, WsDataRecordAction.Edit);

          // The steel material of the new assembly is extracted for the design code and added as a
          // further material with the next id after the last one.
          var md = Service.Tools.ConnectionModelHelper.ExtractMaterialMprlData(anchoring.MprlId,
          result.Data.HeaderData.DesignCode);
          var material = new MaterialData() { IdMprl = md };
          var last = result.Data.Materials.Values.Last();
          md.Id = last.IdMprl.Id + 1;
          material.Id = md.Id;
          result.Data.Materials.Add(md.Id, material);
          result.RecorderInfo.AddRecord(TypeIdent.Mprl.ToString(), md.Id, SyneLin.Common.WsDataRecordAction.Edit);
          // The new material data is written into the assembly's LibData under the Steel relation
          // key, so the assembly carries the same material id that was added to the table.
          anchoring.LibData.WriteObject<MaterialMprlData>((int)SyneLin.Connections.Data.Helpers.MprlRelations.Steel, md);
        }
        arguments.Anchoring.AnchorName = "#" + anchoring.Id;

        // The operation is named "BP" plus the beam id, for example "BP2" for beam 2.
        OpCommandData opData = new OpCommandData()
        {
          Id = ++idOp,
          CommandId = ConnectionCmdTypes.CreateBasePlateCommandGuid,
          Name = "BP" + idBeam,
          Data = commandItem.FromCM(arguments, null)
        };
        // The operation id is passed into the serialized command data after the id has been
        // assigned.
        commandItem.SetOperationID(opData.Id, opData.Data);
        result.Data.OpCommands.Add(opData.Id, opData);
        result.RecorderInfo.AddRecord(TypeIdent.OpCmd.ToString(), idOp, SyneLin.Common.WsDataRecordAction.Edit);
      }
    }

    /// <summary>
    /// Adds a cut-beam-by-beam command when the segment has a Cutting string. The first
    /// '|'-separated field is parsed as the id of the cutting beam; int.Parse throws if it is not
    /// numeric, and no command is added unless that beam already exists in Beams.
    /// </summary>
    private void AddCutting(int idBeam, TopologySegment item, ConnectionDataManagerData result)
    {
      if (!string.IsNullOrEmpty(item.Cutting))
      {
        int idOp = 0;
        if (result.Data.OpCommands.Any())
        {
          idOp = result.Data.OpCommands.Keys.Max();
        }
        int cuttingBeam = int.Parse(item.Cutting.Split('|')[0]);
        if (result.Data.Beams.ContainsKey(cuttingBeam))
        {
          var commandItem = myContainer.Resolve<LibCommandFactory>().CreateType(ConnectionCmdTypes.CutBeamByBeamCommandGuid);
          var arguments = commandItem.GetDefaultCommandData() as CutBeamByBeamData;
          arguments.CuttingObjectPath = "#" + cuttingBeam;
          arguments.ModifiedObjectPath = "#" + idBeam;

          OpCommandData opData = new OpCommandData()
          {
            Id = ++idOp,
            CommandId = ConnectionCmdTypes.CutBeamByBeamCommandGuid,
            Name = "CUT" + idBeam,
            Data = commandItem.FromCM(arguments, null)
          };
          commandItem.SetOperationID(opData.Id, opData.Data);
          result.Data.OpCommands.Add(opData.Id, opData);
          result.RecorderInfo.AddRecord(TypeIdent.OpCmd.ToString(), idOp, SyneLin.Common.WsDataRecordAction.Edit);
        }
      }
    }

    /// <summary>
    /// Creates a segment command for the topology item and stores it as a beam with the next free
    /// id, returning that id for the base plate and forces.
    /// </summary>
    private int AddBeam(TopologySegment item, int idCss, ConnectionDataManagerData result)
    {
      int idBeam = 0;
      if (result.Data.Beams.Any())
      {
        idBeam = result.Data.Beams.Keys.Max();
      }

      var commandItem = myContainer.Resolve<LibCommandFactory>().CreateType(ConnectionCmdTypes.CreateSegmentCommandGuid);
      var arguments = commandItem.GetDefaultCommandData() as CreateSegmentCommandData;
      arguments.CrossSectionType = "#" + idCss;
      // Degrees from the topology are converted to radians, so 90 becomes π/2.
      arguments.AngleAlpha = item.RotXY * Math.PI / 180.0;
      arguments.AngleBeta = item.Elevation * Math.PI / 180.0;
      arguments.RotationRx = item.RotCSS * Math.PI / 180.0;
      // The numeric InsertPoint is halved, so 1 gives 0.5 and 2 gives 1.0.
      arguments.InsertPointOnRefLine = (int)item.InsertPoint / 2.0;
      arguments.SegmentEndBehavior = SyneLin.Connections.Model.BeamSegmentEndFlags.CS;
      arguments.Length = 0;

      BeamData data = new BeamData()
      {
        IsBearing = (idBeam == 0),
        Id = ++idBeam,
        CommandId = ConnectionCmdTypes.CreateSegmentCommandGuid,
        Name = item.Name,
        Data = commandItem.FromCM(arguments, null)
      };
      commandItem.SetOperationID(data.Id, data.Data);
      result.Data.Beams.Add(data.Id, data);
      result.RecorderInfo.AddRecord(TypeIdent.Beam.ToString(), idBeam, WsDataRecordAction.Edit);

      return idBeam;
    }


    /// <summary>
    /// Returns the id already mapped to this section name, or adds a new cross section that uses
    /// the first steel material's library data and the given prefix.
    /// </summary>
    private int AddCss(TopoCssFormcode formCode, string css, ConnectionDataManagerData result, Dictionary<string, int> cssMap, string prefix)
    {
      if (cssMap.ContainsKey(css))
      {
        return cssMap[css];
      }

      var material = result.Data.Materials.Values.FirstOrDefault(o => o.IdMprl.Type == SyneLin.WsLibCssService.MaterialType.Steel);

      int idCss = 0;
      if (result.Data.CrossSections.Any())
      {
        idCss = result.Data.CrossSections.Keys.Max();
      }

      GALVENO.MPRL.ShapeTypes shapeType = GALVENO.MPRL.ShapeTypes.Welded_I_Unknown;
      SyneLin.MprlModel.CssType cssType = SyneLin.MprlModel.CssType.All;
      // Maps the form code to a shape type; any unlisted code keeps Welded_I_Unknown and leaves
      // the filter at CssType.All.
      switch (formCode)
      {
        case TopoCssFormcode.RSC:
          shapeType = GALVENO.MPRL.ShapeTypes.Rolled_I;
          // The cast reuses the numeric value of the ShapeTypes member as a CssType.
          cssType = (SyneLin.MprlModel.CssType)GALVENO.MPRL.ShapeTypes.Rolled_I;
          break;
        case TopoCssFormcode.RTube:
          shapeType = GALVENO.MPRL.ShapeTypes.Rolled_RHS;
          cssType = (SyneLin.MprlModel.CssType)GALVENO.MPRL.ShapeTypes.Rolled_RHS;
          break;
        case TopoCssFormcode.Angle:
          shapeType = GALVENO.MPRL.ShapeTypes.Rolled_L;
          cssType = (SyneLin.MprlModel.CssType)GALVENO.MPRL.ShapeTypes.Rolled_L;
          break;
        case TopoCssFormcode.CTube:
          shapeType = GALVENO.MPRL.ShapeTypes.Rolled_CHS;
          cssType = (SyneLin.MprlModel.CssType)GALVENO.MPRL.ShapeTypes.Rolled_CHS;
          break;
        case TopoCssFormcode.CSC:
          shapeType = GALVENO.MPRL.ShapeTypes.Rolled_C;
          cssType = (SyneLin.MprlModel.CssType)GALVENO.MPRL.ShapeTypes.Rolled_C;
          break;
        case TopoCssFormcode.Weld:
          shapeType = GALVENO.MPRL.ShapeTypes.Welded;
          cssType = (SyneLin.MprlModel.CssType)GALVENO.MPRL.ShapeTypes.Welded;
          break;
        default:
          break;
      }

      var storage = SyneLin.MprlModel.StorageManager.StorageManager.Instance.GetStorage();
      SyneLin.MprlModel.MprlFilter mprlFilter = new SyneLin.MprlModel.MprlFilter()
      {
        ContainerType = SyneLin.MprlModel.TableContainerType.CrossSection,
        CrossSectionTypeFilter = cssType,
      };


      // The section is looked up by name in the cross-section tables; when none is found,
      // Guid.Empty is passed as the table id.
      var table = storage.SearchElement(mprlFilter, css);
      var crossSection = CrossSectionData.SimpleRolled(table != null ? table.DatabaseTableUniqueId : Guid.Empty, css, shapeType.ToString(), material.IdMprl, prefix);

      crossSection.Id = ++idCss;
      // Recording the name lets later segments with the same section reuse this id.
      cssMap.Add(css, idCss);
      result.Data.CrossSections.Add(crossSection.Id, crossSection);
      result.RecorderInfo.AddRecord(TypeIdent.Css.ToString(), idCss, WsDataRecordAction.Edit);

      return idCss;
    }

    #endregion

    #region TopologyConnectionGroup methods


    /// <summary>
    /// Loads a topology group from the "ConnectionTopology" folder under the application base
    /// directory and makes each connection's picture name an absolute path in that folder.
    /// </summary>
    public TopologyConnectionGroupe ReadGroupeTopologyXML(StringParam xmlName, BoolParam IsSilverlight)
    {

      try
      {
        string topologyConnectionDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConnectionTopology");
        string baseDir = Path.GetFullPath(topologyConnectionDir);
        // The trailing separator makes the prefix test match only paths inside the folder, not a
        // sibling folder whose name merely starts the same, such as "ConnectionTopologyOld".
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
          baseDir += Path.DirectorySeparatorChar;
        }
        // GetFullPath resolves ".." segments before the check, so a name such as "..\\a.xml"
        // resolves outside the folder and is rejected.
        string xmlPath = Path.GetFullPath(Path.Combine(topologyConnectionDir, xmlName.Value));
        if (!xmlPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
        {
          throw new ArgumentException("Topology file must be located in the topology folder.");
        }
        var result = TopologyConnectionGroupe.ReadXML(xmlPath);
        foreach (TopologyConnection item in result.ListConnections)
        {
          item.PictureName = Path.Combine(topologyConnectionDir, item.PictureName);
        }
        return result;
      }
      catch (Exception ex)
      {
        // Every failure, including the folder check above, is reported through IWsCallback,
        // preferring the inner exception's message, and the method then returns null instead of
        // throwing.
        string messageFromEx = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
        myContainer.Resolve<IWsCallback>().RaiseException("ConnectionDataManagerProvider.ReadGroupeTopologyXML", messageFromEx);
        return null;

      }
    }

    #endregion

  }

}
