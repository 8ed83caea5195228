/*
 * Drives a concrete material editor whose fields sit in the rows of MainGrid. Each DataContext
 * change runs SetComponentVisibility, which collapses fixed rows and, unless the project's Ec2
 * data sets CodeEN1992_2, row 22. SetEditability takes a Unity container and sets enablement from
 * a per-type ControlEditabilityDictionary entry. A checkbox and field focus loss toggle the
 * calculated fields through EnableCalculatedControl, which also makes each field re-read its bound
 * value.
 */
using PrideZa.BasicTypes;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.EN;
using GALVENO.UI.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Unity;
using IIdeaContainer = Unity.IUnityContainer;

namespace GALVENO.UI.StructModel.Libraries.Material.Ec2
{
    /// <summary>
    /// Interaction logic for MatConcreteEc2BasePresenter.xaml
    /// </summary>
    public partial class MatConcreteEc2BasePresenter : ObjectPresentationControl
    {
        public MatConcreteEc2BasePresenter()
            : base()
        {
            InitializeComponent();

            // The handler is static and gets the instance from sender, so visibility is recomputed
            // whenever a new model is assigned; a null context returns early inside
            // SetComponentVisibility.
            this.DataContextChanged += OnDataContextChanged;
        }

        public void SetEditability(IIdeaContainer unityContainer)
       {
           MaterialBasePresenter.SetEditability(unityContainer);

            ControlEditability controlEditability = default(ControlEditability);
           // The lookup uses the runtime type, so a derived presenter needs its own entry; with no
           // registered dictionary or no entry, IsEnabled is left as it was.
           if (unityContainer.IsRegistered<ControlEditabilityDictionary>() && unityContainer.Resolve<ControlEditabilityDictionary>().TryGetValue(GetType(), out controlEditability))
           {
               switch (controlEditability.Editable)
               {
                case (IsEditable.All):
                        IsEnabled = true;
                        break;

                case (IsEditable.NoEdit):
                        IsEnabled = false;
                        break;

                // EnableSelected runs on the text blocks, combo boxes and check boxes in MainGrid,
                // each keyed on the property it binds, with BindedProperties and the flag true.
                case (IsEditable.BindedOnly):
                        IsEnabled = true;
                        MainGrid.Children.OfType<EditableTextBlockControl>().EnableSelected(
                           EditableTextBlockControl.TextProperty, controlEditability.BindedProperties, true);

                       MainGrid.Children.OfType<DataModelComboBox>().EnableSelected(
                         ComboBox.SelectedValueProperty, controlEditability.BindedProperties, true);

                       MainGrid.Children.OfType<System.Windows.Controls.CheckBox>().EnableSelected(
                         CheckBox.IsCheckedProperty, controlEditability.BindedProperties, true);
                       break;

                // Same calls as BindedOnly, but with the flag false.
                case (IsEditable.BindedOnlyReverse):
                        IsEnabled = true;
                        MainGrid.Children.OfType<EditableTextBlockControl>().EnableSelected(
                           EditableTextBlockControl.TextProperty, controlEditability.BindedProperties, false);

                       MainGrid.Children.OfType<DataModelComboBox>().EnableSelected(
                         ComboBox.SelectedValueProperty, controlEditability.BindedProperties, false);

                       MainGrid.Children.OfType<System.Windows.Controls.CheckBox>().EnableSelected(
                         CheckBox.IsCheckedProperty, controlEditability.BindedProperties, false);
                       break;
               }
           }            
       }

       

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            MatConcreteEc2BasePresenter matConcreteStdPresenter = (sender as MatConcreteEc2BasePresenter);

            matConcreteStdPresenter.SetComponentVisibility();
        }

       /// <summary>
       /// Unchecking enables the calculated fields and checking disables them, so the checkbox
       /// state decides whether they accept input.
       /// </summary>
       private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            EnableCalculatedControl(true);
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            EnableCalculatedControl(false);
        }

        private void ComboChange(object sender, SelectionChangedEventArgs args)
        {
		    
            // Only editEcm re-reads its bound value on a selection change; other fields keep their
            // shown text until refreshed elsewhere.
            RefreshControl(editEcm);
        }

        private void RefreshControl(EditableTextBlockControl element)
        {
            // UpdateTarget pulls the source value into the field; a field with no Text binding is
            // skipped by the null check.
            element.GetBindingExpression(EditableTextBlockControl.TextProperty)?.UpdateTarget();
        }

        private void EnableControl(EditableTextBlockControl element, bool enable)
        {
            element.IsEnabled = enable;
            RefreshControl(element);
        }

        /// <summary>
        /// Twelve fields are toggled together; a field added to the calculated set must be listed
        /// here or it keeps its own state when the others lock.
        /// </summary>
        private void EnableCalculatedControl(bool enable)
        {
            EnableControl(editFcm, enable);
            EnableControl(editFctm, enable);
            EnableControl(editFctk_0_05, enable);
            EnableControl(editFctk_0_95, enable);

            EnableControl(editEcm, enable);
            EnableControl(editEpsc1, enable);
            EnableControl(editEpscu1, enable);
            EnableControl(editEpsc2, enable);
            EnableControl(editEpscu2, enable);
            EnableControl(editEpsc3, enable);
            EnableControl(editEpscu3, enable);
            
            EnableControl(editNFactor, enable);            
        }

        private void EditableTextBlockControl_LostFocus(object sender, RoutedEventArgs e)
        {
            if (DataContext == null)
                return;

            // Only a disable happens here; re-enabling comes solely from the checkbox being
            // unchecked.
            if (DataContext is IMatConcreteECEN && (DataContext as IMatConcreteECEN).CalculateDependentValues)
            {
                EnableCalculatedControl(false);
            }
        }

        private void SetComponentVisibility()
        {            
            if (this.DataContext == null)
                return;

            IList<Int32> rowsToCollapse = new List<Int32>();

            //these components will be always hidden
            rowsToCollapse.Add(9);
            rowsToCollapse.Add(10);

            rowsToCollapse.Add(20);
            rowsToCollapse.Add(20);

            bool showBiLinearDiagram = true;
            // Without ContainerStorage or an Ec2 project container, showBiLinearDiagram stays true
            // and row 22 collapses; when CodeEN1992_2 is true the row stays visible.
            if (this.ContainerStorage != null)
            {
                IProjectDataConcreteEc2 ec2 = (this.ContainerStorage.GetContainer<IProjectDataConcrete>().FirstOrDefault(c => c is IProjectDataConcreteEc2)) as IProjectDataConcreteEc2;
                if (ec2 != null) { showBiLinearDiagram = !ec2.CodeEN1992_2; }
            }
            if (showBiLinearDiagram) { rowsToCollapse.Add(22); }



            // hide the row
            foreach (Int32 rowInd in rowsToCollapse)
            {
                // RowDefinitions must hold at least 23 rows for index 22; rows are only collapsed
                // here, never restored, so a later flag change does not bring row 22 back.
                MainGrid.RowDefinitions[rowInd].Height = new GridLength(0);
            }

            foreach (UIElement uiCtrl in MainGrid.Children)
            {
                int row = Grid.GetRow(uiCtrl);

                if (rowsToCollapse.Contains(row))
                {
                    uiCtrl.Visibility = Visibility.Collapsed;

                    // Collapsed controls also leave the tab order, so keyboard focus cannot reach
                    // hidden fields.
                    if (uiCtrl is Control)
                        (uiCtrl as Control).IsTabStop = false;
                }

            }

        }
    }
}
