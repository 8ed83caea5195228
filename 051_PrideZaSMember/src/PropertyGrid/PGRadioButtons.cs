/*
 * Shows a property as a row of radio buttons, one per object in a supplied collection.
 * CreateEditor finds the display and value members by reflection from DisplayMemberPath and
 * SelectedValuePath. It binds each button's checked state to this item's Value, passing that
 * option's value as the converter parameter. It then hands the panel to FocusableControl with the
 * first button as the focus target. Setting Value writes straight to the parent's property and
 * raises the notification the bindings follow.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using GALVENO.UI.Common;
using SyneLin.Controls.PropertyGrid;

namespace PrideZa.SMember.PropertyGrid
{
	internal sealed class PGRadioButtons : PGItem, IPropertyGridEditorService
	{
		private readonly IEnumerable<object> _collection;

		public PGRadioButtons(string name, object parent, IEnumerable<object> collection)
			: base(name, parent)
		{
			this._collection = collection;
		}

		public string SelectedValuePath { get; internal set; }

		public string DisplayMemberPath { get; internal set; }

		public override object Value
		{
			get
			{
				return base.Value;
			}

			set
			{
				this.myPropInfo.SetValue(myParent, value, null);
				this.NotifyPropertyChanged(nameof(Value), false);
			}
		}

		/// <summary>
		/// Creates an editor for this item
		/// </summary>
		/// <returns>An editor, if initializing fails, then null</returns>
		public ValueEditorBase CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel label)
		{
			var panelForRadioButtons = new PanelForRadioButtons();
			UIElement firstControl = null;

			PropertyInfo pathProperty = null;
			PropertyInfo valueProperty = null;
			foreach (var coll in this._collection)
			{
				// The property lookups run only for the first object, and their PropertyInfo is
				// reused for every later object.
				if (firstControl == null)
				{
					if (!string.IsNullOrEmpty(this.DisplayMemberPath))
					{
						pathProperty = coll.GetType().GetProperty(this.DisplayMemberPath);
					}

					if (!string.IsNullOrEmpty(this.SelectedValuePath))
					{
						valueProperty = coll.GetType().GetProperty(this.SelectedValuePath);
					}
				}

				var radioButton = new RadioButton()
				{
					VerticalAlignment = VerticalAlignment.Center,
					Content = GetValue(coll, pathProperty),
					Margin = new Thickness(5, 0, 0, 0),
				};

				var b = new Binding(nameof(Value)) { Source = this, Converter = new ValueToBoolConverter(), ConverterParameter = GetValue(coll, valueProperty) };
				radioButton.SetBinding(ToggleButton.IsCheckedProperty, b);

				panelForRadioButtons.Children.Add(radioButton);

				if (firstControl == null)
				{
					// The first button drops the 5-unit left margin that the others keep as
					// spacing.
					radioButton.Margin = new Thickness(0);
					firstControl = radioButton;
				}
			}

			panelForRadioButtons.DataContext = pgItem;
			// With an empty collection firstControl stays null, so FocusableControl falls back to
			// its nested editors for focus.
			return new FocusableControl(label, pgItem, panelForRadioButtons, firstControl, 22, 22);
		}

		private static object GetValue(object item, PropertyInfo pi)
		{
			if (pi == null)
			{
				// If the path is empty or GetProperty found no such property, the object itself
				// serves as the content or value.
				return item;
			}

			return pi.GetValue(item);
		}
	}
}
