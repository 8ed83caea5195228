/*
 * Code-behind for a WPF form that edits a stressing-bed definition implementing IStressingBedSIA.
 * A new Model is cloned into DataContext, so edits touch only the copy until Commit hands it to
 * UpdateModel together with the Model. Every DataContext change reruns InitializeDaialog, which
 * decides which temperature and deformation inputs are enabled. Checkbox and combo box handlers
 * then keep those states, row visibility and tab stops in step as the user edits. SetEditability
 * can also lock the whole form or selected bound controls, using a per-type dictionary from the
 * Unity container.
 */
using System.Linq;
using System.Windows;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.UI.Common;
using Unity;
using IIdeaContainer = Unity.IUnityContainer;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel.Libraries.Prestress.SIA
{
    /// <summary>
    /// Presenter for StressingBed SIA.
    /// </summary>
    public partial class StressingBedSIAPresenter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StressingBedSIAPresenter"/> class.
        /// </summary>
        public StressingBedSIAPresenter()
        {
            this.InitializeComponent();
            // Subscribing here means the clone assigned in OnModelChanged immediately drives
            // InitializeDaialog, so enabled states match the new data.
            this.DataContextChanged += this.OnDataContextChanged;
        }    

        /// <summary>
        /// Commits changes made to the view.
        /// </summary>
        public override bool Commit()
        {
            // The edited clone is handed over first, so UpdateModel runs before the base commit
            // logic.
            UpdateModel(this.DataContext, this.Model);
            return base.Commit();
        }

        /// <summary>
        /// Hanldes Model property changes and reflects these changes to DataContext object.
        /// </summary>
        /// <param name="oldValue">Old Model.</param>
        /// <param name="newValue">New Model.</param>
        protected override void OnModelChanged(object oldValue, object newValue)
        {
            // A null Model leaves the current DataContext untouched.
            if (newValue == null)
                return;    

            // This is a reference comparison: setting the same instance again keeps the existing
            // clone and any uncommitted edits in it.
            if (oldValue == newValue)
                return;

            // Clone new model
            object clone = ((System.ICloneable)newValue).Clone();

            // Set proper new Data Context
            this.DataContext = clone;
        }

        /// <summary>
        /// Sets the editability according to the defined presenter constraints.
        /// </summary>
        /// <param name="unityContainer">Unity container.</param>
        internal void SetEditability(IIdeaContainer unityContainer)
        {
            // Nothing changes unless the container has a ControlEditabilityDictionary with an
            // entry keyed by this runtime type; GetType returns the actual type, so a derived
            // presenter needs its own entry.
            if (unityContainer.IsRegistered<ControlEditabilityDictionary>() &&
                unityContainer.Resolve<ControlEditabilityDictionary>().TryGetValue(GetType(), out var editability))
            {
                // Only the values listed here have an effect; any other IsEditable value leaves
                // IsEnabled and the child controls as they are.
                switch (editability.Editable)
                {
                    case IsEditable.Yes:
                        //all eneabled
                        this.IsEnabled = true;
                        break;
                    case IsEditable.No:
                        //all disabled
                        this.IsEnabled = false;
                        break;
                    // The form stays enabled, and EnableSelected is applied with true to text
                    // blocks, combo boxes and checkboxes whose bound property (Text,
                    // SelectedValue, IsChecked) is listed in BindedProperties; only direct
                    // children of MainGrid are searched, so controls nested in other panels are
                    // not reached.
                    case IsEditable.SelectedEditable:
                        this.IsEnabled = true;
                        // mark selected binded property 
                        this.MainGrid.Children.OfType<UI.Common.EditableTextBlockControl>().EnableSelected(UI.Common.EditableTextBlockControl.TextProperty, editability.BindedProperties, true);
                        // mark selected binded property combobox
                        this.MainGrid.Children.OfType<UI.Common.DataModelComboBox>().EnableSelected(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, editability.BindedProperties, true);
                        // mark selected binded property checkbox
                        this.MainGrid.Children.OfType<CheckBox>().EnableSelected(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, editability.BindedProperties, true);
                        break;
                    // The search is the same as for SelectedEditable; the only difference is that
                    // false is passed to EnableSelected.
                    case IsEditable.SelectedReadOnly:
                        this.IsEnabled = true;
                        // mark selected binded property 
                        this.MainGrid.Children.OfType<UI.Common.EditableTextBlockControl>().EnableSelected(UI.Common.EditableTextBlockControl.TextProperty, editability.BindedProperties, false);
                        // mark selected binded property combobox
                        this.MainGrid.Children.OfType<UI.Common.DataModelComboBox>().EnableSelected(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, editability.BindedProperties, false);
                        // mark selected binded property checkbox
                        this.MainGrid.Children.OfType<CheckBox>().EnableSelected(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, editability.BindedProperties, false);
                        break;
                }
            }
        }    

        /// <summary>
        /// Sets editability.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Set editability
            this.InitializeDaialog();
        }

        /// <summary>
        /// CheckBoxTemperature.Unchecked event handler.
        /// </summary>
        private void CheckBoxTemperature_Unchecked(object sender, RoutedEventArgs e)
        {
            // Mirrors the temperature part of InitializeDaialog for the unchecked state.
            this.editTemperatureT0.IsEnabled = false;
            this.editTemperatureTmax.IsEnabled = false;
            this.editTemperatureCoeff.IsEnabled = false;
        }

        /// <summary>
        /// Initialize dialog.
        /// </summary>
        private void InitializeDaialog()
        {
            // DataContext must be an IStressingBedSIA; otherwise context is null and the property
            // reads below throw.
            var context = (this.DataContext as IStressingBedSIA);
            this.editTemperatureT0.IsEnabled = context.TemperatureCalculation;
            this.editTemperatureTmax.IsEnabled = context.TemperatureCalculation;
            this.editTemperatureCoeff.IsEnabled = context.TemperatureCalculation;
            this.definingNumberOfPrestressingUnits.IsEnabled = context.DeformationCalculation;
            // Example: with DeformationCalculation true and DefiningNumberOfUnits Custom, the
            // count edit is enabled; with any other defining type it stays disabled even though
            // the defining combo box is enabled.
            this.editNumberOfPrestressingUnits.IsEnabled = (context.DefiningNumberOfUnits == TypeOfDefiningNumberOfUnits.Custom) && context.DeformationCalculation;
            this.editShorteningStressingBedDueStressingAllPrestressingUnits.IsEnabled = context.DeformationCalculation;
        }

        /// <summary>
        /// CheckBoxTemperature.Checked event handler.
        /// </summary>
        private void CheckBoxTemperature_Checked(object sender, RoutedEventArgs e)
        {
            this.editTemperatureT0.IsEnabled = true;
            this.editTemperatureTmax.IsEnabled = true;
            this.editTemperatureCoeff.IsEnabled = true;
        }

        /// <summary>
        /// CheckBox.Unchecked event handler.
        /// </summary>
        private void CheckBoxDeformation_Unchecked(object sender, RoutedEventArgs e)
        {
            // The count edit is disabled whatever the defining type is, because the deformation
            // inputs are off.
            this.definingNumberOfPrestressingUnits.IsEnabled = false;
            this.editNumberOfPrestressingUnits.IsEnabled = false;
            this.editShorteningStressingBedDueStressingAllPrestressingUnits.IsEnabled = false;
        }

        /// <summary>
        /// CheckBox.Checked event handler.
        /// </summary>
        private void CheckBoxDeformation_Checked(object sender, RoutedEventArgs e)
        {
            var context = (this.DataContext as IStressingBedSIA);
            this.definingNumberOfPrestressingUnits.IsEnabled = true;
            // Reads the defining type from the data rather than enabling the edit outright, so a
            // non-Custom type keeps the count edit disabled.
            this.editNumberOfPrestressingUnits.IsEnabled = context.DefiningNumberOfUnits == TypeOfDefiningNumberOfUnits.Custom;
            this.editShorteningStressingBedDueStressingAllPrestressingUnits.IsEnabled = true;
        }

        /// <summary>
        /// ComboBox.SelectionChanged event handler.
        /// </summary>
        private void definingNumberOfPrestressingUnits_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var context = (this.DataContext as IStressingBedSIA);
            // Same rule as in InitializeDaialog, but here the result also drives the row's
            // visibility.
            this.editNumberOfPrestressingUnits.IsEnabled = (context.DefiningNumberOfUnits == TypeOfDefiningNumberOfUnits.Custom) && context.DeformationCalculation;
            if (this.editNumberOfPrestressingUnits.IsEnabled)
            {
                // Auto height shows the row sized to its content; the 0 value is ignored for Auto.
                this.rowNumberOfPrestressingUnits.Height = new GridLength(0, GridUnitType.Auto);
                this.editNumberOfPrestressingUnits.IsTabStop = true;
            }
            else
            {
                // A fixed zero height collapses the row, and clearing IsTabStop stops Tab from
                // moving focus into the hidden edit.
                this.rowNumberOfPrestressingUnits.Height = new GridLength(0);
                this.editNumberOfPrestressingUnits.IsTabStop = false;
            }
        }

        /// <summary>
        /// ComboBox.SelectionChanged event handler.
        /// </summary>
        private void definingRelaxationCalculation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var context = (this.DataContext as IStressingBedSIA);
            // USA shows the two duration rows and hides the percentage row; Custom does the
            // reverse; any other type leaves all three rows as they were.
            if (context.RelaxationCalculation == TypeOfRelaxationCalculation.USA)
            {
                this.rowDurationKeepingStress.Height = new GridLength(0, GridUnitType.Auto);
                this.editDurationKeepingStress.IsTabStop = true;
                this.rowDurationShorttermRelaxation.Height = new GridLength(0, GridUnitType.Auto);
                this.editDurationShortTermRelaxation.IsTabStop = true;
                this.rowPercentageRelaxation.Height = new GridLength(0);
                this.editPercentageRelaxation.IsTabStop = false;
            }
            else if (context.RelaxationCalculation == TypeOfRelaxationCalculation.Custom)
            {
                this.rowDurationKeepingStress.Height = new GridLength(0);
                this.editDurationKeepingStress.IsTabStop = false;
                this.rowDurationShorttermRelaxation.Height = new GridLength(0);
                this.editDurationShortTermRelaxation.IsTabStop = false;
                this.rowPercentageRelaxation.Height = new GridLength(0, GridUnitType.Auto);
                this.editPercentageRelaxation.IsTabStop = true;
            }
        }
    }
}
