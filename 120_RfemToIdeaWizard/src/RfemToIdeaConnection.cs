/*
 * Hosts one shared RFEM plugin connection and turns a selected RFEM node, with its members, into a
 * connection project file. GetClient creates the shared instance lazily. That instance builds a
 * plugin factory, hosts it over a named pipe and waits on the hosting task. When the hosted
 * application reports it was closed by the user, the service is destroyed and the shared instance
 * is cleared, so the next GetClient starts again. IxvolixTest builds node-based service input and
 * adds a connection point through CreateConnectionPoint. It then runs the wizard controller to
 * create and finish the project, and writes load cases, combinations, results and the connection
 * project into a file beside the RFEM project before closing the structural model.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALVENO;
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Analysis;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.SteelStructure;
using CI.WsBase;
using SyneLin.BimToConnections.Service;
using SyneLin.ConnectionHelper;
using SyneLin.Controls;
using SyneLin.KCsCalculator;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Message;
using SyneLin.StructModel.Libraries.ConstructionStage;
using SyneLin.Wizard;
using SyneLin.WsBase;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Public;
using RFEM5Support;
using StructuralModelTools;
using Message = SyneLin.OpenModel.Message;

namespace RfemToIdeaWizard
{
    public sealed class RfemToIdeaConnection : RfemToIdeaBase
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("rfemtoidea.wizard.connection");

        #region Variables

        /// <summary>
        /// Shared instance created by GetClient and set back to null by PrideZappStatusChanged once
        /// the hosted application is closed by the user.
        /// </summary>
        private static RfemToIdeaConnection client;

        /// <summary>
        /// Factory given to the plugin hosting; each Create call builds a new RFemToPrideZa service
        /// from the project name and working directory stored at construction.
        /// </summary>
        public class PluginFactory : IBIMPluginFactory
        {
            private readonly string projectNameInp;
            private readonly string workingDirectory;

            public PluginFactory(string projectNameInp, string workingDirectory)
            {
                this.projectNameInp = projectNameInp;
                this.workingDirectory = workingDirectory;
            }

            public string FeaAppName => "RFEM";

            public IApplicationBIM Create()
            {
                return new RFemToPrideZa(projectNameInp, workingDirectory);
            }

            /// <summary>
            /// The executable is expected in the same directory as the executing assembly.
            /// </summary>
            public string PrideZaAppPath => Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ValroTra.exe");
        }

        #endregion

        #region methods

        /// <summary>
        /// Assigned in StartPrideZa and cleared on user close; its Service is cast to RFemToPrideZa
        /// when shutting down.
        /// </summary>
        private IBIMPluginHosting feaAppHosting;

        /// <summary>
        /// GetInstance of the client
        /// </summary>
        /// <returns></returns>
        public static RfemToIdeaConnection GetClient(string projectNameInp, string processId)
        {
            ideaLogger.LogDebug($"GetClient start, {nameof(projectNameInp)} = {projectNameInp}, {nameof(processId)} = {processId}.");

            // Only the first call, or the first call after a user close has cleared client, starts
            // hosting; later calls return the existing instance and their arguments have no
            // effect.
            if (RfemToIdeaConnection.client == null)
            {
                RfemToIdeaConnection.client = new RfemToIdeaConnection();

                // The country code is fixed here. The design code of the generated project is set
                // separately in IxvolixTest from countryCodeS.
                string workingDirectory = ConnectionHelp.InitServiceInputParam(CountryCode.CZ, projectNameInp, "RFEM");
                // StartPrideZa waits on RunAsync, so GetClient returns only after that task has
                // completed.
                RfemToIdeaConnection.client.StartPrideZa(projectNameInp, workingDirectory, processId);
            }

            return RfemToIdeaConnection.client;
        }

        public void StartPrideZa(string projectNameInp, string workingDirectory, string processId)
        {
            ideaLogger.LogDebug($"StartPrideZa start, {nameof(projectNameInp)} = {projectNameInp}, {nameof(workingDirectory)} = {workingDirectory}, {nameof(processId)} = {processId}.");

            // prepare a factory which creates an instance of the FEA application object
            PluginFactory factory = new PluginFactory(projectNameInp, workingDirectory);

            // create an instance of the plugin hosting
            this.feaAppHosting = new PrideZa.Plugin.BIMPluginHosting(factory, new PrideZa.Diagnostics.PluginAdapter.PluginLogger(ideaLogger), "PrideZaBIMPluginEvent", "net.pipe://localhost/IdeaBIMPlugin{0}");

            // sign to AppStatusChanged event which is triggered when PrideZa BIM app is started or closed
            this.feaAppHosting.AppStatusChanged += new ISEventHandler(this.PrideZappStatusChanged);

            // create the object that handle communication between FEA app and PrideZa
            string processId1 = processId;
            // A null or empty processId falls back to the current process id, e.g. a process with
            // id 4312 passes "4312".
            if (string.IsNullOrEmpty(processId1))
            {
                // => in case of standalone application GID could be null so we create a GID here
                processId1 = Process.GetCurrentProcess().Id.ToString();
            }

            // Wait blocks the calling thread; if the hosting task faults, the exception is raised
            // here wrapped in an AggregateException.
            this.feaAppHosting.RunAsync(processId1, workingDirectory).Wait(); // Running server and client syncronously

        }

        /// <summary>
        /// Reacts to the status change of the PrideZa application
        /// and releases the hosting when the application was closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrideZappStatusChanged(object sender, ISEventArgs e)
        {
            ideaLogger.LogDebug($"PrideZappStatusChanged start.");

            // Only a user close triggers cleanup; every other status is ignored.
            if (e.Status == AppStatus.ClosedByUser)
            {
                // removed the handler of the event AppStatusChanged
                this.feaAppHosting.AppStatusChanged -= new ISEventHandler(this.PrideZappStatusChanged);

                // SHUTDOWN SERVER
                RFemToPrideZa app = this.feaAppHosting.Service as RFemToPrideZa;
                // Destroy is called only when the hosted service really is an RFemToPrideZa.
                if (app != null)
                {
                    app.Destroy();
                }

                // UnInitialize FEA app object
                this.feaAppHosting = null;
                // Clearing the static instance lets the next GetClient create a fresh connection
                // and restart hosting.
                RfemToIdeaConnection.client = null;
            }


        }

        #endregion

        #region private functions

        /// <summary>
        /// Import nodes AND members, where selected node is inside
        /// </summary>
        /// <param name="projectFile"></param>
        /// <param name="selectedNode"></param>
        /// <param name="selectedMembers"></param>
        /// <param name="mergedMembers"></param>
        /// <param name="licError"></param>
        /// <param name="countryCodeS"></param>
        /// <returns></returns>
        public string IxvolixTest(
            string projectFile,
            int selectedNode,
            IList<int> selectedMembers,
            List<int> mergedMembers,
            ref bool licError,
            string countryCodeS)
        {
            ideaLogger.LogDebug($"IxvolixTest start.");

            // Returned to the caller; filled from the stream's name once the connection project
            // has been written.
            string alreadyExistConnProjFile = "";

            string rfemDir = Path.GetDirectoryName(projectFile);
            char[] charsToTrim = { ',', '.', ' ' };
            // Trailing commas, dots and spaces are trimmed from the bare file name, e.g.
            // "C:\Models\Frame..rf5" gives "Frame".
            string rfemProject = Path.GetFileNameWithoutExtension(projectFile).TrimEnd(charsToTrim);
            string suffix = string.Empty;

            // The node number keeps one file per node, e.g. node 12 gives "_12".
            suffix = "_" + selectedNode.ToString();

            IntPtr projectWindowHandle = IntPtr.Zero;
            // Service input is built as a node-type selection containing the given members and the
            // single selected node.
            IServiceInputParam serviceInputParam = GetServiceInputParam(null,
                projectFile,
                string.Empty,
                TypeOfSelectedObject.Node,
                selectedMembers,
                new List<int>() { selectedNode },
                out projectWindowHandle);

            // Adds a connection at the node to the structural model held by serviceInputParam; it
            // throws if the id is neither a point nor a point on a line.
            CreateConnectionPoint(serviceInputParam, selectedNode, selectedMembers);

            // Example: "C:\Models\Frame.rf5" with node 12 targets
            // "C:\Models\Frame_Con_12.IdeaCon".
            string targetFilename = Path.Combine(rfemDir, rfemProject + "_Con" + suffix + ".IdeaCon");
            IStructModelGenerator generator = GetGenerator();
            // The wizard view model takes the parsed country code as its design code and the
            // target file as its project path.
            BIMWizardVMConnection host = new BIMWizardVMConnection(serviceInputParam, null, 0, generator, (string)null)
            {
                InputDesignCode = GetCountryCode(countryCodeS),
                ProjectPathName = targetFilename
            };

            // Controller
            BIMWizardController controller = new BIMWizardController(host, IDEAStructureType.IDEAConModel, generator, null);
            // Host and controller reference each other; the project must be created and the host
            // initialised before MembersList is read below.
            host.Controler = controller;
            controller.CreateIdeaProject(null as IDEAProgress);
            host.InitIdeaProject();
            // set clone point 
            if (mergedMembers != null && mergedMembers.Count > 1)
            {
                BeamVM b1 = host.MembersList.FirstOrDefault(c => c.Id == mergedMembers[0]);
                BeamVM b2 = host.MembersList.FirstOrDefault(c => c.Id == mergedMembers[1]);
                b1.MyMemberType = BeamVM.MemberTypeE.RigidBegin;
                b1.ConnectedBeam = b2;
                b2.MyMemberType = BeamVM.MemberTypeE.RigidEnd;
                b2.ConnectedBeam = b1;
            }

            // The wizard is finished on the controller before anything is written to the target
            // file.
            controller.Finish();

            // FileMode.Create replaces an existing file of the same name.
            using (FileStream stream = new FileStream(targetFilename, FileMode.Create, FileAccess.Write))
            {
                // store load cases and  transform coefficient from sm to cm 
                ContainerItem loadGroupConnectionPoint = null;
                IResultClass controlProperties = null;
                EventHandler progressChanged = null;
                // Load groups and load cases of the project's current bridge type are saved into
                // the structural model, with no control properties or progress handler.
                ResultClassProvider.SaveLoadGroupLoadCaseToSM(
                    host.IdeaProject.ServiceInputParam,
                    host.IdeaProject.ServiceInputParam.StructuralModel,
                    host.AllLCList[host.ProjectData.TypeBridge],
                    host.AllUserTypeOfBridge,
                    host.ProjectData,
                    ref loadGroupConnectionPoint,
                    controlProperties,
                    progressChanged,
                    false,
                    false);

                // store combinations
                IContainer<ICombiInput> combiSet = host.IdeaProject.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<ICombiInput>();
                IContainer<IConstructionStage> constructionStages = host.IdeaProject.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<IConstructionStage>();
                // Combinations are saved against the model's combination and construction stage
                // containers.
                ResultClassProvider.SaveCombinationToSM(host.IdeaProject.ServiceInputParam, host.IdeaProject.ServiceInputParam.StructuralModel, combiSet, constructionStages, host.AllCombiList, true, false);

                // store results 
                IContainer<IResultClass> resultContainer = host.IdeaProject.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<IResultClass>();
                ResultClassProviderData resultClassProviderData = new ResultClassProviderData(host.IdeaProject.ServiceInputParam.StructuralModel);
                // Result classes are written with the same combiSet container that
                // SaveCombinationToSM used.
                ResultClassProvider.WriteResultClassdataContract(host.IdeaProject.ServiceInputParam.StructuralModel, host.AllRCList, combiSet, resultContainer, resultClassProviderData, false);

                // With no analysis model loaded, the first primary-analysis descriptor gives a
                // relative path under the working directory's analysis model folder. The solver
                // result manager is requested for that descriptor before the model is loaded from
                // the path.
                if (host.IdeaProject.ServiceInputParam.AnalysisModel == null)
                {
                    IAnalysisModelDescriptor descriptor = host.IdeaProject.ServiceInputParam.StructuralModel.AnalysisModelManagerData.GetDescriptors(AnalysisType.PrimaryAnalysis).FirstOrDefault();
                    string path = Path.Combine(host.IdeaProject.ServiceInputParam.StructModelWorkingDirectory, DefaultFileNames.AnalysisModelDirectory, descriptor.RelativePath);

                    host.IdeaProject.ServiceInputParam.ProjectResultManager.GetSolverResultManager(descriptor);
                    host.IdeaProject.ServiceInputParam.AnalysisModel = AnalysisModel.AnalysisModelK2.GetInstance(path);
                }

                // Of the import settings, only the export-all-linear-combinations flag is taken
                // from the host.
                IdeaConImportSettings importSetting = new IdeaConImportSettings
                {
                    ExportAllLinearCombination = host.ExportAllCombi,
                };

                // The connection project is serialised into the open stream from the service
                // input's structural model.
                SyneLin.BimToConnections.Service.ConnectionsFromStructModel.WriteConProj(host.IdeaProject.ServiceInputParam, stream, importSetting, null);
                stream.Close();

                // FileStream.Name gives the full path the stream was opened with, that is,
                // targetFilename.
                alreadyExistConnProjFile = stream.Name;
            }

            // Runs after the using block, so the structural model is closed once the file has been
            // written and released.
            host.CloseSM();

            return alreadyExistConnProjFile;

            
        }

        /// <summary>
        /// Creates a connection at the selected node and adds each selected member as a connected
        /// member. A member is marked continuous when the node lies inside it rather than at either
        /// end.
        /// </summary>
        private IConnectionPoint CreateConnectionPoint(
            IServiceInputParam serviceInputParam,
            int selectedNode,
            IList<int> selectedMembers)
        {
            ideaLogger.LogDebug($"CreateConnectionPoint start.");

            IConnectionPoint connectionPoint = serviceInputParam.StructuralModel.StructureItemFactory.CreateConnection();
            IContainer<IMember1D> member1D = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMember1D>();
            IContainer<IPointOnLine> pointOnLine = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPointOnLine>();
            IContainer<IPoint3D> point3D = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IPoint3D>();

            // If the factory returns no connection, nothing is added and null is returned.
            if (connectionPoint != null)
            {
                IPointOnLine pol = null;
                IPoint3D point3d;

                // add node to connect
                if (!point3D.GetElements().TryGetValue(selectedNode, out point3d))
                {
                    // When no plain point has the id, a point-on-line with that id is used as the
                    // node instead.
                    if (pointOnLine.GetElements().TryGetValue(selectedNode, out pol))
                    {
                        point3d = pol;
                    }
                }

                // The id was found in neither the point container nor the point-on-line container.
                if (point3d == null)
                {
                    throw new Exception("Selected point in not in the SM!");
                }

                // Example: a connection with id 7 is given "conn-7.ideaCon" inside the connection
                // directory.
                string fileName = "conn-" + ((IModelItem)connectionPoint).Id.ToString() + ".ideaCon";
                connectionPoint.ProjectFileName = Path.Combine(DefaultFileNames.ConnectionDir, fileName);
                connectionPoint.Node = point3d;

                foreach (int memberStr in selectedMembers)
                {
                    bool isContinious = false;
                    IMember1D member = member1D.GetElements()[memberStr];

                    // A member whose polyline starts or ends at the node stays non-continuous;
                    // otherwise its segments are scanned for an inner vertex matching the node.
                    if ((((IModelItem)(member.Geometry.Segments.First()).StartPoint)).Id != selectedNode &&
                        (((IModelItem)(member.Geometry.Segments.Last()).EndPoint)).Id != selectedNode)
                    {
                        // Example: with 3 segments, segments 0 and 1 are checked, and a node at
                        // the end of segment 0 marks the member continuous.
                        for (int i = 0; i < member.Geometry.Count - 1; i++)
                        {
                            if (((IModelItem)member.Geometry[i].EndPoint).Id == selectedNode)
                            {
                                isContinious = true;
                                break;
                            }
                            if (((IModelItem)member.Geometry[i].StartPoint).Id == selectedNode)
                            {
                                isContinious = true;
                                break;
                            }
                        }
                    }

                    // A node that is a point-on-line on this member's own polyline also makes the
                    // member continuous.
                    if (!isContinious)
                    {
                        isContinious = pointOnLine.GetElements().Values.Any(pp => pp.PolyLine == member.Geometry && ((IModelItem)pp).Id == selectedNode);
                    }

                    connectionPoint.ConnectedMembers.Add(new ConnectedMember(connectionPoint)
                    {
                        DesignMember = member,
                        IsContinuous = isContinious
                    });
                }
            }

            return connectionPoint;
        }
        #endregion
    }
}
