/*
 * Turns the steel service view model's current selection into commands over the selected check
 * member's steel member data, and owns the sub-controllers for LTB restraints and buckling
 * lengths. Each command's Can method reads root.ActualCheckMember. Create is enabled only when the
 * selected beam has no ISteelMemberData attribute, and Edit, Copy and Delete only when it has one.
 * RefreshCommands re-queries these after a selection or data change. Actions hand off to handler
 * objects built fresh on each call from root, the structural model and the beam, while created
 * notches come back through an event and are added to the model's item factory.
 */
using GALVENO.Services.Common.ServiceOne;
using GALVENO.UI.Common;
using GALVENO.UI.Services.ServiceOne.LTBRestraints.Controller;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Threading;

namespace GALVENO.UI.Services.ServiceOne
{
  using CI.DataModel;
  using CI.Geometry3D;
  using GALVENO.Services.Setup;
  using GALVENO.StructModel;
  using GALVENO.StructModel.Structure;
  using System;
  using System.Collections.Generic;
  using System.Windows;
  using Unity;

  public class SteelDataControler : System.IDisposable
  {
    IUnityContainer container;
    IRegionManager regionManager;
    /// <summary>
    /// Holds the concrete model cast from the constructor's interface argument; the notch callbacks
    /// and RefreshScene go through this field rather than the interface.
    /// </summary>
    StructuralModel structModel;
    SteelServiceOneViewModel root;

    StructureItemFactory structItemFactoryPlain = new StructureItemFactory(null);
    GeomItemFactory3D geomFactoryPlain = new GeomItemFactory3D(null);

    NotchHander notchHander;

    public SteelDataControler(IUnityContainer container, IRegionManager regionManager, IStructuralModel structuralModel, SteelServiceOneViewModel root, ISystemLengthProvider systemLengthProvider)
    {
      this.container = container;
      this.regionManager = regionManager;
      // The as cast leaves this field null when the supplied model is not a StructuralModel, while
      // the two sub-controllers below still receive the interface instance.
      this.structModel = structuralModel as StructuralModel;
      this.root = root;
      this.notchHander = new NotchHander(root, this.structModel);
      // The notch handler reports each finished notch through this event, and OnNotchObjectCreated
      // then registers it in the model.
      this.notchHander.NotchObjectCreated += OnNotchObjectCreated;
      LTBRestraints = new LTBRestraints.Controller.LTBRestraintsController(structuralModel, container);
      BucklingLength = new BucklingLengthController(structuralModel.ContainerStorage, container, systemLengthProvider, root);

      // Each command pairs an action with its Can predicate; WPF bindings only re-evaluate the
      // predicate when RefreshCommands raises CanExecuteChanged.
      CreateSteelMemberDataCommand = new DelegateCommand<object>(CreateSteelMemberData, CanCreateSteelMemberData);
      EditSteelMemberDataCommand = new DelegateCommand<object>(EditSteelMemberData, CanEditSteelMemberData);
      CopySteelMemberDataCommand = new DelegateCommand<object>(CopySteelMemberData, CanCopySteelMemberData);
      DeleteSteelMemberDataCommand = new DelegateCommand<object>(DeleteSteelMemberData, CanDeleteSteelMemberData);
    }

    #region IDisposable Support
    private bool disposed = false; // To detect redundant calls

    /// <summary>
    /// Only BucklingLength is disposed; every other reference is simply dropped, and the disposed
    /// flag makes a second call a no-op.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!disposed)
      {
        if (disposing)
        {
          container = null;
          regionManager = null;
          structModel = null;
          structItemFactoryPlain = null;
          geomFactoryPlain = null;
          root = null;
          notchHander = null;
          LTBRestraints = null;
          // BucklingLength is disposed before its reference is cleared, because after the null
          // assignment it could no longer be reached.
          BucklingLength.Dispose();
          BucklingLength = null;
        }

        disposed = true;
      }
    }

    /// <summary>
    /// This code added to correctly implement the disposable pattern.
    /// </summary>
    public void Dispose()
    {
      // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion

    public BucklingLengthController BucklingLength { get; private set; }
    public LTBRestraintsController LTBRestraints
    {
      get;
      private set;
    }

    #region Command section

    public DelegateCommand<object> CreateSteelMemberDataCommand { get; set; }
    public DelegateCommand<object> EditSteelMemberDataCommand { get; set; }
    public DelegateCommand<object> CopySteelMemberDataCommand { get; set; }
    public DelegateCommand<object> DeleteSteelMemberDataCommand { get; set; }
    #endregion

    /// <summary>
    /// Call this after the selected member or its steel data changes; LTBRestraints refreshes its
    /// own commands first, then the four steel member data commands re-query their Can methods.
    /// </summary>
    public void RefreshCommands()
    {
      LTBRestraints.UpdateCommandsState();
      CreateSteelMemberDataCommand.RaiseCanExecuteChanged();
      EditSteelMemberDataCommand.RaiseCanExecuteChanged();
      CopySteelMemberDataCommand.RaiseCanExecuteChanged();
      DeleteSteelMemberDataCommand.RaiseCanExecuteChanged();
    }

    public void NewLTBRestraintPoint()
    {
      CanCreateLTBRestraint();
    }

    public void NewLTBRestraintDistributed()
    {
    }

    public void NewLTBRestraintEquallySpaced()
    {
    }

    public void NewWebOpening()
    {
    }
    public void CreateNewNotch()
    {
      notchHander.Execute();
    }


    public void ShowPaletteSetting()
    {
      // The presenter control is looked up in the container under the full type name of the
      // palette setting object, so each setting type needs a control registered under that exact
      // name.
      object presuredElement = container.Resolve<Control>(root.PaletteSetting.GetType().ToString());

      // If the resolved control is not an IObjectPresenter, no dialog is shown and nothing else
      // happens.
      if (presuredElement is IObjectPresenter)
      {
        (presuredElement as IObjectPresenter).PresentedModelItem = root.PaletteSetting;

        PropEditDialog editPropertyDialog = new PropEditDialog(null, null, presuredElement as IObjectPresenter, null, Application.Current.MainWindow);
        // ShowDialog is modal, so this method returns only after the user closes the property
        // dialog.
        editPropertyDialog.ShowDialog();
      }
    }

    /// <summary>
    /// Restraints items are filtered out first. A dirty BeamNormalStress item queues every
    /// IMember1D in the model for recolouring, and a dirty SupportNodes item queues every
    /// IPointSupportNode. Each handled item's IsDirty is cleared so the next refresh skips it. For
    /// example, if only SupportNodes is dirty, only support nodes are queued. root.NotifyDataModel
    /// runs at the end whether or not anything was dirty.
    /// </summary>
    private void RefreshScene(List<IPaletteItem> PaletteItems)
    {
      foreach (IPaletteItem item in PaletteItems.FindAll((item) => item.PaletteSettingItem != PaletteSettingItem.Restraints))
      {
        if (item.PaletteSettingItem == PaletteSettingItem.BeamNormalStress)
        {
          if (item.IsDirty)
          {
            IContainer<IMember1D> beamMembers = structModel.ContainerStorage.GetContainer<IMember1D>();
            AddModifiedListToSetEntityColor<IMember1D>(beamMembers.GetElements());
            item.IsDirty = false;
          }
        }
        if (item.PaletteSettingItem == PaletteSettingItem.SupportNodes)
        {
          if (item.IsDirty)
          {
            var supportNodes = structModel.ContainerStorage.GetContainer<IPointSupportNode>();
            AddModifiedListToSetEntityColor<IPointSupportNode>(supportNodes.GetElements());
            item.IsDirty = false;
          }
        }
      }
      root.NotifyDataModel();
    }

    /// <summary>
    /// Only values that are ElementBase instances are added to root's modified list; any other
    /// value type is skipped without error.
    /// </summary>
    private void AddModifiedListToSetEntityColor<ValueT>(IReadOnlyDictionary<int, ValueT> elements)
    {
      foreach (var sectionFromDictionary in elements)
      {
        ElementBase elementToSetColor = sectionFromDictionary.Value as ElementBase;
        if (elementToSetColor != null)
        {
          root.AddObjectToModifiedList(elementToSetColor);
        }
      }
    }

    #region good Section

    #region LTB restraints

    /// <summary>
    /// Unlike the command predicates, this check tells the user why it fails through a message box
    /// before returning false.
    /// </summary>
    private bool CanCreateLTBRestraint()
    {
      // A missing ActualCheckMember is treated the same as a missing member.
      if (root.ActualCheckMember == null || root.ActualCheckMember.BeamCheck.Beam == null)
      {
        MessageBox.Show("First select the Member then is possible to create a LTB restraint.");
        return false;
      }

      // A selected beam that is not an IMember1D is rejected here, even though the null check
      // above passed.
      if (!(root.ActualCheckMember.BeamCheck.Beam is IMember1D))
      {
        MessageBox.Show("Incorrect Member is selected. Only Member1D is accepted.");
        return false;
      }
      return true;
    }

    #endregion

    #region PlateGirder Data

    public void CreateSteelMemberData(object arg)
    {
      // No null check is made here; the beam is dereferenced directly, and
      // CanCreateSteelMemberData is what keeps the command disabled when nothing is selected.
      var handler = new ServiceOneViewModel.CreateSteelMemberDataHandler(root, structModel, root.ActualCheckMember.BeamCheck.Beam as IMember1D);
      handler.Execute();
      // Commands are refreshed so that, once the handler has attached data, Create turns off and
      // Edit, Copy and Delete turn on.
      RefreshCommands();
    }

    /// <summary>
    /// This is the inverse of the other three predicates. For a selected beam without
    /// ISteelMemberData, Create returns true while Edit, Copy and Delete return false, and the
    /// results swap once the attribute exists.
    /// </summary>
    private bool CanCreateSteelMemberData(object arg)
    {
      if (root.ActualCheckMember == null || root.ActualCheckMember.BeamCheck.Beam == null)
      {
        return false;
      }

      // The beam must implement IMemberAttributes, because the as cast would otherwise yield null
      // and the GetAttribute call would throw.
      ISteelMemberData steelMemberData = (root.ActualCheckMember.BeamCheck.Beam as IMemberAttributes).GetAttribute<ISteelMemberData>();
      if (steelMemberData == null)
      {
        return true;
      }

      return false;
    }

    public void EditSteelMemberData(object arg)
    {
      ISteelMemberData steelMemberData = (root.ActualCheckMember.BeamCheck.Beam as IMemberAttributes).GetAttribute<ISteelMemberData>();
      if (steelMemberData == null)
      {
        return;
      }

      var handler = new ServiceOneViewModel.EditSteelMemberDataHandler(root, structModel, root.ActualCheckMember.BeamCheck.Beam as IMember1D, steelMemberData);

      // Passing the string "UnitTest" as the command argument runs ExecuteUT instead of Execute;
      // any other argument, including null, takes the normal path.
      if (arg != null && arg.ToString() == "UnitTest")
      {
        handler.ExecuteUT();
      }
      else
      {
        handler.Execute();
      }
    }

    private bool CanEditSteelMemberData(object arg)
    {
      if (root.ActualCheckMember == null || root.ActualCheckMember.BeamCheck.Beam == null)
      {
        return false;
      }

      ISteelMemberData steelMemberData = (root.ActualCheckMember.BeamCheck.Beam as IMemberAttributes).GetAttribute<ISteelMemberData>();
      if (steelMemberData == null)
      {
        return false;
      }
      return true;
    }

    public void CopySteelMemberData(object arg)
    {
      ISteelMemberData steelMemberData = (root.ActualCheckMember.BeamCheck.Beam as IMemberAttributes).GetAttribute<ISteelMemberData>();
      if (steelMemberData == null)
      {
        return;
      }

      bool toStructure = false;
      // The argument "Structure" selects the copy-to-structure handler; null or any other value
      // falls through to the apply-on-group handler.
      if (arg != null && arg.ToString() == "Structure")
      {
        toStructure = true;
      }

      if (toStructure)
      {
        var handler = new ServiceOneViewModel.CopySteelMemberDataToStructureHandler(root, structModel, root.ActualCheckMember.BeamCheck.Beam as IMember1D, steelMemberData);
        handler.Execute();
      }
      else
      {
        var handler = new ServiceOneViewModel.ApplyOnGroupSteelMemberDataHandler(root, structModel, root.ActualCheckMember.BeamCheck.Beam as IMember1D, steelMemberData);
        handler.Execute();
      }
    }

    private bool CanCopySteelMemberData(object arg)
    {
      if (root.ActualCheckMember == null || root.ActualCheckMember.BeamCheck.Beam == null)
      {
        return false;
      }

      ISteelMemberData steelMemberData = (root.ActualCheckMember.BeamCheck.Beam as IMemberAttributes).GetAttribute<ISteelMemberData>();
      if (steelMemberData == null)
      {
        return false;
      }
      return true;
    }

    public void DeleteSteelMemberData(object arg)
    {
      var handler = new ServiceOneViewModel.DeleteSteelMemberDataHandler(root, structModel, root.ActualCheckMember.BeamCheck.Beam as IMember1D);
      handler.Execute();
      // Refreshing after deletion re-enables Create and disables Edit, Copy and Delete once the
      // attribute is gone.
      RefreshCommands();
    }

    private bool CanDeleteSteelMemberData(object arg)
    {
      if (root.ActualCheckMember == null || root.ActualCheckMember.BeamCheck.Beam == null)
      {
        return false;
      }

      ISteelMemberData steelMemberData = (root.ActualCheckMember.BeamCheck.Beam as IMemberAttributes).GetAttribute<ISteelMemberData>();
      if (steelMemberData == null)
      {
        return false;
      }
      return true;
    }

    #endregion

    #endregion

    #region Placement handlers


    /// <summary>
    /// Objects that are not INotch are ignored. A notch is added through the model's
    /// StructureItemFactory, not the plain factory field, and the design data list is then rebuilt
    /// so the new notch appears.
    /// </summary>
    void OnNotchObjectCreated(ElementBase obj)
    {
      INotch notch = obj as INotch;
      if (notch != null)
      {
        structModel.StructureItemFactory.AddNotch(notch);
        root.RefreshDesignDataList();
        OpenpingViewMode viewMode = root.ViewMode;
      }
    }


    /// <summary>
    /// Follows the same pattern as the notch callback: a web opening is added to the model's
    /// factory and the design data list is refreshed; other objects are ignored.
    /// </summary>
    void OnOpeningHandlerObjectCreated(ElementBase obj)
    {
      IWebOpening webOpening = obj as IWebOpening;
      if (webOpening != null)
      {
        structModel.StructureItemFactory.AddWebOpening(webOpening);
        root.RefreshDesignDataList();
        OpenpingViewMode viewMode = root.ViewMode;
      }
    }

    /// <summary>
    /// An ILTBRestraintLine is added to the model's factory and the design data list is refreshed;
    /// any other element type does nothing.
    /// </summary>
    void OnRestraintLineObjectCreated(ElementBase obj)
    {
      ILTBRestraintLine restraintLine = obj as ILTBRestraintLine;
      if (restraintLine != null)
      {
        structModel.StructureItemFactory.AddLTBRestraintLine(restraintLine);
        root.RefreshDesignDataList();
        OpenpingViewMode viewMode = root.ViewMode;
      }
    }

    /// <summary>
    /// An ILTBRestraintPoint is added to the model's factory and the design data list is refreshed;
    /// any other element type does nothing.
    /// </summary>
    void OnRestraintPointObjectCreated(ElementBase obj)
    {
      ILTBRestraintPoint restraintPoint = obj as ILTBRestraintPoint;
      if (restraintPoint != null)
      {
        structModel.StructureItemFactory.AddLTBRestraintPoint(restraintPoint);
        root.RefreshDesignDataList();
        OpenpingViewMode viewMode = root.ViewMode;
      }
    }

    #endregion

  }
}
