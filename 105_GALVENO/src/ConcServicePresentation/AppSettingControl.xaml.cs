/*
 * Code-behind for the application settings panel, which expects an AppSettingVM as its
 * DataContext. Toggling the fixed-text-height check box refreshes the unit labels and writes one
 * preset to three text heights: 0.004 when checked and 0.05 when unchecked. The isLoaded flag is
 * set in the Loaded handler and keeps the Checked handler from overwriting stored heights while
 * the binding first sets the box during initialization.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation {
    public partial class AppSettingControl : UserControl {
        #region Constructors (1) 

        /// <summary>
        /// False until Loaded fires, and read only by the Checked handler.
        /// </summary>
        bool isLoaded;

        public AppSettingControl() {
            isLoaded = false;
            InitializeComponent();
        }
        #endregion Constructors 

        #region EventHandlers (2) 

        private void FixedTextHeightForDimension_Checked(object sender, RoutedEventArgs e) {
            DisableTextHeightUnit();
            //Control is going to be initialized and DataContext is null. It is handled by CheckBox binding mode=TwoWay
            if (this.DataContext != null && isLoaded) {
                (this.DataContext as AppSettingVM).Presentation2DSetting.HeightTextResult = 0.004;
                (this.DataContext as AppSettingVM).DrawingSetting.HeightTextDimension = 0.004;
                (this.DataContext as AppSettingVM).Presentation2DSetting.HeightTextCss = 0.004;
            }
        }

        /// <summary>
        /// By Loaded the DataContext is in place, so the labels are refreshed before isLoaded lets
        /// the Checked handler write its preset.
        /// </summary>
        private void Application_Setting_Loaded(object sender, RoutedEventArgs e) {
            DisableTextHeightUnit();
            isLoaded = true;
        }

        #endregion EventHandlers 

        #region Methods (2) 

        // Private Methods (2) 

        private void DisableTextHeightUnit() {
            // Expects the DataContext to be an AppSettingVM, because any other object makes the
            // casts null and the property reads throw. Hidden, unlike Collapsed, keeps the layout
            // space of the unit labels.
            if (this.DataContext != null) {
                TextHeightInResultPresentationUnit.Visibility = (this.DataContext as AppSettingVM).DrawingSetting.FixedTextHeightForDimension ? Visibility.Visible : Visibility.Hidden;
                TextHeightForDimensionUnit.Visibility = (this.DataContext as AppSettingVM).DrawingSetting.FixedTextHeightForDimension ? Visibility.Visible : Visibility.Hidden;
                TextHeightForCrossSectionUnit.Visibility = (this.DataContext as AppSettingVM).DrawingSetting.FixedTextHeightForDimension ? Visibility.Visible : Visibility.Hidden;
                laguageDock.Visibility = (this.DataContext as AppSettingVM).StartedFromTD ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Writes the 0.05 preset whenever a DataContext exists, without the isLoaded check used in
        /// the checked case.
        /// </summary>
        private void FixedTextHeightForDimension_Unchecked(object sender, RoutedEventArgs e) {
            DisableTextHeightUnit();
            if (this.DataContext != null) {
                (this.DataContext as AppSettingVM).Presentation2DSetting.HeightTextResult = 0.05;
                (this.DataContext as AppSettingVM).DrawingSetting.HeightTextDimension = 0.05;
                (this.DataContext as AppSettingVM).Presentation2DSetting.HeightTextCss = 0.05;
            }
        }

        #endregion Methods 
    }
}
