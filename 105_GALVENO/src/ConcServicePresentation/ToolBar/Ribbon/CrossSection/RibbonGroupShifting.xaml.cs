/*
 * Ribbon group that enables its two controls from the section selected in a SingleCheckViewModel
 * and lets go of the view model when disposed. UpdateVisibility has to be called by its owner
 * after the selection or its reinforcement changes, since nothing in this code calls it.
 */
using System;
using Fluent;
using GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
    /// <summary>
    /// Interaction logic for RibbonGroupShifting.xaml
    /// </summary>
    public partial class RibbonGroupShifting : RibbonGroupBox, IDisposable
    {
        public RibbonGroupShifting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing unless DataContext is a SingleCheckViewModel; otherwise css is enabled when
        /// the selected reinforced section has a cross-section, and reinfSect when it holds any
        /// reinforcement.
        /// </summary>
        public void UpdateVisibility()
        {
            SingleCheckViewModel model = this.DataContext as SingleCheckViewModel;
            if (model != null)
            {
                var sec = model.SelectedSingleCheckSection.ReinfSection;
                // Any one kind suffices: a section with a single tendon layer and no bars or
                // stirrups still counts as reinforced.
                bool hasReinfSection = sec.ShearReinf.Stirrups.Count > 0 ||
                                       sec.LongReinf.Groups.Count > 0 ||
                                       sec.TendonLayers.Count > 0 ||
                                       sec.TendonDuctLayers.Count > 0;

                css.IsEnabled = sec.CrossSection != null;
                reinfSect.IsEnabled = hasReinfSection;
            }
        }

        #region IDisposable Members
        private bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Clearing DataContext leaves the bindings of this group without their view
                    // model; disposed is set here, so later Dispose calls do nothing.
                    this.SetValue(RibbonGroupBox.DataContextProperty, null);
                    disposed = true;
                }
            }
        }
        #endregion
    }
}
