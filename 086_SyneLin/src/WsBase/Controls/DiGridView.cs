using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;

namespace SyneLin.WsBase.Controls
{
	/// <summary>
	/// A grid that shows the rows of a <see cref="DiViewModelList{VM}"/> and keeps its selection in step with
	/// the list's actual item: choosing a row makes it the actual item, and a new actual item is selected.
	/// The views close it over one row type (XAML names no generic arguments).
	/// </summary>
	/// <typeparam name="VM">The view model of a row.</typeparam>
	public class DiGridView<VM> : RadGridView
		where VM : class, IDiViewModel
	{
		private DiViewModelList<VM> diViewModelList;

		/// <summary>Initializes a new instance of the <see cref="DiGridView{VM}"/> class.</summary>
		public DiGridView()
		{
			this.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(this.OnSelectionChanged));
		}

		/// <summary>Gets or sets the list whose rows the grid shows; null empties the grid.</summary>
		public DiViewModelList<VM> DiViewModelList
		{
			get => this.diViewModelList;
			set
			{
				if (this.diViewModelList != null)
				{
					this.diViewModelList.OnChangedActualItem -= this.OnChangedActualItem;
				}

				this.diViewModelList = value;
				this.ItemsSource = value?.Items;
				if (value != null)
				{
					this.SelectedItem = value.ActualItem;
					value.OnChangedActualItem += this.OnChangedActualItem;
				}
			}
		}

		private void OnChangedActualItem(VM old, VM item)
		{
			if (!ReferenceEquals(this.SelectedItem, item))
			{
				this.SelectedItem = item;
			}
		}

		private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (ReferenceEquals(e.OriginalSource, this) && this.diViewModelList != null && this.SelectedItem is VM item)
			{
				this.diViewModelList.ActualItem = item;
			}
		}
	}
}
