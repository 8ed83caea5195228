using SyneLin.Common;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace SyneLin.GeometricItems
{
	/// <summary>
	/// The editable rows of a polyline (one SegmentViewModel a segment). A change of a row, or a
	/// row added or removed, ends an edit; BeginEdit and EndEdit make several changes (a delete, a
	/// paste) one edit. UpdateModel writes the rows back to the polyline.
	/// </summary>
	public class PolylineViewModel : INotifyPropertyChanged
	{
		private readonly Polyline model;
		private readonly IUnitsProvider unitsProvider;
		private SegmentViewModel selectedSegment;
		private int editLevel;

		public PolylineViewModel(Polyline model, IUnitsProvider unitsProvider)
		{
			this.model = model;
			this.unitsProvider = unitsProvider;
			this.Points = new ObservableCollection<SegmentViewModel>();
			foreach (Segment segment in model.Segments)
			{
				var point = new SegmentViewModel(segment);
				point.Initialize(unitsProvider);
				this.Subscribe(point);
				this.Points.Add(point);
			}

			this.Points.CollectionChanged += this.OnPointsChanged;
		}

		public event EventHandler EditEnded;

		public event PropertyChangedEventHandler PropertyChanged;

		public ObservableCollection<SegmentViewModel> Points { get; }

		public SegmentViewModel SelectedSegment
		{
			get
			{
				return this.selectedSegment;
			}

			set
			{
				if (this.selectedSegment != value)
				{
					this.selectedSegment = value;
					this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedSegment)));
				}
			}
		}

		internal Polyline Model
		{
			get
			{
				return this.model;
			}
		}

		public void BeginEdit()
		{
			this.editLevel++;
		}

		public void EndEdit()
		{
			if (this.editLevel > 0)
			{
				this.editLevel--;
			}

			this.NotifyEditEnded();
		}

		/// <summary>
		/// The polyline gets the rows' segments in the rows' order; a new row that was never edited
		/// writes nothing.
		/// </summary>
		public void UpdateModel()
		{
			this.model.Segments.Clear();
			foreach (SegmentViewModel point in this.Points)
			{
				if (point.UpdateModel(this.unitsProvider))
				{
					this.model.Segments.Add(point.Model);
				}
			}
		}

		private void Subscribe(SegmentViewModel point)
		{
			point.PropertyChanged += this.OnPointChanged;
		}

		private void OnPointsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
			{
				foreach (SegmentViewModel point in e.OldItems)
				{
					point.PropertyChanged -= this.OnPointChanged;
				}
			}

			if (e.NewItems != null)
			{
				foreach (SegmentViewModel point in e.NewItems)
				{
					this.Subscribe(point);
				}
			}

			this.NotifyEditEnded();
		}

		private void OnPointChanged(object sender, PropertyChangedEventArgs e)
		{
			this.NotifyEditEnded();
		}

		private void NotifyEditEnded()
		{
			if (this.editLevel == 0)
			{
				this.EditEnded?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
