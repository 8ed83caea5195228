using System.Windows;

namespace GALVENO.ServiceOnePresentation
{
    /// <summary>
    /// Interaktionslogik für  SteelCheckLateralRestraintsBriefProtocol.xaml
    /// </summary>
    public partial class SteelCheckLateralRestraintsBriefProtocol :
        System.Windows.Documents.Section
    {
        /// <summary>
        /// Initializes a new SteelCheckLateralRestraintsBriefProtocol object
        /// </summary>
        public SteelCheckLateralRestraintsBriefProtocol()
        {
            this.InitializeComponent();
            // The handler is attached only after InitializeComponent, because SetItemsSource needs
            // setupListControl, which is created there. A DataContext set on this section, or
            // inherited from a parent, then fills the list. A context already present before this
            // line raises no event here.
            DataContextChanged += OnDataContextChanged;
        }
        
        /// <summary>
        /// sets the items source
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param> 
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((SteelCheckLateralRestraintsBriefProtocol)sender).SetItemsSource();
        }
        
        /// <summary>
        /// Sets the items source
        /// </summary>
        private void SetItemsSource()
        {
            // A DataContext that is not an IEnumerable, including null, is ignored. The
            // ItemsSource from the last enumerable context then stays in place, so clearing the
            // DataContext does not empty the list.
            if (this.DataContext is System.Collections.IEnumerable)
            {
                // The DataContext is used as a whole as the list's rows, so each item of the
                // enumerable becomes one entry in setupListControl.
                this.setupListControl.ItemsSource = this.DataContext as System.Collections.IEnumerable;
            }
        }
    }
}
namespace GALVENO.ServiceOnePresentation
{
    /// <summary>
    /// Interaktionslogik für  SteelCheckLateralSegmentsBriefProtocol.xaml
    /// </summary>
    public partial class SteelCheckLateralSegmentsBriefProtocol :
        System.Windows.Documents.Section
    {
        /// <summary>
        /// Initializes a new SteelCheckLateralSegmentsBriefProtocol object
        /// </summary>
        public SteelCheckLateralSegmentsBriefProtocol()
        {
            this.InitializeComponent();
            // As in the lateral restraints section, this is subscribed after InitializeComponent
            // so that setupListControl exists when the handler runs.
            DataContextChanged += OnDataContextChanged;
        }
        
        /// <summary>
        /// sets the items source
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((SteelCheckLateralSegmentsBriefProtocol)sender).SetItemsSource();
        }
        
        /// <summary>
        /// Sets the items source
        /// </summary>
        private void SetItemsSource()
        {
            // A null or non-enumerable DataContext leaves the previous ItemsSource unchanged.
            if (this.DataContext is System.Collections.IEnumerable)
            {
                this.setupListControl.ItemsSource = this.DataContext as System.Collections.IEnumerable;
            }
        }
    }
}
namespace GALVENO.ServiceOnePresentation
{
    /// <summary>
    /// Interaktionslogik für  SteelCheckNormalRestraintsBriefProtocol.xaml
    /// </summary>
    public partial class SteelCheckNormalRestraintsBriefProtocol :
        System.Windows.Documents.Section
    {
        /// <summary>
        /// Initializes a new SteelCheckNormalRestraintsBriefProtocol object
        /// </summary>
        public SteelCheckNormalRestraintsBriefProtocol()
        {
            this.InitializeComponent();
            // As in the lateral restraints section, this is subscribed after InitializeComponent
            // so that setupListControl exists when the handler runs.
            DataContextChanged += OnDataContextChanged;
        }
        
        /// <summary>
        /// sets the items source
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((SteelCheckNormalRestraintsBriefProtocol)sender).SetItemsSource();
        }
        
        /// <summary>
        /// Sets the items source
        /// </summary>
        private void SetItemsSource()
        {
            // A null or non-enumerable DataContext leaves the previous ItemsSource unchanged.
            if (this.DataContext is System.Collections.IEnumerable)
            {
                this.setupListControl.ItemsSource = this.DataContext as System.Collections.IEnumerable;
            }
        }
    }
}
namespace GALVENO.ServiceOnePresentation
{
    /// <summary>
    /// Interaktionslogik für  SteelCheckNormalSegmentsBriefProtocol.xaml
    /// </summary>
    public partial class SteelCheckNormalSegmentsBriefProtocol :
        System.Windows.Documents.Section
    {
        /// <summary>
        /// Initializes a new SteelCheckNormalSegmentsBriefProtocol object
        /// </summary>
        public SteelCheckNormalSegmentsBriefProtocol()
        {
            this.InitializeComponent();
            // As in the lateral restraints section, this is subscribed after InitializeComponent
            // so that setupListControl exists when the handler runs.
            DataContextChanged += OnDataContextChanged;
        }
        
        /// <summary>
        /// sets the items source
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param> 
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((SteelCheckNormalSegmentsBriefProtocol)sender).SetItemsSource();
        }
        
        /// <summary>
        /// Sets the items source
        /// </summary>
        private void SetItemsSource()
        {
            // A null or non-enumerable DataContext leaves the previous ItemsSource unchanged.
            if (this.DataContext is System.Collections.IEnumerable)
            {
                this.setupListControl.ItemsSource = this.DataContext as System.Collections.IEnumerable;
            }
        }
    }
}
namespace GALVENO.ServiceOnePresentation
{
    /// <summary>
    /// Interaktionslogik für  SteelDataPropInfoControl.xaml
    /// </summary>
    public partial class SteelDataPropInfoControl :
        System.Windows.Controls.UserControl
    {
        
        /// <summary>
        /// Initializes a new SteelDataPropInfoControl object
        /// </summary>
        public SteelDataPropInfoControl()
        {
            // The panel is filled only through its XAML and bindings. No handler or items source
            // is set in code here.
            this.InitializeComponent();
        }
    }
}
