/*
 * Presents one calculation case to the editor UI: its name, description, active flag, load type
 * and command label, plus lists of its internal forces and load impulses built from project data.
 * Property setters go through MyPropertyChanged, which marks the wrapper modified, runs the
 * load-case definition command and then raises the change notification. The library item view
 * model is created on the first read of LibItem. On load it stamps the wrapper's library data with
 * this case's Id as its parameter. CloseLibItem, LibItemRefresh and Refresh discard it so the next
 * read builds a fresh one. The list properties stay null until Initialize runs; later calls update
 * the existing lists in place.
 */
namespace DRDModeler.DRDPlugIn
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using GALVENO.Services.NonConformity;
  using SyneLin.Common;
  using SyneLin.Controls.PropertyGrid;
  using SyneLin.DRDesign;
  using SyneLin.WsBase;
  using SyneLin.WsLib;
  using Unity;

  public class CalcCaseDataVM : DiViewModel<CalcCaseDataWr>, IPGViewModel
  {
    #region Fields

    /// <summary>
    /// Null until LibItem is first read, and null again after CloseLibItem or after Refresh finds a
    /// changed data source.
    /// </summary>
    private LibDataItemVM myLibItem;

    /// <summary>
    /// Resolved once in the constructor; gives access to project data, the task manager and editor
    /// commands.
    /// </summary>
    private IDRDEditorVM myEditorVM;

    /// <summary>
    /// Cache for CalcCaseTypeCollection, filled on first access and never rebuilt.
    /// </summary>
    private IList<CalcCaseTypeSource> calcCaseTypeCollection;

    private List<INonConformityIssue> nonconformity;

    #endregion

    #region Constructors and Destructors

    public CalcCaseDataVM(IUnityContainer container)
      : base(container)
    {
      this.myEditorVM = this.Container.Resolve<IDRDEditorVM>();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns early when an item already exists, so repeated reads of LibItem do not reload.
    /// LibItemLoaded is raised from the load completion callback.
    /// </summary>
    private void InitializeLibItem()
    {
      if (this.myLibItem != null)
      {
        return;
      }

      this.myLibItem = this.CreateLibItem(() => this.Fire(AspLineName.LibItemLoaded));
      this.myLibItem.StartTask(300);
    }

    /// <summary>
    /// Resolves the library manager for the outline's library list and loads the wrapper's current
    /// library data. The selection callback copies only non-null picked items into the wrapper.
    /// </summary>
    public LibDataItemVM CreateLibItem(Action callback)
    {
      IDalWsLibMulti libManager = this.Wrapper.Container.Resolve<IDalWsLibMulti>(this.Outline.OutlineLiblist);
      LibDataItemVM libItem = LibDataItemVM.Create(libManager, this.Wrapper.CommandType, this.Wrapper.LibraryKind, this.Wrapper.Container.Resolve<IDRDEditorWr>(), this.Container, this.Id, item =>
      {
        if (item != null)
        {
          this.Wrapper.SetLibItemData(item);
        }
      });
      libItem.Load(
        loaded =>
        {
          // When the wrapper has no library data yet, it adopts the loaded data after writing this
          // case's Id into Parameter as a serialized IntParam, tying the data to this case.
          if (this.Wrapper.LibItemData == null)
          {
            var data = libItem.LibItemData;
            var param = new IntParam();
            param.Value = this.Id;
            data.Parameter = param.Serialize();
            this.Wrapper.LibItemData = libItem.LibItemData;
          }

          // Covers a wrapper that already had data whose Parameter is still null. After the block
          // above has run, Parameter is set, so this block is skipped.
          if (libItem.LibItemData != null)
          {
            if (libItem.LibItemData.Parameter == null)
            {
              var data = libItem.LibItemData;
              var param = new IntParam();
              param.Value = this.Id;
              data.Parameter = param.Serialize();
              this.Wrapper.LibItemData = libItem.LibItemData;
            }
          }

          // The callback runs whether or not either block changed anything.
          callback();
        },
        this.Wrapper.LibItemData);

      return libItem;
    }

    /// <summary>
    /// Does nothing when no item exists. Nulling the field lets the next LibItem read create a new
    /// one.
    /// </summary>
    public void CloseLibItem()
    {
      if (this.myLibItem != null)
      {
        this.myLibItem.Close();
        this.myLibItem = null;
      }
    }

    /// <summary>
    /// The setter acts only on a real change and notifies under the IsChecked name, not IsActive.
    /// </summary>
    public bool IsActive
    {
      get
      {
        return this.Wrapper.IsActive;
      }

      set
      {
        if (this.Wrapper.IsActive != value)
        {
          this.Wrapper.IsActive = value;
          this.MyPropertyChanged(AspLineName.IsChecked);
        }
      }
    }

    /// <summary>
    /// Besides the usual notification, a changed name makes the loads task refresh its calc case
    /// list so the new name shows there.
    /// </summary>
    public string Name
    {
      get
      {
        return this.Wrapper.Name;
      }

      set
      {
        if (this.Wrapper.Name != value)
        {
          this.Wrapper.Name = value;
          this.MyPropertyChanged(AspLineName.Name);
          ((TaskLoadsVM)this.myEditorVM.TaskManager.GetTask(TaskIdent.Loads)).RefreshCalcCases();
        }
      }
    }

    /// <summary>
    /// Builds a display label from the command type and the library data. Load-case commands read
    /// an enum from slot 6, and combination commands read an object from slot 7. Any other command
    /// type gives an empty string.
    /// </summary>
    public string CommandName
    {
      get
      {
        if (this.Wrapper.CommandType.Equals(DRDesignCmdTypes.CreateLoadCaseCommandGuid))
        {
          switch (this.Wrapper.LibItemData.ReadEnum<CalcCaseType>(6))
          {
            case CalcCaseType.amDead:
              return TypeViewer.Constructor.Structure_LoadPermanent;
            case CalcCaseType.amLive:
              return TypeViewer.Constructor.Structure_LoadVariable;
            case CalcCaseType.amWind:
              return TypeViewer.Constructor.Global_EC1_LoadCase_WindLoad;
            default:
              return string.Empty;
          }
        }

        if (this.Wrapper.CommandType.Equals(DRDesignCmdTypes.CreateCombinationCommandGuid))
        {
          var comSel = this.Wrapper.LibItemData.ReadObject<CombiSelectTypeCmdProp>(7);
          // A missing object (null) makes this comparison false, so it falls through to the
          // combination-group label.
          if (comSel?.NotCombineInGroup == true)
          {
            return TypeViewer.Constructor.LoadEffects_NotCombineInLoadGroup;
          }
          else
          {
            return TypeViewer.Constructor.LoadEffects_CombinationGroup;
          }
        }

        return string.Empty;
      }
    }

    public string Description
    {
      get
      {
        return this.Wrapper.Description;
      }

      set
      {
        if (this.Wrapper.Description != value)
        {
          this.Wrapper.Description = value;
          this.MyPropertyChanged(AspLineName.Description);
        }
      }
    }

    public string CalcCaseTypeStr
    {
      get
      {
        return this.CalcCaseType.Name;
      }
    }

    /// <summary>
    /// Returns the first collection entry whose Type equals the wrapper's LoadType, or null when it
    /// matches neither entry.
    /// </summary>
    public CalcCaseTypeSource CalcCaseType
    {
      get
      {
        return this.CalcCaseTypeCollection.FirstOrDefault(c => c.Type == this.Wrapper.LoadType);
      }
    }

    /// <summary>
    /// Holds two entries: None maps to the permanent-load name and Live to the variable-load name.
    /// For example, a wrapper with LoadType Live gives the Structure_LoadVariable name.
    /// </summary>
    public IList<CalcCaseTypeSource> CalcCaseTypeCollection
    {
      get
      {
        if (this.calcCaseTypeCollection == null)
        {
          var list = new List<CalcCaseTypeSource>();
          list.Add(new CalcCaseTypeSource(LoadInputType.None, TypeViewer.Constructor.Structure_LoadPermanent));
          list.Add(new CalcCaseTypeSource(LoadInputType.Live, TypeViewer.Constructor.Structure_LoadVariable));

          this.calcCaseTypeCollection = list;
        }

        return this.calcCaseTypeCollection;
      }
    }

    public LibDataItemVM LibItem
    {
      get
      {
        // Reading this property may create and start loading the library item as a side effect.
        this.InitializeLibItem();
        return this.myLibItem;
      }
    }

    public IEnumerable<IPropertyGridItem> PropertyCollection
    {
      get
      {
        return this.PropertyDefinitions.CreateItems();
      }
    }

    /// <summary>
    /// Closing first and then firing LibItem makes bound views reread the property, which recreates
    /// the item.
    /// </summary>
    public void LibItemRefresh()
    {
      this.CloseLibItem();
      this.Fire(AspLineName.LibItem);
    }

    /// <summary>
    /// Acts only when the library item holds a different data object from the wrapper. If both
    /// share a SourceId, values are copied record by record while Source and Catalog match, and the
    /// item is then refreshed in place. Any mismatch, or a different SourceId, closes the item
    /// instead. For example, two records with matching Source and Catalog are both copied, but a
    /// different Catalog on the second record discards the item.
    /// </summary>
    public void Refresh()
    {
      if (this.myLibItem != null)
      {
        if (this.myLibItem.LibItemData != this.Wrapper.LibItemData)
        {
          bool b = true;
          if (this.myLibItem.LibItemData.DataRecs.SourceId == this.Wrapper.LibItemData.DataRecs.SourceId)
          {
            b = false;

            // compare all items
            foreach (var item in this.Wrapper.LibItemData.DataRecs)
            {
              var dr = this.myLibItem.LibItemData.DataRecs.Find(item.Key);
              if (dr.Source == item.Value.Source && dr.Catalog == item.Value.Catalog)
              {
                dr.Value = item.Value.Value;
              }
              else
              {
                b = true;
                break;
              }
            }
          }

          if (b)
          {
            // change source is necessary
            this.myLibItem.Close();
            this.myLibItem = null;
          }
          else
          {
            // refresh
            this.myLibItem.RefreshDataRecSource();
          }

          // Raised in both branches so views pick up either the refreshed or the recreated item.
          this.Fire(AspLineName.LibItem);
        }
      }
    }

    public override void AfterDelete()
    {
      this.DestroyObserver();
    }

    /// <summary>
    /// Sets the definition command's parameter, marks the wrapper modified and executes the
    /// command. The range command runs only when the command's callback reports true. The property
    /// notification is raised after the command has been started.
    /// </summary>
    private void MyPropertyChanged(string prop)
    {
      var dfnCmd = EditorCommands.GetCommandName(TaskIdent.Loads, TypeViewer.Constructor.CreateLoadCase_Definition);
      this.myEditorVM.Commands.SetCommandParam(dfnCmd);
      this.Wrapper.SetModified();
      this.myEditorVM.Commands.ExecuteCommand(dfnCmd, cd =>
      {
        if (cd)
        {
          this.myEditorVM.Commands.ExecuteRangeCommand(false, null);
        }
      });
      this.Fire(prop);
    }

    #endregion

    #region Services

    #region ICalcCaseData

    /// <summary>
    /// These lists are null until Initialize runs.
    /// </summary>
    public DiViewModelList<InternalForcesDataVM> InternalForces { get; private set; }

    public DiViewModelList<LoadImpulseDataVM> PointLoadImpulses { get; private set; }

    public DiViewModelList<LoadImpulseDataVM> LineLoadImpulses { get; private set; }

    public DiViewModelList<LoadImpulseDataVM> SurfaceLoadImpulses { get; private set; }

    public DiViewModelList<LoadImpulseDataVM> LoadImpulses { get; private set; }

    #endregion

    #region Overrides of Object

    public override string ToString()
    {
      return this.Name;
    }

    #endregion

    #region Overrides of IComponent

    /// <summary>
    /// Initialize all operation using container (resolve).
    /// </summary>
    public override void Initialize()
    {
      // Keeps only ids found in the project's internal forces whose data is non-null and not
      // virtual. Unknown ids are dropped instead of throwing.
      List<int> ids = this.Wrapper.InternalForcesIds.Where(f =>
      {
        if (!this.myEditorVM.Project.Data.InternalForces.ContainsKey(f))
        {
          return false;
        }

        InternalForcesData data = this.myEditorVM.Project.Data.InternalForces[f];
        return data != null && !data.IsVirtual;
      }).ToList();
      // On later calls the existing list is updated. On the first call the AddingFilter admits
      // later additions from the shared collection only if the id belongs to this case and is not
      // virtual.
      if (this.InternalForces != null)
      {
        this.InternalForces.Update(ids);
      }
      else
      {
        this.InternalForces = new DiViewModelList<InternalForcesDataVM>(this.Container, this.Wrapper.Container.Resolve<IDiWrapperCollection>(this.Outline.OutlineInternalForcesList), ids);
        this.InternalForces.AddingFilter = (c, id) =>
        {
          var cd = c.GetWrapper(id) as InternalForcesDataWr;
          return this.Wrapper.InternalForcesIds.Any(l => l == cd.Id && !cd.IsVirtual());
        };
      }

      // Point, line and surface lists follow the same pattern, each keeping only impulses whose
      // command type matches its own create command.
      var ids1 = this.Wrapper.LoadImpulseIds.Where(f => this.IsLoadImpulseOfType(f, DRDesignCmdTypes.CreatePointLoadCommandGuid)).ToList();
      if (this.PointLoadImpulses != null)
      {
        this.PointLoadImpulses.Update(ids1);
      }
      else
      {
        this.PointLoadImpulses = new DiViewModelList<LoadImpulseDataVM>(this.Container, this.Wrapper.Container.Resolve<IDiWrapperCollection>(this.Outline.OutlineLoadImpulseList), ids1);
        this.PointLoadImpulses.AddingFilter = (c, id) =>
        {
          var cd = c.GetWrapper(id) as LoadImpulseDataWr;
          return this.Wrapper.LoadImpulseIds.Any(l => l == cd.Id) && this.IsLoadImpulseOfType(cd.Id, DRDesignCmdTypes.CreatePointLoadCommandGuid);
        };
      }

      var ids2 = this.Wrapper.LoadImpulseIds.Where(f => this.IsLoadImpulseOfType(f, DRDesignCmdTypes.CreateLineLoadCommandGuid)).ToList();
      if (this.LineLoadImpulses != null)
      {
        this.LineLoadImpulses.Update(ids2);
      }
      else
      {
        this.LineLoadImpulses = new DiViewModelList<LoadImpulseDataVM>(this.Container, this.Wrapper.Container.Resolve<IDiWrapperCollection>(this.Outline.OutlineLoadImpulseList), ids2);
        this.LineLoadImpulses.AddingFilter = (c, id) =>
        {
          var cd = c.GetWrapper(id) as LoadImpulseDataWr;
          return this.Wrapper.LoadImpulseIds.Any(l => l == cd.Id) && this.IsLoadImpulseOfType(cd.Id, DRDesignCmdTypes.CreateLineLoadCommandGuid);
        };
      }

      var ids3 = this.Wrapper.LoadImpulseIds.Where(f => this.IsLoadImpulseOfType(f, DRDesignCmdTypes.CreateSurfaceLoadCommandGuid)).ToList();
      if (this.SurfaceLoadImpulses != null)
      {
        this.SurfaceLoadImpulses.Update(ids3);
      }
      else
      {
        this.SurfaceLoadImpulses = new DiViewModelList<LoadImpulseDataVM>(this.Container, this.Wrapper.Container.Resolve<IDiWrapperCollection>(this.Outline.OutlineLoadImpulseList), ids3);
        this.SurfaceLoadImpulses.AddingFilter = (c, id) =>
        {
          var cd = c.GetWrapper(id) as LoadImpulseDataWr;
          return this.Wrapper.LoadImpulseIds.Any(l => l == cd.Id) && this.IsLoadImpulseOfType(cd.Id, DRDesignCmdTypes.CreateSurfaceLoadCommandGuid);
        };
      }

      // This list keeps every impulse of this case that exists in the project, whatever its type.
      // The early return skips creating it when it already exists.
      var ids4 = this.Wrapper.LoadImpulseIds.Where(f => this.myEditorVM.Project.Data.LoadImpulses.ContainsKey(f) && this.myEditorVM.Project.Data.LoadImpulses[f] != null).ToList();
      if (this.LoadImpulses != null)
      {
        this.LoadImpulses.Update(ids4);
        return;
      }

      this.LoadImpulses = new DiViewModelList<LoadImpulseDataVM>(this.Container, this.Wrapper.Container.Resolve<IDiWrapperCollection>(this.Outline.OutlineLoadImpulseList), ids4);
      this.LoadImpulses.AddingFilter = (c, id) =>
      {
        var cd = c.GetWrapper(id) as LoadImpulseDataWr;
        return this.Wrapper.LoadImpulseIds.Any(l => l == cd.Id);
      };
    }

    #endregion

    /// <summary>
    /// Returns false for an id missing from the project or mapped to null, and otherwise compares
    /// the stored command type with the given Guid.
    /// </summary>
    private bool IsLoadImpulseOfType(int id, Guid commandType)
    {
      if (!this.myEditorVM.Project.Data.LoadImpulses.ContainsKey(id))
      {
        return false;
      }

      LoadImpulseData data = this.myEditorVM.Project.Data.LoadImpulses[id];
      return data != null && data.CommandType.CompareTo(commandType) == 0;
    }

    /// <summary>
    /// All three setters act on the combined LoadImpulses list, so Initialize must have run first.
    /// </summary>
    internal void SetActualLineLoadImpulse(int actId)
    {
      this.LoadImpulses.SetActual(actId);
    }

    internal void SetActualPointLoadImpulse(int actId)
    {
      this.LoadImpulses.SetActual(actId);
    }

    internal void SetActualSurfaceLoadImpulse(int actId)
    {
      this.LoadImpulses.SetActual(actId);
    }

    public void UnregisterObserver()
    {
    }

    #region Implementation of IPGViewModel

    /// <summary>
    /// The setter notifies on every assignment, even when the same list is assigned again.
    /// </summary>
    public List<INonConformityIssue> Nonconformity
    {
      get
      {
        return this.nonconformity;
      }

      set
      {
        this.nonconformity = value;
        this.Fire(AspLineName.NonConformityProperties);
      }
    }

    #endregion

    #endregion

    /// <summary>
    /// Pairs a load input type with its display name. ToString returns the name so bound controls
    /// show it.
    /// </summary>
    public class CalcCaseTypeSource
    {
      public CalcCaseTypeSource(LoadInputType type, string name)
      {
        this.Type = type;
        this.Name = name;
      }

      public LoadInputType Type { get; set; }

      public string Name { get; set; }

      public override string ToString()
      {
        return this.Name;
      }
    }
  }
}
