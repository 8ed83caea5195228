/*
 * A per-session WCF service opens a connection model, either from a project archive or from a data
 * contract supplied by the caller, and then works on that model's connections. Both open methods
 * run the same order of calls: Initialize, then InitializeContainer, then CreateDirectories, then
 * set ServiceInitData, then OpenService. The other operations rely on the myContainer and myModel
 * state that this sequence leaves behind. Most of them resolve the connection editor from the
 * container and make each connection its active item in turn. They then regenerate, apply a
 * template, calculate or export that connection, and return either hand-built JSON text or result
 * objects.
 */
using GALVENO.ArchiveTools;
using CI.Geometry3D;
using GALVENO.Services.Common;
using SyneLin.Common;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.Services;
using SyneLin.WpfControls.Communication;
using SyneLin.WsBase;
using SyneLin.WsBase.DataProvider;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Gcss.Service;
using PrideZa.Diagnostics;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Text;
using Unity;
using Unity.Resolution;
using GALVENO.StructModel.Sync;
using GALVENO.StructModel.Sync.Service;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.Items;
using ConModeler.ConnectionPlugIn.Service.BoltAssembly;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.ConnectionPlugIn.Service.Weld;
using ConModeler.Data;
using ConModeler.Report;

namespace ConModeler.DataProviderService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, AddressFilterMode = AddressFilterMode.Any)]
    public partial class ConDataProviderService : DataProvider<ConDataContract, ConModel>, IConDataService
    {
        private string projectWorkingDir = null;
        private const double CheckValRatio = 100.0d;

        public ConDataProviderService()
        {
        }

        public ConDataProviderService(IWsServiceCallback callback, IServiceInputParam serviceInputParam = null) : base(callback)
        {
        }

        /// <summary>
        /// The field is static, so every session of the service shares this one logger instance.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("conmodeler.dataproviderservice.condataproviderservice");

        public ConModel Model
        {
            get
            {
                return this.myModel;
            }
            private set
            {
                this.myModel = value;
            }
        }

        /// <summary>
        /// Builds the model over the service container and registers it as
        /// IModel&lt;ConDataContract&gt;, so anything that resolves that interface from this
        /// container gets this instance. It also registers a new ConEditor as IConEditor, which
        /// needs an IUnitsProvider to be registered already, because Resolve runs here.
        /// </summary>
        protected override ConModel CreateNewModel()
        {
            ConModel res = new ConModel(myContainer.Container);
            myContainer.Container.RegisterInstance((IModel<ConDataContract>)res);

            myContainer.RegisterInstance((IConEditor)new ConEditor(myContainer.Container, myContainer.Container.Resolve<IUnitsProvider>()), null);
            return res;
        }

        protected override WsServiceContainer InitializeContainer()
        {
            wsServiceLogger.LogDebug("ConDataProvider.InitializeContainer");

            // Both the wrapper and its payload must be non-null before the contract is updated. In
            // the two open methods below, ServiceInitData is assigned only after this method runs,
            // so at this point it still holds whatever an earlier call left there.
            if (this.ServiceInitData != null && this.ServiceInitData.ServiceInitData != null)
            {
                ConDataExtend.NewVersionUpdate(this.ServiceInitData.ServiceInitData);
            }

            // The version update above runs before the base container is built, so the base sees
            // the contract in its updated form.
            WsServiceContainer container = base.InitializeContainer();
            // Registers this session's own object, so resolving IConDataService from this
            // container yields the running service rather than a new one.
            container.RegisterWsServiceInstance<IConDataService>(this);
            WsService.RegistreModule<ConnectionServiceModule>(container);
            // The registration is named, so only a resolve of IWsReport under the name "MainCon"
            // produces a MainConReport.
            container.RegisterType<IWsReport, MainConReport>("MainCon");

            return container;
        }

        /// <summary>
        /// Opens the model from a project file
        /// </summary>
        public void OpenIdeaProjectFile(string ideaProjectFileName)
        {
            // here the service is initializated 
            Initialize(null);

            // here the container is initializeted 
            myContainer = InitializeContainer();

            // The directories must exist before the archive is unpacked into ProjectDir on the
            // next lines.
            CreateDirectories();

            // unzip the model 
            ProjectExtractor projExtract = new ProjectExtractor();
            projExtract.Extract(ideaProjectFileName, this.ProjectDir);

            // The model data is expected at ModelerData/Data.wsCon inside the unpacked project. If
            // that file is absent, the FileStream constructor throws and the service never opens.
            string path = Path.Combine(ProjectDir, "ModelerData", "Data.wsCon");
            ConDataContract dataContract = null;
            using (FileStream outstream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                DataContractSerializer sz = new DataContractSerializer(typeof(ConDataContract));
                dataContract = (ConDataContract)sz.ReadObject(outstream);
            }

            // A blank or whitespace-only project name is replaced by the file name argument
            // exactly as the caller passed it, including any directory part.
            if (string.IsNullOrWhiteSpace(dataContract.ProjectData.Name))
                dataContract.ProjectData.Name = ideaProjectFileName;

            ServiceInitData = new WsServiceInitData<ConDataContract>()
            {
                AppName = "Con",
                SubApp = "con",
                RequiredCulture = "en",
                ServiceInitData = dataContract
            };
            // IsServiceOpen is set only after OpenService returns. If OpenService throws, the flag
            // keeps its previous value.
            this.OpenService();
            this.IsServiceOpen = true;
        }

        /// <summary>
        /// Does the same as OpenIdeaProjectFile without unpacking anything. The contract is used
        /// exactly as given, so a blank project name stays blank.
        /// </summary>
        public void OpenFromData(ConDataContract conDataContract)
        {
            Initialize(null);

            // here the container is initializeted 
            myContainer = InitializeContainer();

            CreateDirectories();

            ServiceInitData = new WsServiceInitData<ConDataContract>()
            {
                AppName = "Con",
                SubApp = "con",
                RequiredCulture = "en",
                ServiceInitData = conDataContract
            };
            this.OpenService();
            this.IsServiceOpen = true;
        }

        /// <summary>
        /// Builds the JSON text by hand. The result has a "Connections" array with one object per
        /// connection, in ascending key order. Each object holds the connection's Id and
        /// AnalysisCheck as strings, its Forces, its active load items under "LEs", and then
        /// whatever ConnectionModelToJSON writes for the freshly regenerated connection model.
        /// </summary>
        public StringParam WriteConnectionModelToJSON()
        {
            var connEditor = myContainer.Container.Resolve<IConnectionEditor>() as ConnectionPlugIn.ConnectionEditor;
            // Every method here that loops over connections calls this once, before any connection
            // is made active.
            connEditor.InputOutputManager.ReadData();


            StringBuilder b = new StringBuilder();
            string tab = "  ";
            b.AppendLine(tab + "{");
            b.AppendLine(tab + "\"Connections\": [");
            int i = 0;
            // The keys are sorted and copied into a list before the loop, and each connection is
            // then fetched by its key.
            foreach (var j in myModel.Data.Connections.OrderBy((v) => v.Key).Select((v) => v.Key).ToList())
            {
                var conn = myModel.Data.Connections[j];
                // The counter i decides whether a separator comes first. With keys 3 and 7, for
                // example, the object for key 3 is written without a leading comma and the object
                // for key 7 is preceded by ",".
                if (i > 0)
                {
                    b.AppendLine(",");
                }
                b.AppendLine(tab + tab + "{");
                b.AppendLine(tab + tab + string.Format("\"Id\": \"{0}\",", conn.Id.ToString()));
                b.AppendLine(tab + tab + string.Format("\"AnalysisCheck\": \"{0}\",", conn.Header.AnalysisCheck.ToString()));
                b.AppendLine(tab + tab + "\"Forces\": [");
                // Inner arrays use a boolean instead of a counter, with the same rule: a comma
                // goes before every element except the first one written.
                bool first = true;
                foreach (var f in conn.Forces)
                {
                    if (!first)
                    {
                        b.AppendLine(",");
                    }
                    first = false;
                    b.Append(tab + tab + tab + "{ ");
                    b.Append(string.Format("\"Id\": {0}, \"Beam\": {1}, \"LE\": {2}, \"N\": {3}, \"Vy\": {4}, \"Vz\": {5}, \"Mx\": {6}, \"My\": {7}, \"Mz\": {8}", f.Key, f.Value.BeamId, f.Value.LoadId, f.Value.N, f.Value.Vy, f.Value.Vz, f.Value.Mx, f.Value.My, f.Value.Mz));
                    b.Append(" }");
                }
                b.AppendLine(" ],");

                b.AppendLine(tab + tab + "\"LEs\": [ ");
                first = true;
                foreach (var f in conn.Loads)
                {
                    // Inactive loads are skipped before the first flag is touched, so they never
                    // produce a stray comma. If no load is active, the array is written empty.
                    if (f.Value.IsActive)
                    {
                        if (!first)
                        {
                            b.AppendLine(",");
                        }
                        first = false;
                        b.Append(tab + tab + tab + "{ ");
                        // JsonConvert.ToString wraps the name in quotes and escapes it. A name
                        // such as A"B becomes "A\"B", which keeps the output valid JSON where a
                        // raw Format would not.
                        b.Append(string.Format("\"Id\": {0}, \"Name\": {1}", f.Key, JsonConvert.ToString(f.Value.Name)));
                        b.Append(" }");
                    }
                }
                b.AppendLine(" ],");

                // Makes this connection the editor's active item. The cast uses "as", so an item
                // that is not a ConnEditorItem becomes null and the next line throws
                // NullReferenceException.
                var connItem = ConnectionEditorTools.SetActualConnItem(connEditor, conn.Header.ConnectionID, myModel.Data) as ConnEditorItem;
                // The connection is fully regenerated before it is written, so the exported model
                // reflects its current operations.
                connItem.FullRegenerateConnection();
                b.Append(ConnectionModelToJSON.Write(connItem.ConnectionModel));

                b.AppendLine("}");
                i++;
            }
            b.AppendLine("]");
            b.AppendLine("}");
            return new StringParam() { Value = b.ToString() };
        }

        /// <summary>
        /// Applies one template, with the given main member id and attached member ids, to every
        /// connection in ascending key order. Each connection's model JSON is appended directly to
        /// the array, with none of the Id, force or load wrapper that WriteConnectionModelToJSON
        /// adds.
        /// </summary>
        public StringParam ApplySimpleTemplateToJSON(StringParam template, IntParam mainMember, List<IntParam> attachedMembers)
        {
            var connEditor = myContainer.Container.Resolve<IConnectionEditor>() as ConnectionPlugIn.ConnectionEditor;
            connEditor.InputOutputManager.ReadData();

            StringBuilder b = new StringBuilder();
            b.AppendLine(@"{");
            b.AppendLine(@"""Connections"": [");

            int i = 0;
            foreach (var conn in myModel.Data.Connections.OrderBy((v) => v.Key).Select((v) => v.Value).ToList())
            {
                if (i > 0)
                {
                    b.AppendLine(",");
                }

                var connItem = ConnectionEditorTools.SetActualConnItem(connEditor, conn.Header.ConnectionID, myModel.Data) as ConnEditorItem;

                // The IntParam wrappers are unwrapped into plain ints again for each connection,
                // so every connection receives the same member list.
                var attachedM = new List<int>();
                foreach (var attm in attachedMembers)
                {
                    attachedM.Add(attm.Value);
                }
                connItem.ApplySimpleTemplate(template.Value, null, mainMember.Value, attachedM);

                b.Append(ConnectionModelToJSON.Write(connItem.ConnectionModel));
                i++;
            }

            b.AppendLine("]");
            b.AppendLine("}");
            return new StringParam() { Value = b.ToString() };
        }

        /// <summary>
        /// Works like ApplySimpleTemplateToJSON, except that the template is applied with no member
        /// selection and with null settings.
        /// </summary>
        public StringParam ApplyTemplateToJSON(StringParam template)
        {
            var connEditor = myContainer.Container.Resolve<IConnectionEditor>() as ConnectionPlugIn.ConnectionEditor;
            connEditor.InputOutputManager.ReadData();

            StringBuilder b = new StringBuilder();
            b.AppendLine(@"{");
            b.AppendLine(@"""Connections"": [");

            int i = 0;
            foreach (var conn in myModel.Data.Connections.OrderBy((v) => v.Key).Select((v) => v.Value).ToList())
            {
                if (i > 0)
                {
                    b.AppendLine(",");
                }
                var connItem = ConnectionEditorTools.SetActualConnItem(connEditor, conn.Header.ConnectionID, myModel.Data) as ConnEditorItem;
                connItem.ApplyTemplate(template.Value, null);
                b.Append(ConnectionModelToJSON.Write(connItem.ConnectionModel));
                i++;
            }

            b.AppendLine("]");
            b.AppendLine("}");
            return new StringParam() { Value = b.ToString() };
        }

        /// <summary>
        /// Without import settings, or when they name no default bolt assembly, the lite helper
        /// picks the assembly from the design code alone. Otherwise the named assembly is looked up
        /// and only the first element of the returned tuple is used. In both cases the project's
        /// materials are mapped through a ConversionTableAdapter.
        /// </summary>
        private BoltAssemblyData CreateBoltAssemblyData(CodeType designCode, IdeaConImportSettings importSettings)
        {
            IMaterialContainerConversionTable conversionTable = new ConversionTableAdapter(myModel.Data.Material);

            if (importSettings == null || string.IsNullOrEmpty(importSettings.DefaultBoltAssembly))
            {
                return ConnectionModelHelperLite.GetBoltAssemblyData(SharedAppData.Container, null, designCode,
                    conversionTable);
            }
            else
            {
                return ConnectionModelHelper.GetBoltAssemblyDataByName(SharedAppData.Container, importSettings.DefaultBoltAssembly, designCode,
                    conversionTable).Item1;
            }
        }

        public int CreateBoltAssemblyByName(string boltAssemblyName)
        {
            // Only an assembly whose name matches exactly is reused. When none matches,
            // FirstOrDefault yields a default pair whose Value is null, and that is what the check
            // below tests.
            var found = myModel.Data.BoltAssembly.Where((v) => v.Value.ReadName() == boltAssemblyName).FirstOrDefault();
            if (found.Value != null)
                return found.Key;

            IMaterialContainerConversionTable conversionTable = new ConversionTableAdapter(myModel.Data.Material);

            CodeType designCode = Model.Data.ProjectData.CountryCode;
            // The lookup uses the project's country code as the design code. Item1 is the assembly
            // data and Item2 is its bolt grade material.
            var tup = ConnectionModelHelper.GetBoltAssemblyDataByName(SharedAppData.Container, boltAssemblyName, designCode, conversionTable);
            var baData = tup.Item1;
            if (baData == null)
            {
                // Returns -1 when the library has no assembly of that name. Nothing has been added
                // to the model at that point.
                return -1;
            }

            var bolt = tup.Item2;
            string boltGradeName = bolt.ReadName();
            var materialFound = myModel.Data.Material.Where((p) => p.Value.ReadName() == boltGradeName).FirstOrDefault();
            int material = -1;
            if (materialFound.Value == null)
            {
                // A new material gets the next key after the current largest one. Keys {1, 2, 5},
                // for example, give 6, and an empty collection gives 1.
                material = myModel.Data.Material.Any() ? myModel.Data.Material.Max((p) => p.Key) + 1 : 1;
                // Id and IdMprl.Id are both set to the new key, so the material is consistent with
                // the key it is stored under.
                bolt.Id = material;
                bolt.IdMprl.Id = material;
                myModel.Data.Material.Add(material, bolt);
            }
            else
            {
                material = materialFound.Key;
                // A grade already present under the same name is reused instead of being added a
                // second time.
                bolt = materialFound.Value;
            }

            // The assembly id is derived in the same way as the material key: the largest existing
            // key plus one, or 1 when the collection is empty.
            int id = myModel.Data.BoltAssembly.Any() ? myModel.Data.BoltAssembly.Max((p) => p.Key) + 1 : 1;
            baData.Id = id;
            // Whichever branch ran, bolt now refers to the material that is stored in the model,
            // so the new assembly links to that stored grade.
            baData.LibData.WriteObject(4, bolt.IdMprl);
            myModel.Data.BoltAssembly.Add(id, baData);
            return id;
        }

        /// <summary>
        /// Reads the optional import settings from binary form. If the model has no bolt assemblies
        /// yet, it adds one under key 1, built from those settings and the project's country code.
        /// Nothing else is changed.
        /// </summary>
        public void ApplyTemplate(List<int> connIDs, byte[] template, byte[] importSettings)
        {
            IdeaConImportSettings importSetsObj = null;
            if (importSettings != null)
            {
                importSetsObj =
                    DataSerializer<IdeaConImportSettings>.ReadBIN(importSettings);

            }

            var baData = myModel.Data.BoltAssembly;
            if (!baData.Any())
            {
                BoltAssemblyData added = CreateBoltAssemblyData(myModel.Data.ProjectData.CountryCode, importSetsObj);
                baData.Add(1, added);
            }
        }

        public void ApplyTemplate(Guid connectionId, string templateFileName, TemplateSetting templateSettings)
        {
            // Guid.Empty selects the first entry that the Connections collection enumerates, which
            // is not necessarily the lowest key. An empty collection makes First throw
            // InvalidOperationException.
            if (connectionId == Guid.Empty)
                connectionId = myModel.Data.Connections.First().Value.Header.ConnectionID;

            var conEditor = myContainer.Container.Resolve<IConnectionEditor>() as ConnectionPlugIn.ConnectionEditor;
            var connItem = ConnectionEditorTools.SetActualConnItem(conEditor, connectionId, myModel.Data) as ConnEditorItem;
            connItem.ApplyTemplate(templateFileName, templateSettings);
        }

        public void DeleteAllOperations(Guid connectionId)
        {
            // An empty Guid falls back to the first enumerated connection, as in ApplyTemplate
            // above.
            if (connectionId == Guid.Empty)
                connectionId = myModel.Data.Connections.First().Value.Header.ConnectionID;

            var conEditor = myContainer.Container.Resolve<IConnectionEditor>() as ConnectionPlugIn.ConnectionEditor;
            var connItem = ConnectionEditorTools.SetActualConnItem(conEditor, connectionId, myModel.Data) as ConnEditorItem;
            connItem.DeleteAllOperations();
        }

        /// <summary>
        /// Walks the connections in the collection's own order, not sorted by key. Every connection
        /// reads from the same template stream, and all of them add to the same newRecords list.
        /// </summary>
        public void ApplyTemplate(List<int> connIDs, byte[] template, TemplateSetting templateSettings)
        {
            var connectionEditor = myContainer.Container.Resolve<IConnectionEditor>() as ConnectionPlugIn.ConnectionEditor;
            connectionEditor.InputOutputManager.ReadData();

            using (MemoryStream templateStream = new MemoryStream(template))
            {
                List<WsDataRecord> newRecords = new List<WsDataRecord>();
                foreach (var conn in myModel.Data.Connections.Values)
                {
                    var connItem = ConnectionEditorTools.SetActualConnItem(connectionEditor, conn.Header.ConnectionID, myModel.Data) as ConnEditorItem;
                    connItem.ApplyTemplateFromStream(templateStream, newRecords, templateSettings);
                }
            }
        }

        public void CreateNewConnection(ConnectionDataContract data)
        {
            var connectionEditor = myContainer.Container.Resolve<IConnectionEditor>() as ConnectionPlugIn.ConnectionEditor;
            // The connection is passed with Guid.Empty as its identifier, and the contract
            // supplies the data.
            connectionEditor.DirectSetConnItem(Guid.Empty, data);
        }

        /// <summary>
        /// The cancellation scope stays alive until Calculate returns, and its token is handed to
        /// each analysis. Connections are calculated in ascending key order.
        /// </summary>
        public CalculateAllResult CalculateAll()
        {
            using (WsServiceCancellation cancellation = new WsServiceCancellation(this))
            {
                CalculateAllResult res = new CalculateAllResult();

                var connectionEditor = myContainer.Container.Resolve<IConnectionEditor>() as ConnectionPlugIn.ConnectionEditor;
                connectionEditor.InputOutputManager.ReadData();

                List<ConnData> sortedConnections = myModel.Data.Connections.OrderBy((v) => v.Key).Select((v) => v.Value).ToList();                

                return Calculate(res, connectionEditor, sortedConnections, cancellation.GetCancellationToken());
            }
        }

        /// <summary>
        /// For each connection, this regenerates it and runs the plastic analysis. Only when the
        /// analysis reports success does it record one LoadCaseResult per finished FEM task and
        /// then collect the check results. A failed connection adds nothing and does not stop the
        /// loop. The result object passed in is filled in place and returned.
        /// </summary>
        private CalculateAllResult Calculate(CalculateAllResult res, ConnectionEditor connectionEditor, List<ConnData> sortedConnections, 
            System.Threading.CancellationToken cancellationToken)
        {
            foreach (var conn in sortedConnections)
            {
                var connEditorItem = ConnectionEditorTools.SetActualConnItem(connectionEditor, conn.Header.ConnectionID, myModel.Data) as ConnEditorItem;
                connEditorItem.FullRegenerateConnection();

                List<GALVENO.K2Solver.FemSolverServiceTask> femCalcFinished;

                bool res1 = connEditorItem.PlasticAnalysis(false, out femCalcFinished, cancellationToken);

                if (res1)
                {
                    foreach (var femCalc in femCalcFinished)
                    {
                        res.CalculatedLoadceses.Add(new LoadCaseResult
                        {
                            ConnectionId = conn.Id,
                            LoadCaseId = femCalc.CalcCaseId,
                            SolverInputFile = femCalc.SolverInputFile,
                        });
                    }

                    connEditorItem.GetCheckResultsData(null);
                }
            }

            return res;
        }

        public CalculateAllResult CalculateProject(Guid connectionId)
        {
            using (WsServiceCancellation cancellation = new WsServiceCancellation(this))
            {
                CalculateAllResult res = new CalculateAllResult();

                var connectionEditor = myContainer.Container.Resolve<IConnectionEditor>() as ConnectionPlugIn.ConnectionEditor;
                connectionEditor.InputOutputManager.ReadData();

                // This filters on the connection's id in its header, not on the key. No match gives an empty list, and
                // the method returns an empty result without error.
                List<ConnData> sortedConnections = myModel.Data.Connections.Where((v)=>v.Value.Header.ConnectionID == connectionId).OrderBy((v) => v.Key).Select((v) => v.Value).ToList();

                // Shares the same calculation loop as CalculateAll, but runs it only over the
                // filtered list.
                return Calculate(res, connectionEditor, sortedConnections, cancellation.GetCancellationToken());
            }
        }

        /// <summary>
        /// Activates the given connection and serialises its cost estimation to JSON with
        /// Newtonsoft. Unlike the template methods, this method gives Guid.Empty no special
        /// meaning.
        /// </summary>
        public string GetConnectionCost(Guid connectionId)
        {
            var connEditor = myContainer.Container.Resolve<IConnectionEditor>() as ConnectionPlugIn.ConnectionEditor;
            var connItem = ConnectionEditorTools.SetActualConnItem(connEditor, connectionId, myModel.Data) as ConnEditorItem;
            return JsonConvert.SerializeObject(connItem.ConItemChecks.GetCostEstimation());
        }
    }
}
