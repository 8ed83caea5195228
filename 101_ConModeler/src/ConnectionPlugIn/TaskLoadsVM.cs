/*
 * View model for the loads task of the connection editor: it exposes the owner's list of load
 * effects, turns header settings into visibility flags for the view, and handles the commands that
 * add, delete, import and export loads. Property setters change the header data inside a recorded
 * transaction, then raise change notifications and refresh or recompute the force tables.
 * Data-change events from the owner lead to recalculating resistances and either absolute or
 * percentage values, depending on the percentage mode. Imports from another connection or project
 * file first obtain a beam mapping from the data service, then write the mapped internal forces
 * into existing or newly added load effects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CI.Geometry2D;
using Microsoft.Win32;
using SyneLin;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.MPRL;
using SyneLin.WsBase;
using ConModeler.MainApp;
using ConModeler.Data;
using System.Windows;
using ConModeler.MainApp.Dialogs.CSVExport;
using CI.Common.UnitConverters;
using SyneLin.OpenModel;
using SyneLin.WsLibCssService;
using CI.SceneDrw2D;
using ConModeler.Properties;
using CI.Common;
using ConModeler.DataProviderService;
using Prism.Commands;
using Unity;
using SyneLin.IdeaProject;

namespace ConModeler.ConnectionPlugIn
{
  public class TaskLoadsVM : VMControllerChild<ConnectionEditorVM, LoadsSetupDataWr, IConnectionEditorDAL> 
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public TaskLoadsVM(ConnectionEditorVM owner)
      :base(owner)
    {
    }

    /// <summary>
    /// Static table shared by every instance that maps each subcode to the text shown for it; it is
    /// handed to the view through DesignSubcodeCollection.
    /// </summary>
    private static Dictionary<AmericanSubcode, string> designSubcodeCollection = new Dictionary<AmericanSubcode, string> {
      { AmericanSubcode.AsdHigh, "ASD 2016" },
      { AmericanSubcode.LrfdHigh, "LRFD 2016" },
      { AmericanSubcode.AsdLow, "ASD 2010" },
      { AmericanSubcode.LrfdLow, "LRFD 2010" }};

    /// <summary>
    /// Passes the owner's list straight through, so this task and the owner work on the same load
    /// effects and the same actual item.
    /// </summary>
    public DiViewModelList<LoadEffectDataVM> Loads
    {
      get
      {
        return myOwner.Loads;
      }
    }

    protected override LoadsSetupDataWr CreateSetup(Unity.IUnityContainer unityContainer, IUrService urService)
    {
      // The setup object is registered with the service and subscribed to before it is returned,
      // so its changes are tracked from the start.
      LoadsSetupDataWr setup = new LoadsSetupDataWr();
      urService.RegistreClient(setup);
      setup.OnChanged += Setup_OnChanged;
      return setup;
    }

    void Setup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
    {
    }

    public override void InitializeVM(bool bStart)
    {
      // Raises notifications for the bound header-derived properties so the view re-reads them,
      // then prepares the selected load effect for display.
      OnPropertyChanged(nameof(CheckEquilibrium));
      OnPropertyChanged(nameof(ShowExtendedView));
      OnPropertyChanged(nameof(ShowAnalysisStressStrainView));
      OnPropertyChanged(nameof(DesignSubcode));
      OnPropertyChanged("LoadEditVisible");
      OnPropertyChanged(nameof(PercentageLoad));

      Owner.Loads?.ActualItem?.Initialize();
    }

    public override void CleanVM()
    {
    }

    /// <summary>
    /// Used for extended view - when columns cross section resistances are visible 
    /// </summary>
    public Visibility ShowExtendedView
    {
      get
      {
        // Visible only when the analysis check is neither of the two beam-resistance modes and
        // equilibrium checking is on; either condition alone collapses it.
        if (myOwner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.AllBeamsResistance || myOwner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.OnlyBeamResistance)
          return Visibility.Collapsed;

        if (!myOwner.Wrapper.HeaderData.CheckEquilibrium)
          return Visibility.Collapsed;

        return Visibility.Visible;
      }
    }

    public Visibility ShowAnalysisStressStrainView
    {
      get
      {
        if (myOwner.Wrapper.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.CBFEM )
          return Visibility.Collapsed;

        return Visibility.Visible;
      }
    }

    public Visibility CapacityVisible
    {
      get
      {
        if (myOwner.Wrapper.HeaderData.AnalysisCheck != ConnectionHeaderData.AnalysisCheckType.AllBeamsResistance)
          return Visibility.Collapsed;

        return Visibility.Visible;
      }
    }

    public Visibility StressStiffnessVisible
    {
      get
      {
        // Percentage mode hides this view first; otherwise it is shown for every analysis check
        // except AllBeamsResistance, which is the one case CapacityVisible shows.
        if (myOwner.Wrapper.HeaderData.PercentageLoad)
          return Visibility.Collapsed;

        if (myOwner.Wrapper.HeaderData.AnalysisCheck!=ConnectionHeaderData.AnalysisCheckType.AllBeamsResistance)
          return Visibility.Visible;

        return Visibility.Collapsed;
      }
    }

    public void UpdateLoadEfects()
    {
      // The selected load is initialized again and the dependent visibility flags are notified
      // before the table is recomputed, so RecalcTable works on a refreshed item.
      Owner.Loads?.ActualItem?.Initialize();
      OnPropertyChanged(nameof(StressStiffnessVisible));
      OnPropertyChanged(nameof(CapacityVisible));
      RecalcTable();
    }

    public override void Enter()
    {
      Owner.Loads?.ActualItem?.Initialize();
      base.Enter();
    }

    public bool CheckEquilibrium
    {
      get { return myOwner.Wrapper.HeaderData.CheckEquilibrium; }
      set
      {
        // record data
        myOwner.Wrapper.Recorder.Open(TaskTable.TransactionID(TaskIdent.LOADS, "CheckEquilibrium"));
        // The change is wrapped between Open and Save so it becomes one recorded transaction named
        // by the task and the property; CanUpdate runs on the header before the transaction is
        // saved.
        myOwner.Wrapper.HeaderData.CheckEquilibrium = value;
        myOwner.Wrapper.HeaderData.CanUpdate();
        myOwner.Wrapper.Recorder.Save();

        // Only the extended view depends on this flag, so only that notification is raised before
        // the selected load is initialized again.
        OnPropertyChanged(nameof(ShowExtendedView));
        Owner.Loads?.ActualItem?.Initialize();
      }
    }

    public bool PercentageLoad
    {
      get { return myOwner.Wrapper.HeaderData.PercentageLoad; }
      set
      {
        // record data
        myOwner.Wrapper.Recorder.Open(TaskTable.TransactionID(TaskIdent.LOADS, "PercentageLoad"));
        myOwner.Wrapper.HeaderData.PercentageLoad = value;
        myOwner.Wrapper.HeaderData.CanUpdate();
        myOwner.Wrapper.Recorder.Save();

        // Switching mode changes which values the tables display, so the owner is told its item
        // data changed and both force lists (percentage and absolute) refresh all their
        // properties.
        myOwner.ItemDataChanged();

        OnPropertyChanged(nameof(PercentageLoad));
        OnPropertyChanged(nameof(PercentageVisible));
        OnPropertyChanged(nameof(LoadVisible));
        OnPropertyChanged(nameof(StressStiffnessVisible));

        RefreshTableData(Loads?.ActualItem?.InternalForcesPercentage);
        RefreshTableData(Loads?.ActualItem?.InternalForces);
      }
    }

    public Visibility PercentageVisible
    {
      get
      {
        if (!myOwner.Wrapper.HeaderData.PercentageLoad)
          return Visibility.Collapsed;
        return Visibility.Visible;
      }
    }

    public Visibility LoadVisible
    {
      get
      {
        if (myOwner.Wrapper.HeaderData.PercentageLoad)
          return Visibility.Collapsed;
        return Visibility.Visible;
      }
    }

    /// <summary>
    /// A null list, and null entries in the list, are skipped, so this can be called when no load
    /// effect is selected.
    /// </summary>
    private void RefreshTableData(DiViewModelList<InternalForcesDataVM> internalForces)
    {
      if (internalForces != null)
      {
        foreach (var item in internalForces.List)
        {
          if (item != null)
            item.AllPropertyRefresh();
        }
      }
    }

    public AmericanSubcode DesignSubcode
    {
      get { return myOwner.Wrapper.HeaderData.DesignSubcode; }
      set
      {
        // record data
        myOwner.Wrapper.Recorder.Open(TaskTable.TransactionID(TaskIdent.LOADS, "DesignSubcode"));
        // Recorded the same way as the other header setters; the owner is then notified because
        // the subcode affects the item's data.
        myOwner.Wrapper.HeaderData.DesignSubcode = value;
        myOwner.Wrapper.HeaderData.CanUpdate();
        myOwner.Wrapper.Recorder.Save();

        myOwner.ItemDataChanged();

        OnPropertyChanged(nameof(DesignSubcode));
      }
    }

    public Dictionary<AmericanSubcode, string> DesignSubcodeCollection
    {
      get { return designSubcodeCollection; }
    }

    /// <summary>
    /// OnDataChanged
    /// </summary>
    public override void OnDataChanged(DataChangedEventArg arg)
    {
      // Any change to loads, internal forces or percentage records triggers one recalculation of
      // the table, even when several of them changed at once.
      if (!arg.ContainsRec("cnLoads").IsEmpty || !arg.ContainsRec("cnIForces").IsEmpty || !arg.ContainsRec("cnIForcesPercentage").IsEmpty)
        RecalcTable();

      DataChangedEventArg.Rec rec = arg.ContainsRec("cnBeam");
      if (!rec.IsEmpty)
      {
        // A beam change affects every load effect, so the load balance is recomputed for all of
        // them, not only for the selected one.
        foreach (LoadEffectDataVM loaddata in myOwner.Loads.List)
          loaddata.CalcLoadBalance();
      }

      rec = arg.ContainsRec("cnLoads");
      // Load changes can add or remove the actual item, which the DeleteLoad, DeleteAll and
      // import-from-connection checks in CanAction depend on, so the command's availability is
      // re-evaluated.
      if (!rec.IsEmpty)
        ((DelegateCommandBase)ActionCommand).RaiseCanExecuteChanged();
    }

    private void RecalcTable()
    {
      List<InternalForcesData> resData = null;
      IConnectionEditorDAL dal = Container.Resolve<IConnectionEditorDAL>();

      // resData is read right after this call, so the values passed on are whatever the callback
      // has set by then; if it has not run, null is passed.
      dal.CalcResistances((List<InternalForcesData> ret) => { resData = ret; });

      // In percentage mode, absolute load values are derived from the percentages and resistances;
      // otherwise percentages are derived from the loads, and both paths skip when no load effect
      // is selected.
      if (myOwner.Wrapper.HeaderData.PercentageLoad)
      {
        myOwner.Loads.ActualItem?.CalcLoadValues(dal, resData);
        return;
      }

      myOwner.Loads.ActualItem?.CalcPercentageValues(dal, resData);
    }

    public override System.Windows.Controls.Control GetDataControl()
    {
      return Owner.DiViewModelControl;
    }

    public override System.Windows.Controls.Control GetDetailControl()
    {
      return null;
    }

    public override System.Windows.Controls.Control GetMainControl()
    {
      return Owner.Eyeshot;
    }

    public override void OnSceneRegenerate()
    {
      // Regeneration is delegated to the service with the current setup value.
      myService.SceneRegenerateLoads(null, Owner.SetupWrapper.GetValue());
    }

    public override void SceneProvider(Action<Scene2D> callback)
    {
    }
    
    /// <summary>
    /// Performs action sent via command.
    /// </summary>
    protected override void OnAction(string arg)
    {
      // Command arguments are plain strings; "csvX"/"ImportCSV" and "csvExp"/"ExportCSV" are
      // aliases for the same actions, and unknown arguments go to the base class.
      switch (arg)
      {
        case "AddLoad":
          AddLoad(null);
          break;
        case "DeleteLoad":

          // Dereferences the actual item without a check; CanAction enables DeleteLoad only when
          // an actual item exists.
          DeleteLoad(Loads.ActualItem.Wrapper);
          break;
        case "DeleteAll":
          DeleteAllLoads();
          break;
        case "csvX":
        case "ImportCSV":
          csvX();
          break;
        case "ImportLoadsFromOtherConnectionItem":
          ImportLoadsFromOtherConnectionItem();
          break;
        case "ImportLoadsFromConProject":
          ImportLoadsFromConProject();
          break;
        case "csvExp":
        case "ExportCSV":
          csvExp();
          break;
        case "AddDissipativeItem":
          // The dissipative-item action is forwarded unchanged to the command of the CStress child
          // task.
          myOwner.ChildTasks[TaskIdent.CStress].ActionCommand.Execute(arg);
          break;
        case "Settings":
          myOwner.ShowSettingsDialog(myOwner.Data.HeaderData.DesignCode);
          break;
        default:
          base.OnAction(arg);
          break;
      }
    }

    private void ImportLoadsFromOtherConnectionItem()
    {
      SelectionConnectionVM dataVM = null;

      // With only one connection in the project there is nothing to import from, and the method
      // does nothing.
      if (myOwner.Data.ConnectionsInProject.Count > 1)
      {
        dataVM = new SelectionConnectionVM(myOwner.Data.ConnectionsInProject, myOwner.Data.HeaderData.ConnectionID);
        SelectionConnectionWindow window = new SelectionConnectionWindow(dataVM);
        window.ShowDialog();
        if (!window.DialogResult.Value)
          return;
        IConnectionEditorDAL service = this.Container.Resolve<IConnectionEditorDAL>();
        // The topology test returns a dictionary keyed by source beam id, giving the matching beam
        // id in this connection; the copy is requested inside its callback so the mapping is
        // available when forces are written.
        service.TestConnectionTopologyInternal(dataVM.SelectedConnection.Id ,(Dictionary<int, BeamLoadsImportMappingData> retDict) => {
          service.CopyLoadsToConnection(dataVM.SelectedConnection.Id, (CopyLoadsResponse ret) => {
            // A null response means the copy could not be made and is reported as a topology
            // mismatch, before any existing loads are touched.
            if (ret == null)
            {
              MessageBox.Show(Resource.DiffTopology, Resource.Error, MessageBoxButton.OK);
              return;
            }
            // All current loads are removed, and each imported load becomes a newly added load
            // carrying the imported name.
            this.Loads.Clean();
            Dictionary<int, int> newToOldLoadIdDict = new Dictionary<int, int>();
            foreach (KeyValuePair<int, LoadEffectData> lcNew in ret.Loads)
            {
              LoadEffectDataVM lcOld = null;
              {
                int oldLoadId = this.AddLoad(null);
                lcOld = Loads.List[Loads.List.Count - 1];
                lcOld.Name = lcNew.Value.Name;
                newToOldLoadIdDict.Add(lcNew.Key, oldLoadId);
              }
              for (int i = 0; i < lcNew.Value.InternalForces.Count; i++)
              {
                int lf = lcNew.Value.InternalForces[i];
                InternalForcesData idfNew = ret.Forces[lf];
                BeamLoadsImportMappingData retBeamMapData;
                retDict.TryGetValue(idfNew.BeamId, out retBeamMapData);
                InternalForcesDataVM idfOld = null;
                for (int j = 0; j < lcOld.InternalForces.List.Count; j++)
                {
                  InternalForcesDataVM idf = lcOld.InternalForces.List[j];
                  // Forces are matched only by mapped beam id, so the first force row of that beam
                  // receives the values, and the six components are copied without sign changes.
                  if (idf.Wrapper.BeamId == retBeamMapData.CADBeamID)
                  {
                    idfOld = idf;
                    break;
                  }
                }
                if (idfOld != null)
                {
                  idfOld.N = idfNew.N;
                  idfOld.Vy = idfNew.Vy;
                  idfOld.Vz = idfNew.Vz;
                  idfOld.Mx = idfNew.Mx;
                  idfOld.My = idfNew.My;
                  idfOld.Mz = idfNew.Mz;
                }
              }
            }
          });
        });
      }
    }

    private void ImportLoadsFromConProject()
    {
      OpenFileDialog ofd = new OpenFileDialog();
      ofd.Filter = Resource.ImportLoadFromFile;
      ofd.Title = Resource.ImportLoadEffects;

      // Anything but a confirmed selection (cancel or closing the dialog) ends the import.
      bool? result = ofd.ShowDialog();
      if (result != true)
        return;

      IMprlManager mprlManager = SharedAppData.Container.Resolve<IMprlManager>();

      Guid impConectionId = Guid.Empty;
      ConnData newConData = null;
      // The project is opened only to read its connection data and is disposed when the block
      // ends; the later topology test works from the file name and the chosen connection id.
      using (IdeaProject newProject = new IdeaProject(mprlManager))
      {
        newProject.Open(ofd.FileName);
        var conData = ConProjectTools.ReadConnectionData(GetConProjFileName(newProject.ServiceInputParam.StructModelWorkingDirectory));
        SelectionConnectionVM dataVM = null;
        // More than one connection in the file lets the user pick one from a list of ids and
        // names; cancelling ends the import.
        if (conData.Connections.Count > 1)
        {
          var connTitleDict = new Dictionary<Guid, string>();
          foreach (var pair in conData.Connections)
          {
            connTitleDict.Add(pair.Value.Header.ConnectionID, pair.Value.Header.Name);
          }
          dataVM = new SelectionConnectionVM(connTitleDict, Guid.Empty);
          SelectionConnectionWindow window = new SelectionConnectionWindow(dataVM);
          window.ShowDialog();
          if (!window.DialogResult.Value)
            return;
          impConectionId = dataVM.SelectedConnection.Id;

          foreach (var pair in conData.Connections)
          {
            // Scans for the connection whose id matches the user's selection; if several matched,
            // the last one would win.
            if (dataVM == null || dataVM.SelectedConnection.Id == pair.Value.Header.ConnectionID)
            {
              newConData = pair.Value;
            }
          }
        }
        else
        {
          // With one connection or none in the file, the first one is taken; FirstOrDefault on an
          // empty dictionary yields a default pair whose Value is null, so an empty file ends the
          // import.
          newConData = conData.Connections.FirstOrDefault().Value;
          if (newConData == null)
            return;
          impConectionId = newConData.Header.ConnectionID;
        }
      }

      IConnectionEditorDAL service = this.Container.Resolve<IConnectionEditorDAL>();
      service.TestConnectionTopology(ofd.FileName, impConectionId, (Dictionary<int, BeamLoadsImportMappingData> ret) => {
        // A null or empty mapping, or a beam count that differs from the current connection, is
        // reported as a topology mismatch and nothing is imported.
        if (ret == null ||!ret.Any() || newConData.Beams.Count() != myOwner.Beams.Data.Count)
        {
          MessageBox.Show(Resource.DiffTopology, Resource.Error, MessageBoxButton.OK);
          return;
        }
        foreach (var lcNew in newConData.Loads) //importovane zatezovaci stavy
        {
          LoadEffectDataVM lcOld = null;
          {
            // An existing load effect with the same name is reused, so importing the same file
            // again overwrites those loads instead of adding duplicates; names not found become
            // new loads.
            var res = Loads.List.FirstOrDefault(c => c.Name == lcNew.Value.Name);
            if (res == null)
            {
              this.AddLoad(null);
              lcOld = Loads.List[Loads.List.Count - 1];
              lcOld.Name = lcNew.Value.Name;
            }
            else
            {
              lcOld = res;
            }
          }
          for (int i = 0; i < lcNew.Value.InternalForces.Count; i++)
          {
            int lf = lcNew.Value.InternalForces[i];
            InternalForcesData idfNew = newConData.Forces[lf];
            BeamLoadsImportMappingData retBeamMapData;
            ret.TryGetValue(idfNew.BeamId, out retBeamMapData);
            InternalForcesDataVM idfOld = null;
            for (int j = 0; j < lcOld.InternalForces.List.Count; j++)
            {
              var idFex = lcOld.InternalForces.List[j];
              // On a continuous beam both ends share one beam id, so the row must also match the
              // end, given by IsBegin.
              if (Owner.Beams.List.FirstOrDefault(c => c.Id == idFex.Wrapper.BeamId).Wrapper.IsContinuous)
              {
                // A negative X coefficient means the beam runs the other way, so the imported
                // begin end matches the local end row and vice versa.
                if (retBeamMapData.CoeffVM_X < 0) //VM coefficient of beam direction
                {
                  if (idFex.Wrapper.BeamId != retBeamMapData.CADBeamID || idFex.Wrapper.IsBegin == idfNew.IsBegin)
                    continue;
                  idfOld = idFex;
                  break;
                }
                else
                {
                  if (idFex.Wrapper.BeamId != retBeamMapData.CADBeamID || idFex.Wrapper.IsBegin != idfNew.IsBegin)
                    continue;
                  idfOld = idFex;
                  break;
                }
              }
              else
              {
                if (idFex.Wrapper.BeamId == retBeamMapData.CADBeamID)
                {
                  idfOld = idFex;
                  break;
                }
              }
            }
            if (idfOld != null)
            {
              // Components are scaled by the mapping coefficients; for example, with CoeffVM_X =
              // -1 and CoeffVM_Y = CoeffVM_Z = 1, N and My change sign while Vy, Vz, Mx and Mz
              // keep theirs.
              idfOld.N = idfNew.N * retBeamMapData.CoeffVM_X;
              idfOld.Vy = idfNew.Vy * retBeamMapData.CoeffVM_Y;
              idfOld.Vz = idfNew.Vz * retBeamMapData.CoeffVM_Z;
              idfOld.Mx = idfNew.Mx;
              idfOld.My = idfNew.My * retBeamMapData.CoeffVM_Y * retBeamMapData.CoeffVM_X;
              idfOld.Mz = idfNew.Mz * retBeamMapData.CoeffVM_Z;
            }
          }
        }
      });
    }

    private string GetConProjFileName(string projTempDir, bool createDir = true)
    {
      // The modeler subdirectory of the working directory is created by default, so the returned
      // path's folder exists unless createDir is false.
      string modelerDir = Path.Combine(projTempDir, DefaultFileNames.ModelerDataDirectory);
      if (createDir && !Directory.Exists(modelerDir))
      {
        Directory.CreateDirectory(modelerDir);
      }
      return Path.Combine(modelerDir, "Data.wsCon");
    }

    internal void OnEntitySelected(DataContract.CMEntityInfo entity)
    {
      // For a beam entity, the parent entity id is compared with the force rows' beam ids, and the
      // matching row of the selected load effect becomes the actual one.
      if (entity.EntityType == DataContract.EntityType.BEAM && entity.ParentEntityID != 0)
      {
        InternalForcesDataVM selected = Loads.ActualItem.InternalForces.List.FirstOrDefault(iforce => iforce.Wrapper.BeamId == entity.ParentEntityID);
        if (selected != null)
        {
          Loads.ActualItem.InternalForces.ActualId = selected.Id;
        }
      }

      if (entity.EntityType == DataContract.EntityType.INTERNAL_FORCES)
      {
        // The entity id packs a beam id above the low 10 bits and an end position in the low 10
        // bits; for example, if the mask and shift give beam 3, position = Id - 3072, and a
        // position of 0 selects the begin end.
        int beamId = (entity.Id & 2096128) >> 10;
        int position = entity.Id - (beamId << 10);
        InternalForcesDataVM selected = Loads.ActualItem.InternalForces.List.FirstOrDefault(iforce => iforce.Wrapper.BeamId == beamId && iforce.Wrapper.IsBegin == position < 1);
        if (selected != null)
        {
          Loads.ActualItem.InternalForces.ActualId = selected.Id;
          // Only this branch also makes the selected load effect the owner's selected item; the
          // beam branch changes just the row.
          Owner.SelectedDiViewModel = Loads.ActualItem;
        }
      }
    }

    private void csvExp()
    {
      SaveFileDialog sd = new SaveFileDialog();
      sd.Filter = Resource.ExportToCSVFilter;
      sd.Title = Resource.ExportToCSVTitle;

      bool? result = sd.ShowDialog();
      if (result != true)
        return;

      // The output is tab separated with a header row; each data row is preceded by a line break,
      // so the file has no trailing newline and every row ends with a tab.
      StringBuilder sb = new StringBuilder();
      string forceSign = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Force).SelectedUnit.Sign;
      string momentSign = UnitDataControler.Instance.UnitDataObject(UnitsEnum.Moment).SelectedUnit.Sign;

      sb.Append($"Load\tBeam\tPosition\tN[{forceSign}]\tVy[{forceSign}]\tVz[{forceSign}]\tMx[{momentSign}]\tMy[{momentSign}]\tMz[{momentSign}]\t");
      // Converting 1 gives the factor from internal units to the selected display units, and every
      // value is multiplied by it so the numbers match the unit signs in the header.
      double m = UnitDataControler.Instance.Convert(UnitsEnum.Force, 1);
      double mm = UnitDataControler.Instance.Convert(UnitsEnum.Moment, 1);
      for (int indL = 0; indL < Loads.List.Count; indL++)
      {
        LoadEffectDataVM loadData = Loads.List[indL];
        for (int indF = 0; indF < loadData.InternalForces.List.Count; indF++)
        {
          sb.AppendLine();
          InternalForcesDataVM iFData = loadData.InternalForces.List[indF];
          sb.Append($"{loadData.Name}\t{iFData.BeamName}\t{iFData.Position}\t{m * iFData.N}\t{m * iFData.Vy}\t{m * iFData.Vz}\t{mm * iFData.Mx}\t{mm * iFData.My}\t{mm * iFData.Mz}\t");
        }
      }

      try
      {
        // Written as UTF-16 (Encoding.Unicode); any write failure is reported with the file name
        // instead of being thrown.
        File.WriteAllText(sd.FileName, sb.ToString(), Encoding.Unicode);
      }
      catch (Exception)
      {
        MessageBox.Show(string.Format(Resource.ErrorSave, sd.FileName));
      }
    }

    private void csvX()
    {
      bool anyLoadEfect = true;
      int offS = 1;
      // With no load effect present, one is created first, imported rows go into it and following
      // new loads, and imported combination names become the load names.
      if(Loads.ActualItem == null) {
        AddLoad(null);
        anyLoadEfect = false;
        offS = 0;
      }

      var win = new ResultsFromCSV();
      // offS of 1 passes the id after the last load's id; with a freshly created load (offS 0) the
      // last load's own id is passed.
      var vm = new InternalForcesCSVDataVM(Loads.ActualItem.InternalForces, Loads.List[Loads.List.Count - 1].Id + offS);
      if(!anyLoadEfect)
        vm.AddToExistingLoad = true;
      win.DataContext = vm;
      win.Title = Resource.ImportLoadEffects;

      win.ShowDialog();
      if (win.DialogResult == true)
      {
        int indexDI = Loads.List.IndexOf(Loads.ActualItem);
        int loadCount = Loads.List.Count;
        // The outer loop has no increment: the inner loop consumes one CSV row per internal force
        // row of the current load, so rows fill loads in blocks; for example, with 3 force rows
        // per load and 7 CSV rows, loads get rows 0-2, 3-5 and 6.
        for (int loadDataInd = 0; loadDataInd < vm.Loads.Count;)
        {
          LoadEffectCSVDataVM loadCSVData = vm.Loads[loadDataInd];

          LoadEffectDataVM loadData = null;
          if (vm.AddToExistingLoad)
          {
            // When adding to existing loads, filling starts at the selected load and moves forward
            // through the list; once past the loads that existed before the import, new ones are
            // added.
            if (indexDI < loadCount)
            {
              loadData = Loads.List[indexDI];
              indexDI++;
            }
            else
            {
              AddLoad(null);
              loadData = Loads.List[Loads.List.Count - 1];
            }
          }
          else
          {
            AddLoad(null);
            loadData = Loads.List[Loads.List.Count - 1];

          }
          if (!anyLoadEfect)
            loadData.Name = loadCSVData.CombiName;
          for (int iFDataInd = 0; iFDataInd < loadData.InternalForces.List.Count && loadDataInd < vm.Loads.Count; iFDataInd++)
          {
            InternalForcesDataVM idf = loadData.InternalForces.List[iFDataInd];

            LoadEffectCSVDataVM iFCsvData = vm.Loads[loadDataInd];

            idf.N = iFCsvData.N;
            idf.Vy = iFCsvData.Vy;
            idf.Vz = iFCsvData.Vz;

            idf.Mx = iFCsvData.Mx;
            idf.My = iFCsvData.My;
            idf.Mz = iFCsvData.Mz;
            loadDataInd++;
          }
        }
      }
    }

    internal void DeleteAllLoads()
    {
      myOwner.Wrapper.DeleteAllLoads();
    }

    protected override bool CanAction(string arg)
    {
      switch (arg)
      {
        // These actions are always enabled; the delete actions need a selected load effect, and
        // import from another connection also needs at least two connections in the project.
        case ("CopyX"):
        case ("AddLoad"):
        case ("csvX"):
        case ("csvExp"):
        case ("ExportCSV"):
        case ("ImportCSV"):
        case ("ImportLoadsFromConProject"):
        case ("AddDissipativeItem"):
        case ("Settings"):
          return true;
        case ("DeleteAll"):
        case ("DeleteLoad"):
          return Loads.ActualItem != null;
        case ("ImportLoadsFromOtherConnectionItem"):
          if (Loads.ActualItem == null)
            return false;
          if (myOwner.Data.ConnectionsInProject.Count >= 2)
            return true;
          return false;
      }
      return base.CanAction(arg);
    }

    internal int AddLoad(LoadEffectDataWr pattern)
    {
      // The wrapper adds the load and returns its id; the code then treats the actual item as the
      // newly added load.
      int id = myOwner.Wrapper.AddLoad(pattern);
      if (myOwner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.AllBeamsResistance)
      {
        LoadEffectDataVM loadEfect = Loads.ActualItem;
        // In AllBeamsResistance mode "-CD" is inserted after the first two characters, e.g. "LE3"
        // becomes "LE-CD3"; only loads not copied from a pattern are marked for capacity design.
        loadEfect.Name = loadEfect.Name.Insert("LE".Length, "-CD");
        if (pattern == null)
          loadEfect.Purpose = LoadEffectData.ePurpose.ForCapacityDesign;
      }
      return id;
    }

    internal void DeleteLoad(IDiWrapper diWrapper)
    {
      // The cast requires a LoadEffectDataWr; any other wrapper type throws InvalidCastException.
      myOwner.Wrapper.DeleteLoad((LoadEffectDataWr)diWrapper);
    }
  }
}
