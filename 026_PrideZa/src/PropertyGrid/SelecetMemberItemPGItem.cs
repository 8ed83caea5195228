/*
 * Two property grid items that let the user pick structural members or substructures from the 3D
 * scene. SelecetMemberItemPGItem builds a selector from the owning view model's connection point
 * and structural model. When the editor is built, it creates a multi-selection command over that
 * selector. The select button starts selection and shows an accept button. When the command
 * reports Finished, the selector's members are copied into Value and the bound text and accept
 * button are refreshed. SubstructureSelectorPGItem shows one read-only row per member tuple, and
 * its buttons rewrite the tuples' selected flags.
 */
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.ServicePresentationManager.Selection;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Commands;
using GALVENO.UI.Common.Commands.Selection;
using GALVENO.UI.Common.Selection;
using SyneLin.Controls.PropertyGrid;
using SyneLin.OpenModel.Message;
using PrideZa.ViewModels.Structure;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Unity;
using PrideZa.Properties;
using SelectionMode = GALVENO.UI.Common.Selection.SelectionMode;

namespace PrideZa.PropertyGrid
{
    internal sealed partial class SelecetMemberItemPGItem : PGItem, IPropertyGridEditorService
	{
		private readonly IUnityContainer myContainer;
		/// <summary>
		/// Built once in the constructor; its SelectedMembers is the source copied into Value when
		/// a selection finishes.
		/// </summary>
		private readonly Services.Scene3D.ConnectionPointMembersSelector mySelector;
		/// <summary>
		/// Stays null until CreateEditor runs, so OnSelectItems does nothing before an editor
		/// exists.
		/// </summary>
		private MultiSelectionCommand? mySelectionCommand;

		/// <summary>
		/// Value editor that forwards SetFocus to a chosen child element.
		/// </summary>
		private class CustomEditor: ValueEditorBase
		{
			public CustomEditor(PropertyGridLabel label, IPropertyGridItem property)
				: base(label, property)
			{
			}

			public UIElement? FocusableElement { get; set; }

			public override void SetFocus()
			{
				// With no element assigned, SetFocus is a no-op.
				if (this.FocusableElement is not UIElement element) return;
				element.Focus();
			}
		}

		public SelecetMemberItemPGItem(string name, object parent, IUnityContainer container)
			: base(name, parent)
		{
			this.SelectItemsCommand = new DelegateCommand(this.OnSelectItems);

			// The parent must be a SelectMemberItemViewModel, because the selector needs its
			// ConnectionPoint and StructuralModel; any other parent throws here.
			if (parent is not SelectMemberItemViewModel selectMemberItemViewModel)
				throw new ArgumentNullException();
			
			this.mySelector = new PrideZa.Services.Scene3D.ConnectionPointMembersSelector(selectMemberItemViewModel.ConnectionPoint, selectMemberItemViewModel.StructuralModel);

			this.myContainer = container;
		}

		public System.Windows.Input.ICommand SelectItemsCommand { get; }

		/// <summary>
		/// Drives the accept button's bound Visibility; change notification is raised only when the
		/// value actually differs.
		/// </summary>
		public Visibility AcceptButtonVisibility
		{
			get
			{
				return this.acceptButtonVisibility;
			}

			set
			{
				if (this.acceptButtonVisibility != value)
				{
					this.acceptButtonVisibility = value;
					this.NotifyPropertyChanged(nameof(AcceptButtonVisibility), false);
				}
			}
		}

		private Visibility acceptButtonVisibility;

		/// <summary>
		/// Comma-joined member names, e.g. members "B1" and "C2" give "B1, C2"; an empty string
		/// when Value is not a List&lt;IModelItem&gt;.
		/// </summary>
		public string ConnectedMembers => string.Join(", ", this.DesignMembers?.Select(m => m.Name) ?? Enumerable.Empty<string>());

		public List<IModelItem>? DesignMembers => this.Value as List<IModelItem>;

		private void OnSelectItems()
		{
			if (this.mySelectionCommand != null)
			{
				// OnSelectItems always passes Add itself, whatever CommandParameter the button
				// carries.
				this.mySelectionCommand.Execute(SelectionMode.Add);
			}
		}

		public ValueEditorBase CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel? label)
        {
			// The accept button binds to this command's AcceptItem below, so the command must
			// exist before that binding is made.
			this.mySelectionCommand = this.CreateSelectCommand();

			Button selectButton = CreateSelectButton();
			var selectCommandBinding = new Binding(nameof(SelectItemsCommand)) { Source = this };
			selectButton.SetBinding(ButtonBase.CommandProperty, selectCommandBinding);
			selectButton.CommandParameter = SelectionMode.All;

			// The accept button becomes visible while a selection is in progress;
			// OnSelectionCommanged hides it again on Finished.
			selectButton.Click += (_, __) => this.AcceptButtonVisibility = Visibility.Visible;

			this.AcceptButtonVisibility = Visibility.Hidden;

			Button pointerButton = CreateAcceptButton();
			pointerButton.SetBinding(UIElement.VisibilityProperty, new Binding(nameof(AcceptButtonVisibility)) { Source = this });
			// Binds to the Command property of the current command's AcceptItem, tying acceptance
			// to this editor's selection.
			pointerButton.SetBinding(ButtonBase.CommandProperty, new Binding("Command") { Source = this.mySelectionCommand.AcceptItem });

			TextBlock cpMembersBlock = new()
			{
				VerticalAlignment = VerticalAlignment.Center,
				TextWrapping = TextWrapping.Wrap,
				Margin = new System.Windows.Thickness(5),
			};
			cpMembersBlock.SetBinding(TextBlock.TextProperty, new Binding(nameof(ConnectedMembers)) { Source = this });
			// The tooltip mirrors the text so a long, wrapped member list can still be read in
			// full.
			cpMembersBlock.SetBinding(FrameworkElement.ToolTipProperty, 
				new Binding("Text") { Source = cpMembersBlock });
			cpMembersBlock.SetValue(AutomationProperties.AutomationIdProperty, "ConnectedMembersTextBlock");	// name of this TextBlock for tests

			// Column 0 stretches for the text; both buttons share the auto-width column 1, and the
			// accept button, added last, draws over the select button when visible.
			Grid rootGrid = new Grid();

			rootGrid.ColumnDefinitions.Add(new ColumnDefinition());
			rootGrid.ColumnDefinitions.Add(new ColumnDefinition(){Width = GridLength.Auto});
			rootGrid.Children.Add(cpMembersBlock);
			rootGrid.Children.Add(selectButton);
			rootGrid.Children.Add(pointerButton);

			Grid.SetColumn(selectButton, 1);
			Grid.SetColumn(pointerButton, 1);

			CustomEditor editor = new(label, pgItem);
			editor.Content = rootGrid;
			// Keyboard focus for the editor lands on the select button.
			editor.FocusableElement = selectButton;
			return editor;
		}

		/// <summary>
		/// Resolves the event aggregator and selection controller from the container and pairs the
		/// controller with mySelector. It attaches the filter and subscribes OnSelectionCommanged
		/// so that finished selections reach Value.
		/// </summary>
		private MultiSelectionCommand CreateSelectCommand()
		{
			IEventAggregator eventAggregator = this.myContainer.Resolve<IEventAggregator>();
			SelectionCommandContext selectionContext = new SelectionCommandContext();
			selectionContext.SelectionController = this.myContainer.Resolve<ISelectionController>();
			selectionContext.Selector = this.mySelector;
			var selectCommand = new MultiSelectionCommand(eventAggregator, selectionContext, CreateSelectionFilter());
			selectCommand.CommandAction += this.OnSelectionCommanged;
			return selectCommand;
		}

		/// <summary>
		/// Parent property changes are deliberately ignored by this item.
		/// </summary>
		protected override void OnParentPropertyInfo(object sender, PropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Builds a button whose Path icon takes its shape from the "BillboardControlContentStyle"
		/// resource; if lookup fails, Style is null.
		/// </summary>
		internal static Button CreatePointerButton()
		{
			Button pointerButton = new Button();

			pointerButton.HorizontalAlignment = HorizontalAlignment.Center;
			pointerButton.VerticalAlignment = VerticalAlignment.Top;
			pointerButton.Margin = new Thickness(3, 0, 0, 0);
			System.Windows.Shapes.Path img = new();
			img.Fill = System.Windows.Media.Brushes.Black;
			img.Style = pointerButton.TryFindResource("BillboardControlContentStyle") as Style;
			pointerButton.Content = img;

			return pointerButton;
		}

		/// <summary>
		/// Icon brush and geometry come from resources; TryFindResource yields null when a key is
		/// not found.
		/// </summary>
		private static Button CreateAcceptButton()
		{
			Button btn = new Button();

			btn.HorizontalAlignment = HorizontalAlignment.Center;
			btn.VerticalAlignment = VerticalAlignment.Top;
			btn.Margin = new Thickness(3, 0, 0, 0);
			System.Windows.Shapes.Path img = new System.Windows.Shapes.Path();
			img.Fill = btn.TryFindResource("AcceptIcon") as System.Windows.Media.Brush;
			img.Data = btn.TryFindResource("StandardAcceptIcon") as System.Windows.Media.Geometry;
			btn.Content = img;

			return btn;
		}

		private void OnSelectionCommanged(object? _, CommandActionEventArg arg)
		{
			// Only the Finished status updates the value; other statuses leave Value and the
			// accept button unchanged.
			if (arg.Status == CommandStatus.Finished)
			{
				// A new list is assigned, so Value does not share the selector's collection.
				List<IModelItem> selectedMembers = new List<IModelItem>(mySelector.SelectedMembers);
				this.Value = selectedMembers;
				// Both properties are derived from Value, so each needs its own notification.
				this.NotifyPropertyChanged(nameof(DesignMembers), false);
				this.NotifyPropertyChanged(nameof(ConnectedMembers), false);
				this.AcceptButtonVisibility = Visibility.Hidden;
			}
		}
	}

    /// <summary>
    /// Lists design member tuples with a select button per substructure; the tuple's bool marks the
    /// substructure chosen last.
    /// </summary>
    internal sealed class SubstructureSelectorPGItem: PGItem, IPropertyGridEditorService
    {
		public SubstructureSelectorPGItem(string name, object parent, string displayName)
			: base(name, parent)
		{
			this.DisplayName = displayName;
		}

		/// <summary>
		/// Tuple layout: Item2 picks the label prefix, Item3 supplies the substructure's name and
		/// Id, and Item4 is the selected flag.
		/// </summary>
		private List<(IDesignMember, ConnectedMemberType, ISubStructure, bool)>? DesignMembers => this.Value as List<(IDesignMember, ConnectedMemberType, ISubStructure, bool)>;

		public ValueEditorBase CreateEditor(IPropertyGridItem pgItem, PropertyGridLabel? label)
		{
			Grid rootGrid = new Grid();

			rootGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition() { Width = new GridLength(1.0, GridUnitType.Star) });
			rootGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition() { Width = new GridLength(0.0, GridUnitType.Auto) });

			rootGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition() { Height = new GridLength(1.0, GridUnitType.Star) });

			// Member i goes to row i; row 0 is predefined above, so rows are added only from i =
			// 1.
			for (int i = 0; i < this.DesignMembers.Count; i++)
			{
				var memberStructure = this.DesignMembers[i];

				string memberTypeKey = memberStructure.Item2 == ConnectedMemberType.ConnectableItem ? "CP " : "Member ";
				string value = memberStructure.Item3.Name;
				// Unnamed substructures fall back to prefix plus Id, e.g. a ConnectableItem with
				// Id 7 shows "CP 7" and any other type shows "Member 7".
				string tooltip = string.IsNullOrEmpty(value) ? string.Concat(memberTypeKey, memberStructure.Item3.Id.ToString()) : value;

				var subStructure = this.CreateTetBox(tooltip);
				var selectButton = this.CreateSelectButton(memberStructure.Item3);
				if (i > 0)
				{
					rootGrid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition() {Height = new GridLength(1.0, GridUnitType.Star) });

				}
				Grid.SetRow(subStructure, i);
				Grid.SetRow(selectButton, i);
				Grid.SetColumn(subStructure, 0);
				Grid.SetColumn(selectButton, 1);
				rootGrid.Children.Add(subStructure);
				rootGrid.Children.Add(selectButton);
			}

			// With no members, a single blank text box keeps the editor from rendering empty.
			if (this.DesignMembers.Count == 0)
			{
				var innerItem = this.CreateTetBox(string.Empty);
				rootGrid.Children.Add(innerItem);
			}

			rootGrid.DataContext = pgItem;

			return new ControlValueEditor(label, pgItem, rootGrid, null, 22.0, 22.0);
		}

		/// <summary>
		/// Display-only text box: read-only and not focusable, so focus goes to the row's button.
		/// </summary>
		System.Windows.UIElement CreateTetBox(string subStructureName)
		{
			var textBox = new System.Windows.Controls.TextBox();
			textBox.Text = subStructureName;
			textBox.VerticalAlignment = VerticalAlignment.Center;
			textBox.IsReadOnly = true;
			textBox.Focusable = false;
			textBox.Margin = new Thickness(0, 0, 0, 2);

			return textBox;
		}

		System.Windows.UIElement CreateSelectButton(GALVENO.StructModel.Structure.ISubStructure ss)
		{
			var selectButton = new System.Windows.Controls.Button();
			System.Windows.Thickness buttonMargin = new System.Windows.Thickness(3, 0, 0, 2);
			selectButton.Margin = buttonMargin;
			selectButton.Content = Resources.SelectSubstructure;


			string iconName = "SelectIcon";
			ImageButton.SetImageSource(selectButton, IconProvider.Current.GetImage(iconName));
			// The lambda captures this row's substructure, so each button selects its own one.
			selectButton.Click += ((_, __) => this.Onclick(ss));

			return selectButton;
		}

		void Onclick(GALVENO.StructModel.Structure.ISubStructure ss)
		{
			// Copies the list and rebuilds every tuple, setting the flag only where the
			// substructure Id matches the clicked one. For example, Ids 3, 5, 3 with 3 clicked
			// give true, false, true; assigning a new list to Value replaces it rather than
			// mutating it.
			List<(CI.Common.CheckMember.IDesignMember, GALVENO.StructModel.Structure.ConnectedMemberType, GALVENO.StructModel.Structure.ISubStructure, bool)> newMembers = new(this.DesignMembers);
			for (int i = 0; i < newMembers.Count; i++)
			{
				var memberStructure = newMembers[i];

				newMembers[i] = (memberStructure.Item1, memberStructure.Item2, memberStructure.Item3, memberStructure.Item3.Id == ss.Id);
			}
			this.Value = newMembers;
		}
    }
}
