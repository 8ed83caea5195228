/*
 * Code-behind for a WPF control that edits the settings of a design-member protocol document,
 * whose DataContext is expected to implement IDesignMemberDocumentSetting. Check and uncheck
 * events tell that setting a property changed. The select and unselect buttons set eleven section
 * checkboxes at once. Each section button opens a PropEditDialog on a clone of that section's
 * settings item and writes the clone back only when the dialog is confirmed. Container must be set
 * before the section buttons do anything, MainWindow becomes the dialog owner, and DisableRcsCheck
 * must be set before Loaded fires to control whether the positions row is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;
using GALVENO.Services.Prestress;
using GALVENO.Prestress.TendonDesignerProject;
using DataModel = CI.DataModel;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Interaction logic for ProtocolSettingsDesignBeamControl.xaml
	/// </summary>
	public partial class ProtocolSettingsDesignBeamControl: ObjectPresentationControl
	{
		/// <summary>
		/// Sets DisableRcsCheck to false before the XAML is built. Container stays null until it is
		/// assigned, and until then every section button click is ignored.
		/// </summary>
		public ProtocolSettingsDesignBeamControl()
		{
            DisableRcsCheck= false;

			this.InitializeComponent();

            this.DataContextChanged += this.OnDataContextChanged;
			NameEditable= true;

            Loaded += OnLoaded;
        }

        /// <summary>
        /// Same wiring as the parameterless constructor, but with the container supplied.
        /// DisableRcsCheck keeps its default of false.
        /// </summary>
        public ProtocolSettingsDesignBeamControl(Unity.IUnityContainer container)
		{
			this.InitializeComponent();

            this.DataContextChanged += this.OnDataContextChanged;
            Container= container;
			NameEditable= true;

            Loaded += OnLoaded;
        }

        /// <summary>
        /// Read only in OnLoaded, so a change after the control has loaded does not show or hide
        /// the positions row.
        /// </summary>
        public bool DisableRcsCheck   { get; set; }

		/// <summary>
		/// Used as the owner of each section dialog so that the dialog opens centred on it.
		/// </summary>
		public Window MainWindow { get; set; }

		public Unity.IUnityContainer Container { get; set; }

		public bool NameEditable { get; set; }

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Acts only when the sender is a control of this type whose DataContext implements
		/// IDesignMemberDocumentSetting. In every other case the event does nothing.
		/// </summary>
		private void UserControl_Checked(object sender, RoutedEventArgs e)
		{
            if (sender is ProtocolSettingsDesignBeamControl control && control.DataContext is IDesignMemberDocumentSetting setting)
            {
                setting.SomePropertyChanged();
            }
        }

        /// <summary>
        /// Mirrors UserControl_Checked, so unchecking a box also tells the setting that a property
        /// changed.
        /// </summary>
        private void UserControl_Unchecked(object sender, RoutedEventArgs e)
        {
            if (sender is ProtocolSettingsDesignBeamControl control&& control.DataContext != null && control.DataContext is IDesignMemberDocumentSetting setting)
            {
                setting.SomePropertyChanged();
            }
        }

        /// <summary>
        /// Changes only the checkboxes, not the model directly. A box that is already checked
        /// raises no Checked event, because IsChecked does not change. Nothing happens unless the
        /// DataContext implements IDesignMemberDocumentSetting.
        /// </summary>
        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is IDesignMemberDocumentSetting documentSetting)
            {
                chGeometryDesignBeamEx.IsChecked =true;
                chStagesEx.IsChecked =true;
                chTendonsSummaryEx.IsChecked =true;
                chPositionsEx.IsChecked =true;
                chGeometryTendonEx.IsChecked =true;                
                chEquivalentLoadEx.IsChecked =true;
                chLossesEx.IsChecked =true;
                chStressEx.IsChecked =true;
                chExplanationsEx.IsChecked =true;
                chNonconformityEx.IsChecked =true;
                chPicturesEx.IsChecked =true;
            }
        }

        /// <summary>
        /// Counterpart of SelectAll_Click. Only boxes that are currently checked raise Unchecked.
        /// </summary>
        private void UnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is IDesignMemberDocumentSetting documentSetting)
            {
                chGeometryDesignBeamEx.IsChecked =false;
                chStagesEx.IsChecked =false;
                chTendonsSummaryEx.IsChecked =false;
                chPositionsEx.IsChecked =false;
                chGeometryTendonEx.IsChecked =false;                
                chEquivalentLoadEx.IsChecked =false;
                chLossesEx.IsChecked =false;
                chStressEx.IsChecked =false;
                chExplanationsEx.IsChecked =false;
                chNonconformityEx.IsChecked =false;
                chPicturesEx.IsChecked =false;
            }
        }

        /// <summary>
        /// The event is marked handled first, so it stops here even when the guard below fails. The
        /// button edits the GeometryDesignBeamSet item through ShowDlg. A null result means the
        /// dialog was cancelled, and the original item is then left as it was.
        /// </summary>
        private void btnGeometryDesignBeam_Click(object sender, RoutedEventArgs e)
        {
            e.Handled= true;

            if (e.OriginalSource is Button btn && Container != null && DataContext is IDesignMemberDocumentSetting controller)
            {
                IProtocolSettingsItem res= ShowDlg(controller.GeometryDesignBeamSet);

                if (res != null)
                    controller.GeometryDesignBeamSet= res;
            }
        }

        /// <summary>
        /// Follows the same clone, edit and confirm path for TendonsSummarySet, reading and writing
        /// the item through the DataContext.
        /// </summary>
        private void btnTendonsSummary_Click(object sender, RoutedEventArgs e)
        {
            e.Handled= true;

            if (e.OriginalSource is Button btn && Container != null)
            {
                IProtocolSettingsItem res= ShowDlg((DataContext as IDesignMemberDocumentSetting).TendonsSummarySet);

                if (res != null)
                    (DataContext as IDesignMemberDocumentSetting).TendonsSummarySet= res;
            }
        }

        /// <summary>
        /// Same path for PositionsSet. This button is the one that OnLoaded collapses when
        /// DisableRcsCheck is true.
        /// </summary>
        private void btnPositions_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (e.OriginalSource is Button btn && Container != null)
            {
                IProtocolSettingsItem res = ShowDlg((DataContext as IDesignMemberDocumentSetting).PositionsSet);

                if (res != null)
                    (DataContext as IDesignMemberDocumentSetting).PositionsSet = res;
            }
        }

        /// <summary>
        /// Same clone, edit and confirm path for GeometryTendonSet.
        /// </summary>
        private void btnGeometryTendon_Click(object sender, RoutedEventArgs e)
        {
            e.Handled= true;

            if (e.OriginalSource is Button btn && Container != null && DataContext is IDesignMemberDocumentSetting controller)
            {
                IProtocolSettingsItem res= ShowDlg(controller.GeometryTendonSet);

                if (res != null)
                    controller.GeometryTendonSet= res;
            }
        }

        /// <summary>
        /// Same clone, edit and confirm path for EquivalentLoadSet.
        /// </summary>
        private void btnEquivalentLoad_Click(object sender, RoutedEventArgs e)
        {
            e.Handled= true;

            if (e.OriginalSource is Button btn && Container != null && DataContext is IDesignMemberDocumentSetting controller)
            {
                IProtocolSettingsItem res= ShowDlg(controller.EquivalentLoadSet);

                if (res != null)
                    controller.EquivalentLoadSet= res;
            }
        }

        /// <summary>
        /// Same clone, edit and confirm path for LossesSet.
        /// </summary>
        private void btnLosses_Click(object sender, RoutedEventArgs e)
        {
            e.Handled= true;

            if (e.OriginalSource is Button btn && Container != null && DataContext is IDesignMemberDocumentSetting controller)
            {
                IProtocolSettingsItem res= ShowDlg(controller.LossesSet);

                if (res != null)
                    controller.LossesSet= res;
            }
        }

        /// <summary>
        /// Same clone, edit and confirm path for StressSet.
        /// </summary>
        private void btnStress_Click(object sender, RoutedEventArgs e)
        {
            e.Handled= true;

            if (e.OriginalSource is Button btn && Container != null && DataContext is IDesignMemberDocumentSetting controller)
            {
                IProtocolSettingsItem res= ShowDlg(controller.StressSet);

                if (res != null)
                    controller.StressSet= res;
            }
        }

        /// <summary>
        /// The dialog edits a clone, so cancelling discards the changes and the caller keeps its
        /// original item. The caller replaces its item only when a non-null clone comes back.
        /// origSetting must be non-null and implement ICloneable, or the cast or the Clone call
        /// throws.
        /// </summary>
        private IProtocolSettingsItem ShowDlg(IProtocolSettingsItem origSetting)
        {
            IProtocolSettingsItem newSetting= (IProtocolSettingsItem) ((ICloneable)origSetting).Clone();

            GALVENO.UI.Common.PropEditDialog dlg= new GALVENO.UI.Common.PropEditDialog(ContainerStorage, Container, newSetting, false, null, null);
            dlg.Owner= MainWindow;
            dlg.WindowStartupLocation= WindowStartupLocation.CenterOwner;
            // Returns the edited clone only when the dialog result is true. A false result makes
            // the method return null.
            if (dlg.ShowDialog().Value)
                return newSetting;

            return null;
        }

        /// <summary>
        /// Shows or hides the positions label, checkbox, button and separator line together.
        /// Collapsed also removes the space they would take in the layout.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            positionsName.Visibility= (!DisableRcsCheck) ? Visibility.Visible: Visibility.Collapsed;
            chPositionsEx.Visibility= (!DisableRcsCheck) ? Visibility.Visible: Visibility.Collapsed;
            btnPositions.Visibility=(!DisableRcsCheck) ? Visibility.Visible: Visibility.Collapsed;
            positionLine.Visibility= (!DisableRcsCheck) ? Visibility.Visible: Visibility.Collapsed;
        }
    }
}
