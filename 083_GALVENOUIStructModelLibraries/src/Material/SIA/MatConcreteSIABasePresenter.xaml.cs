/*
 * Presents an SIA concrete material in a grid of editors and controls which of them may be edited.
 * SetEditability first passes the Unity container to the embedded MaterialBasePresenter. It then
 * looks up this control's type in a ControlEditabilityDictionary from the container, and either
 * turns the whole control off or enables selected text blocks, combo boxes and check boxes by
 * their bound properties. Checking the checkbox wired to CheckBox_Checked disables the nine
 * calculated-value editors, and unchecking it enables them again. Each DataContext change reruns
 * the row-visibility pass.
 */
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.UI.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Collections.Generic;
using Unity;
using IIdeaContainer = Unity.IUnityContainer;

namespace GALVENO.UI.StructModel.Libraries.Material.SIA;

/// <summary>
/// Interaction logic for MatConcreteSIABasePresenter.xaml
/// </summary>
public partial class MatConcreteSIABasePresenter : ObjectPresentationControl
{
	public MatConcreteSIABasePresenter()
	{
		InitializeComponent();
		DataContextChanged += OnDataContextChanged;
	}

	/// <summary>
	/// If no dictionary is registered, or it has no entry for this type, the control's enabled
	/// state is left as it was after the base presenter's rules.
	/// </summary>
	public void SetEditability(IIdeaContainer unityContainer)
	{
		this.MaterialBasePresenter.SetEditability(unityContainer);

        ControlEditability dataTypeEditableDict;
        if (unityContainer.IsRegistered<ControlEditabilityDictionary>() &&
			unityContainer.Resolve<ControlEditabilityDictionary>().TryGetValue(GetType(), out dataTypeEditableDict))
		{
			switch (dataTypeEditableDict.Editable)
			{
				// NotEditable and ControlIsDisabled both turn the control
				// off.
				case IsEditable.NotEditable:
					IsEnabled = false;
					break;
				case IsEditable.ControlIsDisabled:
					IsEnabled = false;
					break;
				// ControlIsEditable and BindablePropertyEditsModel differ only in the last flag
				// passed to EnableSelected for children whose bindings are named in
				// BindedProperties. Only the Grid's direct children are searched, so nested
				// controls are not touched.
				case IsEditable.ControlIsEditable:
					IsEnabled = true;
					MainGrid.Children.OfType<EditableTextBlockControl>().EnableSelected(EditableTextBlockControl.TextProperty, dataTypeEditableDict.BindedProperties, true);
					MainGrid.Children.OfType<DataModelComboBox>().EnableSelected(DataModelComboBox.SelectedValueProperty, dataTypeEditableDict.BindedProperties, true);
					MainGrid.Children.OfType<System.Windows.Controls.CheckBox>().EnableSelected(System.Windows.Controls.CheckBox.IsCheckedProperty, dataTypeEditableDict.BindedProperties, true);
					break;
				case IsEditable.BindablePropertyEditsModel:
					IsEnabled = true;
					MainGrid.Children.OfType<EditableTextBlockControl>().EnableSelected(EditableTextBlockControl.TextProperty, dataTypeEditableDict.BindedProperties, false);
					MainGrid.Children.OfType<DataModelComboBox>().EnableSelected(DataModelComboBox.SelectedValueProperty, dataTypeEditableDict.BindedProperties, false);
					MainGrid.Children.OfType<System.Windows.Controls.CheckBox>().EnableSelected(System.Windows.Controls.CheckBox.IsCheckedProperty, dataTypeEditableDict.BindedProperties, false);
					break;
				default:
					break;
            }
		}
	}

	private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		var control = sender as MatConcreteSIABasePresenter;
		control.SetComponentVisibility();
	}

	private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
	{
		EnableCalculatedControl(true);
	}

	private void CheckBox_Checked(object sender, RoutedEventArgs e)
	{
		EnableCalculatedControl(false);
	}

	/// <summary>
	/// Re-reads the bound source value into the editor, so a value recomputed by the model shows
	/// after the editor is enabled or disabled. An editor without a Text binding is skipped.
	/// </summary>
	private void RefreshControl(EditableTextBlockControl element)
	{
		var expression = element.GetBindingExpression(EditableTextBlockControl.TextProperty);
		if (expression != null)
		{
			expression.UpdateTarget();
		}
	}

	private void EnableControl(EditableTextBlockControl element, bool enable)
	{
		element.IsEnabled = enable;
		RefreshControl(element);
	}

	/// <summary>
	/// These nine editors are always toggled together. A new calculated field has to be added here
	/// to follow the checkbox.
	/// </summary>
	private void EnableCalculatedControl(bool enable)
	{
		EnableControl(editFcm, enable);
		EnableControl(editFctm, enable);
		EnableControl(editFctk_0_05, enable);
		EnableControl(editFctk_0_95, enable);
		EnableControl(editEcm, enable);
		EnableControl(editEpsc1d, enable);
		EnableControl(editEpsc2d, enable);
		EnableControl(editNfc, enable);
		EnableControl(editTck, enable);
	}

	/// <summary>
	/// Disables the calculated editors again after an edit is committed on focus loss, so they stay
	/// read-only while CalculateDependentValues is true. A null or non-IMatConcreteSIA DataContext
	/// leaves them as they are.
	/// </summary>
	private void EditableTextBlockControl_LostFocus(object sender, RoutedEventArgs e)
	{
		if (this.DataContext == null)
		{
			return;
		}

		if (this.DataContext is IMatConcreteSIA)
		{
			if ((this.DataContext as IMatConcreteSIA).CalculateDependentValues)
			{
				EnableCalculatedControl(false);
			}
		}
	}

	/// <summary>
	/// Gives zero height to each grid row whose index is in the hidden list and collapses every
	/// child placed in such a row. It also takes Controls out of the tab order so keyboard
	/// navigation skips them.
	/// </summary>
	private void SetComponentVisibility()
	{
		if (this.DataContext == null)
		{
			return;
		}

		IList<int> hidden = new List<int>();
		foreach (int row in hidden)
		{
			MainGrid.RowDefinitions[row].Height = new GridLength(0);
		}

		foreach (UIElement element in MainGrid.Children)
		{
			int row_index = Grid.GetRow(element);

			if (hidden.Contains(row_index))
			{
				element.Visibility = System.Windows.Visibility.Collapsed;
				if (element is Control)
				{
					(element as Control).IsTabStop = false;
				}
			}
		}
	}
}
