/*
 * Keeps the modeller's plug-ins in step with the loaded project and runs the batch commands that
 * calculate, report, export and then close the main window. OnDataChanged builds and registers the
 * DRD plug-in and the report plug-in when data arrives, and tears them down when the data becomes
 * null. OnCustomCommand picks a branch from CurrentCommand. Most branches chain callbacks from
 * MainDataProviderDAL (calculate, fetch data, save, export), copy or write files into the output
 * folder, and close the window from the last callback. The new-project flag set in OnAction is
 * read by the next OnDataChanged, and the DRD enable flag arrives through a MainPlugIn event.
 */
namespace DRDModeler
{
    using SyneLin.Common;
    using SyneLin.Common.PlugIn;
    using SyneLin.WsBase.ReportPlugIn;
    using SyneLin.WsLib;
    using Prism.Events;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;
    using Unity;
    using DRDModeler.DRDPlugIn;
    using DRDModeler.PlugIn;
    using Path = System.IO.Path;
    using DRDModeler.Data;

    /// <summary>
    /// povinný objekt, který zajišťuje existenci všech plugInů jako jeden plugIn ve
    /// FormularEditoru
    /// </summary>
    public class MainController :
        DataControllerAndPlugIn<MainDataContract, MainPlugIn>
    {
        #region field - plugIns

        /// <summary>
        /// plugIn drd
        /// </summary>
        private IPlugIn myDRDesignPlugIn = null;

        #endregion field - plugIns

        #region field

        /// <summary>
        /// priznak noveho projektu
        /// </summary>
        private bool bIsNewProject;

        /// <summary>
        /// povoleni gcss nabidky
        /// </summary>
        private bool bGcssEneble = false;

        /// <summary>
        /// Name of menu action startin calculation and protocol generation.
        /// </summary>
        public const string GenerateCalculationProtocol = "calculation";

        /// <summary>
        /// Name of menu action startin calculation and protocol generation.
        /// </summary>
        public const string GenerateEasyCalculationProtocol = "calculationEasy";

        /// <summary>
        /// Name of menu action starting generation of detailed protocol.
        /// </summary>
        public const string GetDetailedProtocol = "getProtocolDetailed";

        /// <summary>
        /// Name of menu action starting recalculation and saving of the project.
        /// </summary>
        public const string RecalculateProject = "recalculate";

        /// <summary>
        /// Name of menu action writing the input project.
        /// </summary>
        public const string InputProjectTest = "inputProjectTest";

        /// <summary>
        /// Name of menu action applying Json parameters.
        /// </summary>
        public const string ApplyJsonParams = "applyJsonParams";

        #endregion field

        #region constructor

        /// <summary>
        /// Construct myController.
        /// </summary>
        /// <param name="container">The unity container which is injected into the application</param>
        /// <param name="model">The data model containing all the data.</param>
        public MainController(
            IUnityContainer container,
            IDalModel<MainDataContract> model)
            : base(container, model)
        {
        }

        #endregion constructor

        #region property

        /// <summary>
        /// Reference to Ribbon model plugIn instance, referenced from the original
        /// element in the SyneLinRibbonModel - is accesible from all the controller ie.
        /// is shared
        /// </summary>
        public IReportPlugIn ReportPlugIn { get; private set; }

        /// <summary>
        /// Gets the dRDesign plugIn - povinný plugIn.
        /// </summary>
        public IPlugIn DRDesignPlugIn
        {
            // Depends on two pieces of state. myDRDesignPlugIn is created in OnDataChanged.
            // bGcssEneble is set only by SetDRDItemEnable, which handles the plug-in's
            // EnableDRDItem event.
            get
            {
                /// pokud není licence gcss je tato vlastnost IPlugIn v hodnotě null
                if (!bGcssEneble)
                {
                    return null;
                }

                // Can still be null when the flag is on but no data has been loaded yet, or after
                // the data was cleared.
                return myDRDesignPlugIn;
            }
        }

        #endregion property

        #region method

        /// <summary>
        /// A non-null value sets up the plug-ins for a loaded project. A null value releases them
        /// in reverse order.
        /// </summary>
        protected override void OnDataChanged(MainDataContract data)
        {
            if (data != null)
            {
                // Freshly loaded data starts at its first item and the flag is cleared. Any later
                // change of the same data goes through UpdateData instead.
                if (IsNewData)
                {
                    data.ActiveItemIndex = 0;
                    IsNewData = false;
                }
                else
                {
                    data.UpdateData();
                }

                // The base runs before the plug-ins are wired, so MyPlugin already exists when its
                // events are subscribed below.
                base.OnDataChanged(data);

                // A fresh DRD plug-in is resolved from the container for each data load and
                // registered with PlugInAdmin before MyPlugin gets a reference to it.
                DRDPlugIn.DRDPlugIn drdPlugIn = myContainer.Resolve<DRDPlugIn.DRDPlugIn>();
                this.myDRDesignPlugIn = drdPlugIn;
                PlugInAdmin.AddPlugIn(myDRDesignPlugIn);
                // The handler for this event stores the flag that decides whether DRDesignPlugIn
                // returns the plug-in or null.
                MyPlugin.EnableDRDItem += SetDRDItemEnable;
                MyPlugin.DRDesignPlugIn = this.myDRDesignPlugIn;
                MyPlugin.OnChangedData += MainPlugIn_OnChangedData;
                // The flag captured by OnAction is handed over once and then cleared, so only the
                // first data load after that command counts as a new project.
                MyPlugin.IsNewProject = bIsNewProject;
                bIsNewProject = false;

                ReportPlugIn = ReportPlugInHelper.Create(myContainer);

                object featureValue;
                CI.Common.DE.Instance.Data.TryGetValue(874, out featureValue);
                // Licensed only when the project is not a demo and the value stored under key 874
                // is absent or converts to false. For example, a non-demo project with the value
                // true is not licensed.
                ReportPlugIn.IsLicensed = !data.IsDemo && (featureValue == null || !Convert.ToBoolean(featureValue));
                ReportPlugIn.IsDemo = data.IsDemo;

                PlugInAdmin.AddPlugIn((IPlugIn)ReportPlugIn);

                IReportPlugIn reportPlugIn = ReportPlugIn;
                // MyPlugin is the only report provider. The calculation branches of
                // OnCustomCommand reuse this same list for their report editors.
                List<IReportProvider> reportProviders = new List<IReportProvider>();
                reportProviders.Add(MyPlugin);
                reportPlugIn.ReportProviders = reportProviders;

                // Sets the report plug-in's enabled state from the current item count before any
                // MainPlugIn change event arrives.
                ReportPlugInEnable();
                NotifyPropertyChanged("");
                // Puts the project directory into the application container as a string instance.
                App.UnityContainer.RegisterInstance<string>("", ProjectDirectory);
                return;
            }

            // Teardown begins with the report plug-in. It is removed from PlugInAdmin before it is
            // disposed, and the property is cleared.
            if (ReportPlugIn != null)
            {
                PlugInAdmin.RemovePlugIn((IPlugIn)ReportPlugIn);
                ((IPlugIn)ReportPlugIn).Dispose();
                ReportPlugIn = null;
                NotifyPropertyChanged("");
            }

            if (myDRDesignPlugIn != null)
            {
                PlugInAdmin.RemovePlugIn(myDRDesignPlugIn);
            }

            // MyPlugin's reference to the DRD plug-in and both event handlers are removed before
            // that plug-in is disposed below, so MyPlugin no longer points to a disposed object.
            if (MyPlugin != null)
            {
                MyPlugin.DRDesignPlugIn = null;
                MyPlugin.EnableDRDItem -= SetDRDItemEnable;
                MyPlugin.OnChangedData -= MainPlugIn_OnChangedData;
            }

            if (myDRDesignPlugIn != null)
            {
                myDRDesignPlugIn.Dispose();
                myDRDesignPlugIn = null;
            }

            // The project is marked closed before the base handles the null data.
            IsProjectOpened = false;
            base.OnDataChanged(data);
        }

        /// <summary>
        ///  Zajišťuje zpracování povelů pro sjednocené zpracování povelů z Menu, Toolbar,
        ///  klávesových kombinací.
        ///  Obsah je závislý na konkrétní aplikaci.
        ///  Volá se z vlastního příkazu OnActionCommand objektu ApplicationCommands.
        ///  Metoda se stává abstraktní metodou vyžadující doimplementaci v derivované třídě
        /// </summary>
        /// <param name="command">The command to execute.</param>
        public override void OnAction(String command)
        {
            /// povel na zalozeni noveho projektu
            bIsNewProject = (command == "");

            // One command name is not passed to the base. Instead an ApplicationEventArgs is
            // published on the Prism event aggregator. The same comparison also sets bIsNewProject
            // above.
            if (command == "")
            {
                myContainer.Resolve<IEventAggregator>().Publish(new ApplicationEventArgs());
            }
            else
            {
                // Every other command goes through the base first. The report plug-in is refreshed
                // afterwards only for the names tested below, and only when it is also an IPlugIn.
                base.OnAction(command);

                if (command == "" || command == "")
                {
                    if (ReportPlugIn != null)
                    {
                        if (ReportPlugIn is IPlugIn)
                        {
                            (ReportPlugIn as IPlugIn).Refresh();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check the version of the Modeller data - whether it is compatible with the
        /// current code or whether conversion is needed.
        /// </summary>
        /// <param name="modellerData">The MainDataContract object.</param>
        protected override void CheckModellerDataVersion(MainDataContract modellerData)
        {
            // Data of version 36 or lower is accepted as it is. Version 37 or higher throws. The
            // message shows the data's AppVersion, or the unknown-version resource when that is
            // null, next to the executing assembly's version.
            if (modellerData.Version > 36)
            {
                string appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                string dataVersion = modellerData.AppVersion == null ? Properties.Resources.UnknownVersion : modellerData.AppVersion;
                throw new Exception(string.Format(Properties.Resources.UnsupportedDataVersion, dataVersion, appVersion));
            }
        }

        /// <summary>
        /// OnCustomCommand override
        /// </summary>
        protected override void OnCustomCommand()
        {
            // Each branch ends by closing the main window, either straight away or from its last
            // callback. Closes from callbacks go through Dispatcher.BeginInvoke, so the window is
            // closed on the UI thread.
            string command = CurrentCommand;
            if (command == GenerateCalculationProtocol)
            {
                // The project name without its extension is the base for every output file this
                // branch writes.
                string projectName = Path.GetFileNameWithoutExtension(ProjectFileName);
                MainDataProviderDAL conDataProvider = myDalModel.DataProvider as MainDataProviderDAL;
                // SetCulture is called again inside each callback, so code run there uses the same
                // culture wherever the callback is invoked.
                SetCulture();
                conDataProvider.CalculateAll(calculationRes =>
                {
                    SetCulture();
                    // A null calculation result ends the command and closes the window.
                    if (calculationRes == null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            Application.Current.MainWindow.Close();
                        }));
                        return;
                    }

                    // Output goes to OutputDirectory when it is set. Otherwise it goes to the
                    // folder of the project file.
                    string outDir = string.IsNullOrEmpty(OutputDirectory) ? Path.GetDirectoryName(ProjectFileName) : OutputDirectory;
                    foreach (LoadCaseResult loadCaseResult in calculationRes.LoadCaseResults)
                    {
                        // Only result files that exist are copied. Each target name is formatted
                        // from the project name, the load case id and the member id, and an
                        // existing target is overwritten.
                        if (File.Exists(loadCaseResult.ResultFile))
                        {
                            string targetFile = Path.Combine(outDir, string.Format("", projectName, loadCaseResult.LoadCaseId, loadCaseResult.MemberId));
                            File.Copy(loadCaseResult.ResultFile, targetFile, true);
                        }
                    }

                    // The report editor gets the same providers and the same licence rule as the
                    // report plug-in built in OnDataChanged, and produces a detailed report.
                    ReportEditorVM reportEditorVM = new ReportEditorVM(myContainer, null);
                    reportEditorVM.ReportProviders = ReportPlugIn.ReportProviders;
                    object featureValue;
                    CI.Common.DE.Instance.Data.TryGetValue(874, out featureValue);
                    reportEditorVM.IsLicensed = !conDataProvider.Data.IsDemo && (featureValue == null || !Convert.ToBoolean(featureValue));
                    reportEditorVM.IsDemo = conDataProvider.Data.IsDemo;
                    reportEditorVM.ReportType = TypeReport.Detailed;

                    CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
                    // The continuation is attached before Start is called. GenerateReport returns
                    // the task unstarted here, and Start would throw on a task that had already
                    // started.
                    Task<DocumentIdentifierData> taskReport = reportEditorVM.GenerateReport(cancelTokenSource.Token);
                    taskReport.ContinueWith(taskRes =>
                    {
                        SetCulture();
                        // IsCompleted is also true for a faulted task, so the Exception check
                        // keeps Result from being read on a failed task and rethrowing.
                        if (taskRes.IsCompleted && taskRes.Exception == null && taskRes.Result != null)
                        {
                            try
                            {
                                // The protocol file is looked up in the folder of the generated
                                // report and copied into the output folder under a name built from
                                // the project name.
                                string protocolFile = Path.Combine(Path.GetDirectoryName(taskRes.Result.FileName), "");
                                if (File.Exists(protocolFile))
                                {
                                    string targetFile = Path.Combine(outDir, string.Format("", projectName));
                                    File.Copy(protocolFile, targetFile, true);
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("", ex.Message);
                            }
                        }
                        else
                        {
                            Console.WriteLine("");
                        }

                        // The task and its token source are disposed before the window closes,
                        // whether or not the report succeeded.
                        taskRes.Dispose();
                        cancelTokenSource.Dispose();
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            Application.Current.MainWindow.Close();
                        }));
                    });
                    taskReport.Start();
                });
            }
            else if (command == GenerateEasyCalculationProtocol)
            {
                // Calculates and copies the load-case results in the same way as the detailed
                // branch. It then writes the easy report instead of generating one through
                // ReportEditorVM.
                string projectName = Path.GetFileNameWithoutExtension(ProjectFileName);
                MainDataProviderDAL conDataProvider = myDalModel.DataProvider as MainDataProviderDAL;
                SetCulture();
                conDataProvider.CalculateAll(calculationRes =>
                {
                    SetCulture();
                    if (calculationRes == null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            Application.Current.MainWindow.Close();
                        }));
                        return;
                    }

                    string outDir = string.IsNullOrEmpty(OutputDirectory) ? Path.GetDirectoryName(ProjectFileName) : OutputDirectory;
                    foreach (LoadCaseResult loadCaseResult in calculationRes.LoadCaseResults)
                    {
                        if (File.Exists(loadCaseResult.ResultFile))
                        {
                            string targetFile = Path.Combine(outDir, string.Format("", projectName, loadCaseResult.LoadCaseId, loadCaseResult.MemberId));
                            File.Copy(loadCaseResult.ResultFile, targetFile, true);
                        }
                    }

                    // OnEasyReportGenerated writes the returned text next to the project file, not
                    // into outDir, and closes the window itself.
                    conDataProvider.GetEasyReportData(modelData =>
                    {
                        OnEasyReportGenerated(modelData, null);
                    });
                });
            }
            else if (command == GetDetailedProtocol)
            {
                // Runs no calculation. A detailed report is generated from the data already
                // loaded, with the same licence rule as the other branches.
                MainDataProviderDAL conDataProvider = myDalModel.DataProvider as MainDataProviderDAL;
                SetCulture();

                ReportEditorVM reportEditorVM = new ReportEditorVM(myContainer, null);
                reportEditorVM.ReportProviders = ReportPlugIn.ReportProviders;
                object featureValue;
                CI.Common.DE.Instance.Data.TryGetValue(874, out featureValue);
                reportEditorVM.IsLicensed = !conDataProvider.Data.IsDemo && (featureValue == null || !Convert.ToBoolean(featureValue));
                reportEditorVM.IsDemo = conDataProvider.Data.IsDemo;
                reportEditorVM.ReportType = TypeReport.Detailed;

                CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
                Task<DocumentIdentifierData> taskReport = reportEditorVM.GenerateReport(cancelTokenSource.Token);
                taskReport.ContinueWith(taskRes =>
                {
                    SetCulture();
                    if (taskRes.IsCompleted && taskRes.Exception == null && taskRes.Result != null)
                    {
                        try
                        {
                            string reportDir = Path.GetDirectoryName(taskRes.Result.FileName);
                            // The protocol is exported only when the expected file exists in the
                            // report folder. The export name is the project file path with its
                            // extension changed.
                            if (File.Exists(Path.Combine(reportDir, "")))
                            {
                                string protocolName = Path.ChangeExtension(ProjectFileName, "");
                                ReportExporter.Instance.ExportProtocol(reportDir, protocolName, "", false);
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("", ex.Message);
                        }
                    }
                    else
                    {
                        Console.WriteLine("");
                    }

                    taskRes.Dispose();
                    cancelTokenSource.Dispose();
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        Application.Current.MainWindow.Close();
                    }));
                });
                taskReport.Start();
            }
            else if (command == InputProjectTest)
            {
                // Writes the loaded data contract to a file in the output folder, then closes the
                // window directly, on the calling thread.
                MainDataProviderDAL conDataProvider = myDalModel.DataProvider as MainDataProviderDAL;
                string outDir = string.IsNullOrEmpty(OutputDirectory) ? Path.GetDirectoryName(ProjectFileName) : OutputDirectory;
                string projectName = Path.GetFileNameWithoutExtension(ProjectFileName);

                // FileMode.CreateNew throws an IOException if the target file already exists, so
                // an earlier output has to be removed before this command runs again.
                FileStream inputStream = File.Open(Path.Combine(outDir, projectName + ""), FileMode.CreateNew, FileAccess.Write);

                try
                {
                    DataSerializer.Serialize(inputStream, conDataProvider.Data);
                    inputStream.Flush();
                }
                finally
                {
                    if (inputStream != null)
                    {
                        inputStream.Dispose();
                    }
                }

                Application.Current.MainWindow.Close();
            }
            else if (command == RecalculateProject)
            {
                // The steps run as a chain of callbacks: calculate, fetch the model data, save the
                // project in place, write the result data, close.
                string projectName = Path.GetFileNameWithoutExtension(ProjectFileName);
                MainDataProviderDAL conDataProvider = myDalModel.DataProvider as MainDataProviderDAL;
                SetCulture();
                conDataProvider.CalculateAll(calculationRes =>
                {
                    SetCulture();
                    if (calculationRes == null)
                    {
                        // A failed calculation still closes the window.
                        Application.Current.MainWindow.Close();
                        return;
                    }

                    string outDir = string.IsNullOrEmpty(OutputDirectory) ? Path.GetDirectoryName(ProjectFileName) : OutputDirectory;
                    conDataProvider.GetModelData(modelData =>
                    {
                        // The project is saved to its own file. The result data is written only if
                        // the save reports success, but the window closes in both cases.
                        SaveProject(Model.Data, ProjectFileName, false, saveRes =>
                        {
                            if (saveRes)
                            {
                                // resultFile is already a full path under outDir. WriteResultData
                                // combines it with the project folder, and Path.Combine returns a
                                // rooted second argument unchanged, so outDir is kept when it is
                                // absolute.
                                string resultFile = Path.Combine(outDir, projectName + "");
                                WriteResultData(modelData, resultFile);
                            }

                            Application.Current.MainWindow.Close();
                        });
                    });
                });
            }
            else if (command == ApplyJsonParams)
            {
                // The parameter file is taken from the process command line, not from the project.
                string[] commandLineArgs = Environment.GetCommandLineArgs();
                string jsonParamsArg = Array.Find(commandLineArgs, s => s.StartsWith("", StringComparison.InvariantCultureIgnoreCase));
                string outDir = string.IsNullOrEmpty(OutputDirectory) ? Path.GetDirectoryName(ProjectFileName) : OutputDirectory;

                if (string.IsNullOrEmpty(jsonParamsArg))
                {
                    // With no matching argument, the log is written to outDir under a name built
                    // only from the fixed suffix, and the window is closed.
                    ApplyJsonParamsLog("", outDir, "", true);
                    return;
                }

                MainDataProviderDAL conDataProvider = myDalModel.DataProvider as MainDataProviderDAL;
                // Drops the first ten characters of the matched argument and keeps the rest as the
                // file path. An argument shorter than ten characters makes Substring throw.
                string jsonParamsFile = jsonParamsArg.Substring(10, jsonParamsArg.Length - 10);

                if (!File.Exists(jsonParamsFile))
                {
                    ApplyJsonParamsLog("", outDir, "", true);
                    return;
                }

                // The parameter file's name without its extension names the log, the exported
                // results and the saved project for the rest of this branch.
                string templateNameWithoutExtension = Path.GetFileNameWithoutExtension(jsonParamsFile);
                // In the callback, a null message and a non-matching message are both logged
                // without closing. The remaining case fetches the DRD data, which GetInputData
                // then copies into the model.
                conDataProvider.ApplyJsonParameters(jsonParamsFile, message =>
                {
                    if (message == null)
                    {
                        ApplyJsonParamsLog("", outDir, templateNameWithoutExtension, false);
                    }
                    else if (message != "")
                    {
                        ApplyJsonParamsLog(message, outDir, templateNameWithoutExtension, false);
                    }
                    else
                    {
                        conDataProvider.GetDRDData(GetInputData);
                    }
                });

                SetCulture();
                // CalculateAll is called as soon as ApplyJsonParameters returns, not from inside
                // its callback.
                conDataProvider.CalculateAll(calculationRes =>
                {
                    SetCulture();
                    if (calculationRes == null)
                    {
                        // A failed calculation appends to the log and closes the window. Export
                        // and save are skipped.
                        ApplyJsonParamsLog("", outDir, templateNameWithoutExtension, true);
                        return;
                    }

                    // Results are exported to outDir under the template name. Messages from the
                    // export callback are appended to the log without closing the window.
                    conDataProvider.ExportResults(Path.Combine(outDir, templateNameWithoutExtension + ""), message =>
                    {
                        if (message == null)
                        {
                            ApplyJsonParamsLog("", outDir, templateNameWithoutExtension, false);
                        }
                        else if (message != "")
                        {
                            ApplyJsonParamsLog(message, outDir, templateNameWithoutExtension, false);
                        }
                    });

                    // Saving is optional. It happens only when a matching command-line argument
                    // exists and its text after the first ten characters matches the expected
                    // value, compared case-insensitively.
                    string saveArg = Array.Find(commandLineArgs, s => s.StartsWith("", StringComparison.InvariantCultureIgnoreCase));
                    if (!string.IsNullOrEmpty(saveArg))
                    {
                        if (string.Equals(saveArg.Substring(10, saveArg.Length - 10), "", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // SaveResults is switched on for the first item before the save, so
                            // the saved copy keeps the results. An empty Items collection gives a
                            // default pair whose Value is null, and that step is skipped.
                            KeyValuePair<int, MainData> mainData = Model.Data.Items.FirstOrDefault();
                            if (mainData.Value != null)
                            {
                                mainData.Value.CalculationSetup.SaveResults = true;
                            }
                            SaveProject(Model.Data, Path.Combine(outDir, templateNameWithoutExtension + ""), false, null);
                        }
                    }

                    // The close is queued after the export and save calls return, whether or not
                    // their callbacks have run by then.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        Application.Current.MainWindow.Close();
                    }));
                });
            }
            else
            {
                // Any unrecognised command is written to the console and the window is closed
                // directly.
                Console.WriteLine("", CurrentCommand);
                Application.Current.MainWindow.Close();
            }

            // Runs as soon as the chosen branch returns, which may be before that branch's
            // callbacks have finished.
            base.OnCustomCommand();
        }

        /// <summary>
        /// Builds the log path from outDir, the file name and a fixed suffix. Each call appends one
        /// line, so several messages collect in one file. For example, a file holding A followed by
        /// message B becomes A, a newline, then B.
        /// </summary>
        private void ApplyJsonParamsLog(string message, string outDir, string filename, bool close = true)
        {
            string fileProtocol = Path.Combine(outDir, filename + "");
            if (File.Exists(fileProtocol))
            {
                // The whole file is read and rewritten on every call instead of being opened for
                // appending.
                string readText = File.ReadAllText(fileProtocol);
                readText = readText + Environment.NewLine + message;
                File.WriteAllText(fileProtocol, readText);
            }
            else
            {
                File.WriteAllText(fileProtocol, message);
            }

            // Callers pass false for messages that are not final, so the window stays open until a
            // later step closes it.
            if (close)
            {
                /// close app
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate ()
                {
                    Application.Current.MainWindow.Close();
                }));
            }
        }

        protected void OnJsonGenerated(string result)
        {
            // When OutputDirectory is set, that value itself is used as the full file path.
            // Otherwise the project file name with a changed extension is used, inside the project
            // folder.
            string strPath = string.IsNullOrEmpty(OutputDirectory) ? Path.Combine(Path.GetDirectoryName(ProjectFileName), Path.ChangeExtension(Path.GetFileName(ProjectFileName), "")) : OutputDirectory;

            Console.WriteLine("", strPath);

            // The text is written as UTF-8, replacing any existing file, and then the window is
            // closed directly.
            File.WriteAllText(strPath, result, Encoding.UTF8);

            Application.Current.MainWindow.Close();
        }

        /// <summary>
        /// Without a file name, the project file name with a changed extension is used. The file
        /// always goes into the project folder unless filename is itself a rooted path.
        /// </summary>
        protected void OnEasyReportGenerated(string result, string filename = null)
        {
            try
            {
                if (string.IsNullOrEmpty(filename))
                {
                    filename = Path.ChangeExtension(Path.GetFileName(ProjectFileName), "");
                }

                string pathToOutputFile = Path.Combine(Path.GetDirectoryName(ProjectFileName), filename);

                Console.WriteLine("", pathToOutputFile);

                File.WriteAllText(pathToOutputFile, result, Encoding.UTF8);
            }
            finally
            {
                // The window closes in the finally block, so it closes even when writing fails.
                // The exception still propagates to the caller.
                Application.Current.MainWindow.Close();
            }
        }

        /// <summary>
        /// Builds its default file name and path the same way as OnEasyReportGenerated, but leaves
        /// the window open so the caller decides when to close it.
        /// </summary>
        protected void WriteResultData(string result, string filename = null)
        {
            if (string.IsNullOrEmpty(filename))
            {
                filename = Path.ChangeExtension(Path.GetFileName(ProjectFileName), "");
            }

            string pathToOutputFile = Path.Combine(Path.GetDirectoryName(ProjectFileName), filename);

            Console.WriteLine("", pathToOutputFile);

            File.WriteAllText(pathToOutputFile, result, Encoding.UTF8);
        }

        /// <summary>
        /// Stores the flag that gates DRDesignPlugIn and raises a property-change notification so
        /// that bindings read the getter again.
        /// </summary>
        private void SetDRDItemEnable(bool b)
        {
            bGcssEneble = b;
            NotifyPropertyChanged("");
        }

        /// <summary>
        /// The report plug-in is enabled only when data is loaded and has at least one item. For
        /// example, zero items disables it. Without a report plug-in nothing changes.
        /// </summary>
        private void ReportPlugInEnable()
        {
            if (ReportPlugIn != null)
            {
                if (HasData)
                {
                    MainDataContract data = Model.Data;
                    ReportPlugIn.IsEnabled = data.Items.Count > 0;
                }
                else
                {
                    ReportPlugIn.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Recomputes the report enable state on every change MainPlugIn reports, whatever the kind
        /// of change.
        /// </summary>
        private void MainPlugIn_OnChangedData(IPlugIn sender, TypeChanged typeChange)
        {
            ReportPlugInEnable();
        }

        /// <summary>
        /// A null contract is ignored. Forces, profiles, parameters, welds, cuts and drilles go to
        /// the first item. Materials, bolts, settings, the first library and the project info go to
        /// the data as a whole. With no items, kvp.Value is null and the first assignment throws.
        /// </summary>
        private void GetInputData(DRDDataContract dataContract)
        {
            if (dataContract != null)
            {
                KeyValuePair<int, MainData> kvp = Model.Data.Items.FirstOrDefault();

                kvp.Value.ForcesInfo = dataContract.ForcesInfo;
                kvp.Value.Profiles = dataContract.Profiles;
                kvp.Value.Parameters = dataContract.Parameters;
                kvp.Value.Welds = dataContract.Welds;
                kvp.Value.Cuts = dataContract.Cuts;
                kvp.Value.Drilles = dataContract.Drilles;
                Model.Data.Materials = dataContract.Materials;
                Model.Data.Bolts = dataContract.Bolts;
                Model.Data.Settings = dataContract.Settings;
                Model.Data.Library = dataContract.Libraries.Items.FirstOrDefault();
                Model.Data.ProjectInfo = dataContract.ProjectInfo;
            }
        }
    }
    #endregion method
}
