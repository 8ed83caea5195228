/*
 * Holds child property items in a vertical grid and keeps at most one of them marked as selected.
 * SelectionChangedCommand moves IsSelected from the previous item to the new one, and
 * LostFocusSelectionCommand clears it. GetElementTree rebuilds SubElements from the children.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using PropertyGrid.Models.PropertyItemModels;

namespace PropertyGrid.Models.PropertyItemModels
{
	public class IdeaVerticalGridItem : PropertyItem
	{
		#region Data
		#endregion

		#region ItemSource
		public override ObservableCollection<PropertyItem> ItemSource { get; set; }
		#endregion

		#region SubElements
		public ObservableCollection<PropertyItem> SubElements { get; set; }
		#endregion

		private PropertyItem CurrentlySelected { get; set; }

		public IdeaVerticalGridItem([Localizable(true)] string label, string toolTip = "", params PropertyItem[] propertyItems) :
			base(label, toolTip, propertyItems) {
			Label = label;
			SelectionChangedCommand = new RelayCommand(
				item => {
					if (item == null) {
						return;
					}

					if (CurrentlySelected != null) {
						CurrentlySelected.IsSelected = false;
					}

					// A parameter that is not a PropertyItem throws InvalidCastException here.
					CurrentlySelected = (PropertyItem)item;
					CurrentlySelected.IsSelected = true;

				});
			LostFocusSelectionCommand = new RelayCommand(
				x => {
					// CurrentlySelected stays set after focus is lost, so the next selection
					// clears that item again harmlessly.
					if (CurrentlySelected != null) {
						CurrentlySelected.IsSelected = false;
					}
				});
		}

		public IdeaVerticalGridItem() {
		}

		public override ObservableCollection<PropertyItem> GetElementTree(ObservableCollection<PropertyItem> input) {
			SubElements = new ObservableCollection<PropertyItem>();
			foreach (PropertyItem propertyItem in ItemSource) {
				// Each child gets the collection built so far, and its result is copied into a
				// fresh collection, so SubElements ends as the output of the last child.
				SubElements = new ObservableCollection<PropertyItem>(
					propertyItem.GetElementTree(SubElements));
			}

			// A null input skips the add and makes the method return null.
			input?.Add(this);

			return input;
		}

		public RelayCommand LostFocusSelectionCommand { get; set; }

		public RelayCommand SelectionChangedCommand { get; set; }

		/// <inheritdoc />
		public override void RefreshRequest() {
			base.RefreshRequest();
			// The returned list is discarded, so this call only rebuilds SubElements.
			GetElementTree(new ObservableCollection<PropertyItem>());
			OnPropertyChanged(nameof(CurrentlySelected));
		}

		internal override void InitializeFromParent() {
			base.InitializeFromParent();
			ItemSource = new ObservableCollection<PropertyItem>();
		}
	}
}
