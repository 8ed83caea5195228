using CI.Common;
using CI.Common.Geometry;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loads;
using CI.Units;
using PrideZa.ConnectionBasicTypes;
using PrideZa.SMemberStore.States;
using Prism.Commands;
using Prism.Mvvm;
using PropertyGrid.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GALVENO.UI.Common.Mvvm;

namespace PrideZa.SMember.ViewModels.Materials
{
	public class MaterialDiagramData
	{
		public MaterialDiagramData()
		{
		}

		public IList<MaterialDiagramPoint> MatDiagPts { get; set; }
	}

	public class MaterialDiagramDialogVM: ReduxViewModelBase<SMemberState>
	{
		public MaterialDiagramDialogVM(MaterialStressStrainCurve materialStressStrainCurve)
		{
			InitializeData(materialStressStrainCurve);
			AddPtCommand = new RelayCommand(OnAddPt);
			RemovePtCommand = new RelayCommand(OnRemovePt, CanRemovePt);
			ClearDataCommand = new RelayCommand(OnClearData);
			SaveMatDataCommand = new RelayCommand(OnSaveMatData);
		}

		#region Properties


		/// <summary>
		/// Gets or sets the mat diag data.
		/// </summary>
		/// <value>The mat diag data.</value>
		public MaterialStressStrainCurve MatDiagData { get; set; }

		/// <summary>
		///  Command for <see cref="MaterialDiagramDialogVM"/> adding one row.
		/// </summary>
		public ICommand AddPtCommand { get; set; }

		/// <summary>
		///  Command for <see cref="MaterialDiagramDialogVM"/> removing one row.
		/// </summary>
		public ICommand RemovePtCommand { get; set; }

		/// <summary>
		/// Command for <see cref="MaterialDiagramDialogVM"/> clearing the associated view.
		/// </summary>
		public ICommand ClearDataCommand { get; set; }

		/// <summary>
		/// Command for <see cref="MaterialDiagramDialogVM"/> saving Diagram data to <see cref="MatDiagData"/>
		/// </summary>
		public ICommand SaveMatDataCommand { get; set; }

		/// <summary>
		/// Guards against re-entry: sorting and validating can raise further change events while
		/// the handler is running.
		/// </summary>
		private bool refreshing = false;

		private MaterialDiagramPoint selectedItem = null;

		private double newEps;

		private double newSigma;

		private ObservableCollection<MaterialDiagramPoint> points;

		/// <summary>
		/// Selected point in the gui.
		/// </summary>
		/// <value>The selected item.</value>
		public MaterialDiagramPoint SelectedItem
		{
			get => selectedItem;
			set
			{
				// Null is ignored, so clearing the selection keeps the old item and its handler
				// attached.
				if (value == null) return;
				if (selectedItem != null)
				{
					// Detach from the previous item first, so only the selected point re-sorts the
					// list when edited.
					selectedItem.PropertyChanged -= SelectedItem_PropertyChanged;
				}

				value.PropertyChanged += SelectedItem_PropertyChanged;
				SetProperty(ref selectedItem, value);
			}
		}

		private void SelectedItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (!refreshing)
			{
				refreshing = true;
				// Sort before validating, because validation compares neighbours by their position
				// in the list.
				SortPoints();
				ValidatePoints();
				refreshing = false;
			}
		}

		/// <summary>
		/// Gets or sets the new eps value.
		/// </summary>
		/// <value>The new eps.</value>
		public double NewEps
		{
			get => newEps;
			set => SetProperty(ref newEps, value);
		}

		/// <summary>
		/// Gets or sets the new sigma value.
		/// </summary>
		/// <value>The new sigma.</value>
		public double NewSigma
		{
			get => newSigma;
			set => SetProperty(ref newSigma, value);
		}

		public ObservableCollection<MaterialDiagramPoint> Points
		{
			get => points;
			set
			{
				if (value == null) return;
				SetProperty(ref points, value);
			}
		}
		#endregion Properties

		/// <summary>
		/// Initialize point values from material stress strain curve.
		/// </summary>
		/// <param name="materialStressStrainCurve"></param>
		private void InitializeData(MaterialStressStrainCurve materialStressStrainCurve = null)
		{
			// A null curve falls back to an empty curve, which is what Clear relies on.
			MatDiagData = materialStressStrainCurve ?? new MaterialStressStrainCurve();

			// The point at exactly (0, 0) becomes the base point; validation only runs when a base
			// point exists.
			Points = new ObservableCollection<MaterialDiagramPoint>(MatDiagData.SigmaStrainPoints.Select(point => new MaterialDiagramPoint(point.X, point.Y, point.X == 0 && point.Y == 0)));
		}

		#region Handling commands
		/// <summary>
		/// Add row called command.
		/// </summary>
		private void OnAddPt(object param)
		{
			// A new row copies the last point, so it starts as a duplicate until edited; in an
			// empty list the first row is the base point at the origin.
			var lastpt = Points.LastOrDefault();
			if (lastpt != null)
			{
				Points.Add(new MaterialDiagramPoint(lastpt.Eps, lastpt.Sigma, false));
			}
			else
			{
				Points.Add(new MaterialDiagramPoint(0, 0, true));
			}
		}

		/// <summary>
		/// Remove row called command.
		/// </summary>
		private void OnRemovePt(object param)
		{
			// The base point is never removed; this repeats the CanRemovePt check in case the
			// command runs without it.
			if (!SelectedItem.IsBasePoint)
				Points.Remove(SelectedItem);
		}

		/// <summary>
		/// Command can remove point nor not
		/// </summary>
		private bool CanRemovePt(object param)
		{
			if (SelectedItem == null) return false;
			return !SelectedItem.IsBasePoint;
		}

		/// <summary>
		/// Clear all rows.
		/// </summary>
		private void OnClearData(object param)
		{
			InitializeData(null);
		}

		/// <summary>
		/// Validates the points
		/// </summary>
		public void ValidatePoints()
		{
			// Points after the base must have non-decreasing sigma and points before it must not
			// exceed their successor. Example: base at (0, 0) followed by sigmas 10 then 5, so the
			// point with 5 is flagged. The base point itself is never marked.
			var basePoint = Points.FirstOrDefault(pt => pt.IsBasePoint);
			if (basePoint != null)
			{
				var idx = Points.IndexOf(basePoint);
				for (var i = idx + 1; i < Points.Count; i++)
				{
					if (Points[i].Sigma < Points[i - 1].Sigma)
					{
						Points[i].IsValid = false;
						Points[i].ErrorMsg = Resource.SMemberMaterialResults_PointValidateMsg;
					}
					else
					{
						Points[i].IsValid = true;
						Points[i].ErrorMsg = string.Empty;
					}
				}

				for (var i = 0; i < idx; i++)
				{
					if (Points[i].Sigma > Points[i + 1].Sigma)
					{
						Points[i].IsValid = false;
						Points[i].ErrorMsg = Resource.SMemberMaterials_EpsMustBeBiggerMsg;
					}
					else
					{
						Points[i].IsValid = true;
						Points[i].ErrorMsg = string.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Sorts the points
		/// </summary>
		public void SortPoints()
		{
			// OrderBy is a stable sort, so points with equal Eps keep their relative order.
			IList<MaterialDiagramPoint> sorted = Points.OrderBy(pt => pt, new MaterialDiagramPointsComparer()).ToList();
			// Assigning a new collection replaces the list the view is bound to, so SelectedItem
			// may no longer refer to an item in it.
			Points = new ObservableCollection<MaterialDiagramPoint>(sorted);
		}

		/// <summary>
		/// Save Diagram data from Points to MatDiagData.
		/// </summary>
		/// <param name="param">The parameter.</param>
		private void OnSaveMatData(object param)
		{
			// Saves the points in their current order and ignores IsValid, so invalid points are
			// saved as well.
			MatDiagData = new MaterialStressStrainCurve(
					Points.Select(pt => new Point(pt.Eps, pt.Sigma)).ToList());
			// The dialog closes only through this callback; if no handler is attached, nothing
			// closes.
			DialogClosed?.Invoke();
		}

		#endregion Handling commands

		#region Events

		// Create event for dialog close in order to close the dialog.
		public Action DialogClosed;

		#endregion
	}
}
