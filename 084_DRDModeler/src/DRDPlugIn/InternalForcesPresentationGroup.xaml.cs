/*
 * Ribbon group whose checkbox handlers switch the DRDEditorVM result display mode between tag only
 * and tag with value.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for InternalForcesPresentationGroup.xaml
    /// </summary>
    public partial class InternalForcesPresentationGroup : RadRibbonGroup
    {
        public InternalForcesPresentationGroup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checking changes the mode only when it is TagOnly, so any other mode already set is
        /// kept.
        /// </summary>
        private void LabelValueGraph_Checked(object sender, RoutedEventArgs e)
        {
            if (DataContext is DRDEditorVM vm)
            {
                if(vm.ResultDisplayMode == LabelValueType.TagOnly)
                {
                    vm.ResultDisplayMode = LabelValueType.TagAndValue;
                }
            }
        }

        /// <summary>
        /// Unchecking always sets TagOnly. Both handlers do nothing when the DataContext is not a
        /// DRDEditorVM.
        /// </summary>
        private void LabelValueGraph_UnChecked(object sender, RoutedEventArgs e)
        {
            if (DataContext is DRDEditorVM vm)
            {
                vm.ResultDisplayMode = LabelValueType.TagOnly;
            }
        }
    }
}
