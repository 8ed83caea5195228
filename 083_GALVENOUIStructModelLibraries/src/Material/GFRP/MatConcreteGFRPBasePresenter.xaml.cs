using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GALVENO.UI.Common;
using Unity;

namespace GALVENO.UI.StructModel.Libraries.Material.GFRP
{
    /// <summary>
    /// The fields of a GFRP section's concrete (<see cref="GALVENO.StructModel.Libraries.Material.GFRP.IMatConcreteGFRP"/>),
    /// under its material's common fields, hosted by <see cref="MatConcreteGFRPPresenter"/>.
    /// </summary>
    public partial class MatConcreteGFRPBasePresenter : ObjectPresentationControl
    {
        public MatConcreteGFRPBasePresenter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Applies the editability registered for this presenter type, as the other base presenters
        /// do; with no dictionary registered or no entry for this type, nothing changes.
        /// </summary>
        public void SetEditability(IUnityContainer unityContainer)
        {
            if (unityContainer.IsRegistered<ControlEditabilityDictionary>() &&
                unityContainer.Resolve<ControlEditabilityDictionary>().TryGetValue(GetType(), out var editability))
            {
                switch (editability.Editable)
                {
                    case IsEditable.Editable:
                        IsEnabled = true;
                        break;
                    case IsEditable.NotEditable:
                        IsEnabled = false;
                        break;
                    case IsEditable.EditableSelected:
                    case IsEditable.NotEditableSelected:
                        IsEnabled = true;
                        var enable = editability.Editable == IsEditable.EditableSelected;
                        MainGrid.Children.OfType<EditableTextBlockControl>().EnableSelected(EditableTextBlockControl.TextProperty, editability.BindedProperties, enable);
                        MainGrid.Children.OfType<DataModelComboBox>().EnableSelected(Selector.SelectedValueProperty, editability.BindedProperties, enable);
                        break;
                }
            }
        }
    }
}
