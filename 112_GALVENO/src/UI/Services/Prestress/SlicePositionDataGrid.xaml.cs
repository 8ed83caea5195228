/*
 * Data grid for slice check positions, with its rows typed as CheckPositionViewModel through the
 * generic base class.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// SlicePositionDataGrid.xaml.
    /// </summary>
    public partial class SlicePositionDataGrid : ViewModelDataGrid<CheckPositionViewModel>
    {
        #region constructor
        public SlicePositionDataGrid()
        {
            InitializeComponent();
        }

        #endregion
    }
}
