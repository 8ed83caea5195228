/*
 * Runs a wizard that creates a new connection from a template project. The constructor first picks
 * a design code from the command line, stored wizard settings, country version checks and the
 * current project. It then builds a tree of topology classes, topologies and projects from the
 * Wizard folder next to the assembly. Choosing an item at any level moves the selection down the
 * tree, and each lower level tries to keep an item with the same thumbnail. The apply command
 * extracts the chosen template, deserializes it, may convert it from EN, rounds some parameters
 * and records it as a new connection. The finishing callback runs only after the connection data
 * is saved.
 */
using CI.Common;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.Data;
using ConModeler.DataProviderService;
using ConModeler.Main.Framework;
using ConModeler.PlugIn.Service;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Model;
using SyneLin.Controls;
using SyneLin.MPRL;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using SyneLin.WsCommon;
using PrideZa.Diagnostics;
using Unity;

namespace ConModeler.PlugIn.NewConItemWizard
{
    /// <summary>
    /// View model for the wizard view; its setters raise OnPropertyChanged for every property that
    /// depends on them, so ShowSubcode and ShowWeldGrade refresh without being set directly.
    /// </summary>
    public class NewConnItemWizardVM : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// DesignCodeCollection returns this set when neither country version check matches; each
        /// code is paired with a short string.
        /// </summary>
        static Dictionary<CodeType, string> designCodeCollection = new Dictionary<CodeType, string>() {
            { CodeType.eurocode3, "EN" },
            { CodeType.AISC360_05, "AISC" },
            { CodeType.CSA_S16_09, "CSA" },
            { CodeType.AS4100_1998, "AS" },
            { CodeType.SNiPII_23_81_1998, "RUS" },
            { CodeType.GB50017_2003, "CHN" },
            { CodeType.SI456_2003, "SI" },
            { CodeType.HKG, "HKG" }
        };

        /// <summary>
        /// Subcode choices for the view; ShowSubcode is true only for AISC360_05, so only that code
        /// uses them.
        /// </summary>
        static List<SubcodeTuple> designSubcodeCollection = new List<SubcodeTuple>
        {
            new SubcodeTuple("LRFD (AISC 360-16)",AmericanSubcode.LRFD16),
            new SubcodeTuple("ASD (AISC 360-16)",AmericanSubcode.ASD16),
            new SubcodeTuple("LRFD (AISC 360-10)",AmericanSubcode.LRFD10),
            new SubcodeTuple("ASD (AISC 360-10)",AmericanSubcode.ASD10)
        };

        /// <summary>
        /// Root of the template tree; DesignCode replaces it with a tree loaded for the new code.
        /// </summary>
        private List<TopologyClass> myTopologyClassLst;
        /// <summary>
        /// Top of the selection chain; its setter picks the topology, which then picks the project.
        /// </summary>
        private TopologyClass mySelectedTopologyClass;
        private Topology mySelectedTopology;
        private Project mySelectedProject;
        /// <summary>
        /// Used to resolve RibbonBar and the pipe that supplies the telemetry service.
        /// </summary>
        private Unity.IUnityContainer myContainer;
        IWsPipe myWsPipe;
        /// <summary>
        /// Editor context that receives the design code and the new connection.
        /// </summary>
        ConEditorVM myContext;

        /// <summary>
        /// Backing field for DesignCode; the constructor fills it from the final settings.
        /// </summary>
        CodeType myDesignCode;
        /// <summary>
        /// The DesignSubcode getter reports LRFD16 while this holds NOSUBCODE.
        /// </summary>
        AmericanSubcode myDesignSubcode;
        SettingsVM mySettingsVM;
        /// <summary>
        /// Decides whether OnApply initializes app settings, stores wizard settings and sets the
        /// design code before adding the connection.
        /// </summary>
        private bool myFirstConnection;
        /// <summary>
        /// Starts as firstConnection and is cleared when the command line supplies a valid code;
        /// nothing changes it after construction.
        /// </summary>
        bool myCanBeSetDesignCode = true;
        readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.plugin.wizard", default(LoggerCreationOptions));

        /// <summary>
        /// Built in the constructor from the pipe and used only for the EN conversion in OnApply.
        /// </summary>
        NewConItemServiceDAL myDal;
        /// <summary>
        /// Folder with the template projects and the ConversionSettingENto*.json files.
        /// </summary>
        private string rootFolder;

        /// <summary>
        /// Returned by DesignCodeCollection when the country version 50 check matches, so only
        /// GB50017_2003 can be picked.
        /// </summary>
        static Dictionary<CodeType, string> chnCollection = new Dictionary<CodeType, string>() {
            { CodeType.GB50017_2003, "CHN" }
        };

        /// <summary>
        /// Returned by DesignCodeCollection when the country version 52 check matches, so only
        /// SI456_2003 can be picked.
        /// </summary>
        static Dictionary<CodeType, string> indCollection = new Dictionary<CodeType, string>() {
            { CodeType.SI456_2003, "SI" }
        };

        /// <summary>
        /// The order of steps matters: settings are resolved first, the design code comes from them
        /// and may be overridden by the project, and only then is the template tree loaded for that
        /// code.
        /// </summary>
        public NewConnItemWizardVM(ConEditorVM context, IWsPipe wsPipe, Unity.IUnityContainer container, bool firstConnection)
        {
            myFirstConnection = firstConnection;
            myContainer = container;
            myWsPipe = wsPipe;
            myContext = context;
            myCanBeSetDesignCode = firstConnection;

            // Can be null when nothing is stored; every branch below replaces a null with
            // defaults, so settings is non-null from then on.
            WizardSettings settings = SettingsStorage.ReadData<WizardSettings>();

            // design code passed on the command line
            string[] args = Environment.GetCommandLineArgs();
            // With no arguments the result is an empty string and the no-argument branch runs;
            // otherwise the first argument containing the marker is taken.
            string designCodeArg = (args != null && args.Length != 0) ? args.FirstOrDefault(arg => arg.Contains(SyneLin.Constants.DesignCodeParam)) : string.Empty;

            if (!string.IsNullOrEmpty(designCodeArg))
            {
                CodeType argCode;
                // Everything after the marker's length is parsed as a CodeType name; Enum.TryParse
                // is case-sensitive here and also accepts numeric text.
                if (Enum.TryParse<CodeType>(designCodeArg.Substring(SyneLin.Constants.DesignCodeParam.Length), out argCode))
                {
                    // Stored settings survive only if they already use the argument's code;
                    // otherwise defaults for that code replace them, losing the stored name and
                    // description.
                    if (settings == null || settings.DesignCode != argCode)
                    {
                        settings = WizardSettings.Default(argCode);
                    }
                    // A code forced on the command line locks the picker through EnableDesignCode.
                    myCanBeSetDesignCode = false;
                }
                else if (settings == null)
                {
                    settings = WizardSettings.Default(CodeType.eurocode3);
                }
            }
            else
            {
                CodeType designCode = CodeType.eurocode3;
                if (settings == null)
                {
                    settings = WizardSettings.Default(designCode);
                }
                else
                {
                    designCode = settings.DesignCode;
                    // Name and description are blanked so the wizard opens without the previous
                    // connection's text.
                    settings.ConnectionName = string.Empty;
                    settings.Description = string.Empty;
                }

                // If both country checks match, the 52 check runs last and its SI456_2003 wins
                // here.
                if (CountryVersionHelper.IsCountryVersion(50))
                {
                    designCode = CodeType.GB50017_2003;
                }
                if (CountryVersionHelper.IsCountryVersion(52))
                {
                    designCode = CodeType.SI456_2003;
                }

                // When the chosen code differs from the stored one, the settings are reset to
                // defaults. For example, stored AISC360_05 with the 50 check matching gives
                // GB50017_2003 and fresh defaults. A designCode equal to the enum's zero value
                // keeps the stored settings.
                if (designCode != default(CodeType) && settings.DesignCode != designCode)
                {
                    settings = WizardSettings.Default(designCode);
                }
            }

            myDesignCode = settings.DesignCode;
            // For a later connection, the project's country code overrides all the choices above,
            // so the template is loaded for the code already in the project.
            if (!firstConnection && myDesignCode != context.Data.ProjectData.CountryCode)
            {
                settings = WizardSettings.Default(context.Data.ProjectData.CountryCode);
                myDesignCode = settings.DesignCode;
            }

            mySettingsVM = new SettingsVM(settings);

            string assemblyDir = Path.GetDirectoryName(Assembly.GetAssembly(this.GetType()).Location);
            rootFolder = Path.Combine(assemblyDir, "Wizard");
            // The assignment goes through the property setter, so the first class, its current
            // topology and that topology's current project are all selected here.
            TopologyClassLst = ProjectMapFactory.CreateProjectsMap(rootFolder, DesignCode.ToString(), ideaLogger);

            myDal = new NewConItemServiceDAL(myWsPipe);
            // CanApply always returns true, so the command is never disabled, even with no project
            // selected.
            ApplyCommand = new DelegateCommand<object>(OnApply, CanApply);
        }

        /// <summary>
        /// Checks the 50 country version before the 52 one and returns the matching single-code
        /// set, or the full set otherwise.
        /// </summary>
        public Dictionary<CodeType, string> DesignCodeCollection
        {
            get 
            {
                if (CountryVersionHelper.IsCountryVersion(50))
                {
                    return chnCollection;
                }
                else if (CountryVersionHelper.IsCountryVersion(52))
                {
                    return indCollection;
                }
                else
                {
                    return designCodeCollection;
                }
            }
        }
        public List<SubcodeTuple> DesignSubcodeCollection
        {
            get { return designSubcodeCollection; }
        }

        /// <summary>
        /// Not notified on change, because the value is fixed once the constructor finishes.
        /// </summary>
        public bool EnableDesignCode
        {
            get { return myCanBeSetDesignCode; }
        }

        public bool FirstConnection
        {
            get { return myFirstConnection; }
            private set
            {
                myFirstConnection = value;
                OnPropertyChanged("FirstConnection");
            }
        }


        /// <summary>
        /// Assigning even the same code rebuilds Setting and reloads the tree.
        /// </summary>
        public CodeType DesignCode
        {
            get { return myDesignCode; }
            set
            {
                myDesignCode = value;
                string name = Setting.ConnectionName;
                string desc = Setting.Description;
                // The new SettingsVM takes every value from defaults for the new code except name
                // and description, which are copied across; other values the user entered are
                // lost.
                Setting = new SettingsVM(WizardSettings.Default(value));
                Setting.ConnectionName = name;
                Setting.Description = desc;
                OnPropertyChanged("DesignCode");
                OnPropertyChanged("ShowSubcode");
                OnPropertyChanged("ShowWeldGrade");

                //update list of projects
                TopologyClassLst = ProjectMapFactory.CreateProjectsMap(rootFolder, DesignCode.ToString(), ideaLogger);
            }
        }

        public AmericanSubcode DesignSubcode
        {
            // Maps NOSUBCODE to LRFD16, so an unset subcode reads as the first entry of
            // DesignSubcodeCollection.
            get
            {
                if (myDesignSubcode != AmericanSubcode.NOSUBCODE)
                    return myDesignSubcode;
                else
                    return AmericanSubcode.LRFD16;
            }
            set
            {
                myDesignSubcode = value;
                // Also written into Setting, so GetModel and the stored WizardSettings carry the
                // subcode.
                this.Setting.DesignSubcode = value;
                OnPropertyChanged("DesignSubcode");
            }
        }

        public bool ShowWeldGrade
        {
            get
            {
                // True only when the code has a special weld electrode and the selected project's
                // AnalysisType is not the text of ResistanceOfJoint. With no selected project, the
                // ?. gives null, which is not equal, so the grade is shown.
                if (SyneLin.Connections.Commands.WeldTools.HasWeldSpecialElectrode(DesignCode))
                    return SelectedProject?.AnalysisType != ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType.ResistanceOfJoint.ToString();
                return false;
            }
        }

        public bool ShowSubcode
        {
            get { return DesignCode == CodeType.AISC360_05; }
        }

        public SettingsVM Setting
        {
            get { return mySettingsVM; }
            set
            {
                mySettingsVM = value;
                OnPropertyChanged("Setting");
            }
        }

        public DelegateCommand<object> ApplyCommand
        {
            get;
            private set;
        }

        public List<TopologyClass> TopologyClassLst
        {
            get { return myTopologyClassLst; }
            set
            {
                myTopologyClassLst = value;
                // Keeps the old class if one in the new list has the same ThumbnailFileName. For
                // example, after a code change a class with the same thumbnail stays selected, and
                // if none matches the first class is taken. An empty list leaves the selection
                // null.
                SelectedTopologyClass = SelectedTopologyClass != null ? value.FirstOrDefault(topo => topo.ThumbnailFileName == mySelectedTopologyClass.ThumbnailFileName) : value.FirstOrDefault();
                if (SelectedTopologyClass == null)
                {
                    SelectedTopologyClass = value.FirstOrDefault();
                }
                OnPropertyChanged("TopologyClassLst");
            }
        }

        public TopologyClass SelectedTopologyClass
        {
            get { return mySelectedTopologyClass; }
            set
            {
                // The field is set before the topology search so that TopologyLst already reflects
                // the new class when notifications go out.
                mySelectedTopologyClass = value;
                Topology mytmp = null;

                if (value != null)
                {
                    if (this.SelectedTopology != null)
                    {
                        // The first topology whose thumbnail matches the current one is reused, so
                        // the same layout stays selected across classes.
                        foreach (Topology topo in value.TopologyLst)
                        {
                            if (topo.ThumbnailFileName == SelectedTopology.ThumbnailFileName)
                            {
                                mytmp = topo;
                                break;
                            }
                        }

                    }

                    // With no match, the topology is the CollectionView's CurrentItem, the item at
                    // the view's current position.
                    this.SelectedTopology = (mytmp == null) ? value.TopologyLst.CurrentItem as Topology : mytmp;
                }
                else
                {
                    // The SelectedTopology setter returns early on null, so this leaves the
                    // previous topology and project in their fields.
                    SelectedTopology = null;
                }

                OnPropertyChanged("SelectedTopologyClass");
                OnPropertyChanged("TopologyLst");
                OnPropertyChanged("Topology");
            }
        }

        public CollectionView TopologyLst
        {
            get
            {
                return (mySelectedTopologyClass != null) ? mySelectedTopologyClass.TopologyLst : null;
            }
        }


        public Topology SelectedTopology
        {
            get { return mySelectedTopology; }
            set
            {
                // A null value is ignored, so once set the topology can't be cleared through this
                // property.
                if (value == null) return;

                mySelectedTopology = value;
                Project tmp = null;



                if (this.SelectedProject != null)
                {
                    // The same thumbnail matching as one level up: the first project with the
                    // current project's thumbnail is kept.
                    foreach (Project project in value.ProjectLst)
                    {
                        if (project.ThumbnailFileName == SelectedProject.ThumbnailFileName)
                        {
                            tmp = project;
                            break;
                        }
                    }

                }

                if (tmp == null)
                {
                    // A topology without a project list clears the selected project; otherwise the
                    // view's current item is used.
                    SelectedProject = mySelectedTopology.ProjectLst == null ? null : mySelectedTopology.ProjectLst.CurrentItem as Project;
                }
                else
                {
                    SelectedProject = tmp;
                }
                 
                OnPropertyChanged("SelectedTopology");
                OnPropertyChanged("ProjectLst");
                OnPropertyChanged("Project");
            }
        }

        public CollectionView ProjectLst
        {
            get
            {
                return (mySelectedTopology != null) ? mySelectedTopology.ProjectLst : null;
            }
        }

        public Project SelectedProject
        {
            get { return mySelectedProject; }
            set
            {
                // Setting it also refreshes ShowWeldGrade, because that property reads this
                // project's AnalysisType.
                mySelectedProject = value;
                OnPropertyChanged("SelectedProject");
                OnPropertyChanged("ShowWeldGrade");
            }
        }

        private bool CanApply(object arg)
        {
            return true;
        }
        
        /// <summary>
        /// Invoked at the very end of the save callback in AddConnection, after the thumbnail is
        /// created.
        /// </summary>
        public System.Action OnFinished { get; set; }


        private void OnApply (object obj)
        {
            RibbonBar ribbonBar = myContainer.Resolve<RibbonBar>();
            // The ribbon state is cleared even when no project is selected and nothing else
            // happens.
            ribbonBar.ProjectInformationsState = String.Empty;

            if (mySelectedProject != null)
            {
                ideaLogger.LogDebug(@$"Applying wizard from file '{mySelectedProject.ProjectFileName}'...");
                // On success, only AddConnection's save callback clears this wait cursor; the
                // error paths clear it before showing their dialog.
                Mouse.OverrideCursor = Cursors.Wait;

                // Load con project for modification to memory
                var proj = new SyneLin.IdeaProject(SharedAppData.Container.Resolve<IMprlManager>())
                {
                    DeleteTempDirOnClose = true,
                };
                if (proj != null)
                {
                    try
                    {
                        // extract all to ws project directory
                        string tempWsDir = Path.Combine(SettingsStorage.TempWsDir(), Guid.NewGuid().ToString());
                        proj.ExtractProjectToDir(mySelectedProject.ProjectFileName, tempWsDir);

                        // Deserialize to objects
                        ConDataContract proData;
                        // Data.wsCon is read from the modeler data folder of the extracted
                        // project; if it is missing, the FileStream throws and the catch below
                        // shows the error.
                        using (var stream = new FileStream(Path.Combine(tempWsDir, CI.Common.DefaultFileNames.ModelerDataDirectory, "Data.wsCon"), FileMode.Open, FileAccess.Read))
                        {
                            proData = DataSerializer<ConDataContract>.ReadXML(stream);
                            stream.Close();
                        }

                        ideaLogger.LogDebug("Updating connection data");
                        // Brings older template data up to the current format before its country
                        // code is compared.
                        ConDataExtend.NewVersionUpdate(proData);

                        // Runs only when the template's code differs from the chosen one.
                        if (DesignCode != proData.ProjectData.CountryCode)
                        {
                            // The file name is built from the enum name. For example, DesignCode
                            // AISC360_05 looks for ConversionSettingENtoAISC360_05.json.
                            var fileName = Path.Combine(rootFolder, $"ConversionSettingENto{DesignCode.ToString()}.json");
                            if (File.Exists(fileName))
                            {
                                // load template file into string
                                string templateStr = string.Empty;
                                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                                using (var reader = new StreamReader(stream))
                                {
                                    templateStr = reader.ReadToEnd();
                                    stream.Close();
                                }

                                ideaLogger.LogDebug("Converting data from EN code");
                                // The JSON text is passed as the conversion template; the returned
                                // contract replaces proData for all later steps.
                                proData = myDal.ConvertProjectFromENSync(proData, templateStr);
                            }
                            else
                            {
                                // With no conversion file, the template is only logged and stays
                                // in its own code.
                                ideaLogger.LogDebug($"Conversion from EN to {DesignCode} is not implemented.");
                            }

                        }
                        // The template connection is matched by Header.Name against ProjectItemID,
                        // and only the first match is used.
                        ConnData selProjectData = proData.Connections.Values.FirstOrDefault(cn => cn.Header.Name == mySelectedProject.ProjectItemID);
                        if (selProjectData == null)
                        {
                            Mouse.OverrideCursor = null;
                            MessageDialog.Error(String.Format(Resource.ProjectNotFound, mySelectedProject.ProjectItemID));
                            return;
                        }

                        if (FirstConnection)
                        { 
                            // set app settings for connection (e.g. units, preference options, number format => sigfig numbers )
                            this.InitializeAppSettings(selProjectData);
                        }

                        // Rounding is skipped for ResistanceOfJoint analyses; all other checks get
                        // their parameters rounded in place before the connection is added.
                        if (selProjectData.Header.AnalysisCheck != ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType.ResistanceOfJoint)
                        {
                            ideaLogger.LogDebug("Rounding values");
                            this.CommandParamRounding(selProjectData);
                        }

                        if (FirstConnection)
                        {
                            // store wizard values to app settings for showing values in UI next time
                            try
                            {
                                ideaLogger.LogDebug("Store the Wizard settings into settings storage");
                                // A failed write is only logged, so applying the template still
                                // goes on.
                                SettingsStorage.WriteData<WizardSettings>(Setting.GetModel());
                            }
                            catch (Exception e)
                            {
                                ideaLogger.LogError("Store the Wizard settings into settings storage", e);
                                // NOOP
                            }

                            // set design code and then load connection to it
                            ideaLogger.LogDebug("Set design code");
                            // AddConnection is reached only through this callback, so the design
                            // code is passed to the context before the connection is added.
                            myContext.SetDesignCode(DesignCode, DesignSubcode, () =>
                            {
                                ideaLogger.LogDebug("AddConnection");
                                this.AddConnection(proData, selProjectData);
                            });
                            
                        }
                        else
                        {
                            // load connection to client
                            ideaLogger.LogDebug("AddConnection");
                            this.AddConnection(proData, selProjectData);
                        }
                        // This return skips the cursor reset below, because AddConnection now owns
                        // clearing it.
                        return;
                    }
                    catch (Exception ex)
                    {
                        ideaLogger.LogError("Applying of wizard template failed", ex);
                        Mouse.OverrideCursor = null;
                        MessageDialog.Error(ex.Message);
                        return;
                    }
                    finally
                    {
                        // Runs on every path, including the early returns; with
                        // DeleteTempDirOnClose set, closing the project also cleans up its
                        // temporary directory.
                        proj.Close();
                    }
                }
                Mouse.OverrideCursor = null;
            }
        }

        void InitializeAppSettings(ConnData connData)
        {
            // The cast throws if the pipe's service is not a ConDataProviderService, and OnApply's
            // catch then reports the error.
            ConDataProviderService cdService = (ConDataProviderService)myContext.Container.Resolve<IWsPipe>().GetService();
            cdService.InitializeAppSettings(connData.Header.DesignCode);
        }

        /// <summary>
        /// Rounds the length values of every operation command in the connection to the closest
        /// default size for the preferred rounding, and writes the results back into each command's
        /// data. A separate Unity container holds a context provider built only from that rounding,
        /// so the command factory can build command definitions.
        /// </summary>
        void CommandParamRounding(ConnData selProjectData)
        {
            var setProvider = ((ConDataProviderService)myContext.Container.Resolve<IWsPipe>().GetService()).GetPreDesignSettings();
            
            IUnityContainer container = new UnityContainer();
            ConnectionPlugIn.SelfConnectionEditorContextProvider conEditorProvider = new ConnectionPlugIn.SelfConnectionEditorContextProvider(null, null, setProvider.PreferredRounding);
            container.RegisterInstance<ConnectionPlugIn.IConnectionEditorContextProvider>(conEditorProvider);

            UnitsProvider unitsProvider = new UnitsProvider(); 
            ConnectionPlugIn.LibCommandFactory commandFactory = new ConnectionPlugIn.LibCommandFactory(container, null);
            
            var numberGroupsName = typeof(SyneLin.OpenModel.Parameters.NumberGroups).Name;
            {
                foreach (var op in selProjectData.OpCommands)
                {
                    // Each command's definition lists its parameter records; only records whose Id
                    // is in the command's data are touched.
                    var libCmd = commandFactory.CreateType(op.Value.CommandId);
                    var def = libCmd.CreateDefine();
                    System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
                    var data = op.Value.Data;

                    foreach (var rec in def.Define)
                    {
                        if (data.ContainsId(rec.Id))
                        {
                            // Only records with Unit equal to 10 are rounded; all others keep
                            // their values.
                            if (rec.Unit == 10)
                            {
                                if (rec.TypeValue == SyneLin.WsLib.TypeValue.Number_Double)
                                {
                                    double orig = data.ReadDouble(rec.Id);
                                    double rounded = CI.Common.DefaultSizeHelper.GetClosestDefaultSize(orig, conEditorProvider.Rounding);
                                    data.WriteDouble(rec.Id, rounded);
                                }
                                else if (rec.TypeValue == SyneLin.WsLib.TypeValue.ObjectFromJson)
                                {
                                    if (rec.Type == numberGroupsName)
                                    {
                                        // NumberGroups is read as an object, each number in each
                                        // group is rounded, and the whole object is then written
                                        // back under the same Id.
                                        var numberGroups = data.ReadObject<SyneLin.OpenModel.Parameters.NumberGroups>(rec.Id);
                                        foreach (var group in numberGroups)
                                        {
                                            foreach (var number in group)
                                            {
                                                number.Value = CI.Common.DefaultSizeHelper.GetClosestDefaultSize(number.Value, conEditorProvider.Rounding);
                                            }
                                        }
                                        data.WriteObject(rec.Id, numberGroups);
                                    }
                                }
                                else if (rec.TypeValue == SyneLin.WsLib.TypeValue.String)
                                {
                                    // 16 8 5
                                    // 12.5
                                    string lengthstr = data.ReadString(rec.Id);
                                    StringBuilder sb = new StringBuilder();
                                    // Every entry is split out on its own, so no entry keeps
                                    // separators for double.Parse to fail on.
                                    // Parsing uses the invariant culture, so "12.5" always reads
                                    // as twelve and a half.
                                    var words = lengthstr.Split(new char[] { ' ', ';' }, StringSplitOptions.RemoveEmptyEntries);
                                    bool first = true;
                                    foreach (var w in words)
                                    {
                                        double value = CI.Common.DefaultSizeHelper.GetClosestDefaultSize(double.Parse(w, culture), conEditorProvider.Rounding);
                                        if (!first)
                                        {
                                            sb.Append(' ');
                                        }
                                        // Written with the invariant culture, so the decimal
                                        // separator stays a dot and the next parse reads it the
                                        // same way.
                                        sb.Append(value.ToString(culture));
                                        first = false;
                                    }

                                    data.WriteString(rec.Id, sb.ToString());
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Adds an empty default connection named from the settings, then records an AddConnection
        /// self-modification that carries the whole template project, its item Id and the settings
        /// model. The nested callbacks commit, flag the change and save, and only then report
        /// telemetry, make the thumbnail, call OnFinished and clear the cursor.
        /// </summary>
        void AddConnection(ConDataContract proData, ConnData selProjectData)
        {
            // When called from OnApply the data is never null, because OnApply has already
            // returned on that case.
            if (selProjectData == null)
            {
                MessageDialog.Error("Project does not contain any data.");
                return;
            }

            var data = ConnData.Default;
            data.Header.Name = mySettingsVM.ConnectionName;

            myContext.AddConn(data, null);

            IConnectionEditorVM connEditor = (myContext.ConnectionPlugIn as ConnectionPlugIn.ConnectionPlugIn).PluginContainer.Resolve<IConnectionEditorVM>();
            (connEditor as ConnectionEditorVM).OnIdle();

            AddConnectionArg arg = new AddConnectionArg()
            {
                Project = proData,
                ProjectItemID = selProjectData.Id,
                Setting = mySettingsVM.GetModel(),
            };
            // The bool the recorder passes to the callback is not used.
            connEditor.Recorder.SelfModification(TaskTable.TransactionID(TaskIdent.TASK_ADDCONNECTION, "AddConnection"), arg, (bool b) =>
            {
                ConnectionEditorDAL dal = new ConnectionEditorDAL(myWsPipe);
                dal.Commit();

                myContext.SetChangedConnectionFlag();

                myContext.SaveActualConnData(() =>
                {
                    IProjItemTelemetryReporter reporter = ((WsService)myContainer.Resolve<IWsPipe>().GetService()).GetContainer().Resolve<IProjItemTelemetryReporter>();
                    string wizardUsed = mySelectedProject.ProjectFileName;

                    //cut the unneccessery substring (wizard and absolute path
                    int idxcutstr;
                    const string wizardstr = "Wizard\\";
                    // Only the first occurrence counts. For example, "X\\Wizard\\Sub\\T.f" becomes
                    // "Sub\\T.f", and a path without the marker is reported whole.
                    idxcutstr = wizardUsed.IndexOf(wizardstr);
                    if (idxcutstr > -1) {
                        wizardUsed = wizardUsed.Substring(idxcutstr + wizardstr.Length, wizardUsed.Length - (idxcutstr + wizardstr.Length));
                    }

                    // The trimmed template path and the item ID are joined with '|' into one
                    // telemetry value.
                    string ideaCustomer = wizardUsed + "|" + mySelectedProject.ProjectItemID;

                    // The connection ID and the design code come from the header of the connection
                    // added above.
                    reporter.Wizard(data.Header.ConnectionID.ToString(), PrideZa.Diagnostics.ProjectType.Conn, data.Header.DesignCode.ToString(), ideaCustomer);
                    dal.CreateThumbnail();
                    this.OnFinished?.Invoke();

                    // The cursor set in OnApply is cleared here only after saving, the thumbnail
                    // and OnFinished have all run.
                    Mouse.OverrideCursor = null;
                });
            });
        }
                


    }
}
