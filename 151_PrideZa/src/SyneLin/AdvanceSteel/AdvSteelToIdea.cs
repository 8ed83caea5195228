/*
 * Turns the current Advance Steel selection into a connection data contract. The constructor makes
 * sure a WPF Application exists and hooks an assembly resolver that loads missing DLLs from this
 * assembly's folder; Dispose removes that hook again. GetSelection checks the seat and a stored
 * licence value, and only then asks AdvanceSteelToIdeaTool for the selection. Create chains
 * GetSelection into CreateIdeaConProject, while CreateIxvolix first fills SelectedBeams from an
 * existing selection. CreateIdeaConProject builds an open model for the design code's country,
 * adds the connection, checks it against service-supplied cross-sections and materials, and
 * imports the result.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.CADLink.GraphicsSystem;
using Autodesk.AdvanceSteel.Connections;
using Autodesk.AdvanceSteel.CrossSections;
using Autodesk.AdvanceSteel.DocumentManagement;
using Autodesk.AdvanceSteel.DotNetRoots.Units;
using Autodesk.AdvanceSteel.Modelling;

using SyneLin.ConnectionService.Service;
using SyneLin.LTools;
using SyneLin.LTools.Data;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using OpenModelTypes = SyneLin.OpenModel;
using PrideZa.LinkTools;
using PrideZa.OpenModelLink;
using WsBasicTypes = SyneLin.WsBasicTypes;
using PrideZa.Plugin;
using PrideZa.Plugin.ConversionTables;
using PrideZa.AdvanceSteel;
using PrideZa.AdvanceSteelPlugin;
using PrideZa.License;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using PrideZa.Diagnostics;
using System.Windows;
using ASOUnitty = Autodesk.AdvanceSteel.DotNetRoots.Units;
using AsUnit = Autodesk.AdvanceSteel.DotNetRoots.Units.Unit;
using CountryCodeAdapter = PrideZa.AdvanceSteel.CountryCodeAdapter;

namespace SyneLin.AdvanceSteel {
    internal class AdvSteelToIdea:IDisposable {
        private bool disposed = false;
        private static ApplicationTracking Tracking;

        internal CodeType DesignCode { get; set; }

        internal static String GetName() {
            return "AS2019";
        }

        internal static String GetAppTempDir() {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN");
        }

        internal static String GetProjTempDir() {
            // A new GUID is appended on every call, so two calls give two different folders; the
            // folder itself is not created here.
            return Path.Combine(GetAppTempDir(), Guid.NewGuid().ToString());
        }

        PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("as.plugin.advsteeltoidea");

        /// <summary>
        /// Constuctor
        /// </summary>
        internal AdvSteelToIdea(CodeType designCode) {
            DesignCode = designCode;
            // WPF allows one Application per AppDomain and its constructor sets
            // Application.Current, so the check keeps a second construction, which would throw,
            // from happening when the host already has one.
            if (System.Windows.Application.Current == null) {
                System.Windows.Application wpfapp = new System.Windows.Application();
                // A zero-size, borderless window that is hidden from the taskbar serves as
                // MainWindow; it is assigned but never shown here.
                System.Windows.Application.Current.MainWindow = new System.Windows.Window() {
                    Width = 0,
                    Height = 0,
                    ShowInTaskbar = false,
                    WindowStyle = WindowStyle.None,
                    ShowActivated = false,
                    Topmost = true
                };
            }

            // Written to a static property, so the most recently constructed instance sets the
            // folder that the static resolver searches for every instance.
            IdeaInstallDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Each instance subscribes once, and Dispose removes that subscription; an instance
            // that is never disposed leaves the handler attached to the domain.
            AppDomain.CurrentDomain.AssemblyResolve += IdeaResolveEventHandler;
        }
        public String GetProjetPath() {
            // Returns the file name of the active document's database, so it depends on a document
            // being open.
            var ss = DocumentManager.GetCurrentDocument().CurrentDatabase.getFileName();
            return ss;
        }
        internal PrideZa.CADCommon.SelectionDescriptor GetSelection(bool skipConnectedParts = false,
            bool skipConPointAndBeam = false) {
            ideaLogger.LogDebug("GetSeletion started.");
            StringEncoder enc = new StringEncoder();
            // Any exception in this block goes to the same catch: a failed seat reservation, a
            // missing or zero value under key 1034, or a value there that is not a boxed uint and
            // fails the cast. The message of the exception thrown inside is never shown.
            try {
                LicenseObjectFactory.CreateInstance<ISeatStatusProvider>().EnsureSeatReserved(null);

                object dat;
                CI.Common.DE.Instance.Data.TryGetValue(1034, out dat);
                if (dat == null || (uint)dat == 0) {
                    throw new Exception(enc.Decrypt(() => {
                        return new Byte[] { 95, 1, 102, 3, 33, 5, 105, 7, 99, 9, 121, 11, 47, 13, 56, 15, 37, 17, 32, 19 };
                    }));
                }
            }
            catch (Exception) {
                UserInteraction.PrintMess(enc.Decrypt(() => {
                    return new Byte[] { 69, 1, 112, 3, 118, 5, 105, 7, 122, 9, 48, 11, 44, 13, 66, 15, 121, 17, 113, 19, 113, 21, 120, 23, 107, 25, 127, 27, 60, 29, 112, 31, 79, 33, 86, 35, 4, 37, 64, 39, 71, 41, 95, 43, 66, 45, 74, 47 };
                }));
                // Callers take null as "no selection", and Create returns null in turn.
                return null;
            }
            // Tracking is static, so the app is tracked on the first selection that passes the
            // check and not again in this process.
            if (Tracking == null) {
                Tracking = new ApplicationTracking("<tracking-id>");
                Tracking.TrackApp(GetName());
            }
            ideaLogger.LogEventInformation( new PrideZa.Diagnostics.BimPluginCommandEvent(GetName()));

            AdvanceSteelToIdeaTool tool = new AdvanceSteelToIdeaTool();
            return tool.GetSelection(skipConnectedParts, skipConPointAndBeam);
        }

        internal ConModeler.Data.ConDataContract Create(bool skipConnectedParts = false) {
            PrideZa.CADCommon.SelectionDescriptor sel = GetSelection(skipConnectedParts);
            if (sel == null)
                return null;

            return CreateIdeaConProject(sel);
        }

        internal ConModeler.Data.ConDataContract CreateIxvolix(PrideZa.CADCommon.SelectionDescriptor selection) {
            // Replaces any earlier SelectedBeams list, so the result holds only the objects
            // resolved from selection.Beams in this call.
            selection.SelectedBeams = new List<Beam>();
            foreach (ObjectId id in selection.Beams) {
                long idOld = id.AsOldId();
                FilerObject obj = DatabaseManager.Open(id);
                // Ids that fail to open and objects of any other type are skipped, so
                // SelectedBeams can be shorter than Beams.
                if (obj != null) {
                    FilerObject.eObjectType type = obj.Type();
                    switch (type) {
                        case FilerObject.eObjectType.kBeamObject:
                        Beam bm = obj as Beam;
                        selection.SelectedBeams.Add(bm);
                        break;
                    case FilerObject.eObjectType.kCompundBeamObject:
                        CompoundStraightBeam csb = obj as CompoundStraightBeam;
                        selection.SelectedBeams.Add(csb as Beam);
                        break;
                    case FilerObject.eObjectType.kPolyBeamObject:
                        PolyBeam pb = obj as PolyBeam;
                        selection.SelectedBeams.Add(pb as Beam);
                        break;
                    default:
                        continue;
                    }
                }
            }
            return CreateIdeaConProject(selection);
        }

        internal ConModeler.Data.ConDataContract CreateIdeaConProject(PrideZa.CADCommon.SelectionDescriptor selection) {

            // Three fresh id tables are made for each project, so point, selection and member ids
            // are never shared between calls.
            AdvanceSteelToIOM ai2OM = new AdvanceSteelToIOM { ConversionPointIdTable = new ConversionIdTable(),
                ConversionSelectionIdTable = new ConversionIdTable(), ConversionMemberIdTable = new ConversionIdTable() };

            // The adapter's string is parsed by name into CountryCode; a string that names no
            // member makes Enum.Parse throw ArgumentException.
            CountryCode countryCode = (CountryCode)Enum.Parse(typeof(CountryCode),
                CountryCodeAdapter.CountryCodeAdapt(this.DesignCode));

            // Convert to IOM
            OpenModel.OpenModel openModel = ai2OM.CreateIDEAOpenModel(countryCode);
            // The import gets a result set that holds a single empty ResultOnMembers entry.
            OpenModelResult resultOpenModel = new OpenModelResult {
                ResultOnMembers = new List<ResultOnMembers>() {
                    new ResultOnMembers()
                }
            };
            ai2OM.AddConnectionToOpenModel(openModel, selection);


            IList<Tuple<string , string , string , string >> listCroSections = null;
            IList<Tuple<string , string , string >> listMaterials  = null;

            // Loads the manager assembly by name before the service starts; if normal probing
            // fails, IdeaResolveEventHandler looks for it in the install folder.
            var asm = System.Reflection.Assembly.Load("SyneLin.MprlManager");

            // Set before the ConnectionSrv is constructed; the using disposes the service as soon
            // as both lists have been fetched for the model's country code.
            ConnectionSrvSingleton.IsSelfHosted = true;
            using (ConnectionSrv connectionSrv = new ConnectionSrv()) {
                listCroSections = connectionSrv.GetCrossections(openModel.OriginSettings.CountryCode);
                listMaterials = connectionSrv.GetMaterials(openModel.OriginSettings.CountryCode);
            }

            ConverseFactory converseFactory = new ConverseFactory(openModel, listCroSections, listMaterials);
            // CheckConversion returns a model that replaces openModel, and only that checked model
            // is imported.
            openModel = converseFactory.CheckConversion();

            // Create 
            OpenModelLink importer = new OpenModelLink();
            return importer.Import(openModel, resultOpenModel, 0);
        }

        public static string IdeaInstallDir { get; set; }

        /// <summary>
        /// Resolver
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private static System.Reflection.Assembly IdeaResolveEventHandler(object sender, ResolveEventArgs args) {
            try {
                var assemblyName = new System.Reflection.AssemblyName(args.Name);
                var file = System.IO.Path.Combine(IdeaInstallDir, assemblyName.Name + ".dll");
                if (File.Exists(file)) {
                    return Assembly.LoadFile(file);
                }
            }
            catch (Exception) {
                // ignored
            }
            // Returning null, also after any swallowed exception such as a null IdeaInstallDir,
            // lets the runtime go on with its normal failure or with other handlers.
            return null;
        }

        public void Dispose() {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }


        private void Dispose(bool disposing) {
            // The flag turns repeated Dispose calls into no-ops, so the handler is unsubscribed at
            // most once.
            if (!disposed) {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing) {
                    AppDomain.CurrentDomain.AssemblyResolve -= IdeaResolveEventHandler;
                }

                // Note disposing has been done.
                disposed = true;
            }
        }
    }
}
