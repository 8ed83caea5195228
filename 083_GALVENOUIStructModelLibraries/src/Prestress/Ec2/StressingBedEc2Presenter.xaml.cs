/*
 * Edits a stressing bed model on a copy. When Model changes, a clone becomes the DataContext, and
 * Commit passes that copy with Model to UpdateModel before the base commit. Each data context
 * change derives which temperature and deformation inputs are enabled from the model's flags, and
 * the checkbox and combo box handlers keep that state current. Row heights and tab stops for the
 * unit count and relaxation inputs follow the chosen definition type. SetEditability enables or
 * disables the whole control, or only selected bound inputs.
 */
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.UI.Common;
using Unity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace GALVENO.UI.StructModel.Libraries.Prestress.Ec2
{
    public partial class StressingBedEc2Presenter : ObjectViewModelControlBase
    {
        public StressingBedEc2Presenter() : base()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }
        public override bool Commit()
        {
            // Edits are held in the cloned DataContext, so it is handed with Model to UpdateModel
            // before the base commit runs.
            UpdateModel(DataContext, Model);
            return base.Commit();
        }
        protected override void OnModelChanged(object oldValue, object newValue)
        {
            if (newValue == null) return;
            // Setting the same instance again does not reclone, so the current copy and any
            // unsaved edits in it are kept.
            if (oldValue == newValue) return;

            // newValue must implement ICloneable, since the cast result is used without a null
            // check.
            var clone = (newValue as System.ICloneable).Clone();
            this.DataContext = clone;
        }
        /// <summary>
        /// sets or overrides control editability 
        /// >> IsEnabled
        /// >> selected bound controls are enabled or disabled
        /// </summary>
        /// <param name="unityContainer"></param>
        internal void SetEditability(Unity.IUnityContainer unityContainer)
        {
            // is editability overriden at the step/action level?
            if (unityContainer.IsRegistered<ControlEditabilityDictionary>() == true)
            {
                var editabilityStorage = unityContainer.Resolve<ControlEditabilityDictionary>();
                if (editabilityStorage.TryGetValue(this.GetType(), out var editability))
                {
                    // Editable and NotEditable switch the whole control. The two Selected modes
                    // keep the control enabled and push the choice down to individual inputs.
                    if (editability.Editable == IsEditable.Editable) { this.IsEnabled = true; return; }
                    else if (editability.Editable == IsEditable.NotEditable) { this.IsEnabled = false; return; }
                    else if (editability.Editable == IsEditable.EditableSelected || editability.Editable == IsEditable.NotEditableSelected)
                    {
                        // EditableSelected yields true and NotEditableSelected yields false. That
                        // flag and BindedProperties go to UIElementHelper.EnableSelected for the
                        // text, combo box and check box children of MainGrid, each paired with the
                        // dependency property that holds its value.
                        var boolEditable = editability.Editable == IsEditable.EditableSelected;
                        this.IsEnabled = true;
                        UIElementHelper.EnableSelected(  MainGrid.Children.OfType<EditableTextBlockControl>(), EditableTextBlockControl.TextProperty,    editability.BindedProperties, boolEditable);
                        UIElementHelper.EnableSelected(  MainGrid.Children.OfType<DataModelComboBox>(),       Selector.SelectedValueProperty,              editability.BindedProperties, boolEditable);
                        UIElementHelper.EnableSelected(  MainGrid.Children.OfType<CheckBox>(),                ToggleButton.IsCheckedProperty,              editability.BindedProperties, boolEditable);

                        return;
                    }
                }
            }
        }
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.InitializeDaialog();
        }
        #region methods
        /// <summary>
        /// Unchecking temperature disables its three inputs, and CheckBoxTemperature_Checked
        /// enables them again.
        /// </summary>
        private void CheckBoxTemperature_Unchecked(object sender, RoutedEventArgs e)
        {
            editTemperatureT0.IsEnabled = false;
            editTemperatureTmax.IsEnabled = false;
            editTemperatureCoeff.IsEnabled = false;
        }
        private void InitializeDaialog()
        {
            // The context must be an IStressingBedEc2, because a null or other context makes the
            // property reads below throw.
            IStressingBedEc2 model = this.DataContext as IStressingBedEc2;

            editTemperatureT0.IsEnabled = model.TemperatureCalculation;
            editTemperatureTmax.IsEnabled = model.TemperatureCalculation;
            editTemperatureCoeff.IsEnabled = model.TemperatureCalculation;

            definingNumberOfPrestressingUnits.IsEnabled = model.DeformationCalculation;
            // The unit count is editable only when deformation is calculated and the count is
            // user-defined. For example, DeformationCalculation true with any other definition
            // type leaves it disabled.
            editNumberOfPrestressingUnits.IsEnabled = model.DefiningNumberOfUnits == TypeOfDefiningNumberOfUnits.UserDefinition && model.DeformationCalculation;

            editShorteningStressingBedDueStressingAllPrestressingUnits.IsEnabled = model.DeformationCalculation;
        }

        #endregion methods
        #region Events
        private void CheckBoxTemperature_Checked(object sender, RoutedEventArgs e)
        {
            editTemperatureT0.IsEnabled = true;
            editTemperatureTmax.IsEnabled = true;
            editTemperatureCoeff.IsEnabled = true;
        }

        /// <summary>
        /// This disables all three deformation inputs whatever the definition type is.
        /// </summary>
        private void CheckBoxDeformation_Unchecked(object sender, RoutedEventArgs e)
        {
            definingNumberOfPrestressingUnits.IsEnabled = false;
            editNumberOfPrestressingUnits.IsEnabled = false;
            editShorteningStressingBedDueStressingAllPrestressingUnits.IsEnabled = false;
        }

        private void CheckBoxDeformation_Checked(object sender, RoutedEventArgs e)
        {

            IStressingBedEc2 model = this.DataContext as IStressingBedEc2;

            definingNumberOfPrestressingUnits.IsEnabled = true;
            // Unlike the temperature handler, this enables the unit count again only for a
            // user-defined definition type.
            editNumberOfPrestressingUnits.IsEnabled = model.DefiningNumberOfUnits == TypeOfDefiningNumberOfUnits.UserDefinition;
            editShorteningStressingBedDueStressingAllPrestressingUnits.IsEnabled = true;
        }
       
        private void definingNumberOfPrestressingUnits_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IStressingBedEc2 model = this.DataContext as IStressingBedEc2;
            // This reads the model rather than the combo box, so the result depends on the binding
            // having stored the new selection first.
            editNumberOfPrestressingUnits.IsEnabled = model.DefiningNumberOfUnits == TypeOfDefiningNumberOfUnits.UserDefinition &&
                model.DeformationCalculation;

            // The enabled state then drives layout. Auto height shows the row, while zero height
            // hides it and drops it from the tab order.
            if (editNumberOfPrestressingUnits.IsEnabled)
            {
                rowNumberOfPrestressingUnits.Height = new GridLength(0, GridUnitType.Auto);
                editNumberOfPrestressingUnits.IsTabStop = true;
            }
            else
            {
                #region edit for zero length
                rowNumberOfPrestressingUnits.Height = new GridLength(0);
                editNumberOfPrestressingUnits.IsTabStop = false;
                #endregion edit for zero length

            }
        }
        
        private void definingRelaxationCalculation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IStressingBedEc2 model = this.DataContext as IStressingBedEc2;
            // UserDefinition shows the two duration rows and hides the percentage row, and EC does
            // the reverse. Any other value leaves the rows as they are.
            if (model.RelaxationCalculation == TypeOfRelaxationCalculation.UserDefinition)
            {
                rowDurationKeepingStress.Height = new GridLength(0, GridUnitType.Auto);
                editDurationKeepingStress.IsTabStop = true;

                rowDurationShorttermRelaxation.Height = new GridLength(0, GridUnitType.Auto);
                editDurationShortTermRelaxation.IsTabStop = true;

                rowPercentageRelaxation.Height = new GridLength(0);
                editPercentageRelaxation.IsTabStop = false;

            }
            else if (model.RelaxationCalculation == TypeOfRelaxationCalculation.EC)
            {
                rowDurationKeepingStress.Height = new GridLength(0);
                editDurationKeepingStress.IsTabStop = false;

                rowDurationShorttermRelaxation.Height = new GridLength(0);
                editDurationShortTermRelaxation.IsTabStop = false;

                rowPercentageRelaxation.Height = new GridLength(0, GridUnitType.Auto);
                editPercentageRelaxation.IsTabStop = true;
            }
        }
        #endregion Events
    }
}
