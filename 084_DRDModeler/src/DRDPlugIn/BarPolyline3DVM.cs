/*
 * Presents a reinforcing bar's stored points as an observable list of segment items whose absolute
 * and relative coordinates are kept in step, and writes changes back into the shape data.
 * Initialize builds one item per point, the first typed Start and the rest Line. Each insertion,
 * removal or item property change goes through UpdateItem, which fixes the changed item and its
 * successor. UpdateModel then rebuilds the shape's point list from the items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using SyneLin.Common;
using SyneLin.DRDesign.Data;
using SyneLin.GeometricItems;

namespace DRDModeler.DRDPlugIn {
	public class BarPolyline3DVM : ObservableCollection<BarSegmentVM>, IEditableObject {


		private readonly IUnitsProvider unitsProvider;
		private readonly ReinfBarShapeData model;
		private BarSegmentVM selectedItem;
		private BarSegmentVM lastAddedItem;
		private bool edited;
		/// <summary>
		/// Set while UpdateItem runs, so the PropertyChanged events raised by its own assignments
		/// are ignored by the item handler instead of recursing.
		/// </summary>
		private bool editedItem;

		public BarPolyline3DVM(ReinfBarShapeData model, IUnitsProvider unitsProvider) {
			this.unitsProvider = unitsProvider;
			this.model = model;
			Initialize();
		}

		public BarSegmentVM SelectedItem {
			get { return this.selectedItem; }
			set {
				if (this.selectedItem != value) {
					this.selectedItem = value;
					OnPropertyChanged(new PropertyChangedEventArgs("SelectedItem"));
				}
			}
		}

		internal ReinfBarShapeData Model { get { return model; } }


		public event EventHandler EditEnded;

		#region Implementation of IEditableObject
		public void BeginEdit() {
			this.edited = true;
		}

		public void CancelEdit() {
			this.edited = false;
		}

		public void EndEdit() {
			this.edited = false;
			UpdateModel();
		}
		#endregion

		/// <summary>
		/// Clears and refills the shape's point list in item order, so the stored order follows the
		/// list. An item whose UpdateModel returns false, a Start item with no point, is left out.
		/// </summary>
		public void UpdateModel() {
			IList<BarPoint3D> points = model.Points;

			points.Clear();

			for (int i = 0; i < this.Count; i++) {
				BarSegmentVM segVM = this[i];
				if (segVM.UpdateModel(unitsProvider))
					points.Add(segVM.Model);
			}
		}

		/// <summary>
		/// The base notification runs first, so bound views see the change before the offsets are
		/// recomputed and the model is resynced.
		/// </summary>
		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
			base.OnCollectionChanged(e);

			// Items removed, replaced or moved
			if (e.OldItems != null) {
				foreach (var item in e.OldItems.Cast<BarSegmentVM>()) {
					UnSubscribePropertyChanged(item);

				}

				// Recalculate relative coordinates of items following the removed ones
				for (int i = e.OldStartingIndex; i < Count; i++) {
					// From the first vacated slot onward each offset is recomputed against the new
					// predecessor. With AbsX 0, 100, 250 and the middle item removed, the last
					// item's RelX becomes 250.
					UpdateItem(i, "AbsX");
					UpdateItem(i, "AbsY");
					UpdateItem(i, "AbsZ");
				}
			}

			// Items added, replaced or moved
			if (e.NewItems != null) {
				for (int i = 0; i < e.NewItems.Count; i++) {
					int index = e.NewStartingIndex + i;
					BarSegmentVM item = this[index];

					// Subscribe to property changed of new item
					SubscribePropertyChanged(item);

					// Calculate relative coordinates of new item and of next item
					UpdateItem(index, "AbsX");
					UpdateItem(index, "AbsY");
					UpdateItem(index, "AbsZ");
				}

				// Mark the last added item
				if (e.NewItems.Count > 0) {
					// Only the newest item of the latest batch keeps Edited false; the previously
					// newest item is marked edited.
					if (lastAddedItem != null)
						lastAddedItem.Edited = true;

					lastAddedItem = e.NewItems[e.NewItems.Count - 1] as BarSegmentVM;

					if (lastAddedItem != null)
						lastAddedItem.Edited = false;
				}

			}
			UpdateModel();
		}

		#region Properties assignment
		private void SubscribePropertyChanged(BarSegmentVM item) {
			item.PropertyChanged += OnPropertyChanged;
		}

		private void UnSubscribePropertyChanged(BarSegmentVM item) {
			item.PropertyChanged -= OnPropertyChanged;
		}

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
			// A property name outside the six coordinates matches no case in UpdateItem but still
			// triggers a model rebuild.
			if (editedItem) return;
			BarSegmentVM changedVM = sender as BarSegmentVM;
			int index = IndexOf(changedVM);
			UpdateItem(index, e.PropertyName);
			UpdateModel();
		}

		/// <summary>
		/// An absolute change recomputes the item's offset from its predecessor (at index 0 the
		/// offset is copied) and also the successor's offset, so later absolute positions stay put.
		/// With AbsX 0, 100, 250, setting item 1 to 120 gives it RelX 120 and gives item 2 RelX
		/// 130.
		/// </summary>
		private void UpdateItem(int index, string propertyName) {
			editedItem = true;
			BarSegmentVM changed = this[index];
			switch (propertyName) {
				case "AbsX":
					changed.RelX = index == 0 ? changed.AbsX : (changed.AbsX - this[index - 1].AbsX);
					if (index < Count - 1)
						this[index + 1].RelX = this[index + 1].AbsX - changed.AbsX;
					break;
				case "AbsY":
					changed.RelY = index == 0 ? changed.AbsY : (changed.AbsY - this[index - 1].AbsY);
					if (index < Count - 1)
						this[index + 1].RelY = this[index + 1].AbsY - changed.AbsY;
					break;
				case "AbsZ":
					changed.RelZ = index == 0 ? changed.AbsZ : (changed.AbsZ - this[index - 1].AbsZ);
					if (index < Count - 1)
						this[index + 1].RelZ = this[index + 1].AbsZ - changed.AbsZ;
					break;
				case "RelX":
					// A relative change moves the item's absolute position, and the successor
					// keeps its absolute value while its offset adjusts. With AbsX 0, 100, 250,
					// setting item 1's RelX to 150 gives it AbsX 150 and gives item 2 RelX 100.
					changed.AbsX = index == 0 ? changed.RelX : this[index - 1].AbsX + changed.RelX;
					index++;
					if (index < Count)
						this[index].RelX = this[index].AbsX - this[index - 1].AbsX;
					break;
				case "RelY":
					changed.AbsY = index == 0 ? changed.RelY : this[index - 1].AbsY + changed.RelY;
					index++;
					if (index < Count)
						this[index].RelY = this[index].AbsY - this[index - 1].AbsY;
					break;
				case "RelZ":
					changed.AbsZ = index == 0 ? changed.RelZ : this[index - 1].AbsZ + changed.RelZ;
					index++;
					if (index < Count)
						this[index].RelZ = this[index].AbsZ - this[index - 1].AbsZ;
					break;
			}
			editedItem = false;
		}
		#endregion		

		private void NotifyEditEnded() {
			if (!this.edited) {
				var handlers = EditEnded;
				if (handlers != null)
					handlers(this, EventArgs.Empty);
			}
		}

		private void Initialize() {
			int index = Count;

			SegmentType type = SegmentType.Start;
			// Iterates a copy because each Add triggers OnCollectionChanged, whose UpdateModel
			// clears and refills model.Points with only the items added so far.
			foreach (BarPoint3D point in model.Points.ToList()) {
				// Create item for the point
				BarSegmentVM item = new BarSegmentVM(point);

				// Initialize the item with model
				item.Initialize(unitsProvider, type);
				// Add the item to the list
				Add(item);

				// Calculate relative coordinates of new item and of next item
				UpdateItem(index, "AbsX");
				UpdateItem(index, "AbsY");
				UpdateItem(index, "AbsZ");
				type = SegmentType.Line;
				index++;
			}

			// Set the first item as selected
			SelectedItem = this.FirstOrDefault();
		}
	}
}
