/*
 * Wraps a drop-down button in a user control whose dependency properties are passed on to its
 * inner parts. Changes to Command and ListItemsSource are copied into the `vm` view model. Changes
 * to ItemTemplate go straight to `listBox`. Text is a plain dependency property with no change
 * callback here. Because ContentProperty names ItemTemplate, a DataTemplate written as the
 * control's XAML content becomes its item template.
 */
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace ConModeler.ConnectionPlugIn
{
	[ContentProperty("ItemTemplate")]
	public partial class DropDownButtonView: UserControl
	{
		#region Properties

		public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text),typeof(string),typeof(DropDownButtonView));
		public string Text
		{
			get { return (string) GetValue(TextProperty); }
			set { SetValue(TextProperty,value); }
		}

		/// <summary>
		/// The callback runs only when the value changes. With a null default it does not run at
		/// construction, so `vm` keeps its own Command until one is assigned.
		/// </summary>
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command),typeof(ICommand),typeof(DropDownButtonView), new PropertyMetadata(null,OnCommandChanged));
		public ICommand Command
		{
			get { return (ICommand) GetValue(CommandProperty); }
			set { SetValue(CommandProperty,value); }
		}

		/// <summary>
		/// Each new value is handed to `vm` as a sequence of objects, and a null value becomes an
		/// empty sequence rather than null.
		/// </summary>
		public static readonly DependencyProperty ListItemsSourceProperty = DependencyProperty.Register(nameof(ListItemsSource),typeof(IEnumerable), typeof(DropDownButtonView),new PropertyMetadata(null,OnListItemsSourceChanged));
		public IEnumerable ListItemsSource
		{
			get { return (IEnumerable)GetValue(ListItemsSourceProperty); }
			set { SetValue(ListItemsSourceProperty,value); }
		}

		public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(nameof(ItemTemplate),typeof(DataTemplate), typeof(DropDownButtonView),new PropertyMetadata(null,OnItemTemplatePropertyChanged));
		public DataTemplate ItemTemplate
		{
			get { return (DataTemplate)GetValue(ItemTemplateProperty); }
			set { SetValue(ItemTemplateProperty,value); }
		}
		#endregion
		public DropDownButtonView()
		{
			InitializeComponent();
		}

		#region Methods

		private static void OnCommandChanged(DependencyObject dependencyObject,DependencyPropertyChangedEventArgs e)
		{
			if (dependencyObject is DropDownButtonView control)
			{
				control.vm.Command = e.NewValue as ICommand;
			}
		}

		private static void OnListItemsSourceChanged(DependencyObject dependencyObject,DependencyPropertyChangedEventArgs e)
		{
			if (dependencyObject is DropDownButtonView control)
			{
				if (e.NewValue is IEnumerable enumerable)
				{
					// Cast<object> turns the non-generic sequence into IEnumerable<object> without
					// materialising it, so `vm` sees the source's contents as they are whenever it
					// enumerates.
					control.vm.ListItemsSource = enumerable.Cast<object>();
				}
				else if (e.NewValue == null)
				{
					// null clears the list; the view model counts its list, so it gets an empty one.
					control.vm.ListItemsSource = Enumerable.Empty<object>();
				}
				else
				{
					throw new System.ArgumentException("Value of 'ListItemsSource' is not IEnumerable.");
				}
			}
		}

		private static void OnItemTemplatePropertyChanged(DependencyObject dependencyObject,DependencyPropertyChangedEventArgs e)
		{
			if (dependencyObject is DropDownButtonView control)
			{
				// A null value, or one that is not a DataTemplate, clears the list box's template.
				control.listBox.ItemTemplate = e.NewValue as DataTemplate;
			}
		}
        #endregion
    }
}
