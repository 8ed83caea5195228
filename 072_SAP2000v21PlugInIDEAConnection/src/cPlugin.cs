/*
 * Runs inside SAP2000 as a COM plugin that opens a connection project wizard and exports the
 * selected part of the structural model to open-model XML files. The host calls cPlugin: Main
 * creates a SAPConnection and starts the wizard through StarProjectManager, and the callback
 * passed there reports Finish(0) back to the host. SAPConnection keeps the model, the selected
 * nodes and beams, the extension and the importer in fields, which TestConnection or StartFromPM
 * fill. CreateIOM is then handed on as a delegate and later reads those fields to build the model,
 * load cases, combinations and results, writing them with SaveToFiles. Other methods find an
 * installed SAP2000 through the registry Uninstall entries and can start it to export a whole
 * model file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using PrideZa.Diagnostics;
using SAP2000v1;
using System.Windows.Forms;
using SAP2000ToIDEAOpenModelBase;
using Microsoft.Win32;

using System.Runtime.InteropServices;

namespace SAP2000v21PlugIn_IDEA_Connection
{
  /// <summary>
  /// No class interface is generated, so COM clients reach the plugin only through
  /// cPluginInterface, with events raised through cPluginEvents; the fixed Guid keeps the COM class
  /// identity stable across registrations.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComSourceInterfaces(typeof(cPluginEvents))]
  [Guid("42EAA235-EA00-4574-9C11-25A705D8DE62")]
  public class cPlugin: cPluginInterface
  {
    /// <summary>
    /// Shared by every cPlugin instance; the category string groups plugin lifecycle messages apart
    /// from those of SAPConnection.
    /// </summary>
    static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("modelers.sap2000v21.con.plugin");

    /// <summary>
    /// Static factory returning a fresh plugin instance with no further setup.
    /// </summary>
    public static cPlugin New()
    {
      return new cPlugin();
    }

    /// <summary>
    /// Implementation of SAP2000v22 API function
    /// </summary>
    /// <param name="sapModel"></param>
    /// <param name="ISapPlugin"></param>
    public void Main(ref SAP2000v1.cSapModel sapModel, ref cPluginCallback ISapPlugin)
    {
      // Logs the folder of the executing plugin assembly, which helps when several plugin copies
      // are installed side by side.
      ideaLogger.LogInformation($"Initialization of SAP2000{System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location)}");

      // A new connection object per Main call, so no selection or importer state carries over from
      // an earlier run.
      SAPConnection SAP2000PlugIn = new SAPConnection();

      // The ref parameter is copied into a local because C# forbids capturing a ref parameter
      // inside a lambda; the lambda below captures this copy instead.
      cPluginCallback myISapPlugin = ISapPlugin;
      // The lambda runs when StarProjectManager finishes showing the wizard and calls Finish(0) on
      // the host callback, skipped when the host passed no callback.
      SAP2000PlugIn.StartProjectManagerConnection(ref sapModel,ref ISapPlugin, () =>
      {
        if (myISapPlugin != null)
          myISapPlugin.Finish(0);
      });
    }
    /// <summary>
    /// Implementation of SAP2000v22 API function
    /// </summary>
    /// <param name="Text"></param>
    /// <returns></returns>
    public int Info(ref string Text)
    {
      // Text the host shows as the plugin description; returning 0 reports success to the host.
      Text = "PrideZa Connection";
      return 0;
    }
    /// <summary>
    /// Implementation of SAP2000v22 API function
    /// </summary>
    /// <param name="iVal"></param>
    public void Finish(int iVal)
    {
      // Only logs; no state is released here.
      ideaLogger.LogInformation("Destruction of SAP2000");
    }
  }

  
  /// <summary>
  /// Holds the state of one export run: TestConnection or StartFromPM store the model and
  /// selection, and CreateIOM later reads them when the wizard or link helper invokes it. That
  /// order is required, because CreateIOM uses these fields directly.
  /// </summary>
  public class SAPConnection: IProjectManagerSAP2000v21
  {
    /// <summary>
    /// Separate logger category from cPlugin, so connection and export messages can be filtered on
    /// their own.
    /// </summary>
    static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("modelers.sap2000v21.con.connection");

    /// <summary>
    /// Importer that CreateIOM drives; when it is null CreateIOM reports success without building
    /// anything.
    /// </summary>
    private SAP2000v21ToIOM Importer;
    /// <summary>
    /// Names of the selected point objects; TestConnection and the connection branch of CreateIOM
    /// use the first entry.
    /// </summary>
    private List<string> selNodes;
    /// <summary>
    /// Names of the selected frame objects; StartIDEA_Connection takes the first entry, so the list
    /// must not be empty there.
    /// </summary>
    private List<string> selBeams;

    
    private string sourceProjectPath;
    private string projectName;
    /// <summary>
    /// Either "ideacon" or "ideasmem"; it decides which branch CreateIOM takes and which file names
    /// the link helper builds.
    /// </summary>
    private string extension = String.Empty;
    private SAP2000v1.cSapModel sapModel;
    private cPluginCallback ISapPlugin;

    /// <summary>
    /// Uninstall key under the local machine hive, opened in the 64-bit registry view on 64-bit
    /// Windows and the 32-bit view otherwise, whose subkeys are scanned for the installed host.
    /// </summary>
    const string MsUnistallKeyName = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
    const string MsUnistallKeyName2 = "Software\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
    /// <summary>
    /// Value names read from each Uninstall subkey: the display name is matched against a version
    /// pattern, and the install location gives the folder of the executable.
    /// </summary>
    const string DisplayValName = "DisplayName";
    const string InstallLocValName = "InstallLocation";
    #region IProjectManagerSAP2000v21 Members

    /// <summary>
    /// Starts the wizard in connection mode; the callback is passed through and runs once the
    /// wizard has been shown.
    /// </summary>
    public void StartProjectManagerConnection(ref SAP2000v1.cSapModel sapModel, ref cPluginCallback sapPlugin, Action callback)
    {
      // An instance is constructed here and not kept.
      new SAPv21BeamConnection();
      ideaLogger.LogInformation("Init SAPv20BeamConnection");

      StarProjectManager(sapModel, this, "ideacon", callback);
    }

    /// <summary>
    /// Same flow as StartProjectManagerConnection, but in "ideasmem" mode, so CreateIOM later adds
    /// a member instead of a connection point.
    /// </summary>
    public void StartProjectManagerSMember(ref SAP2000v1.cSapModel sapModel, ref cPluginCallback sapPlugin, Action callback)
    { 
      new SAPv21BeamConnection();
      ideaLogger.LogInformation("Init StarProjectManager");

      StarProjectManager(sapModel, this, "ideasmem", callback);
    }

    /// <summary>
    /// Stores the extension first, because view model creation and later CreateIOM calls depend on
    /// it, then builds the wizard over a view model of the current model file.
    /// </summary>
    public void StarProjectManager(SAP2000v1.cSapModel sapModel, IProjectManagerSAP2000v21 iPM, string extension, Action callback)
    {
      this.extension = extension;
      ideaLogger.LogDebug("Reading IdeaResources...");
      // Resources are loaded before any view model or window is created.
      PrideZa.ConProjectManager.IdeaWindowTools.ReadIdeaResources(true);
      ideaLogger.LogTrace("IdeaResources read successfully.");

      // The model file name comes from the live host model, so its directory becomes the working
      // folder for generated projects.
      string modelFilename = sapModel.GetModelFilename(true);
      string modelPath = Path.GetDirectoryName(modelFilename);
      // Trailing commas, periods and spaces are trimmed, e.g. "Frame. ," becomes "Frame", so names
      // built from it do not end in those characters.
      string modelName = Path.GetFileNameWithoutExtension(modelFilename).TrimEnd(new char [] {',', '.', ' '});
      
      ideaLogger.LogDebug("new SAP2000ToIDEAOpenModelBase.ProjectConnectionsVMv21");
      var viewModel = new ProjectConnectionsVMv21(iPM, sapModel, modelName, extension, modelPath);
      // The returned value is not awaited, so initialisation may still be running when the
      // controller and wizard are created.
      viewModel.InitAsync();

      var controller = new PrideZa.ConProjectManager.IdeaConController(viewModel);

      // A zero owner handle means the wizard window is not parented to a host window.
      var owner = IntPtr.Zero;
      var result = false;
        // The close callback disposes the view model, so the view model lives exactly as long as
        // the wizard; a result is copied only when the wizard reports one.
        var wizard = new SyneLin.Controls.Wizard(controller, owner, ret =>
        {
          viewModel.Dispose();
          if (ret.Result.HasValue)
          {
            result = ret.Result.Value;
          }
        });
        // The view model gets a back reference so it can drive the wizard it is shown in.
        viewModel.ParentWizard = wizard;

        // do not use show.dialog because it cannot run in expert addin
        var canCancel = true;
        var canPrevNavigation = true;
        var canNext = true;
        // All three flags are true, so the wizard offers cancel, back and next navigation.
        wizard.Show(canCancel, canPrevNavigation, canNext);
        // Runs right after Show returns rather than when the wizard closes, so the host callback
        // in Main fires while the wizard may still be open.
        callback();
    }

    #endregion IProjectManagerSAP2000v21 Members



    #region IProjectManagerSAP2000v20 Members

    /// <summary>
    /// Exposes the model stored by TestConnection or StartFromPM; it is null before either has run.
    /// </summary>
    public SAP2000v1.cSapModel SAP2000Project
    {
      get
      {
        return sapModel;
      }
    }

    // TestConnection
    public string TestConnection(ref SAP2000v1.cSapModel sapModel, ref cPluginCallback ISapPlugin, List<string> selNodes, List<string> selBeams, List<string> mergBeams, 
                                  string IxvolixProjectFile, string SAPProjectfileName, string countryCode)
    {
      // These fields are stored for CreateIOM, which BIMLinkIDEA.TestConnection receives as a
      // delegate and which reads them instead of parameters.
      this.selNodes = selNodes;
      this.sapModel = sapModel;
      this.selBeams = selBeams;
      this.ISapPlugin = ISapPlugin;

      // Output files from CreateIOM go next to the host model file, while the connection target
      // below uses the directory of IxvolixProjectFile.
      sourceProjectPath = Path.GetDirectoryName(SAPProjectfileName);
      
      // Same trimming as in StarProjectManager, e.g. "Job." becomes "Job".
      projectName = Path.GetFileNameWithoutExtension(IxvolixProjectFile).TrimEnd(new char[] { ',', '.', ' ' });

      string path = Path.GetDirectoryName(IxvolixProjectFile);

      // A fresh importer with its own caller manager, whose project is then configured and passed
      // to the link helper.
      Importer = new SAP2000v21ToIOM() { CallerManager = new SyneLin.ConnectionHelper.CallerManager() };
      
      
      SyneLin.MprlManager.MprlManager mprlManager = new SyneLin.MprlManager.MprlManager();
      
      // Service parameters use a fixed country code value; the countryCode argument is used only
      // by the TestConnection call below.
      PrideZa.ConProjectManager.ProjectConnectionsVM.InitServiceInputParam(
        GALVENO.CountryCode.e2, 
        Path.GetDirectoryName(SAPProjectfileName), 
        this.projectName, 
        mprlManager,
        Importer.CallerManager);
      

      // Forces connection mode, so CreateIOM takes the AddConnectionToOpenModel branch for this
      // run.
      this.extension = "ideacon";

      var BIMLinkIDEA = new PrideZa.BIMLink.BIMLinkIDEA();
      
      // Default result path from the source folder, project name and first selected node, e.g.
      // folder "C:\m", project "Job", node "12" gives "C:\m\Job12.ideaCon"; passed by ref so the
      // helper can replace it. An empty selNodes list throws here.
      string connectionFile = sourceProjectPath + "\\" + this.projectName + selNodes[0] + ".ideaCon";
      // Keeps the temporary project directory after the project closes.
      Importer.CallerManager.IdeaProject.DeleteTempDirOnClose = false;
      BIMLinkIDEA.TestConnection(CreateIOM, Importer.CallerManager.IdeaProject, countryCode, selNodes, selBeams, mergBeams, path + "\\" + projectName + selNodes[0] + ".ideaCon", ref connectionFile);
      return connectionFile;
    }

    /// <summary>
    /// Entry point
    /// </summary>
    /// <returns></returns>
    public string StartFromPM(ref SAP2000v1.cSapModel sapModel, int myDesignCode, bool updateAndAnalyse, string ideaProjExt, SyneLin.ConnectionHelper.CallerManager CallerManager, PrideZa.ConProjectManager.IConnectionVM connectionVM)
    {
      // The model is required because both selection paths and the later file name lookup read it.
      if (sapModel == null)
        throw new ArgumentNullException("sapModel");

      this.sapModel = sapModel;
      
      // With no connection view model, the selection is read from the objects selected in SAP2000.
      // The selection-count checks below apply to this path; the view model's path needs a member.
      if (connectionVM == null)
      {
        // Gets every point name, then checks each one for selection; the count returned by the
        // host bounds the loop over the name array.
        int myNumberPoints = 0;
        string[] myPointName = null;
        sapModel.PointObj.GetNameList(ref myNumberPoints, ref myPointName);

        int myNumberLines = 0;
        string[] myLineName = null;
        sapModel.FrameObj.GetNameList(ref myNumberLines, ref myLineName);

        selNodes = new List<string>();
        selBeams = new List<string>();

        // Only selected points are kept, in the host's name-list order.
        for (int i = 0; i < myNumberPoints; i++)
        {
          bool selected = false;

          sapModel.PointObj.GetSelected(myPointName[i], ref selected);

          if (selected)
            selNodes.Add(myPointName[i]);
        }

        for (int i = 0; i < myNumberLines; i++)
        {
          bool selectd = false;
          sapModel.FrameObj.GetSelected(myLineName[i], ref selectd);
          if (selectd)
            selBeams.Add(myLineName[i]);
        }

        // Member mode needs at least one selected frame; any number of points is allowed.
        if (string.Equals(ideaProjExt, "ideasmem", StringComparison.OrdinalIgnoreCase) && selBeams.Count < 1)
        {
          System.Windows.Forms.MessageBox.Show(Properties.Resources.NoSelNodeBeam, Properties.Resources.Error, System.Windows.Forms.MessageBoxButtons.OK);
          return null;
        }

        // Connection mode needs exactly one point and at least one frame; e.g. two selected points
        // and three frames fail here. Other extensions pass without a check.
        if (string.Equals(ideaProjExt, "ideacon", StringComparison.OrdinalIgnoreCase) && (selNodes.Count != 1 || selBeams.Count < 1))
        {
          System.Windows.Forms.MessageBox.Show(Properties.Resources.NoSelNodeBeam, Properties.Resources.Error, System.Windows.Forms.MessageBoxButtons.OK);
          return null;
        }
      }
      else
      {
        // With a view model, its node and member names replace any selection in the host, and only
        // at least one member is required.
        selNodes = new List<string>();
        for (int i = 0; i < connectionVM.Nodes.Count; i++)
          selNodes.Add(connectionVM.Nodes[i].Name);

        selBeams = new List<string>();
        for (int i = 0; i < connectionVM.Members.Count; i++)
          selBeams.Add(connectionVM.Members[i].Name);

        if (selBeams.Count < 1)
        {
          System.Windows.Forms.MessageBox.Show(Properties.Resources.NoSelNodeBeam, Properties.Resources.Error, System.Windows.Forms.MessageBoxButtons.OK);
          return null;
        }
      }

      
      // The importer reuses the caller's manager, so the project state it holds is shared with the
      // caller.
      Importer = new SAP2000v21ToIOM() { CallerManager = CallerManager };

      // No callback is passed, and the mode comes from the extension field set earlier, not from
      // ideaProjExt.
      return  this.StartIDEA_Connection(null, myDesignCode, updateAndAnalyse, CallerManager);
    }

    /// <summary>
    /// Opens the given model file in a separately started host, exports it as a whole to
    /// workingPath + "IDEAOpenModel.xml", and reports progress 0, 10, 55, 60 and 80 through the
    /// worker when one is given.
    /// </summary>
    public string CreateIDEAOpenModel(System.ComponentModel.BackgroundWorker worker, string workingPath, string fileName, IDictionary<string, IList<Guid>> nonConf = null)
    {
      SyneLin.OpenModel.OpenModel openStructModel = null;
      SyneLin.OpenModel.Result.OpenModelResult openStructModelResult = null;
      
      // A new importer without a caller manager; CreateIOM is not part of this path.
      this.Importer = new SAP2000v21ToIOM();

      Importer.Worker = worker;
      
      if (worker != null)
        worker.ReportProgress(0, Properties.Resources.Initialize);
      
      SAP2000v1.cSapModel mySapObject = null;
      cOAPI myOAPI = null;

      bool licError = false;
      // When no installation is found, both objects stay null and the import block is skipped;
      // when the start fails, only myOAPI is set.
      GetSAP_API(fileName, ref mySapObject, ref myOAPI, ref licError);

      SyneLin.OpenModel.Message.OpenMessages openMessages = new SyneLin.OpenModel.Message.OpenMessages();

      try
      {
        if (mySapObject != null)
        {
          worker?.ReportProgress(10, Properties.Resources.ImportStarted);
         
          // The export always uses this fixed country code, whatever the model's design code.
          SyneLin.OpenModel.Message.IIOMSettings structuralSettings = new SyneLin.OpenModel.Message.IOMSettings()
          {
            CountryCode = SyneLin.OpenModel.CountryCode.CZ
          };

          Importer.CreateIDEAOpenModel(structuralSettings, ref mySapObject, ref openStructModel);
      
          Importer.GetSAPFrameList(ref mySapObject, openStructModel, openMessages);
      
          worker?.ReportProgress(55, Properties.Resources.LoadCases);
          Importer.GetLoadCases(ref mySapObject, openStructModel);
          worker?.ReportProgress(60, Properties.Resources.Combination);
          Importer.GetCombination(ref mySapObject, openStructModel);
          worker?.ReportProgress(80, Properties.Resources.InternalForces);
          Importer.CreateIDEAOpenModelResults(ref mySapObject, openStructModel, ref openStructModelResult);
          // workingPath is concatenated without a separator, so it must end with one, e.g. "C:\w\"
          // gives "C:\w\IDEAOpenModel.xml".
          SaveToFiles(openStructModel, openStructModelResult, openMessages, workingPath + "IDEAOpenModel.xml");
        }
      }
      catch (Exception ex)
      {
        // Any failure during import or saving returns an empty string instead of the path.
        return "";
      }
      finally
      {
        // Runs on success and failure alike, closing the started host without saving so no process
        // stays behind.
        if (myOAPI != null)
          myOAPI.ApplicationExit(false);
      }
	  
      // Reached also when no host could be started, so the path is returned even when nothing was
      // written.
      return workingPath + "IDEAOpenModel.xml";
    }

    /// <summary>
    /// Returns the install folder of the first Uninstall entry whose display name contains "SAP2000
    /// 21" in any case, and sets ex_x64 when that name contains "64-bit".
    /// </summary>
    public string GetInstalationSAP_API( ref string licError, ref bool ex_x64)
    {
      ex_x64 = false;
      bool x64 = System.Environment.Is64BitOperatingSystem;
      using (RegistryKey k = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, x64 ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(MsUnistallKeyName))
      {

        Regex SAP2000V21NamePattern = new Regex(@"SAP2000 21", RegexOptions.IgnoreCase);

        // Subkeys are tried in the order the registry returns, and the first match wins.
        string[] mySubKeyNames = k.GetSubKeyNames();

        string location = null;

        foreach (string name in mySubKeyNames)
        {
          using (RegistryKey subkey = k.OpenSubKey(name, false))
          {
            // Entries without a display name read as empty and are skipped.
            string subkeyDisplayName = (string)subkey.GetValue(DisplayValName, string.Empty);
            if (!string.IsNullOrEmpty(subkeyDisplayName) && SAP2000V21NamePattern.IsMatch(subkeyDisplayName))
            {
              if (subkeyDisplayName.Contains("64-bit"))
                ex_x64 = true;

              // An entry without an install location returns an empty string, which is different
              // from the null returned when nothing matches.
              location = (string)subkey.GetValue(InstallLocValName, string.Empty);
              return location;
            }
          }
        }

        // A message goes to licError only when no entry matched; the method then returns null.
        if (location == null)
          licError = "SAP2000 21 is not instaled";
      }

      return null;
    }

    /// <summary>
    /// Same search as GetInstalationSAP_API but for display names containing "SAP2000 22".
    /// </summary>
    public string GetInstalationSAP_APIv22(ref string licError, ref bool ex_x64)
    {
      ex_x64 = false;
      bool x64 = System.Environment.Is64BitOperatingSystem;
      using (RegistryKey k = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, x64 ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(MsUnistallKeyName))
      {

        Regex SAP2000V22NamePattern = new Regex(@"SAP2000 22", RegexOptions.IgnoreCase);

        string[] mySubKeyNames = k.GetSubKeyNames();

        string location = null;

        foreach (string name in mySubKeyNames)
        {
          using (RegistryKey subkey = k.OpenSubKey(name, false))
          {
            string subkeyDisplayName = (string)subkey.GetValue(DisplayValName, string.Empty);
            if (!string.IsNullOrEmpty(subkeyDisplayName) && SAP2000V22NamePattern.IsMatch(subkeyDisplayName))
            {
              if (subkeyDisplayName.Contains("64-bit"))
                ex_x64 = true;

              location = (string)subkey.GetValue(InstallLocValName, string.Empty);
              return location;
            }
          }
        }

        if (location == null)
          licError = "SAP2000 22 is not instaled";
      }

      return null;
    }

    /// <summary>
    /// Same search for display names containing "SAP2000 23"; the regex variable keeps the name
    /// used in the v22 method.
    /// </summary>
    public string GetInstalationSAP_APIv23(ref string licError, ref bool ex_x64)
    {
      ex_x64 = false;
      bool x64 = System.Environment.Is64BitOperatingSystem;
      using (RegistryKey k = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, x64 ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(MsUnistallKeyName))
      {

        Regex SAP2000V22NamePattern = new Regex(@"SAP2000 23", RegexOptions.IgnoreCase);

        string[] mySubKeyNames = k.GetSubKeyNames();

        string location = null;

        foreach (string name in mySubKeyNames)
        {
          using (RegistryKey subkey = k.OpenSubKey(name, false))
          {
            string subkeyDisplayName = (string)subkey.GetValue(DisplayValName, string.Empty);
            if (!string.IsNullOrEmpty(subkeyDisplayName) && SAP2000V22NamePattern.IsMatch(subkeyDisplayName))
            {
              if (subkeyDisplayName.Contains("64-bit"))
                ex_x64 = true;

              location = (string)subkey.GetValue(InstallLocValName, string.Empty);
              return location;
            }
          }
        }

        if (location == null)
          licError = "SAP2000 23 is not instaled";
      }

      return null;
    }

    /// <summary>
    /// Finds the first "SAP2000 21" Uninstall entry, starts that executable and opens fileName in
    /// it. mySapObject stays null when no entry or location is found, or when the start throws.
    /// </summary>
    public void GetSAP_API(string fileName, ref SAP2000v1.cSapModel mySapObject, ref SAP2000v1.cOAPI myOAPI, ref bool licError)
    {
      bool x64 = System.Environment.Is64BitOperatingSystem;
      using (RegistryKey k = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, x64 ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(MsUnistallKeyName))
      {
        
        Regex SAP2000V21NamePattern = new Regex(@"SAP2000 21", RegexOptions.IgnoreCase);

        string[] mySubKeyNames = k.GetSubKeyNames();

        string location = null;

        foreach (string name in mySubKeyNames)
        {
          using (RegistryKey subkey = k.OpenSubKey(name,false))
          {
            string subkeyDisplayName = (string)subkey.GetValue(DisplayValName, string.Empty);
            if (!string.IsNullOrEmpty(subkeyDisplayName) && SAP2000V21NamePattern.IsMatch(subkeyDisplayName))
            {
              // Unlike the lookup methods, this loop only stops at the match and does not check
              // for a 64-bit entry.
              location = (string)subkey.GetValue(InstallLocValName, string.Empty);
              break;
            }
          }
        }

        if (!string.IsNullOrEmpty(location))
        {
          Helper myHelper;
          myHelper = new Helper();
          // The file name is appended directly, so the stored install location must end with a
          // directory separator, e.g. "C:\P\SAP\" gives "C:\P\SAP\SAP2000.exe".
          myOAPI = myHelper.CreateObject(location + "SAP2000.exe");
          try
          {
            myOAPI.ApplicationStart(SAP2000v1.eUnits.N_m_C, false, fileName);
          }
          catch (Exception ex)
          {
            // The flag reports a failed start; myOAPI is already set, so the caller's cleanup
            // still exits the application.
            licError = true;
            return;
          }
          mySapObject = myOAPI.SapModel;
          // Present units are set to newton, metre and Celsius, matching the units used to start
          // the application, so imported values are in those units.
          mySapObject.SetPresentUnits(SAP2000v1.eUnits.N_m_C);
        }


      }
    }
    

    /// <summary>
    /// Builds the connection file name from the model file, extension, selected item and first
    /// beam, then runs the link events with CreateIOM as the model builder. The file name is
    /// returned even when running fails, because errors are only logged.
    /// </summary>
    private string StartIDEA_Connection(Action callback, int myDesignCode, bool updateAndAnalyse, 
        SyneLin.ConnectionHelper.CallerManager CallerManager)
    {
      string modelPath;
      string connectionFileName;
      string connectionFilePath;
      // CallerManager.SelectedItem and selBeams[0] must exist, otherwise this call throws before
      // the try block.
      PrideZa.BIMLink.IdeaLinkHelper.GetProjectDirectoryAndNames(sapModel.GetModelFilename(true), this.extension,
        CallerManager.SelectedItem.ToString(), this.selBeams[0], out modelPath, out connectionFilePath, out connectionFileName);
      try
      {
        // single connection solving
        var settings = new SyneLin.OpenModel.Connection.IdeaConImportSettings()
        {
          ConnectionFileName = connectionFileName,
        };

        // In the CreateIOM procedure type the wizard brand is set to "NOSHELL"; other procedure
        // types keep the default.
        if (CallerManager.TypeOfPrecedure == SyneLin.ConnectionHelper.TypeOfPrecedure.CreateIOM)
        {
          settings.UserWizardBrand = "NOSHELL";
        }
        // The run waits for the launched process to exit, and the design code cannot be changed in
        // the wizard because it is set from myDesignCode on the next line.
        settings.WaitForExit = true;
        settings.CanChangeDesignCodeInWizard = false;
        PrideZa.BIMLink.IdeaLinkHelper.SetSettingsByDesingCode(myDesignCode, settings);
        PrideZa.BIMLink.IdeaLinkHelper.RunIDEAEvents(CallerManager, settings, CreateIOM, connectionFilePath, modelPath, this.extension, true);
      }
      catch(Exception ex)
      {
        AddErrMessage(ex);
      }

      // StartFromPM passes null, so this only runs for callers that supply a callback.
      if (callback != null)
        callback();

      return connectionFileName;
    }
    
    /// <summary>
    /// Builds the open model from the stored sapModel and selection, writes it beside
    /// structuralSettings.FileName, and reports progress from 15 to 60. Each stage logs its own
    /// exception and the next stage still runs, so CreatedSuccessfully only reflects whether saving
    /// succeeded.
    /// </summary>
    public void CreateIOM(SyneLin.OpenModel.Message.IIOMSettings structuralSettings, SyneLin.OpenModel.Message.IDEAProgress progress)
    {
      // Without an importer nothing is built, yet success is reported.
      if (Importer == null)
      {
        structuralSettings.CreatedSuccessfully = true;
        return;
      }

      SyneLin.OpenModel.OpenModel openStructModel = null;
      SyneLin.OpenModel.Result.OpenModelResult openStructModelResult = null;
      SyneLin.OpenModel.Message.OpenMessages openMessages = new SyneLin.OpenModel.Message.OpenMessages();

      char[] charsToTrim = { ',', '.', ' ' };
      // Output folder and base name come from the file name the caller asked for; connection mode
      // replaces the name below.
      sourceProjectPath = Path.GetDirectoryName(structuralSettings.FileName);
      projectName = Path.GetFileNameWithoutExtension(structuralSettings.FileName).TrimEnd(charsToTrim);

      if (progress != null)
        progress.Report(new SyneLin.OpenModel.Message.IDEAProgressReport() { CurrentProgressAmount = 15 });
      
      try
      {
        ideaLogger.LogDebug("CreateIDEAOpenModel");
        // If this throws, openStructModel stays null and the later stages receive a null model.
        this.Importer.CreateIDEAOpenModel(structuralSettings, ref this.sapModel, ref openStructModel);
      }
      catch (Exception ex)
      {
        AddErrMessage(ex);
      }

      if (progress != null)
        progress.Report(new SyneLin.OpenModel.Message.IDEAProgressReport() { CurrentProgressAmount = 20 });

      
      if (progress != null)
        progress.Report(new SyneLin.OpenModel.Message.IDEAProgressReport() { CurrentProgressAmount = 30 });

      // Connection mode adds one connection point built from the stored nodes and beams.
      if (string.Equals(this.extension, "ideacon", StringComparison.OrdinalIgnoreCase))
      {
        
        try
        {
          ideaLogger.LogDebug("AddConnectionToOpenModel");
          SyneLin.OpenModel.Connection.ConnectionPoint connPoint = this.Importer.AddConnectionToOpenModel(ref this.sapModel, ref this.ISapPlugin, openStructModel, openMessages,
            this.selNodes, this.selBeams);
          // The new point id becomes the selected item, and the project name is derived from it,
          // e.g. id 7 gives "conn-7" and FileName becomes "<folder>\conn-7.ideaCon".
          Importer.CallerManager.SelectedItem = connPoint.Id;

          this.projectName = Path.GetFileNameWithoutExtension("conn-" +
            Importer.CallerManager.SelectedItem.ToString()).TrimEnd(charsToTrim);
          structuralSettings.FileName = this.sourceProjectPath + "\\" + this.projectName + ".ideaCon";
        }
        catch (Exception ex)
        {
          AddErrMessage(ex);
        }
      }
      
      // Member mode adds a member from the stored beams only; extensions other than the two known
      // ones add neither.
      if (string.Equals(this.extension, "ideasmem", StringComparison.OrdinalIgnoreCase))
      {
        try
        {
          ideaLogger.LogDebug("AddSMemberToOpenModel");
          this.Importer.AddSMemberToOpenModel(ref this.sapModel, ref this.ISapPlugin, openStructModel, openMessages, this.selBeams);
        }
        catch (Exception ex)
        {
          AddErrMessage(ex);
        }
      }
      
      if (progress != null)
        progress.Report(new SyneLin.OpenModel.Message.IDEAProgressReport() { CurrentProgressAmount = 40 });

      try
      {
        ideaLogger.LogDebug("GetLoadCases");
        this.Importer.GetLoadCases(ref this.sapModel, openStructModel);
      }
      catch (Exception ex)
      {
        AddErrMessage(ex);
      }

      if (progress != null)
        progress.Report(new SyneLin.OpenModel.Message.IDEAProgressReport() { CurrentProgressAmount = 45 });
      
      try
      {
        ideaLogger.LogDebug("GetCombination");
        this.Importer.GetCombination(ref this.sapModel, openStructModel);
      }
      catch (Exception ex)
      {
        AddErrMessage(ex);
      }

      if (progress != null)
        progress.Report(new SyneLin.OpenModel.Message.IDEAProgressReport() { CurrentProgressAmount = 50 });

      try
      {
        ideaLogger.LogDebug("CreateIDEAOpenModelResults");
        this.Importer.CreateIDEAOpenModelResults(ref this.sapModel, openStructModel, ref openStructModelResult);
      }
      catch (Exception ex)
      {
        AddErrMessage(ex);
      }
      
      if (progress != null)
        progress.Report(new SyneLin.OpenModel.Message.IDEAProgressReport() { CurrentProgressAmount = 55 });

      // The XML file shares the project name, e.g. "<folder>\conn-7.xml", with results and
      // messages beside it under the suffixes "R" and "E".
      string newFilename = this.sourceProjectPath + "\\" + this.projectName + ".xml";
      bool retValue = false;
      try
      {
        ideaLogger.LogDebug("SaveToFiles");
        retValue = this.SaveToFiles(openStructModel, openStructModelResult, openMessages, newFilename);
      }
      catch (Exception ex)
      {
        AddErrMessage(ex);
      }

      if (progress != null)
        progress.Report(new SyneLin.OpenModel.Message.IDEAProgressReport() { CurrentProgressAmount = 60 });

      structuralSettings.CreatedSuccessfully = retValue;
    }

    /// <summary>
    /// Maps the numeric design code through the country code enumeration to a new-project index: CZ
    /// 0, UK 1, US 2, IT 3, SK 4, PL 5; e.g. a US code gives 2, and any other value falls back to
    /// 0.
    /// </summary>
    public static PrideZa.ConProjectManager.ProjectSelection CreateProject(int designCode, PrideZa.ConProjectManager.SelectionDescriptorSerializable selectionDesc,
        string projectName)
    {
      int dsgCodeNewProject = 0;
      switch ((SyneLin.OpenModel.CountryCode)(designCode))
      {
        case SyneLin.OpenModel.CountryCode.CZ:
          dsgCodeNewProject = 0;
          break;
        case SyneLin.OpenModel.CountryCode.UK:
          dsgCodeNewProject = 1;
          break;
        case SyneLin.OpenModel.CountryCode.US:
          dsgCodeNewProject = 2;
          break;
        case SyneLin.OpenModel.CountryCode.IT:
          dsgCodeNewProject = 3;
          break;
        case SyneLin.OpenModel.CountryCode.SK:
          dsgCodeNewProject = 4;
          break;
        case SyneLin.OpenModel.CountryCode.PL:
          dsgCodeNewProject = 5;
          break;
        default:
          break;
      }

      PrideZa.ConProjectManager.ProjectSelection newProjectSelection = new PrideZa.ConProjectManager.ProjectSelection()
      {
        DesignCode = dsgCodeNewProject,
        SelectionDescriptorSerializable = selectionDesc,
        Description = projectName
      };

      return newProjectSelection;
    }

    /// <summary>
    /// Only logs the exception; callers continue, so failures show up in the log and not to the
    /// user.
    /// </summary>
    private static void AddErrMessage(Exception ex)
    {
      ideaLogger.LogError("Error", ex);
    }

    #endregion IProjectManagerSAP2000v20 Members


    /// <summary>
    /// Metoda pro ulozeni do souboru
    /// </summary>
    /// <param name="saveFileDialog">Cesta k souboru</param>
    /// <returns>True pokud se podari ulozit</returns>
    protected bool SaveToFiles(SyneLin.OpenModel.OpenModel openStructModel, SyneLin.OpenModel.Result.OpenModelResult openStructModelR,  SyneLin.OpenModel.Message.OpenMessages openMessages, string saveFileDialog)
    {
      try
      {
        System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(SyneLin.OpenModel.OpenModel));
        // FileMode.Create overwrites an existing file at the same path.
        using (System.IO.Stream stream = new System.IO.FileStream(saveFileDialog, System.IO.FileMode.Create))
        {
          // Output is UTF-16 encoded and indented.
          System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(stream, Encoding.Unicode);
          writer.Formatting = System.Xml.Formatting.Indented;

          ser.Serialize(writer, openStructModel);
          writer.Close();
          stream.Close();
        }

        // Results are written only when present, to the same path with "R" appended, e.g. "a.xml"
        // becomes "a.xmlR".
        if (openStructModelR != null)
        {
          System.Xml.Serialization.XmlSerializer serR = new System.Xml.Serialization.XmlSerializer(typeof(SyneLin.OpenModel.Result.OpenModelResult));
          using (System.IO.FileStream fileOutR = new System.IO.FileStream((saveFileDialog + "R"), System.IO.FileMode.Create))
          {
            System.Xml.XmlTextWriter writerR = new System.Xml.XmlTextWriter(fileOutR, Encoding.Unicode);
            writerR.Formatting = System.Xml.Formatting.Indented;
            serR.Serialize(writerR, openStructModelR);
            writerR.Close();
            fileOutR.Close();
          }
        }
        
        // Messages go to the path with "E" appended, e.g. "a.xmlE".
        if (openMessages != null)
        {
          System.Xml.Serialization.XmlSerializer serE = new System.Xml.Serialization.XmlSerializer(typeof(SyneLin.OpenModel.Message.OpenMessages));
          using (System.IO.FileStream fileErrOut = new System.IO.FileStream((saveFileDialog + "E"), System.IO.FileMode.Create))
          {
            System.Xml.XmlTextWriter writerErr = new System.Xml.XmlTextWriter(fileErrOut, Encoding.Unicode);
            writerErr.Formatting = System.Xml.Formatting.Indented;
            serE.Serialize(writerErr, openMessages);
            writerErr.Close();
            fileErrOut.Close();
          }
        }
        return true;
      }
      catch (Exception)
      {
        // Any exception from serialising or file access turns into false.
        return false;
      }
    }

    /// <summary>
    /// A WPF application whose explicit shutdown mode means closing its windows does not end it; it
    /// ends only when Shutdown is called.
    /// </summary>
    public class TalvoRix : System.Windows.Application
    {
      public TalvoRix()
        : base()
      {
        ShutdownMode = ShutdownMode.OnExplicitShutdown;
      }
    }
  }
}
