using System;
using System.Collections.Generic;

using Prism.Commands;
using Unity;

using CI.BasicTypes;
using CI.DataModel;
using CI.ControlLibraryWpf.ModernUIWpf.ModernTab;
using GALVENO.StructModel;
using GALVENO.UI.Common;
using CI.Common;
using CI.Common.CheckMember;
using GALVENO.Results;
using CI.DataModel.GuiCommandService;
using System.Windows;
using CI.DataModel.CmdInterface;

using GALVENO.Services.Common.ServiceOne;
using ServiceDocMan;
using ServiceDocMan.Controllers;
using CheckService;
using GALVENO.StructModel.Structure;
using StructuralModelTools;
using CI.ResultsStorage;

namespace GALVENO.UI.Services.ServiceOne
{
  /// <summary>
  /// Vrací uživatel požadovanou Dodatečnou délku pro výpočet stability.
  /// </summary>
  public class BucklingLengthController : IDisposable
  {
    #region instances
    private IContainerStorage containerStorage;
    private IUnityContainer container;

    private ISystemLengthProvider systemLengthProvider;

    // object model view

    private SteelServiceOneViewModel root;

    /// <summary>
    /// While locked, both commands report that they cannot run.
    /// </summary>
    private bool commandsLocked;

    #endregion

    #region Constructor

    public BucklingLengthController(IContainerStorage storage, IUnityContainer container, ISystemLengthProvider systemLengthProvider,
      SteelServiceOneViewModel root)
    {
      this.containerStorage = storage;
      this.container = container;
      this.systemLengthProvider = systemLengthProvider;
      this.root = root;

      // Both commands accept any argument; their CanExecute depends only on CommandLock.
      SetLTBForGroup = new DelegateCommand<object>(OnSetLTBForGroup, CanSetLTBForGroup);
      SetLTBForStructure = new DelegateCommand<object>(OnSetLTBForStructure, CanSetLTBForStructure);
    }

    #endregion

    #region IDisposable Members

    /// <summary>
    /// Handle object dispose
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    private bool disposed = false;

    /// <summary>
    /// Dispose override
    /// </summary>
    /// <param name="disposing">Flag if user is diposing</param>
    protected virtual void Dispose(bool disposing)
    {
      if (!this.disposed)
      {
        if (disposing)
        {
          SetLTBForGroup = null;
          SetLTBForStructure = null;

          containerStorage = null;
          container = null;

          systemLengthProvider = null;

          root = null;
        }

        this.disposed = true;
      }
    }


    #endregion

    #region Commands

    /// <summary>
    /// Set the given buckling length specified by ui
    /// </summary>
    public DelegateCommand<object> SetLTBForGroup { get; set; }

    /// <summary>
    /// Set the given buckling length specified by ui
    /// </summary>
    public DelegateCommand<object> SetLTBForStructure { get; set; }

    #endregion

    /// <summary>
    /// Force lock GUI
    /// </summary>
    public bool CommandLock
    {
      get { return this.commandsLocked; }
      set
      {
        this.commandsLocked = value;
        // Setting the lock refreshes the command states at once, so bound buttons enable or
        // disable without waiting.
        UpdateCommandsState();
      }
    }

    /// <summary>
    /// Notify all command to update their state
    /// </summary>
    private void UpdateCommandsState()
    {
      SetLTBForGroup.RaiseCanExecuteChanged();
      SetLTBForStructure.RaiseCanExecuteChanged();
    }

    #region Command Handlers

    private void OnSetLTBForGroup(object arg)
    {
      // A design group has to be selected first, since its members are found from the group's Id.
      if (root.ActualDesignOptionSteelSWCCData == null)
      {
        MessageBox.Show("Select Design group at first.");
        return;
      }
      SystemLengthSetValueVM controller = new SystemLengthSetValueVM();
      var propEditacceptCancelDialog = new PropEditDialog(containerStorage, container,
        controller, false, null, Application.Current.MainWindow);

      propEditacceptCancelDialog.Title = GALVENO.UI.Services.ServiceOne.Properties.Resources.InputBuclingMcr;
      propEditacceptCancelDialog.ShowDialog();

      // DialogResult is true only on accept; cancel or close leaves the model unchanged.
      if (propEditacceptCancelDialog.DialogResult == true)
      {
        // Nothing is overwritten unless the user confirms with Yes.
        if (System.Windows.MessageBox.Show(GALVENO.UI.Services.ServiceOne.Properties.Resources.OverWriteBL,
          GALVENO.UI.Services.ServiceOne.Properties.Resources.Question, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
        {
          var allIDM = MemberDesignGroupTools.GetMembersForDesignOptionSteelData(
                          containerStorage, ((IModelItem)root.ActualDesignOptionSteelSWCCData).Id);

          foreach (IModelItem item in allIDM)
          {
            if (item is IDesignMember designMember)
            {
              foreach (var id in designMember.Members)
              {
                GALVENO.StructModel.Structure.IMember1D member1D = (GALVENO.StructModel.Structure.IMember1D)id;
              }
            }
          }

          // The views are rebuilt in buckling length state so they show the new values.
          root.RebuildWindows(ServiceOneState.BucklingLength);
        }
      }
    }

    private void OnSetLTBForStructure(object arg)
    {
      var memberContainer = containerStorage.GetContainer<GALVENO.StructModel.Structure.IMember1D>();
      SystemLengthSetValueVM controller = new SystemLengthSetValueVM();
      var propEditacceptCancelDialog = new PropEditDialog(containerStorage, container,
        controller, false, null, Application.Current.MainWindow);

      propEditacceptCancelDialog.Title = GALVENO.UI.Services.ServiceOne.Properties.Resources.InputBuclingMcr;
      propEditacceptCancelDialog.ShowDialog();

      if (propEditacceptCancelDialog.DialogResult == true)
      {
        if (System.Windows.MessageBox.Show(GALVENO.UI.Services.ServiceOne.Properties.Resources.OverWriteBL,
          GALVENO.UI.Services.ServiceOne.Properties.Resources.Question, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
        {
          // An empty member container skips the notification but still rebuilds the windows.
          if (memberContainer.GetElements().Count > 0)
          {
            IEnumerator<GALVENO.StructModel.Structure.IMember1D> enu = memberContainer.GetElements().Values.GetEnumerator();
            enu.Reset();
            // Only the first member raises AllSystemLengths, once for all members of the
            // structure.
            enu.MoveNext();
            if (enu.Current != null)
            {
              ((enu.Current as CI.DataModel.ElementBase) as CI.DataModel.ElementBase).NotifyPropertyChanged("AllSystemLengths");
            }
          }
          root.RebuildWindows(ServiceOneState.BucklingLength);
        }
      }
    }

    private bool CanSetLTBForGroup(object arg)
    {
      if (CommandLock)
        return false;

      return true;
    }

    private bool CanSetLTBForStructure(object arg)
    {
      if (CommandLock)
        return false;

      return true;
    }
    #endregion
  }
}
