/*
 * Hosts a child control and makes that child's DataContext follow the SelectedItem property of
 * whatever object becomes this control's DataContext. The outer control keeps the whole view model
 * while the hosted control sees only its selected item.
 */
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GALVENO.LibrariesPresentationControler.ProfileSheet
{
    /// <summary>
    /// Interaction logic for ProfileSheet.xaml
    /// </summary>
    public partial class ProfileSheet : UserControl
    {
        /// <summary>
        /// Shares WpfModelItemHelper's ContainerStorage property; the Inherits option lets a value
        /// set here flow down to nested elements.
        /// </summary>
        public static readonly DependencyProperty ContainerStorageProperty = WpfModelItemHelper.ContainerStorageProperty.AddOwner(typeof(ProfileSheet), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));        

        public ProfileSheet()
        {
            InitializeComponent();
            this.DataContextChanged += ProfileSheet_DataContextChanged;
        }

        public ProfileSheet(UserControl control)
        {
            InitializeComponent();
            this.contentControlProfileSheet.Content = control;
            this.DataContextChanged += ProfileSheet_DataContextChanged;
        }

        void ProfileSheet_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.contentControlProfileSheet.Content != null)
            {
                // The binding uses a path on the new context as Source, so the child follows later
                // SelectedItem change notifications instead of taking a one-time copy.
                Binding contextBinding = new Binding("SelectedItem");
                contextBinding.Source = (e.NewValue);
                (this.contentControlProfileSheet.Content as Control).SetBinding(
                    FrameworkElement.DataContextProperty, contextBinding);
            }
        }
    }
}
