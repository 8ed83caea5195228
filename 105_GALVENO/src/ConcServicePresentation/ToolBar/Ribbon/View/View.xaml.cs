/*
 * Code-behind for the View ribbon. The constructor loads the markup, and the class also holds a
 * DockController reference that callers can set.
 */
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.LibConLib;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Fluent;
using PrideZa.Plugin;
using Microsoft.Win32;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.View
{
    /// <summary>
    /// Interaction logic for View.xaml
    /// </summary>
    public partial class View
    {
        #region DockController

        /// <summary>
        /// Auto-property that nothing in this class reads; it stays null until assigned from
        /// outside.
        /// </summary>
        public DockController DockController { get; set; }

        #endregion

        public View()
        {
            InitializeComponent();
        }
    }
}
