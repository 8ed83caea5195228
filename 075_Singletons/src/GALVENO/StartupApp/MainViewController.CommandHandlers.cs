/*
 * Command handlers for the main view controller: saving and closing the current project, building
 * a per-version item file name, and starting the long-running commands. SaveProject backs up the
 * project file and lets the plugin manager and each present section of the parsed project prepare.
 * It then writes the file, and restores the backup if any step throws. CloseProject asks whether
 * to save unless an export/import argument is on the command line, then closes and recreates the
 * two setup objects. Each Run handler creates a command, registers it, starts ExecuteAsync and
 * sends the result to a completion handler. Each Can handler checks InstanceHolder085, and most
 * also need a non-zero value from GetPrimaryFlags or GetSecondaryFlags.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CI.Common;
using SyneLin.Common.PlugIn;
using Singletons;
using Unity;

namespace GALVENO.StartupApp
{
  public partial class MainViewController : NotifyPropertyChangedImpl
  {
    #region project handling

    /// <summary>
    /// save project
    /// </summary>
    public void SaveProject()
    {
      // The value from Holder054 is used as the project file path throughout. A null path means
      // there is no project, so saving stops after a log entry and OnProjectSaved is not raised.
      if (Holder054.Invoke(this) == null)
      {
        StaticHolder117.Invoke(logger, "Can not save project, current project is null.", null);
        return;
      }

      InstanceHolder0432.Invoke(logger, InstanceHolder083.Invoke(ResourceStringTable.GetString(5716), Holder054.Invoke(this), ResourceStringTable.GetString(457)), null);

      // The backup path is derived before the try block so that the outer catch can restore from
      // it.
      string backupFilePath = Marker05.Invoke(Holder054.Invoke(this), ResourceStringTable.GetString(5781));
      try
      {
        // A failed backup is only logged and the save goes on. The later restore depends only on
        // whether a backup file exists, so it may be one left by an earlier save.
        try
        {
          // The copy runs only when the file already exists, so saving to a new path makes no
          // backup. The true flag overwrites any earlier backup.
          if (File.Exists(Holder054.Invoke(this)))
          {
            // backup
            File.Copy(Holder054.Invoke(this), backupFilePath, true);
          }
        }
        catch (Exception e)
        {
          LogWriter.Invoke(logger, ResourceStringTable.GetString(5804), e, null);
        }

        // The plugin manager is resolved only when it is registered in the container, so saving
        // also works without it. OnPluginManagerPreSave is handed over as a callback.
        if (ContainerHolder.Invoke(this).IsRegistered<IWsPluginManager>())
          StaticHolder036.Invoke(ContainerHolder.Invoke(this).Resolve<IWsPluginManager>(), new Action(OnPluginManagerPreSave));
        // Each of the four sections of the parsed project goes to its own preparation call only
        // when it is non-null. All of these calls run before the final write below.
        if (FirstSectionHolder.Invoke(ParserSentinel.Invoke(this)) != null)
          Holder080.Invoke(FirstSectionHolder.Invoke(ParserSentinel.Invoke(this)));
        if (ServiceHolder143.Invoke(ParserSentinel.Invoke(this)) != null)
          SecondSectionReset.Invoke(ServiceHolder143.Invoke(ParserSentinel.Invoke(this)));
        if (ThirdSectionHolder.Invoke(ParserSentinel.Invoke(this)) != null)
          ServiceHolder081.Invoke(ThirdSectionHolder.Invoke(ParserSentinel.Invoke(this)));
        if (FourthSectionHolder.Invoke(ParserSentinel.Invoke(this)) != null)
          InstanceHolder107.Invoke(FourthSectionHolder.Invoke(ParserSentinel.Invoke(this)));

        // Any exception from this write, or from the steps above, is handled by the catch below,
        // which skips OnProjectSaved.
        InstanceHolder101.Invoke(SingletonHolder36.Invoke(), InstanceHolder131.Invoke(serviceInputParam), Holder054.Invoke(this), ResourceStringTable.GetString(5962), false);
      }
      catch (Exception e)
      {
        // On failure, File.Replace moves the backup back over the project file, and null means no
        // second backup is kept. A failed restore is only logged, and the return still skips
        // OnProjectSaved.
        LogWriter.Invoke(logger, ResourceStringTable.GetString(5971), e, null);
        if (File.Exists(backupFilePath))
        {
          try
          {
            File.Replace(backupFilePath, Holder054.Invoke(this), null);
          }
          catch (Exception restoreException)
          {
            LogWriter.Invoke(logger, ResourceStringTable.GetString(5971), restoreException, null);
          }
        }
        return;
      }
      // Reached only when every step in the try block succeeded.
      OnProjectSaved();
    }

    /// <summary>
    /// close project
    /// </summary>
    /// <param name="obj"></param>
    public void CloseProject(object obj)
    {
      // Without serviceInputParam nothing is closed, and a CancelEventArgs passed in stays
      // unchanged.
      if (serviceInputParam == null)
      {
        return;
      }
      // If any command-line argument starts with AppConstants.ExportInDCImportInCC, the user is
      // not asked. Otherwise the open and dirty state decide whether a prompt is shown.
      string[] cmdPars = DuneHolder.Invoke();
      if (!cmdPars.Any(arg => arg.StartsWith(AppConstants.ExportInDCImportInCC)))
      {
        bool projectOpen = WrenHolder.Invoke(this);
        bool projectDirty = Holder135.Invoke(this);
        // Neither flag is set, so there is nothing to ask about. The project is closed and the
        // setups are reset without a prompt.
        if (!projectOpen && !projectDirty)
        {
          this.CloseProject();
          materialPriceSetup = StaticHolder140.Invoke();
          importToIdSetup = ImportSetupHolder.Invoke();
          return;
        }
        // Cancel aborts the close by setting Cancel when obj is a CancelEventArgs, such as one
        // from a closing event. No falls through and closes without saving.
        MessageBoxResult mr = MessageBox.Show(Holder025.Invoke(), string.Empty, MessageBoxButton.YesNoCancel);
        if (mr == MessageBoxResult.Cancel)
        {
          if (obj != null && obj is CancelEventArgs)
          {
            ((CancelEventArgs)obj).Cancel = true;
          }
          return;
        }
        else if (mr == MessageBoxResult.Yes)
        {
          // If the project is open, Yes saves through EmberHolder. Otherwise SingletonHolder27
          // must return true, and a false result cancels the close just as Cancel does.
          if (projectOpen)
          {
            EmberHolder.Invoke(SaveTargetHolder.Invoke(), null, null);
          }
          else if (!SingletonHolder27.Invoke(this))
          {
            if (obj != null && obj is CancelEventArgs)
            {
              ((CancelEventArgs)obj).Cancel = true;
            }
            return;
          }
        }
      }
      else if (cmdPars.Any(arg => arg.StartsWith(AppConstants.ExportInDCImportInCC)))
      {
        // In the export/import case, cmdPars[1] is combined with a resource string and passed to
        // Holder078 with true before closing. This needs at least two command-line arguments.
        Holder078.Invoke(this, NettleHolder.Invoke(cmdPars[1], ResourceStringTable.GetString(6050)), true);
      }
      // All paths that do not return early end here. The project is closed and both setups are
      // recreated, so the next project starts with new instances.
      this.CloseProject();

      materialPriceSetup = StaticHolder140.Invoke();
      importToIdSetup = ImportSetupHolder.Invoke();
    }

    /// <summary>
    /// Closing is enabled only while no operation is busy and a parsed project object exists.
    /// </summary>
    public bool CanCloseProject(object arg)
    {
      return !this.isBusy && ParserSentinel.Invoke(this) != null;
    }

    /// <summary>
    /// The file name is built from parts of the project path and the version id, which is passed by
    /// ref to GraphSentinel. NimbusHolder then joins it with another part of the project path.
    /// </summary>
    internal string FormatItemName(int applicationVersionId)
    {
      string fileName = ServiceHolder069.Invoke(Holder042.Invoke(Holder054.Invoke(this)), ResourceStringTable.GetString(6061), GraphSentinel.Invoke(ref applicationVersionId), MarginSentinel.Invoke(Holder054.Invoke(this)));
      return NimbusHolder.Invoke(KeySentinel.Invoke(Holder054.Invoke(this)), fileName);
    }

    /// <summary>
    /// Returns an empty string when SingletonHolder12 is true for the project path. Otherwise both
    /// paths are read before Holder078 is called with false, then passed back to StaticHolder020
    /// and ServiceHolder131, and the new file path is returned.
    /// </summary>
    internal string ResetItemSelection(int applicationVersionId)
    {
      if (SingletonHolder12.Invoke(Holder054.Invoke(this)))
      {
        return string.Empty;
      }
      string projPath = Holder054.Invoke(this);
      string secondPath = InstanceHolder0112.Invoke(this);
      string filePath = FormatItemName(applicationVersionId);
      Holder078.Invoke(this, filePath, false);
      StaticHolder020.Invoke(this, projPath);
      ServiceHolder131.Invoke(this, secondPath);
      return filePath;
    }

    #endregion project handling

    /// <summary>
    /// Refresh reports to OnRefreshFinished rather than OnCommandFinished. ContinueWith runs
    /// whether the task completes normally or faulted, so the handler sees every outcome.
    /// </summary>
    private void RunRefreshAsync(object obj)
    {
      RefreshItemsCommand command = new RefreshItemsCommand(this);
      RegisterCommand(command);
      Task task = command.ExecuteAsync().ContinueWith(new Action<Task<CommandResult>>(OnRefreshFinished));
    }

    private bool CanRefreshItems(object arg)
    {
      return InstanceHolder085.Invoke(this);
    }

    private void RunExportAsync(object obj)
    {
      // The command argument obj is passed straight on to EpwImportTask.
      EpwImportTask command = new EpwImportTask(this, obj, null);
      RegisterCommand(command);
      Task task = command.ExecuteAsync().ContinueWith(new Action<Task<CommandResult>>(OnCommandFinished));
    }

    private bool CanExportItems(object arg)
    {
      // Enabled only when InstanceHolder085 is true and the combined value from the two
      // application settings is non-zero.
      uint id = GetPrimaryFlags();
      return InstanceHolder085.Invoke(this) && id != 0u;
    }

    private void RunImportAsync(object obj)
    {
      ImportModelCommand command = new ImportModelCommand(this, null);
      RegisterCommand(command);
      command.ExecuteAsync().ContinueWith(new Action<Task<CommandResult>>(OnCommandFinished));
    }

    private void ShowPlugInManager(object obj)
    {
      // If the plug-in manager is not available, only a message box is shown and no command is
      // registered.
      if (!ModulesVisibilityConverter.IsPlugInManagerAvailable())
      {
        MessageBoxResult mr = MessageBox.Show(Holder096.Invoke(), Holder010.Invoke(), MessageBoxButton.OK);
        return;
      }
      ValidateModelCommand command = new ValidateModelCommand(this, null);
      RegisterCommand(command);
      Task task = command.ExecuteAsync().ContinueWith(new Action<Task<CommandResult>>(OnCommandFinished));
    }

    private bool CanShowPlugInManager(object arg)
    {
      uint id = GetPrimaryFlags();
      return InstanceHolder085.Invoke(this) && id != 0u;
    }

    private void ShowModuleManager(object obj)
    {
      if (!ModulesVisibilityConverter.IsModuleManagerAvailable())
      {
        MessageBoxResult mr = MessageBox.Show(Holder136.Invoke(), Holder010.Invoke(), MessageBoxButton.OK);
        return;
      }
      ModuleManagerCommand command = new ModuleManagerCommand(this, obj, null);
      RegisterCommand(command);
      Task task = command.ExecuteAsync().ContinueWith(new Action<Task<CommandResult>>(OnCommandFinished));
    }

    private void ShowSettingsDialog(object obj)
    {
      if (!ModulesVisibilityConverter.IsSettingsAvailable())
      {
        MessageBoxResult mr = MessageBox.Show(SingletonHolder32.Invoke(), Holder010.Invoke(), MessageBoxButton.OK);
        return;
      }
      StructModelCommand command = new StructModelCommand(this, null);
      RegisterCommand(command);
      Task task = command.ExecuteAsync().ContinueWith(new Action<Task<CommandResult>>(OnCommandFinished));
    }

    private bool CanShowModuleManager(object arg)
    {
      uint id = GetPrimaryFlags();
      return InstanceHolder085.Invoke(this) && id != 0u;
    }

    private bool CanShowSettingsDialog(object arg)
    {
      uint id = GetPrimaryFlags();
      return InstanceHolder085.Invoke(this) && id != 0u;
    }

    private bool CanRunValidation(object arg)
    {
      uint id = GetPrimaryFlags();
      return InstanceHolder085.Invoke(this) && id != 0u;
    }

    private void RunCalculationAsync(object obj)
    {
      CalculationCommand command = new CalculationCommand(this, null);
      RegisterCommand(command);
      command.ExecuteAsync().ContinueWith(new Action<Task<CommandResult>>(OnCommandFinished));
    }

    private bool CanRunCalculation(object arg)
    {
      uint id = GetPrimaryFlags();
      return InstanceHolder085.Invoke(this) && id != 0u;
    }

    private void RunMaterialUpdateAsync(object obj)
    {
      // Material and price updates share one command class and differ only in the Choice value.
      // Both are enabled through GetSecondaryFlags.
      MaterialUpdateCommand command = new MaterialUpdateCommand(this, null, Choice.First);
      RegisterCommand(command);
      command.ExecuteAsync().ContinueWith(new Action<Task<CommandResult>>(OnCommandFinished));
    }

    private bool CanRunMaterialUpdate(object arg)
    {
      uint id = GetSecondaryFlags();
      return InstanceHolder085.Invoke(this) && id != 0u;
    }

    private void RunPriceUpdateAsync(object obj)
    {
      MaterialUpdateCommand command = new MaterialUpdateCommand(this, null, Choice.Second);
      RegisterCommand(command);
      command.ExecuteAsync().ContinueWith(new Action<Task<CommandResult>>(OnCommandFinished));
    }

    private bool CanRunPriceUpdate(object arg)
    {
      uint id = GetSecondaryFlags();
      return InstanceHolder085.Invoke(this) && id != 0u;
    }

    private void RunDataSyncAsync(object obj)
    {
      ImportMembersCommand command = new ImportMembersCommand(this, null);
      RegisterCommand(command);
      command.ExecuteAsync().ContinueWith(new Action<Task<CommandResult>>(OnCommandFinished));
    }

    private bool CanRunDataSync(object arg)
    {
      uint id = GetPrimaryFlags();
      return InstanceHolder085.Invoke(this) && id != 0u;
    }

    private void RunReportAsync(object obj)
    {
      FrameworkCheckCommand command = new FrameworkCheckCommand(this, null);
      RegisterCommand(command);
      Task task = command.ExecuteAsync().ContinueWith(new Action<Task<CommandResult>>(OnCommandFinished));
    }

    private bool CanRunReport(object arg)
    {
      uint id = GetPrimaryFlags();
      return InstanceHolder085.Invoke(this) && id != 0u;
    }

    /// <summary>
    /// Does nothing; only its Can check contains logic.
    /// </summary>
    private void OnEmptyCommand(object obj)
    {
    }

    private bool CanRunEmptyCommand(object arg)
    {
      uint id = GetPrimaryFlags();
      return InstanceHolder085.Invoke(this) && id != 0u;
    }

    private uint GetPrimaryFlags()
    {
      // Reads application values 1021 and 1008, and a false read or a null result leaves 0. For
      // example, if 1021 is missing and 1008 gives 5, InstanceHolder067 receives (0, 5). Each
      // value is unboxed as uint, so it must be stored as a boxed uint.
      object r = null, rGeom = null;
      uint id = 0, idGeom = 0;
      if (AppValueReader.Invoke(StaticHolder067.Invoke(SingletonHolder33.Invoke()), 1021, ref r))
      {
        if (r != null)
        {
          id = (uint)r;
        }
      }
      if (AppValueReader.Invoke(StaticHolder067.Invoke(SingletonHolder33.Invoke()), 1008, ref rGeom) && rGeom != null)
      {
        idGeom = (uint)rGeom;
      }
      return InstanceHolder067.Invoke(id, idGeom);
    }

    private uint GetSecondaryFlags()
    {
      // Same as GetPrimaryFlags, except that value 1026 takes the place of 1021. Value 1008 is
      // read by both.
      object r = null, rGeom = null;
      uint id = 0, idGeom = 0;
      if (AppValueReader.Invoke(StaticHolder067.Invoke(SingletonHolder33.Invoke()), 1026, ref r))
      {
        if (r != null)
        {
          id = (uint)r;
        }
      }
      if (AppValueReader.Invoke(StaticHolder067.Invoke(SingletonHolder33.Invoke()), 1008, ref rGeom) && rGeom != null)
      {
        idGeom = (uint)rGeom;
      }
      return InstanceHolder067.Invoke(id, idGeom);
    }
  }
}
