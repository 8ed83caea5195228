/*
 * A ribbon button that checks once for a newer application version and opens the About dialog when
 * clicked. The constructor builds its own dependency container, registers a typed HttpClient for
 * the version service and resolves that service. The client has a base address chosen by
 * environment, a retry policy, correlation and logging handlers, and a proxy. OnInitialized runs
 * the single check, stores the answer in a change-notifying property and then disposes the
 * container, so the check must not run again on this instance.
 */
using System;
using System.ComponentModel;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.WindowsTools;
using PrideZa.Translation;
using PrideZa.Common;
using PrideZa.Diagnostics;
using Polly;
using Polly.Contrib.WaitAndRetry;

namespace SyneLin.WsBase
{
    public class WsUpdateButton : WsSystemButton, INotifyPropertyChanged
    {
        private static readonly IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("common.wsbase.updatebutton");
        private readonly VersionIndicatorService versionIndicatorService;
        private readonly ServiceProvider serviceProvider;
        private bool isNewVersionAvailable;

        public bool IsNewVersionAvailable
        {
            get { return isNewVersionAvailable; }
            set 
            { 
                isNewVersionAvailable = value;
                // Raising the event lets bindings on this property refresh once the asynchronous
                // check sets it.
                OnPropertyChanged(nameof(IsNewVersionAvailable));
            }
        }


        public WsUpdateButton()
        {
            // Starts false so no update is indicated until a check has succeeded.
            IsNewVersionAvailable = false;

            var environmentDescriptor = IdeaDiagnostics.RunningInDevOrTestingEnvironment();
            string versionBaseAddress = environmentDescriptor
                ? "https://staging.version.vendor.example"
                : "https://version.vendor.example";
            ideaLogger.LogDebug($"Base address for Idea Version service is '{versionBaseAddress}'.");


            IServiceCollection services = new ServiceCollection();
            // Each button builds a separate container, so registrations here do not touch any
            // application-wide container.
            services.AddHttpClient<VersionIndicatorService>(conf =>
            {
                conf.BaseAddress = new Uri(versionBaseAddress);
            })
            .AddTransientHttpErrorPolicy(p => p.WaitAndRetryAsync(Backoff.DecorrelatedJitterBackoffV2(medianFirstRetryDelay: TimeSpan.FromSeconds(1), retryCount: 3)))
            .AddCorrelationIdEnricher()
            .AddRequestLogger("wsbase.version.httprequest")
            .ConfigurePrimaryHttpMessageHandlerWithProxy();
            services.AddCommonServices();
            services.AddWindowsToolsServices();
            services.AddTransient<PrideZa.Common.Tools.IWindowsCredentialManager, WindowsCredentialManager>();
            services.AddTransient<SyneLin.Controls.NewsControl>();
            
            serviceProvider = services.BuildServiceProvider();

            // The typed client registration also registers the service, so this resolves a
            // non-null instance with the configured client.
            versionIndicatorService = serviceProvider.GetService<VersionIndicatorService>();
        }


        /// <summary>
        /// This is async void: WPF resumes at the first await, and every exception is caught below,
        /// because an escaping one could not be observed by a caller.
        /// </summary>
        protected override async void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            try
            {
                // Transient failures (5xx, 408 or HttpRequestException) are retried up to three
                // times with jittered delays around one second, so only the last failure reaches
                // the catch blocks.
                IsNewVersionAvailable = await versionIndicatorService.IsNewVersionAvailableAsync();
            }
            catch (HttpRequestException httpException)
            {
                // Network failures are expected offline, so they are logged at information level
                // and the property keeps false.
                ideaLogger.LogInformation("Failed to make request to version API service", httpException);
            }
            catch (Exception exc) 
            {
                ideaLogger.LogError("Getting new version information from version API service failed",exc);
            }
            finally
            {
                // Disposal happens whether or not the check succeeded, which releases the client
                // factory after this single use.
                serviceProvider.Dispose();
            }
        }

        protected override void OnClick()
        {
            ideaLogger.LogEventInformation(new NavigationClickEvent("Update ribbon button", "button"));

            try
            {
                // The dialog is modal, so OnClick blocks until it closes.
                var dialog = new About() { CloseButton = true };
                dialog.ShowDialog();
            }
            catch (Exception exc)
            {
                ideaLogger.LogError("Open window for update new version of the application failed ", exc);

                MessageBox.Show(PrideZa.Translation.Resources.OpenWindowError, 
                    PrideZa.Translation.Resources.CommonDictionary_Error, 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Hand);
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setter passes the name explicitly, so the CallerMemberName default is not relied on
        /// there.
        /// </summary>
        void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
