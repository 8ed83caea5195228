/*
 * Turns a selection from an Advance Steel model into a ConDataContract. The constructor makes sure
 * a WPF Application exists, creating a borderless main window if there is none, and hooks
 * AssemblyResolve so that dependencies load from IdeaInstallDir. CreateSelection checks the
 * license seat, sets up tracking once per process and builds a SelectionDescriptor, optionally
 * with user picking and beams added. ConvertToContract runs AsConverter and MultiConvertHelper,
 * and reruns the conversion once if the missing-items report asks for it. The static tracking and
 * install folder, plus the shared IdeaConCheckCmdBase.ResourcesInitialized flag, are shared across
 * instances, and Dispose unhooks the resolver.
 */
using System;
using System.IO;
using System.Reflection;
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

namespace App.Holders
{
    internal partial class AdvanceSteelConverter : IDisposable
    {
        [Serializable]
        internal sealed partial class DelegateCache
        {
            /// <summary>
            /// Static and filled lazily the first time CreateSelection hits a license failure, so
            /// every converter reuses the same delegate afterwards.
            /// </summary>
            public static Func<byte[]> PrimaryFactory;

            public static Func<byte[]> FallbackFactory;

            /// <summary>
            /// The single object whose methods back both cached delegates.
            /// </summary>
            public static readonly DelegateCache Instance = new DelegateCache();
        }

        /// <summary>
        /// Keeps Dispose from running its cleanup twice.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Static, created on the first CreateSelection that passes the license check, and shared
        /// by all converter instances after that.
        /// </summary>
        private static ApplicationTracking tracking;

        private CodeType designCode;

        /// <summary>
        /// The folder ResolveAssembly probes. If it is still null when a resolve happens,
        /// Path.Combine throws, the catch swallows it and resolution returns null.
        /// </summary>
        private static string ideaInstallDir;

        /// <summary>
        /// Each instance creates its own logger when it is constructed.
        /// </summary>
        private IIdeaLogger logger = Sentinel51.Invoke(ProtectedStrings.Get(1261), LoggerCreationOptions.Default);

        /// <summary>
        /// Window setup happens only when no WPF Application exists yet. Each construction adds one
        /// AssemblyResolve handler that only Dispose removes, so every instance should be disposed.
        /// </summary>
        internal AdvanceSteelConverter(CodeType designCode)
        {
            DesignCode = designCode;
            if (Application.Current == null)
            {
                // The WPF Application constructor sets Application.Current itself, which the next
                // line relies on. Only one Application can exist per AppDomain, hence the null
                // check above.
                new Application();
                Application application = Application.Current;
                Window window = new Window();
                Holder026.Invoke(window, 0d);
                Holder1272.Invoke(window, 0d);
                SingletonHolder093.Invoke(window, false);
                window.WindowStyle = WindowStyle.None;
                Holder111.Invoke(window, false);
                StateHolder142.Invoke(window, true);
                // Later calls that use Application.Current find this window as the main window.
                application.MainWindow = window;
            }
            StateHolder049.Invoke(InstanceHolder33.Invoke(Holder003.Invoke(InstanceHolder83.Invoke())));
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveAssembly);
        }

        internal CodeType DesignCode
        {
            get
            {
                return designCode;
            }
            set
            {
                designCode = value;
            }
        }

        internal static string GetTrackingName()
        {
            return ProtectedStrings.Get(109);
        }

        public string GetDesignCodeName()
        {
            return Holder087.Invoke(SingletonHolder067.Invoke(Holder061.Invoke()));
        }

        /// <summary>
        /// Returns null when the license check fails or user picking throws, and the descriptor
        /// otherwise. skipUserSelection bypasses picking and AddBeams, and skipFinalStep bypasses
        /// the last InstanceHolder0142 step.
        /// </summary>
        internal SelectionDescriptor CreateSelection(bool skipFinalStep = false, bool skipUserSelection = false)
        {
            object seatState = null;
            LicenseToken license = new LicenseToken();
            try
            {
                InstanceHolder1383.Invoke(LicenseObjectFactory.CreateInstance<ISeatStatusProvider>(), null);
                Holder075.Invoke(SingletonHolder019.Invoke(SingletonHolder042.Invoke()), 1034, ref seatState);
                // A missing or zero seat state counts as no seat. Unboxing to uint throws
                // InvalidCastException if the boxed value is another type, and the catch below
                // handles that too.
                if (seatState == null || (uint)seatState == 0u)
                {
                    // The catch just below catches this exception, so every failure in this block
                    // ends with the fallback message and a null result.
                    throw ServiceHolder012.Invoke(license.GetMessage(DelegateCache.PrimaryFactory ?? (DelegateCache.PrimaryFactory = DelegateCache.Instance.CreatePrimaryMessage), 0, '\0'));
                }
            }
            catch (Exception)
            {
                Sentinel66.Invoke(license.GetMessage(DelegateCache.FallbackFactory ?? (DelegateCache.FallbackFactory = DelegateCache.Instance.CreateFallbackMessage), 0, '\0'));
                return null;
            }
            // Lazy one-time setup. Later calls, from any instance, reuse the same tracking object.
            if (tracking == null)
            {
                tracking = HandleHolder.Invoke(ProtectedStrings.Get(122));
                Holder136.Invoke(tracking, GetTrackingName());
            }
            Holder063.Invoke(logger, InstanceHolder89.Invoke(ProtectedStrings.Get(151), null, 0), null, null);
            SelectionDescriptor selectionDescriptor = InstanceHolder37.Invoke();
            InstanceHolder0022.Invoke(selectionDescriptor, ServiceHolder116.Invoke());
            InstanceHolder0142.Invoke(selectionDescriptor, Holder081.Invoke());
            SelectionDescriptor selectionDescriptor2 = selectionDescriptor;
            // Runs after the descriptor is populated and before the user picks objects.
            CommandContext.Prepare();
            if (!skipUserSelection)
            {
                try
                {
                    // If picking throws, the exception is logged and the method returns null, so
                    // no partial selection escapes.
                    StateHolder089.Invoke(selectionDescriptor2, InstanceHolder42.Invoke(ProtectedStrings.Get(170), 0));
                }
                catch (Exception ex)
                {
                    SingletonHolder119.Invoke(logger, ProtectedStrings.Get(211), ex, null);
                    return null;
                }
                Sentinel66.Invoke(ProtectedStrings.Get(306));
                CodecHolder.Invoke(selectionDescriptor2, ServiceHolder010.Invoke());
                // Only runs after picking, so with skipUserSelection no beams are added here.
                AddBeams(selectionDescriptor2);
            }
            if (!skipFinalStep)
            {
                Sentinel66.Invoke(ProtectedStrings.Get(325));
                InstanceHolder0142.Invoke(selectionDescriptor2, ServiceHolder010.Invoke());
            }
            return selectionDescriptor2;
        }

        /// <summary>
        /// Walks the selection's object ids and skips ids whose FilerObject lookup returns null.
        /// Straight, compound straight and poly beams are added to the InstanceHolder45 collection,
        /// and every other object type is ignored.
        /// </summary>
        public static void AddBeams(SelectionDescriptor selection)
        {
            foreach (ObjectId current in ServiceHolder125.Invoke(selection))
            {
                FilerObject filerObject = InstanceHolder0552.Invoke(current);
                if (filerObject == null)
                {
                    continue;
                }
                switch (Holder121.Invoke(filerObject))
                {
                    case FilerObject.eObjectType.kStraightBeam:
                    {
                        Beam beam = filerObject as Beam;
                        ServiceHolder120.Invoke(InstanceHolder45.Invoke(selection), beam);
                        break;
                    }
                    case FilerObject.eObjectType.kCompoundStraightBeam:
                    {
                        CompoundStraightBeam compoundStraightBeam = filerObject as CompoundStraightBeam;
                        ServiceHolder120.Invoke(InstanceHolder45.Invoke(selection), compoundStraightBeam);
                        break;
                    }
                    case FilerObject.eObjectType.kPolyBeam:
                    {
                        PolyBeam polyBeam = filerObject as PolyBeam;
                        ServiceHolder120.Invoke(InstanceHolder45.Invoke(selection), polyBeam);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the descriptor with the same call CreateSelection starts with, runs the same
        /// beam loop as AddBeams, then converts. No license check or picking happens on this path.
        /// </summary>
        internal ConDataContract ConvertSelection(SelectionDescriptor selection)
        {
            InstanceHolder0022.Invoke(selection, ServiceHolder116.Invoke());
            foreach (ObjectId current in ServiceHolder125.Invoke(selection))
            {
                FilerObject filerObject = InstanceHolder0552.Invoke(current);
                if (filerObject == null)
                {
                    continue;
                }
                switch (Holder121.Invoke(filerObject))
                {
                    case FilerObject.eObjectType.kStraightBeam:
                    {
                        Beam beam = filerObject as Beam;
                        ServiceHolder120.Invoke(InstanceHolder45.Invoke(selection), beam);
                        break;
                    }
                    case FilerObject.eObjectType.kCompoundStraightBeam:
                    {
                        CompoundStraightBeam compoundStraightBeam = filerObject as CompoundStraightBeam;
                        ServiceHolder120.Invoke(InstanceHolder45.Invoke(selection), compoundStraightBeam);
                        break;
                    }
                    case FilerObject.eObjectType.kPolyBeam:
                    {
                        PolyBeam polyBeam = filerObject as PolyBeam;
                        ServiceHolder120.Invoke(InstanceHolder45.Invoke(selection), polyBeam);
                        break;
                    }
                }
            }
            return ConvertToContract(selection);
        }

        /// <summary>
        /// Passes on null when CreateSelection fails, so callers must check for it.
        /// </summary>
        internal ConDataContract ConvertCurrentSelection(bool skipFinalStep = false)
        {
            SelectionDescriptor selectionDescriptor = CreateSelection(skipFinalStep, false);
            if (selectionDescriptor == null)
            {
                return null;
            }
            return ConvertToContract(selectionDescriptor);
        }

        /// <summary>
        /// Converts once with a missing-items report. If ServiceHolder039 flags the report,
        /// Sentinel36 gets a second say: false means null, and true means the connection data is
        /// rebuilt and converted again with no report.
        /// </summary>
        internal ConDataContract ConvertToContract(SelectionDescriptor selection)
        {
            ConDataContract convertedDataContract = null;
            AsConverter asConverter = new AsConverter();
            ConvertDataContract convertDataContract = asConverter.BuildConnectionData(SingletonHolder065.Invoke(selection), InstanceHolder45.Invoke(selection), Sentinel10.Invoke(selection));
            // Parses the CountryCode by the name of DesignCode. A DesignCode whose name has no
            // matching CountryCode member makes Enum.Parse throw ArgumentException.
            MissingItemsReport missingItemsReport = new MissingItemsReport(MissingItemsReport.AdvanceSteelID, (CountryCode)Enum.Parse(typeof(CountryCode), DesignCode.ToString()));
            // The using block disposes the helper on the early null return as well as on the
            // normal path.
            using (MultiConvertHelper multiConvertHelper = new MultiConvertHelper(DesignCode))
            {
                convertedDataContract = multiConvertHelper.Convert(convertDataContract, missingItemsReport);
                if (ServiceHolder039.Invoke(missingItemsReport))
                {
                    // Same once-only guard as Initialize. Sharing the flag keeps the resource
                    // dictionaries from being merged more than once in the application.
                    if (!IdeaConCheckCmdBase.ResourcesInitialized)
                    {
                        LoadResources();
                        IdeaConCheckCmdBase.ResourcesInitialized = true;
                    }
                    InstanceHolder127.Invoke(ServiceHolder014.Invoke(Application.Current));
                    // Holder139 runs on both branches, so the InstanceHolder127 call above is
                    // always paired with it before leaving.
                    if (!Sentinel36.Invoke(missingItemsReport, ServiceHolder014.Invoke(Application.Current)))
                    {
                        Holder139.Invoke(ServiceHolder014.Invoke(Application.Current));
                        return null;
                    }
                    Holder139.Invoke(ServiceHolder014.Invoke(Application.Current));
                    // Rebuilt from the selection rather than reused, so the second conversion
                    // starts from fresh connection data.
                    convertDataContract = asConverter.BuildConnectionData(SingletonHolder065.Invoke(selection), InstanceHolder45.Invoke(selection), Sentinel10.Invoke(selection));
                    convertedDataContract = multiConvertHelper.Convert(convertDataContract, null);
                }
            }
            return convertedDataContract;
        }

        public static string IdeaInstallDir
        {
            get
            {
                return ideaInstallDir;
            }
            set
            {
                ideaInstallDir = value;
            }
        }

        /// <summary>
        /// Loads resources at most once, then brackets the InstanceHolder1263 call between
        /// InstanceHolder127 and Holder139, in the same order ConvertToContract uses.
        /// </summary>
        internal void Initialize()
        {
            if (!IdeaConCheckCmdBase.ResourcesInitialized)
            {
                LoadResources();
                IdeaConCheckCmdBase.ResourcesInitialized = true;
            }
            InstanceHolder127.Invoke(ServiceHolder014.Invoke(Application.Current));
            InstanceHolder1263.Invoke(MissingItemsReport.AdvanceSteelID, ServiceHolder014.Invoke(Application.Current));
            Holder139.Invoke(ServiceHolder014.Invoke(Application.Current));
        }

        /// <summary>
        /// Loads the assemblies by name before merging the two resource dictionaries, so the
        /// assemblies the dictionary URIs point to are already present. An assembly that cannot be
        /// found goes through ResolveAssembly, and failing that, Assembly.Load throws.
        /// </summary>
        private static void LoadResources()
        {
            Assembly assembly = Assembly.Load(ProtectedStrings.Get(370));
            Assembly assembly2 = Assembly.Load(ProtectedStrings.Get(431));
            Assembly assembly3 = Assembly.Load(ProtectedStrings.Get(480));
            Assembly.Load(ProtectedStrings.Get(547));
            Assembly assembly4 = Assembly.Load(ProtectedStrings.Get(618));
            Assembly assembly5 = Assembly.Load(ProtectedStrings.Get(689));
            Assembly assembly6 = Assembly.Load(ProtectedStrings.Get(748));
            Assembly assembly7 = Assembly.Load(ProtectedStrings.Get(813));
            Assembly assembly8 = Assembly.Load(ProtectedStrings.Get(874));
            Assembly.Load(ProtectedStrings.Get(915));
            ResourceDictionary resources = new ResourceDictionary();
            resources.Source = new Uri(ProtectedStrings.Get(954), UriKind.RelativeOrAbsolute);
            // Merging adds to the application's dictionaries rather than replacing them, so
            // repeated calls would stack duplicates. The callers' flag prevents that.
            Application.Current.Resources.MergedDictionaries.Add(resources);
            ResourceDictionary resources2 = new ResourceDictionary();
            resources2.Source = new Uri(ProtectedStrings.Get(1106), UriKind.RelativeOrAbsolute);
            Application.Current.Resources.MergedDictionaries.Add(resources2);
        }

        /// <summary>
        /// Looks in IdeaInstallDir for a file named after the requested assembly's simple name plus
        /// a fixed suffix. Any exception is swallowed, and the null result lets the runtime report
        /// its usual load failure.
        /// </summary>
        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            try
            {
                AssemblyName assemblyName = new AssemblyName(args.Name);
                string path = Path.Combine(AdvanceSteelConverter.IdeaInstallDir, assemblyName.Name + ProtectedStrings.Get(1252));
                if (File.Exists(path))
                {
                    return Assembly.LoadFrom(path);
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path unhooks the handler. The flag is set either way, so later calls
        /// do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(ResolveAssembly);
            }
            disposed = true;
        }
    }
}
