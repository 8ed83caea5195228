/*
 * Wraps model selection and conversion to connection data for one design code, with a hidden host
 * window for the dialogs. The constructor makes sure a WPF Application with an invisible main
 * window exists and hooks assembly resolution to the folder of this assembly. SelectModel checks
 * the seat and lets the user pick members, then gathers them into a SelectionDescriptor.
 * ConvertToContract turns that descriptor into a ConDataContract, showing the mapping editor over
 * the hidden window when items are missing. Dispose detaches the resolve handler, so each instance
 * should be disposed once its conversions finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Modelling;
using GALVENO;
using ConModeler.Data;
using SyneLin.AdvanceSteel;
using SyneLin.ConversionSupportUI;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;

namespace Sentinels
{
    internal partial class ConnectionCheckHost : IDisposable
    {
        /// <summary>
        /// Set once by Dispose(bool) so that repeated Dispose calls do nothing.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Static, so the tracker created by the first SelectModel call is reused by every later
        /// instance in the process.
        /// </summary>
        private static ApplicationTracking trackerService;
        private IIdeaLogger log = IdeaDiagnostics.GetLogger("ConnectionCheck", default(LoggerCreationOptions));

        /// <summary>
        /// Order matters: the Application must exist before any method uses
        /// Application.Current.MainWindow, and IdeaInstallDir must be set before the resolve
        /// handler first runs.
        /// </summary>
        internal ConnectionCheckHost(CodeType designCode)
        {
            DesignCode = designCode;

            // Only one WPF Application may exist per AppDomain, so an existing one is kept along
            // with its own main window.
            if (Application.Current == null)
            {
                // Constructing an Application registers it as Application.Current, which the next
                // line reads back.
                new Application();

                Application app = Application.Current;
                // A zero-size borderless window kept out of the taskbar serves as the owner for
                // the mapping dialogs, which show and hide it around each use.
                Window w = new Window();
                w.Height = 0;
                w.Width = 0;
                w.Topmost = false;
                w.WindowStyle = WindowStyle.None;
                w.ShowInTaskbar = false;
                w.ShowActivated = true;
                app.MainWindow = w;
            }

            // Static and overwritten by every new instance; the resolve handler reads it to find
            // assemblies beside this one.
            IdeaInstallDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Detached again in Dispose(bool); an undisposed instance leaves the handler attached
            // to the AppDomain.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomainOnAssemblyResolve);
        }

        #region Public Properties

        internal CodeType DesignCode { get; set; }

        public static string IdeaInstallDir { get; set; }

        #endregion

        #region Public Methods

        internal static string GetTrackingName() { return "AS_PrideZa"; }

        /// <summary>
        /// Returns null when the seat check fails or the selection throws. With hideSelection set,
        /// SelectedObjects is left unset and Beams stays empty, so callers must fill them.
        /// </summary>
        internal SelectionDescriptor SelectModel(bool returnAllMembers = false, bool hideSelection = false)
        {
            object licenseState = null;
            ResourceStringReader reader = new ResourceStringReader();
            try
            {
                // Any exception here, including the one thrown below for a zero or null state,
                // lands in the catch; only the error text is traced and null is returned.
                LicenseServices.Register(LicenseObjectFactory.CreateInstance<ISeatStatusProvider>(), null);
                LicenseServices.Current.Seat.Verify(1034, ref licenseState);
                // The state comes back boxed in an object, so it is unboxed to uint; zero counts
                // as no seat, the same as null.
                if (licenseState == null || (uint)licenseState == 0u)
                {
                    throw new Exception(reader.Read(GetLicenseMessageData, 0, '\0'));
                }
            }
            catch (Exception)
            {
                System.Diagnostics.Trace.WriteLine(reader.Read(GetLicenseErrorData, 0, '\0'));
                return null;
            }

            // The tracker is created lazily on the first successful seat check and shared
            // afterwards through the static field.
            if (trackerService == null)
            {
                trackerService = (ApplicationTracking)IdeaLibServiceFactory.GetApplicationTracker("Advance Steel");
                trackerService.ApplicationVersionNumber = GetTrackingName();
            }

            log.Info(TraceInfoMessages.SelectSteelMembers + "..");

            SelectionDescriptor msdInitial = new SelectionDescriptor();
            msdInitial.Beams = new List<Autodesk.AdvanceSteel.Modelling.Beam>();
            // Today's date, midnight, stays the reference only when returnAllMembers is true;
            // otherwise it is replaced by the current time below.
            msdInitial.ReferenceTime = DateTime.Today;
            SelectionDescriptor msd = msdInitial;

            // Runs before selection so section data is ready when the beams are read.
            AscadHelperProfilesMethods.InitializeSectionList();

            if (!hideSelection)
            {
                try
                {
                    // A user cancel or other failure in the prompt is logged and returns null
                    // rather than a partly filled descriptor.
                    msd.SelectedObjects = UserInteraction.SelectObjects("Select members", 0);
                }
                catch (Exception e)
                {
                    log.Error(TraceInfoMessages.ErrorInSelectSteelMembers, e);
                    return null;
                }

                System.Diagnostics.Trace.WriteLine(TraceInfoMessages.SelectSteelMembers + " OK");

                msd.SelectionTime = DateTime.Now;
                // Beams was created empty above, so it ends up holding only beams from this
                // selection.
                CollectBeams(msd);
            }

            if (!returnAllMembers)
            {
                System.Diagnostics.Trace.WriteLine(TraceInfoMessages.UseOnlyChangedParts);
                // Set after selection, so the reference time is later than SelectionTime.
                msd.ReferenceTime = DateTime.Now;
            }

            return msd;
        }

        /// <summary>
        /// Appends to msd.Beams without clearing it, so calling this twice on one descriptor lists
        /// members twice. Objects that do not open, or are neither beam, compound straight beam nor
        /// poly beam, are skipped.
        /// </summary>
        public static void CollectBeams(SelectionDescriptor msd)
        {
            foreach (ObjectId idEnum in msd.SelectedObjects)
            {
                FilerObject obj = DatabaseManager.Open(idEnum);

                if (obj == null)
                {
                    continue;
                }

                switch (obj.ObjectType)
                {
                    case FilerObject.eObjectType.kBeam:
                        Autodesk.AdvanceSteel.Modelling.Beam beamParent = obj as Autodesk.AdvanceSteel.Modelling.Beam;
                        msd.Beams.Add(beamParent);
                        break;
                    case FilerObject.eObjectType.kCompoundStraightBeam:
                        CompoundStraightBeam compoundParent = obj as CompoundStraightBeam;
                        msd.Beams.Add(compoundParent);
                        break;
                    case FilerObject.eObjectType.kPolyBeam:
                        PolyBeam polyParent = obj as PolyBeam;
                        msd.Beams.Add(polyParent);
                        break;
                }
            }
        }

        internal ConDataContract BuildContractFromSelection(SelectionDescriptor msd)
        {
            // Replaced first so that beams from an earlier collection on this descriptor are not
            // doubled.
            msd.Beams = new List<Autodesk.AdvanceSteel.Modelling.Beam>();

            foreach (ObjectId idEnum in msd.SelectedObjects)
            {
                FilerObject obj = DatabaseManager.Open(idEnum);
                if (obj == null)
                {
                    continue;
                }

                switch (obj.ObjectType)
                {
                    case FilerObject.eObjectType.kBeam:
                        Autodesk.AdvanceSteel.Modelling.Beam beamParent = obj as Autodesk.AdvanceSteel.Modelling.Beam;
                        msd.Beams.Add(beamParent);
                        break;
                    case FilerObject.eObjectType.kCompoundStraightBeam:
                        CompoundStraightBeam compoundParent = obj as CompoundStraightBeam;
                        msd.Beams.Add(compoundParent);
                        break;
                    case FilerObject.eObjectType.kPolyBeam:
                        PolyBeam polyParent = obj as PolyBeam;
                        msd.Beams.Add(polyParent);
                        break;
                }
            }

            return ConvertToContract(msd);
        }

        /// <summary>
        /// Passes false for hideSelection, so the user is always prompted; null from SelectModel is
        /// returned as null.
        /// </summary>
        internal ConDataContract BuildContract(bool returnAllMembers = false)
        {
            SelectionDescriptor msd = SelectModel(returnAllMembers, false);
            if (msd == null)
                return null;

            return ConvertToContract(msd);
        }

        /// <summary> Converts the selection into connection data </summary>
        /// <param name="msd">The msd.</param>
        /// <returns>ConDataContract.</returns>
        internal ConDataContract ConvertToContract(SelectionDescriptor msd)
        {
            ConDataContract conData = null;

            ContractFactory factory = new ContractFactory();
            // The snapshot is taken before the first run so missing section or material items can
            // be reported into mir.
            ModelSnapshot snapshot = factory.Create(msd.ConnectionNodes, msd.Beams, msd.Plates);
            // DesignCode is mapped to CountryCode by enum member name, so both enums need a member
            // of the same name or Enum.Parse throws.
            MissingItemsReport mir = new MissingItemsReport(MissingItemsReport.AdvanceSteelID, (CountryCode)Enum.Parse(typeof(CountryCode), DesignCode.ToString()));

            // One runner serves both passes: a first run that collects missing items and a second
            // run after they are mapped.
            using (ConnectionCheckRunner runner = new ConnectionCheckRunner(DesignCode))
            {
                conData = runner.Run(snapshot, mir);
                if (mir.HasMissingItems)
                {
                    if (!IdeaConCheckCmdBase.ResourcesInitialized)
                    {
                        LoadResources();
                        IdeaConCheckCmdBase.ResourcesInitialized = true;
                    }

                    // The hidden main window is shown only while the editor is open so it can own
                    // the dialog, then hidden on either outcome.
                    Application.Current.MainWindow.Show();
                    // A false result ends the conversion with null and no contract.
                    if (!ConversionMappingEditor.Resolve(mir, Application.Current.MainWindow))
                    {
                        Application.Current.MainWindow.Hide();
                        return null;
                    }

                    Application.Current.MainWindow.Hide();

                    // The snapshot is rebuilt from the same descriptor so the new mappings apply,
                    // and the rerun gets a null report since nothing more is collected.
                    snapshot = factory.Create(msd.ConnectionNodes, msd.Beams, msd.Plates);
                    conData = runner.Run(snapshot, null);
                }
            }

            return conData;
        }

        /// <summary>
        /// Opens the mapping editor on its own, loading the shared resources first if no earlier
        /// call has loaded them.
        /// </summary>
        internal void EnsureInitialized()
        {
            if (!IdeaConCheckCmdBase.ResourcesInitialized)
            {
                LoadResources();
                IdeaConCheckCmdBase.ResourcesInitialized = true;
            }

            Application.Current.MainWindow.Show();
            ConversionMappingEditor.Show(MissingItemsReport.AdvanceSteelID, Application.Current.MainWindow);
            Application.Current.MainWindow.Hide();
        }

        /// <summary>
        /// Loads the listed framework assemblies by full name and then merges two theme
        /// dictionaries into the application resources; the shared flag set by callers keeps this
        /// to one run.
        /// </summary>
        private static void LoadResources()
        {
            System.Reflection.Assembly asm = System.Reflection.Assembly.Load("WindowsBase, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
            asm = System.Reflection.Assembly.Load("WindowsFormsIntegration, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
            asm = System.Reflection.Assembly.Load("System, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            asm = System.Reflection.Assembly.Load("System.Xml, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            asm = System.Reflection.Assembly.Load("System.Xaml, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            asm = System.Reflection.Assembly.Load("System.Data, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            asm = System.Reflection.Assembly.Load("System.Windows.Forms, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            asm = System.Reflection.Assembly.Load("PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
            asm = System.Reflection.Assembly.Load("PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
            asm = System.Reflection.Assembly.Load("UIAutomationTypes, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");

            // These pack URIs resolve only after the named assemblies can be found, which the
            // loads above and the resolve handler help with.
            ResourceDictionary rd = new ResourceDictionary();
            rd.Source = new Uri("pack://application:,,,/WindowsFormsIntegration;component/Themes/Classic.xaml", UriKind.RelativeOrAbsolute);
            Application.Current.Resources.MergedDictionaries.Add(rd);
            rd = new ResourceDictionary();
            rd.Source = new Uri("pack://application:,,,/IdeaConvertors;component/Themes/Classic.xaml", UriKind.RelativeOrAbsolute);
            Application.Current.Resources.MergedDictionaries.Add(rd);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// For a request named Foo with any version and culture, this looks for Foo.dll in
        /// IdeaInstallDir and loads it from there if it exists. Any error, including a null
        /// IdeaInstallDir, is swallowed and null is returned so the runtime keeps probing
        /// elsewhere.
        /// </summary>
        private static System.Reflection.Assembly CurrentDomainOnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            string dllName;
            string installFolder;
            try
            {
                System.Reflection.AssemblyName assemblyName = new System.Reflection.AssemblyName(args.Name);
                dllName = assemblyName.Name + ".dll";
                installFolder = Path.Combine(IdeaInstallDir, dllName);

                if (File.Exists(installFolder))
                {
                    return System.Reflection.Assembly.LoadFrom(installFolder);
                }
            }
            catch
            {
            }

            return null;
        }

        #endregion

        #region Destructor

        /// <summary>
        /// No finalizer is declared; SuppressFinalize follows the usual dispose pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // A new delegate for the same static method compares equal, so this removes the
                // handler added in the constructor.
                AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomainOnAssemblyResolve);
            }

            disposed = true;
        }

        #endregion
    }
}
