/*
 * Code-behind for a brittle-failure result ribbon. Its constructor runs the base constructor and
 * then loads the markup, and the class adds no behaviour of its own.
 */
using GALVENO.UI.Common;
using System.Windows;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.LibConLib;
using Fluent;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.General;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ResultDrawing
{
    /// <summary>
    /// Interaction logic for CheckBrittleFailure.xaml
    /// </summary>
    public partial class CheckBrittleFailure
    {

        #region Constructor

        public CheckBrittleFailure() : base()
        {
            InitializeComponent();
        }

        #endregion
    }
}
