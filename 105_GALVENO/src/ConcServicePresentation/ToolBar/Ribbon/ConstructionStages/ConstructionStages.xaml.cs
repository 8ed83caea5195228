/*
 * Ribbon tab for construction stages that shows its time-axis points, the time-axis detail label
 * and the scale group only when the section selected in the bound SingleCheckViewModel implements
 * IStagedSection, and collapses them otherwise.
 */
using GALVENO.Services.ServicePoint;
using GALVENO.UI.Concrete.ServicePoint;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.ConstructionStages
{
    /// <summary>
    /// Логика взаимодействия для ConstructionStages.xaml
    /// </summary>
    public partial class ConstructionStages : Fluent.RibbonTabItem, IUpdateVisibility
    {
        public ConstructionStages()
        {
            InitializeComponent();           
        }        

        public void UpdateVisibility()
        {
            var mainVM = DataContext as SingleCheckViewModel;
            // If the data context is of another type or no section is selected, nothing is changed
            // and the controls keep their previous visibility.
            if(mainVM != null && mainVM.SelectedSingleCheckSection != null)
            {
                bool isStaged = mainVM.SelectedSingleCheckSection is IStagedSection;
                this.timeAxisPoints.Visibility = isStaged ? Visibility.Visible : Visibility.Collapsed;
                this.timeAxisLabel.detailLabel.Visibility = isStaged ? Visibility.Visible : Visibility.Collapsed;
                this.cssScale.Visibility = isStaged ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
