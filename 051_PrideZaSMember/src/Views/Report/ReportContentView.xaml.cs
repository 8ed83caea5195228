/*
 * Report view that runs commands sent through a Prism ReportEvent. On the UI thread it calls the
 * public method of the html control whose name equals the payload's Command and logs any
 * exception. KeepAlive is false, so the region removes the view when it is deactivated. Dispose
 * ends the subscription and disposes the html control.
 */
using GALVENO.UI.Common.Events;
using PrideZa.Diagnostics;
using PrideZa.WebBrowser;
using Prism.Events;
using Prism.Regions;
using System;
using System.Windows.Controls;
using System.Windows.Markup;

namespace PrideZa.SMember.Views.Report
{
    /// <summary>
    /// Interaction logic for ReportContentView.xaml
    /// </summary>
    public partial class ReportContentView : UserControl, IDisposable, IRegionMemberLifetime
    {
        /// <summary>
        /// Makes Dispose run its cleanup only once.
        /// </summary>
        private bool disposedValue;

        private readonly IIdeaLogger ideaLogger = LoggerFactory.GetLogger<ReportContentView>();

        private SubscriptionToken reportSubscription;

        public ReportContentView(IEventAggregator eventAggregator)
        {
            InitializeComponent();

            this.reportSubscription = eventAggregator.
                GetEvent<ReportEvent>().
                Subscribe(payload =>
                {
                    try
                    {
                        // GetMethod matches a public method by exact name. An unknown name gives
                        // null, so Invoke throws and the catch logs it; an overloaded name throws
                        // AmbiguousMatchException, which is logged too.
                        var method = this.html.GetType().GetMethod(payload.Command);
                        // Passing null as the arguments allows only parameterless methods; any
                        // other method fails with an exception that is logged.
                        method.Invoke(this.html, null);
                    }
                    catch (Exception e)
                    {
                        this.ideaLogger.Error("Report", e);
                    }
                }, ThreadOption.UIThread);
        }

        public bool KeepAlive => false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // The event subscription is removed and the html control is released.
                    this.reportSubscription?.Dispose();
                    this.html.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
        }
    }
}
