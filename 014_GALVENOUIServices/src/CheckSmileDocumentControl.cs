/*
 * Shows a small pass, fail or not-calculated picture inside a flow document paragraph. The picture
 * is chosen from a checked value, its limit and a calculated flag. A change to any of the three
 * dependency properties, or to the data context, leads to SetPicture, which rebuilds the
 * paragraph's single inline image. It uses the same image files as CheckSmileImage.
 */
namespace GALVENO.UI.Services {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using System.Windows.Documents;
    
    
    public class CheckSmileDocumentControl : Paragraph {
        
        static CheckSmileDocumentControl() {
            CheckValueProperty = DependencyProperty.Register(nameof(CheckValue), typeof(double), typeof(CheckSmileDocumentControl), new PropertyMetadata(0.0, new PropertyChangedCallback(OnCheckValueChange)));
            CheckLimitValueProperty = DependencyProperty.Register(nameof(CheckLimitValue), typeof(double), typeof(CheckSmileDocumentControl), new PropertyMetadata(1.0, new PropertyChangedCallback(OnCheckLimitValueChange)));
            // IsCalculated reuses OnCheckValueChange, because a change to any input only needs the
            // picture redrawn.
            IsCalculatedProperty = DependencyProperty.Register(nameof(IsCalculated), typeof(bool), typeof(CheckSmileDocumentControl), new PropertyMetadata(false, new PropertyChangedCallback(OnCheckValueChange)));
        }

        public static DependencyProperty CheckValueProperty;

        public static DependencyProperty CheckLimitValueProperty;

        public static DependencyProperty IsCalculatedProperty;
        
        public CheckSmileDocumentControl() {
            // Property callbacks do not run while properties keep their defaults, so a data
            // context change is what draws the first picture when no property is ever set.
            DataContextChanged += OnDataContextChanged;
        }
        
        public double CheckValue {
            get {
                return (double)GetValue(CheckValueProperty);
            }
            set {
                SetValue(CheckValueProperty, value);
            }
        }

        public double CheckLimitValue {
            get {
                return (double)GetValue(CheckLimitValueProperty);
            }
            set {
                SetValue(CheckLimitValueProperty, value);
            }
        }
        
        public bool IsCalculated {
            get {
                return (bool)GetValue(IsCalculatedProperty);
            }
            set {
                SetValue(IsCalculatedProperty, value);
            }
        }
        
        private static void OnCheckValueChange(object sender, DependencyPropertyChangedEventArgs e) {
            ((CheckSmileDocumentControl)sender).SetPicture();
        }
        
        private static void OnCheckLimitValueChange(object sender, DependencyPropertyChangedEventArgs e) {
            ((CheckSmileDocumentControl)sender).SetPicture();
        }
        
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            ((CheckSmileDocumentControl)sender).SetPicture();
        }

        private void SetPicture() {
            double cCheckValue = this.CheckValue;
            double cCheckLimitValue = this.CheckLimitValue;
            string cImageFolder = "pack://application:,,,/GALVENO.ServicesPresentation;component/Images/";
            Image img = new Image();
            // Not calculated wins over the comparison: until IsCalculated is true, the value and
            // limit are ignored.
            if (!this.IsCalculated) {
                img.Source = new BitmapImage(new System.Uri(cImageFolder + "onebit_37.png"));
            }
            else if (cCheckValue.IsLesserOrEqual(cCheckLimitValue, 1e-05)) {
                img.Source = new BitmapImage(new System.Uri(cImageFolder + "onebit_34.png"));
            }
            else {
                img.Source = new BitmapImage(new System.Uri(cImageFolder + "onebit_35.png"));
            }
            img.Width = 12.0;
            // A new Image is made on every call and the inlines are cleared first, so the
            // paragraph never holds more than one picture however often the inputs change.
            this.Inlines.Clear();
            this.Inlines.Add(new InlineUIContainer(img));
        }
    }
}
