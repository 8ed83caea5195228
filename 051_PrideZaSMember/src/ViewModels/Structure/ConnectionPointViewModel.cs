/*
 * Drives a property grid for the connection point selected in a Redux-style store. A store
 * subscription calls OnChange only when the selected item changes. OnChange reads the point and
 * works out whether it sits on a design member, the allowed position range, whether supports are
 * shown and which supports exist, then rebuilds or refreshes the grid and the list of offered
 * connections. Edits to Node, PositionOnDesignMember and SupportDirection, and the commands, build
 * actions from the current state and hand them to the store through ReferenceProvider. They all
 * read this.model, which only OnChange assigns.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Mvvm;
using SyneLin;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Controls.PropertyGrid;
using SyneLin.MPRL;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.SMember.DataContracts.Structure;
using PrideZa.SMember.Helpers;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Services;
using PrideZa.Structure;
using PrideZa.Structure.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using SMemberStates = PrideZa.SMemberStore.States;

namespace PrideZa.SMember.ViewModels.Structure
{
  /// <summary>
  /// Grid entries are keyed by the same looked-up property keys that the property setters pass to
  /// SetProperty, so BuildProperties, UpdateVisibility and the setters must all agree on those
  /// keys.
  /// </summary>
  internal sealed class ConnectionPointViewModel : ReduxPropertyGridViewModelBase
  {
    public ConnectionPointViewModel(IStore<SMemberStates.SMemberState> store, IUnitsProvider units, IDialogService ds, IMprlManager mprl, IConnControlServiceMember connControlService, IEventAggregator eventAggregator)
  : base(store, units, eventAggregator, ds)
    {
      this.connControlService = connControlService;
      // An explicit cast, so the injected connection control service must also implement
      // IConnDataContractUpdate, or the constructor throws InvalidCastException; both fields then
      // refer to the same object.
      this.connDataUpdateService = (IConnDataContractUpdate)this.connControlService;
      this.mprl = mprl;

      // The command parameter must be a non-null ConnectionProjectInfo; its ConnectionPointId is
      // passed on as the master connection id to apply to the current point.
      this.ApplyConnectionCommand = new DelegateCommand<ConnectionProjectInfo>(connLoad => this.OnApplyConnection(connLoad.ConnectionPointId));
      this.EditConnectionCommand = new DelegateCommand(this.OpenConnApp);
      // The lambda reads this.model when the command runs, not when it is built, so it acts on
      // whatever point OnChange last selected. Ended passes false and Cont passes true for the
      // continuous flag; the axis parameter is turned into a vector by GetDirection.
      this.AddRelatedMemberEndedCommand = new DelegateCommand<Axis?>(d => AddRelatedMember(store, this.model, false, this.GetDirection(d)));
      this.AddRelatedMemberContCommand = new DelegateCommand<Axis?>(d => AddRelatedMember(store, this.model, true, this.GetDirection(d)));

      AspectFactory.UpdateDirectory(this);
    }

    #region Public Properties
    public ICommand AddRelatedMemberContCommand { get; }

    public ICommand AddRelatedMemberEndedCommand { get; }

    public ICommand ApplyConnectionCommand { get; }

    /// <summary>
    /// Recomputed on every read, from a looked-up text and, for each connected member's item, the
    /// same value that Name returns for the model.
    /// </summary>
    public string ConnectedMembers =>
  ConnectionService.UpdateDirectory(Page.UpdateDirectory(2984),
    ReferenceStream.UpdateDirectory(this.model).Select(i => PathConverter.UpdateDirectory(ConfigCollection.UpdateDirectory(i))));

    /// <summary>
    /// Reassigned by OnChange from CreateAvailableConnections each time a connection point is
    /// selected.
    /// </summary>
    public IEnumerable Connections { get; private set; }

    public ICommand EditConnectionCommand { get; }

    /// <summary>
    /// True when the model carries a master connection id, the same value
    /// CreateAvailableConnections reads as masterId.
    /// </summary>
    public bool HasMasterConnection =>
  MenuItemInfo.UpdateDirectory(this.model).HasValue;

    public StructureModelType ModelType =>
  AssistantInvoker.UpdateDirectory(DatabaseAttribute.UpdateDirectory(ViewDictionary.UpdateDirectory(this.store)));

    public string Name => PathConverter.UpdateDirectory(this.model);

    /// <summary>
    /// Setting this through the grid runs OnAbsNodeChanged, which pushes new points to the store.
    /// OnChange writes the backing field directly, so store-driven refreshes do not feed back into
    /// the store.
    /// </summary>
    public IPoint3D Node
    {
      get => this.node;
      set
      {
        _ = base.SetProperty(ref this.node, value, this.OnAbsNodeChanged, Page.UpdateDirectory(22551));
      }
    }    // type IPoint3D

    /// <summary>
    /// Only shown when the point lies on a design member (see UpdateVisibility). The validation
    /// rule in CreateValidationRules bounds it by minPosition and maxPosition.
    /// </summary>
    public double PositionOnDesignMember
    {
      get => this.positionOnDesignMember;
      set
      {
        _ = base.SetProperty(ref this.positionOnDesignMember, value, this.OnPositionOnDesignMemberChanged, Page.UpdateDirectory(22560));
      }
    }    // type double

    /// <summary>
    /// OnChange fills the backing field from the support node found at the current node; a grid
    /// edit runs OnSupportDirectionChanged.
    /// </summary>
    public LoadDirection SupportDirection
    {
      get => this.supportDirection;
      set
      {
        _ = base.SetProperty(ref this.supportDirection, value, this.OnSupportDirectionChanged, Page.UpdateDirectory(22605));
      }
    }    // type LoadDirection
    #endregion Public Properties

    #region Private Properties
    private static readonly IIdeaLogger ideaLogger =
        BookmarkSettings.UpdateDirectory(Page.UpdateDirectory(22943), LoggerCreationOptions.None);
    #endregion Private Properties

    #region Internal Methods
    /// <summary>
    /// Builds the parameters for a new design member that starts at a point offset from the
    /// connection point along direction. It fills in that point, the model, a cross-section id from
    /// GetCrossSectionId and the sub-structure. Only when isContinous is exactly true is a second
    /// point added, derived from the same point and a transformed direction; null and false both
    /// give the one-sided member. The resulting action is passed to the store together with a
    /// selection entry of type DesignMember and id -1.
    /// </summary>
    internal static void AddRelatedMember(IStore<SMemberStates.SMemberState> store, IConnectionPoint model, bool? isContinous, Vector3D direction)
    {
      var state = ViewDictionary.UpdateDirectory(store);
      IPoint3D insertPoint = DeploymentLoader.UpdateDirectory(SelectionCollection.UpdateDirectory(model),
  direction);

      var structure = BitmapManager.UpdateDirectory(AssemblyDictionary.UpdateDirectory(OutlineType.UpdateDirectory(state)));
      var designMemberrParams = ViewList.UpdateDirectory();
      PaneFactory.UpdateDirectory(designMemberrParams, insertPoint);
      PluginResolver.UpdateDirectory(designMemberrParams, model);
      ActionDictionary.UpdateDirectory(designMemberrParams, GetCrossSectionId(model, state));
      TreeNodeDesigner.UpdateDirectory(designMemberrParams, MethodService.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)));
      var param = designMemberrParams;
      if (isContinous == true)
      {
        ControlSet.UpdateDirectory(param,
        DeploymentLoader.UpdateDirectory(SelectionCollection.UpdateDirectory(model), DatabaseManager.UpdateDirectory(direction)));
      }
      var action = FormLoader.UpdateDirectory(param,
  TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)),
        new ProjectTree());
      _ = ReferenceProvider.UpdateDirectory(store, DriveManager.UpdateDirectory(QueueType.UpdateDirectory(action),
                SelectionAttribute.UpdateDirectory(NetworkQueue.UpdateDirectory(MenuOptions.UpdateDirectory(action), SMemberStates.SelectedItemType.DesignMember, -1))));
    }

    /// <summary>
    /// The node entry and the position entry follow isPointOnDesignMember with opposite values, so
    /// exactly one of them is visible. The three support-related keys (category, direction and
    /// support node) all follow isSupportVisible.
    /// </summary>
    internal override void UpdateVisibility()
    {
      ActivatorOptions.UpdateDirectory(this, Page.UpdateDirectory(22551), !this.isPointOnDesignMember);
      ActivatorOptions.UpdateDirectory(this, Page.UpdateDirectory(22560), this.isPointOnDesignMember);
      ActivatorOptions.UpdateDirectory(this, Page.UpdateDirectory(22638), this.isSupportVisible);
      ActivatorOptions.UpdateDirectory(this, Page.UpdateDirectory(22605), this.isSupportVisible);
      ActivatorOptions.UpdateDirectory(this, Page.UpdateDirectory(22655), this.isSupportVisible);
    }
    #endregion Internal Methods

    #region Protected Methods

    /// <summary>
    /// Does nothing when the AssemblyScope check on this view model fails. Otherwise it creates one
    /// category and adds the node and position entries in length units, plus a third entry under
    /// the same category.
    /// </summary>
    protected override void BuildProperties()
    {
      if (!AssemblyScope.UpdateDirectory(this))
      {
        return;
      }

      var units = SymbolEditor.UpdateDirectory(SolutionList.UpdateDirectory(ProcessConverter.UpdateDirectory(this)),
        TypeUnit.Length);
      var category = ComponentSet.UpdateDirectory(this,
  Page.UpdateDirectory(22672),
  DriveTree.UpdateDirectory(),
  null);
      var pgInput1 = MethodEditor.UpdateDirectory(this,
  Page.UpdateDirectory(22672),
  Page.UpdateDirectory(22551),
        TemplateHelper.UpdateDirectory(), null, units, null, false, null);
      var pgInput2 = PackageAttribute.UpdateDirectory(this,
  Page.UpdateDirectory(22672),
  Page.UpdateDirectory(22560),
        ToolbarConverter.UpdateDirectory(), null, units, null, false, null);

      DialogDictionary.UpdateDirectory(this,
  Page.UpdateDirectory(22672),
  Page.UpdateDirectory(22677),
        StoreService.UpdateDirectory(), null, null, true, null);
      ToolboxAttribute.UpdateDirectory(this);
    }

    /// <summary>
    /// The position range is strict and is read when validation runs, so it follows the latest
    /// OnChange. With min 0 and max 5, the value 2.5 passes while 0 and 5 fail. When the point is
    /// not on a member, the bounds are negative and positive infinity, so every finite value passes
    /// and NaN fails because both comparisons are false.
    /// </summary>
    protected override void CreateValidationRules()
    {
      MemoryDictionary.UpdateDirectory(this);
      _ = ComponentSerializer.UpdateDirectory(this)
        .AddRule<double>(Page.UpdateDirectory(22560),
                  v => this.minPosition < v && v < this.maxPosition,
                  v => DeploymentManager.UpdateDirectory(this, ValidationMessageHelper.OutOfRange(v, this.minPosition, this.maxPosition), null));
    }

    /// <summary>
    /// Anonymous types compare by the values of their members, so OnChange runs only when
    /// SelectedItem differs by Equals from the previous state; a null sub-state yields a null
    /// SelectedItem.
    /// </summary>
    protected override IDisposable SubsribeStoreChangesInternal(IStore<SMemberStates.SMemberState> store) =>
  store.DistinctUntilChanged(state => new { DatabaseSite.UpdateDirectory(state)?.SelectedItem })
        .Subscribe(this.OnChange);

    #endregion Protected Methods

    #region Private Methods
    /// <summary>
    /// When the point has connected members, the id comes from the last connected member of type
    /// Member, or from the last connected member of any type if none is of type Member. That item
    /// is taken as an IDesignMember, and the id is read through its first IMember1D. First throws
    /// when that member has no IMember1D. With no connected members, the id of the first entry of a
    /// collection taken from the state's data is used instead.
    /// </summary>
    private static int GetCrossSectionId(IConnectionPoint model, SMemberStates.SMemberState state)
    {
      if (GroupFactory.UpdateDirectory(ReferenceStream.UpdateDirectory(model)) > 0)
      {
        return ResourceLoader.UpdateDirectory(FileTree.UpdateDirectory(FunctionDesigner.UpdateDirectory(ServerType.UpdateDirectory(WindowList.UpdateDirectory(ConfigCollection.UpdateDirectory(ReferenceStream.UpdateDirectory(model).LastOrDefault(m => ResourceInvokerDirectorySerializer.UpdateDirectory(m) == ConnectedMemberType.Member) ?? ReferenceStream.UpdateDirectory(model).Last()) as IDesignMember).OfType<IMember1D>().First()), 0)));
      }
      else
      {
        return ResourceLoader.UpdateDirectory(AssistantEditor.UpdateDirectory(RegistryHelper.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)))).FirstOrDefault());
      }
    }

    /// <summary>
    /// Three cases in order. A point-on-line returns the member whose line matches the point's
    /// line, with a range from 0 to a value read from that line. Otherwise each candidate member's
    /// point list is searched with PointComparer, and the point must be interior: for [A, P, B], P
    /// at index 1 gives bounds equal to the positions of A and B, while an index of 0, 2 or -1
    /// skips that member. With no match, the range is infinite, the member is null and the result
    /// is false.
    /// </summary>
    private static bool GetIsPointOnDesignMember(ISubStructureGeometry geometry, IConnectionPoint model, out IDesignMemberInSubStructure designMember, out double positionMin, out double positionMax)
    {
      var point = SelectionCollection.UpdateDirectory(model);
      var pol = point as IPointOnLine;
      if (pol != null)
      {
        designMember = StubOptions.UpdateDirectory(geometry).FirstOrDefault(dm => EditorProvider.UpdateDirectory(dm) == ConditionManager.UpdateDirectory(pol));
        // The out parameters must be assigned on every path, so each return sets all three.
        positionMin = 0;
        positionMax = NodeAttribute.UpdateDirectory(ConditionManager.UpdateDirectory(pol));
        return true;
      }

      foreach (var dm in DomainInfo.UpdateDirectory(SelectionCollection.UpdateDirectory(model),
        StubOptions.UpdateDirectory(geometry)))
      {
        var points = ToolbarStream.UpdateDirectory(dm).ToList();
        var index = points.FindIndex(p => UpdateGeometryHelper.PointComparer.Equals(p, SelectionCollection.UpdateDirectory(model)));
        if (index > 0 && index < points.Count - 1)
        {
          designMember = dm;
          var min = points[index - 1];
          var max = points[index + 1];
          var designMemberWrapper = DiskInfo.UpdateDirectory(ControlStream.UpdateDirectory(dm));
          var z = ToolbarScope.UpdateDirectory(designMemberWrapper, SelectionCollection.UpdateDirectory(model), false);
          positionMin = ToolbarScope.UpdateDirectory(designMemberWrapper, min, false);
          positionMax = ToolbarScope.UpdateDirectory(designMemberWrapper, max, false);
          return true;
        }
      }

      positionMin = double.NegativeInfinity;
      positionMax = double.PositiveInfinity;
      designMember = null;
      return false;
    }

    /// <summary>
    /// Resets supportViewModels first. The category and the direction entry appear for any
    /// non-empty support list, but a support node view model is created and registered only when
    /// there is exactly one support.
    /// </summary>
    private void AddSupports()
    {
      MethodList.UpdateDirectory(this.supportViewModels);
      if (this.supports?.Count > 0)
      {
        var supportCategory = ComponentSet.UpdateDirectory(this,
  Page.UpdateDirectory(22638),
  BitmapDictionary.UpdateDirectory(),
  null);

        StoreInvoker.UpdateDirectory(this, Page.UpdateDirectory(22638), Page.UpdateDirectory(22605));
        if (this.supports.Count == 1)
        {
          var vm = TextFileToken.UpdateDirectory(WindowEventArgs.UpdateDirectory(this.supports, 0), store);
          var pgSupportNode = SymbolResolver.UpdateDirectory(Page.UpdateDirectory(22655),
            Page.UpdateDirectory(22638),
  Page.UpdateDirectory(22710),
            AspectEventArgs.UpdateDirectory(),
            null,
            vm,
            false);

          MemoryInfo.UpdateDirectory(this, pgSupportNode, Page.UpdateDirectory(22655));
          EditorStack.UpdateDirectory(this.supportViewModels, vm);
        }
      }
    }

    /// <summary>
    /// Lists other connection points in the sub-structure geometry that could supply a connection.
    /// The model itself, points that already have a master and points with no operations are
    /// dropped. Any exception for one point is logged and turns that point into null, so the rest
    /// are still listed. The final Where removes nulls and keeps only entries whose topology code
    /// passes the check against the model's code.
    /// </summary>
    private IEnumerable CreateAvailableConnections(SMemberStates.SMemberState state)
    {
      var topologyCode = RegistryFactory.UpdateDirectory(this.model);

      NetworkEditor.UpdateDirectory(OutlineType.UpdateDirectory(state));
      return OutlineLoader.UpdateDirectory(GroupLoader.UpdateDirectory(NodeService.UpdateDirectory(MethodService.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)))).Select(cp =>
      {
        try
        {
          if (cp == this.model || MenuItemInfo.UpdateDirectory(cp).HasValue)
          {
            return null;
          }

          if (!this.HasConnectionPointOperations(cp, OutlineType.UpdateDirectory(state)))
          {
            return null;
          }

          var connFilePath = ServerStream.UpdateDirectory(OutlineType.UpdateDirectory(state), cp, /*suppressException*/ true);
          var topology = NodeSerializer.UpdateDirectory(connFilePath, Page.UpdateDirectory(3842));
          // When the topology check fails, the image text is empty rather than null before it is
          // converted.
          var image = ToolbarHelper.UpdateDirectory(topology) ?
            MenuDictionaryDirectorySerializer.UpdateDirectory(topology, Page.UpdateDirectory(55256)).FirstOrDefault() : string.Empty;

          var info = new ConnectionProjectInfo();
          RegistryConverterDirectorySerializer.UpdateDirectory(info, ResourceLoader.UpdateDirectory(cp));
          PageTableDirectorySerializer.UpdateDirectory(info, ToolboxTypeDirectorySerializer.ExitAddin(PaneTableXmlFileInvoker.UpdateDirectory(connFilePath)));
          ProcessContextDirectorySerializer.UpdateDirectory(info, ControlCollectionDirectorySerializer.UpdateDirectory(image));
          var masterId = MenuItemInfo.UpdateDirectory(this.model);
          // IsMaster is true only when the model has a master id and that id equals this
          // candidate's id.
          FormSetDirectorySerializer.UpdateDirectory(info, masterId.HasValue && MenuItemInfo.UpdateDirectory(this.model).Value == ResourceLoader.UpdateDirectory(cp));
          RegistryTypeDirectorySerializer.UpdateDirectory(info, PathConverter.UpdateDirectory(cp));
          StreamTypeDirectorySerializer.UpdateDirectory(info, connFilePath);
          ImageSiteDirectorySerializer.UpdateDirectory(info, RegistryFactory.UpdateDirectory(cp));
          return info;
        }
        catch (Exception ex)
        {
          _ = ReferenceType.UpdateDirectory(ideaLogger, Page.UpdateDirectory(55267), ex);
        }
        return null;
      }).Where(i => i != null && ConditionInfo.UpdateDirectory(topologyCode, DeviceTableDirectorySerializer.UpdateDirectory(i))));
    }

    /// <summary>
    /// Y gives (0, -1, 0) and Z gives (0, 0, -1). Null, X or any other axis falls through to (1, 0,
    /// 0).
    /// </summary>
    private Vector3D GetDirection(Axis? d)
    {
      if (d.HasValue)
      {
        switch (d.Value)
        {
          case Axis.Y:
            return new Vector3D(0, -1, 0);
          case Axis.Z:
            return new Vector3D(0, 0, -1);
        }
      }

      return new Vector3D(1, 0, 0);
    }

    /// <summary>
    /// Returns true only when the update data read from the point's connection path is non-null,
    /// has a non-empty list, and the first entry derived from it is non-null with a non-empty
    /// collection. A null count compares as false, so missing data gives false. First throws on an
    /// empty sequence; both callers catch exceptions.
    /// </summary>
    private bool HasConnectionPointOperations(IConnectionPoint cp, IIdeaProject project)
    {
      var cnxPath = ServerStream.UpdateDirectory(project, cp, true);
      if (StreamFactory.UpdateDirectory(this.connDataUpdateService, cnxPath) is var updateData && updateData != null)
      {
        if (PartitionInfo.ExitAddin(updateData)?.Count > 0 == true)
        {
          var cnx = PathLoader.UpdateDirectory(PartitionInfo.UpdateDirectory(updateData)).First();
          if (cnx == null)
          {
            return false;
          }

          if (FormProvider.UpdateDirectory(cnx)?.Count > 0 == true)
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Works out the points affected by the new node from the geometry and a start point looked up
    /// by the node's id. If none are found, the node alone is sent, so the store always gets at
    /// least one point.
    /// </summary>
    private void OnAbsNodeChanged()
    {
      var state = ViewDictionary.UpdateDirectory(this.store);
      var geometry = NodeService.UpdateDirectory(MethodService.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)));
      var startPoint = ConnectionSite.UpdateDirectory(DockingPaneEditor.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state))), ResourceLoader.UpdateDirectory(this.node as IModelItem));
      var points = ResourceFactory.UpdateDirectory(this.node, startPoint, geometry);
      _ = ReferenceProvider.UpdateDirectory(this.store, DriveDesigner.UpdateDirectory((points.Any() ? points : new IPoint3D[] { this.node }), TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)), new ProjectTree()));
    }

    /// <summary>
    /// Before applying, a point that has no master yet but has its own operations needs a Yes from
    /// the user; any other answer returns without a change. The flag is read right after the dialog
    /// call, so its callback must already have run by then.
    /// </summary>
    private void OnApplyConnection(int? masterConnectionId)
    {
      ActivityStack.UpdateDirectory(ideaLogger,
                PaneManager.UpdateDirectory(Page.UpdateDirectory(22725),
                Page.UpdateDirectory(5140)), null, null);
      try
      {
        if (MenuItemInfo.UpdateDirectory(this.model).HasValue == false)
        {
          if (this.HasConnectionPointOperations(this.model, OutlineType.UpdateDirectory(ViewDictionary.UpdateDirectory(this.store))))
          {
            var continueOverMaster = true;
            DeviceSettings.UpdateDirectory(this.dialogService,
                                            PluginList.UpdateDirectory(),
                                            null,
                                            MessageBoxButton.YesNo,
                                            r =>
                                            {
                                              if (EmulatorToken.UpdateDirectory(r) != ButtonResult.Yes)
                                              {
                                                continueOverMaster = false;
                                              }
                                            });
            if (!continueOverMaster)
            {
              return;
            }
          }
        }

        // The model is not changed in place: a shallow copy gets the master id and is passed to
        // the store in a dictionary keyed by the copy's id.
        var newCp = ModelItemHelper.CreateShallowCopy<IConnectionPoint>(this.model);
        PluginHelper.UpdateDirectory(newCp, masterConnectionId);

        _ = ReferenceProvider.UpdateDirectory(this.store, BookmarkManager.UpdateDirectory(new Dictionary<int, IConnectionPoint>() { { ResourceLoader.UpdateDirectory(newCp), newCp } }));
      }
      catch (ConnectionCmdException ex)
      {
        GroupSettings.UpdateDirectory(ideaLogger, Page.UpdateDirectory(22758), ex, null);
        if (this.dialogService != null)
        {
          ConfigTable.UpdateDirectory(this.dialogService, CommandDesigner.UpdateDirectory(ex), null, null);
        }
      }
      catch (Exception ex)
      {
        GroupTable.UpdateDirectory(ideaLogger, Page.UpdateDirectory(22817), ex, null);
        if (this.dialogService != null)
        {
          ConfigTable.UpdateDirectory(this.dialogService, OptionsOptions.UpdateDirectory(ActivitySet.UpdateDirectory(), CommandDesigner.UpdateDirectory(ex)), null, null);
        }
      }
    }

    /// <summary>
    /// For a point-on-line, the new position is written onto the point taken from the node, and the
    /// points affected on the member are worked out. Any point equal to it is removed, and it is
    /// appended at the end, so it appears exactly once in what is sent.
    /// </summary>
    private void OnPositionOnDesignMemberChanged()
    {
      if (this.node is IPointOnLine)
      {
        var pol = DialogStream.UpdateDirectory(this.node) as IPointOnLine;
        MemoryLayout.UpdateDirectory(pol, false);
        AddinSerializer.UpdateDirectory(pol, AspectConverter.UpdateDirectory(this));

        var state = ViewDictionary.UpdateDirectory(this.store);
        var geometry = NodeService.UpdateDirectory(MethodService.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)));
        var startPoint = ToolboxOptions.UpdateDirectory(TextFileTree.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state))), ResourceLoader.UpdateDirectory(this.node as IModelItem));
        var pointsToSet = ComponentHelper.UpdateDirectory(pol, startPoint, new[] { this.designMember4PointOnMember }, FormStream.UpdateDirectory(geometry), true)
          .Except(new IPoint3D[] { pol }, UpdateGeometryHelper.PointComparer)
          .Concat(new IPoint3D[] { pol });
        _ = ReferenceProvider.UpdateDirectory(this.store, DriveDesigner.UpdateDirectory(pointsToSet, TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)), new ProjectTree()));
      }
      else if (EmulatorConverter.UpdateDirectory(DiskInfo.UpdateDirectory(ControlStream.UpdateDirectory(this.designMember4PointOnMember)), AspectConverter.UpdateDirectory(this), false) is IPoint3D p)
      {
        var point = DialogStream.UpdateDirectory(this.node);
        DockingPaneInfo.UpdateDirectory(point, FormOptions.UpdateDirectory(p));
        Resource.UpdateDirectory(point, VectorCollection.UpdateDirectory(p));
        PaneScope.UpdateDirectory(point, PartitionStack.UpdateDirectory(p));
        var state = ViewDictionary.UpdateDirectory(this.store);

        var geometry = NodeService.UpdateDirectory(MethodService.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)));
        var startPoint = ConnectionSite.UpdateDirectory(DockingPaneEditor.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state))), ResourceLoader.UpdateDirectory(this.node as IModelItem));
        var points = ComponentHelper.UpdateDirectory(point, startPoint, new[] { this.designMember4PointOnMember }, FormStream.UpdateDirectory(geometry), true);

        // As in OnAbsNodeChanged, an empty result falls back to sending the point alone.
        _ = ReferenceProvider.UpdateDirectory(this.store, DriveDesigner.UpdateDirectory((points.Any() ? points : new IPoint3D[] { point }), TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)), new ProjectTree()));
      }
    }

    /// <summary>
    /// The member comes from designMember4PointOnMember when the point lies on one; otherwise it is
    /// the item of the first connected member cast to IDesignMember. Actions go to the store only
    /// when there is at least one support and a member was found.
    /// </summary>
    private void OnSupportDirectionChanged()
    {
      IDesignMember dm;
      if (this.designMember4PointOnMember == null)
      {
        var connectedMember = ReferenceStream.UpdateDirectory(this.model)?.FirstOrDefault();
        dm = (connectedMember == null ? null : ConfigCollection.UpdateDirectory(connectedMember)) as IDesignMember;
      }
      else
      {
        dm = ControlStream.UpdateDirectory(this.designMember4PointOnMember);
      }

      if (this.supports != null && this.supports.Count >= 1 && dm != null)
      {
        var actions = DockingPaneStack.UpdateDirectory(this.supports, dm, MenuItemStack.UpdateDirectory(this));
        _ = ReferenceProvider.UpdateDirectory(this.store, ActionSet.UpdateDirectory(actions));
      }
    }

    /// <summary>
    /// Failures while opening the connection application are logged and not rethrown, so the
    /// command never throws to the UI.
    /// </summary>
    private void OpenConnApp()
    {
      try
      {
        var param = MenuItemSite.UpdateDirectory(OutlineType.UpdateDirectory(ViewDictionary.UpdateDirectory(this.store)), this.model, true);
        StreamInvoker.UpdateDirectory(this.connControlService, param);
      }
      catch (Exception e)
      {
        _ = ReferenceType.UpdateDirectory(ideaLogger, Page.UpdateDirectory(22864), e);
      }
    }

    /// <summary>
    /// Ignores states whose selected item is not a connection point, leaving the grid as it was.
    /// wasUpdated is true when the new point has the same id as the previous one, which allows a
    /// refresh instead of a rebuild.
    /// </summary>
    private void OnChange(SMemberStates.SMemberState state)
    {
      try
      {
        if (FunctionInvoker.UpdateDirectory(state) is IConnectionPoint model)
        {
          bool wasUpdated = this.model != null && ResourceLoader.UpdateDirectory(this.model) == ResourceLoader.UpdateDirectory(model);
          this.model = model;
          var geometry = NodeService.UpdateDirectory(MethodService.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)));

          // minPosition and maxPosition are written straight through the out arguments, so the
          // validation bounds change together with the member lookup.
          this.isPointOnDesignMember = GetIsPointOnDesignMember(geometry, this.model, out var dm, out this.minPosition, out this.maxPosition);
          this.designMember4PointOnMember = dm;
          // Backing fields are written directly here and below, so SetProperty callbacks do not
          // run and the refresh does not send actions back to the store.
          this.node = SelectionCollection.UpdateDirectory(this.model);

          if (this.isPointOnDesignMember)
          {
            if (this.node is IPointOnLine pol)
            {
              this.positionOnDesignMember = MenuItemFactory.UpdateDirectory(pol);
            }
            else
            {
              // For a point that is not a point-on-line, the position is derived from a vector
              // between a point taken at index 0 of the member's first IMember1D and the node.
              var vector = DeviceConverter.UpdateDirectory(XmlFileLoader.UpdateDirectory(DirectoryProvider.UpdateDirectory(NetworkList.UpdateDirectory(WindowList.UpdateDirectory(ControlStream.UpdateDirectory(dm)).OfType<IMember1D>().First()), 0)), this.node);
              this.positionOnDesignMember = ContextStream.UpdateDirectory(ref vector);
            }
          }

          // Supports are shown only when no connected member is of type Member and the model type
          // is Beam.
          this.isSupportVisible = !ReferenceStream.UpdateDirectory(this.model).Any(m => ResourceInvokerDirectorySerializer.UpdateDirectory(m) == ConnectedMemberType.Member) && AssistantInvoker.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)) == StructureModelType.Beam;

          // The previous support list is kept so it can be compared with the new one. A different
          // support set forces the full rebuild below, even for the same point.
          var oldSupports = this.supports;
          this.supports = ActionFactory.UpdateDirectory();
          var subStructure = MethodService.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state));
          var subGeometry = subStructure == null ? null : NodeService.UpdateDirectory(subStructure);
          var supportNodes = subGeometry == null ? null : SolutionManager.UpdateDirectory(subGeometry);
          if (supportNodes != null)
          {
            var supportNode = SolutionManager.UpdateDirectory(NodeService.UpdateDirectory(MethodService.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)))).FirstOrDefault(s => EmulatorTree.UpdateDirectory(s) == this.node);
            if (supportNode != null)
            {
              DiskResolver.UpdateDirectory(this.supports, supportNode);
              // A support node is matched by reference equality of its point with the node; with
              // no match, supportDirection keeps its previous value.
              this.supportDirection = FormQueue.UpdateDirectory(DeviceProvider.UpdateDirectory(supportNode)) ? LoadDirection.PositiveDirection : LoadDirection.NegativeDirection;
            }
          }

          if (StreamList.UpdateDirectory(oldSupports, this.supports) == false)
          {
            wasUpdated = false;
          }

          // A new point or a changed support set rebuilds the grid; otherwise the existing grid is
          // refreshed.
          if (!wasUpdated)
          {
            ComponentStack.UpdateDirectory(this);
          }
          else
          {
            QueueDesigner.UpdateDirectory(this);
          }

          this.Connections = this.CreateAvailableConnections(state);
          FileList.UpdateDirectory(this);
        }
      }
      catch (Exception e)
      {
        // Any failure during the refresh is logged and swallowed, so the store subscription keeps
        // running.
        _ = ReferenceType.UpdateDirectory(ideaLogger, Page.UpdateDirectory(21546), e);
      }
    }
    #endregion Private Methods

    private readonly IConnDataContractUpdate connDataUpdateService;
    private readonly IConnControlServiceMember connControlService;
    private readonly IMprlManager mprl;
    /// <summary>
    /// Filled by AddSupports, which resets it before adding the view model of a single support.
    /// </summary>
    private readonly List<PointSupportNodeViewModel> supportViewModels = new List<PointSupportNodeViewModel>();
    /// <summary>
    /// Null whenever GetIsPointOnDesignMember found no member; OnSupportDirectionChanged then falls
    /// back to the first connected member.
    /// </summary>
    private IDesignMemberInSubStructure designMember4PointOnMember;
    private bool isPointOnDesignMember;
    private bool isSupportVisible;
    /// <summary>
    /// Positive infinity when the point is not on a member; otherwise the position of the next
    /// point along the member, or a value read from the line.
    /// </summary>
    private double maxPosition;

    /// <summary>
    /// Negative infinity when the point is not on a member; otherwise 0 for a point-on-line or the
    /// position of the previous point.
    /// </summary>
    private double minPosition;

    private IConnectionPoint model;

    private IPoint3D node;
    private double positionOnDesignMember;

    private LoadDirection supportDirection;

    /// <summary>
    /// Null until the first OnChange, then replaced with a new list on every OnChange.
    /// </summary>
    private IList<IStructurePointSupportNode> supports;

    /// <summary>
    /// One row of the Connections list, filled by CreateAvailableConnections. Its setters are
    /// internal, so only this assembly fills it; ApplyConnectionCommand reads ConnectionPointId.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{Name}")]
    private class ConnectionProjectInfo
    {
      public int ConnectionPointId { get; internal set; }

      public DateTime CreatedDate { get; internal set; }

      public string Description { get; internal set; }

      public System.Windows.Media.ImageSource Image { get; internal set; }

      public bool IsMaster { get; internal set; }

      public string Name { get; internal set; }

      public string ProjectPath { get; internal set; }
      public string TopologyCode { get; internal set; }
    }
  }
}
