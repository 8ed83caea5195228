/*
 * Ribbon group that adds nothing in code: the constructor only calls InitializeComponent, so the
 * group's controls and bindings are all declared in XAML.
 */
namespace PrideZa.Views.Ribbon
{
    using SyneLin.OpenModel.Model;
    using PrideZa.Plugin;
    using PrideZa.ViewModels.Ribbon;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for LabelsGroup.xaml
    /// </summary>
    public partial class LabelsGroup : Telerik.Windows.Controls.RadRibbonGroup
    {
        #region Constructors:

        public LabelsGroup()
        {
            InitializeComponent();
        }

        #endregion  Constructors
    }
}
