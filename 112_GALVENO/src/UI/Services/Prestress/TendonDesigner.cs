/*
 * Hosts the tendon designer window inside a WPF Application, creating one and merging the needed
 * resource dictionaries when none exists. The constructor prepares resources, then builds and runs
 * a Bootstrapper whose container the Register methods extend afterwards. StartDesign stores the
 * project and shows the window modally on the Application's dispatcher. Before showing it, the
 * code checks that the window can start, attaches it to the main window and reserves a licence
 * seat. Dispose releases the Bootstrapper and leaves the property null.
 */
using GALVENO.PrestressUI;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Properties;
using Fluent;
using SyneLin.ImportUI;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System;
using System.Resources;
using Unity;
using System.Windows;
using System.Windows.Threading;

namespace GALVENO.UI.Services.Prestress
{
    public class TendonDesigner : IDisposable
    {
        /// <summary>
        /// Resources are merged before the Bootstrapper runs so they are in place for what it
        /// creates. A supplied container is wrapped in a factory; otherwise Bootstrapper's
        /// parameterless constructor is used.
        /// </summary>
        public TendonDesigner(IUnityContainer container = null)
        {
            EnsureApplicationResources();
            ideaLogger.LogInformation("TendonDesigner is starting");

            if (container == null)
            {
                Bootstrapper = new Bootstrapper();
            }
            else
            {
                Bootstrapper = new Bootstrapper(() => container);
            }

            Bootstrapper.Run();
        }

        static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("services.prestress.tendon.app");

        public static void EnsureApplicationResources()
        {
            // the designer runs without the hosting UI service wrapper, so the resources are merged here
            if (System.Windows.Application.Current == null)
            {
                // The WPF Application constructor sets Application.Current, which the merges below
                // and Run rely on. The null check avoids creating a second Application, which WPF
                // does not allow in one AppDomain.
                new System.Windows.Application();
            }

            ResourceHelper.MergeDictionary(System.Windows.Application.Current.Resources.MergedDictionaries, "Fluent;Component/Themes/Generic.xaml");
            ResourceHelper.MergeDictionary(System.Windows.Application.Current.Resources.MergedDictionaries, "GALVENO.MainAppResources;component/Themes/Silver.xaml");
            ResourceHelper.MergeDictionary(System.Windows.Application.Current.Resources.MergedDictionaries, "GALVENO.MainAppResources;component/Converters/Converters.xaml");
            ResourceHelper.MergeDictionary(System.Windows.Application.Current.Resources.MergedDictionaries, "GALVENO.CommonUI;component/CommonUIDictionary.xaml");
            ResourceHelper.MergeDictionary(System.Windows.Application.Current.Resources.MergedDictionaries, "SyneLin.WsBase;component/Controls/Ws/StyleCommon.xaml");
            ResourceHelper.MergeDictionary(System.Windows.Application.Current.Resources.MergedDictionaries, "SyneLin.WsBase;component/Controls/Ws/StyleWPFNoShell.xaml");
        }

        public Bootstrapper Bootstrapper { get; private set; }

        public TendonDesignerProject TendonDesignerProject { get; private set; }

        public void StartDesign(TendonDesignerProject project)
        {
            TendonDesignerProject = project;
            this.Run();
        }

        /// <summary>
        /// Calls StartDesign directly, so it runs on the caller's thread and blocks until the
        /// window closes, the same as StartDesign.
        /// </summary>
        public void StartDesignInNewThread(TendonDesignerProject project)
        {
            StartDesign(project);
        }

        /// <summary>
        /// Needs a live Bootstrapper, so call it after construction and before Dispose.
        /// </summary>
        public void RegisterHeaderFooter(IHeaderFooterFactory factory)
        {
            this.Bootstrapper.Container.RegisterInstance(factory);
        }

        public void RegisterHeaderFooter<T>(IProtocolHeaderFooterViewModel viewModel) where T : IProtocolHeaderFooterProvider
        {
            var container = this.Bootstrapper.Container;

            container.RegisterInstance(viewModel);
            // Maps the provider interface to T, so resolving IProtocolHeaderFooterProvider builds
            // a T, which can take the view model registered just above.
            container.RegisterType<IProtocolHeaderFooterProvider, T>();
        }

        private void Run()
        {
            // Dispatcher.Invoke runs the delegate on the Application's thread and blocks the
            // caller until it returns, which includes the whole modal ShowDialog session.
            System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                var window = new TendonDesignerWindow(this);

                try
                {
                    // When CanStart is false the window is never shown, but the finally block
                    // still disposes it.
                    if (window.CanStart())
                    {
                        if (System.Windows.Application.Current != null && System.Windows.Application.Current.MainWindow != null)
                        {
                            // A window cannot own itself, so the owner is set only when the
                            // designer window is not already the main window.
                            if (window != System.Windows.Application.Current.MainWindow)
                            {
                                try
                                {
                                    window.Owner = System.Windows.Application.Current.MainWindow;
                                }
                                catch (InvalidOperationException)
                                {
                                    // Handle the exception for tests without UI
                                }
                                catch (Exception ex)
                                {
                                    System.Windows.MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                }
                            }
                        }

                        try
                        {
                            // Any exception in this block, including a null project or modeler
                            // here, is reported by the catch below and ends the run without
                            // showing the window.
                            string modelerName = TendonDesignerProject.Modeler.GetType().Name;
                            bool isIndependent = modelerName == "IdeaController";

                            // Reserves a licence seat if available, otherwise throws an exception that is handled below
                            LicenseObjectFactory.CreateInstance<ISeatStatusProvider>().EnsureSeatReserved();
                        }
                        catch (Exception exc)
                        {
                            if (SplashWndController.IsOpen)
                            {
                                SplashWndController.CloseSplash();
                            }
                            ResourceManager rm = GALVENO.UI.Common.Properties.Resources.ResourceManager;
                            System.Windows.MessageBox.Show(exc.GetNonAggregatedException().Message, rm.GetString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                            // Returning skips ShowDialog, but the finally block still disposes the
                            // window.
                            return;
                        }

                        window.ShowDialog();
                    }
                }
                catch (Exception e)
                {
                    // Failures after the window exists are logged and not rethrown, so StartDesign
                    // returns normally. An exception from the window constructor happens before
                    // this try and propagates out of Dispatcher.Invoke.
                    ideaLogger.LogError("TendonDesigner.Run failed with error", e);
                }
                finally
                {
                    window.Dispose();
                }
            }));
        }

        private bool disposed;

        /// <summary>
        /// Repeated calls do nothing once the flag is set.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.Bootstrapper != null)
                    {
                        this.Bootstrapper.Dispose();
                        this.Bootstrapper = null;
                    }

                    // The flag is set only on the disposing path, so Dispose(false) leaves the
                    // object unmarked.
                    disposed = true;
                }
            }
        }

        private bool TestRun()
        {
            return false;
        }
    }

    /// <summary>
    /// Each region key equals its constant's name. Code that registers or looks up a region must
    /// use the identical string.
    /// </summary>
    internal class RegionNames
    {
        public const string MainToolBarRegion = "MainToolBarRegion";
        public const string MainRegion = "MainRegion";
        public const string DataRegion = "DataRegion";
        public const string InfoRegion = "InfoRegion";
        public const string StatusBarRegion = "StatusBarRegion";
        public const string NavigatorRegion = "NavigatorRegion";
    }
}
