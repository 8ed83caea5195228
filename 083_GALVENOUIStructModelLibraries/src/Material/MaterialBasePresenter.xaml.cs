/*
 * Shows a material object in a grid. Once a data context is set, it collapses the rows for unit
 * mass, specific heat, thermal expansion, thermal conductivity and Poisson, plus row 3 when the
 * object is IMatConcrete. SetEditability can turn the whole control on or off from a registered
 * ControlEditabilityDictionary keyed by control type.
 */
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Common;
using Unity;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel.Libraries.Material
{
    public partial class MaterialBasePresenter : ObjectPresentationControl
    {
        public MaterialBasePresenter() : base()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }
        /// <summary>
        /// sets or overrides control editability 
        /// >> IsEnabled
        /// </summary>
        /// <param name="unityContainer"></param>
        internal void SetEditability(Unity.IUnityContainer unityContainer)
        {
            // is editability overriden at the step/action level?
            if (unityContainer.IsRegistered<ControlEditabilityDictionary>() == true)
            {
                var editabilityStorage = unityContainer.Resolve<ControlEditabilityDictionary>();
                // Only an entry for this exact runtime type applies. With no registration or no
                // entry, IsEnabled keeps its current value.
                if (editabilityStorage.TryGetValue(this.GetType(), out var editability))
                {
                    // Any value other than NotEditable enables the whole control.
                    if (editability.Editable == IsEditable.NotEditable) this.IsEnabled = false;
                    else this.IsEnabled = true;
                }
            }
        }
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as MaterialBasePresenter).SetComponentVisibility();
        }
        private void SetComponentVisibility()
        {
            // Nothing is hidden while there is no data context.
            if (this.DataContext == null) return;
            bool concrete = this.DataContext is IMatConcrete;

            IList<int> invisibleIndexes = new List<int>();
            if (concrete) invisibleIndexes.Add(ConcreteProperty);
            invisibleIndexes.Add(UnitMassProperty);
            invisibleIndexes.Add(SpecificHeatProperty);
            invisibleIndexes.Add(ThermalExpansionProperty);
            invisibleIndexes.Add(ThermalConductivityProperty);
            invisibleIndexes.Add(PoissonProperty);


            // Zero height hides each listed row. Collapsing the children in those rows and taking
            // them out of the tab order keeps keyboard focus off hidden fields.
            foreach (int invisibleIndex in invisibleIndexes) { MainGrid.RowDefinitions[invisibleIndex].Height = new GridLength(0); }
            foreach (UIElement uiElement in MainGrid.Children)
            {
                int row = Grid.GetRow(uiElement);
                if (invisibleIndexes.Contains(row))
                {
                    uiElement.Visibility = Visibility.Collapsed;
                    if (uiElement is Control control) control.IsTabStop = false;
                }
            }
        }

        /// <summary>
        /// These are grid row indexes and must match the row order of MainGrid in the layout.
        /// </summary>
        private const int ConcreteProperty = 3;
        private const int UnitMassProperty = 4;
        private const int SpecificHeatProperty = 5;
        private const int ThermalExpansionProperty = 6;
        private const int ThermalConductivityProperty = 7;
        private const int PoissonProperty = 8;
    }
}
