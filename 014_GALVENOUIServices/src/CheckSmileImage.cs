/*
 * Shows a check result as an icon with a matching localized tooltip. A change to CheckResult or
 * WarningImage, and any data context change, calls SetPictureAndToolTip. That method sets Source
 * and ToolTip together, so they always describe the same state. WarningImage is read only when the
 * result is OkWithWarning.
 */
namespace GALVENO.UI.Services {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using GALVENO.Results.Checks;
    using GALVENO.UI.Services.Properties;
    
    
    public class CheckSmileImage : Image {
        
        static CheckSmileImage() {
            // The defaults are NotCalculated and Passed, so an unbound image falls to the
            // not-calculated case once it is first drawn.
            CheckResultProperty = DependencyProperty.Register(nameof(CheckResult), typeof(CheckResult), typeof(CheckSmileImage), new PropertyMetadata(CheckResult.NotCalculated, OnCheckResultChange));
            WarningImageProperty = DependencyProperty.Register(nameof(WarningImage), typeof(WarningSmileImage), typeof(CheckSmileImage), new PropertyMetadata(WarningSmileImage.Passed, OnWarningSmileImageChange));
            // Makes WPF look up the default style keyed by this type instead of the plain Image
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CheckSmileImage), new FrameworkPropertyMetadata(typeof(CheckSmileImage)));
        }

        public static readonly DependencyProperty CheckResultProperty;

        public static readonly DependencyProperty WarningImageProperty;

        public CheckSmileImage() {
            // Callbacks do not fire while the properties keep their defaults, so this handler is
            // what draws the icon for a control whose result never changes.
            DataContextChanged += OnDataContextChanged;
        }

        public CheckResult CheckResult {
            get {
                return (CheckResult)GetValue(CheckResultProperty);
            }
            set {
                SetValue(CheckResultProperty, value);
            }
        }

        public WarningSmileImage WarningImage {
            get {
                return (WarningSmileImage)GetValue(WarningImageProperty);
            }
            set {
                SetValue(WarningImageProperty, value);
            }
        }
        
        private static void OnCheckResultChange(object sender, DependencyPropertyChangedEventArgs e) {
            ((CheckSmileImage)sender).SetPictureAndToolTip();
        }
        
        private static void OnWarningSmileImageChange(object sender, DependencyPropertyChangedEventArgs e) {
            ((CheckSmileImage)sender).SetPictureAndToolTip();
        }
        
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            ((CheckSmileImage)sender).SetPictureAndToolTip();
        }
        
        private void SetPictureAndToolTip() {
            string cImageFolder = "pack://application:,,,/GALVENO.ServicesPresentation;component/Images/";
            switch (this.CheckResult) {
                // Error and NotOk share the failing icon and the not-OK tooltip, so the two look
                // the same here.
                case CheckResult.Error:
                case CheckResult.NotOk:
                    this.Source = new BitmapImage(new Uri(cImageFolder + "onebit_35.png"));
                    this.ToolTip = Properties.Resources.CheckNotOkToolTip;
                    break;
                case CheckResult.Ok:
                    this.Source = new BitmapImage(new Uri(cImageFolder + "onebit_34.png"));
                    this.ToolTip = Properties.Resources.CheckOkToolTip;
                    break;
                // An OK result with a warning is shown as plain OK unless WarningImage is
                // Exclamation; for example, OkWithWarning with the default Passed reaches the
                // default arm and gets the OK icon and tooltip.
                case CheckResult.OkWithWarning:
                    switch (this.WarningImage) {
                        case WarningSmileImage.PassedWarning:
                            this.Source = new BitmapImage(new Uri(cImageFolder + "onebit_34.png"));
                            this.ToolTip = Properties.Resources.CheckOkToolTip;
                            break;
                        case WarningSmileImage.Exclamation:
                            this.Source = new BitmapImage(new Uri(cImageFolder + "onebit_36.png"));
                            this.ToolTip = Properties.Resources.CheckWarningToolTip;
                            break;
                        default:
                            this.Source = new BitmapImage(new Uri(cImageFolder + "onebit_34.png"));
                            this.ToolTip = Properties.Resources.CheckOkToolTip;
                            break;
                    }

                    break;
                // Every other result, NotCalculated included, gets the not-calculated icon and
                // tooltip, so a new enum member shows as not calculated until a case is added for
                // it.
                default:
                    this.Source = new BitmapImage(new Uri(cImageFolder + "onebit_37.png"));
                    this.ToolTip = Properties.Resources.CheckNotCalculatedToolTip;
                    break;
            }
        }
    }
}
