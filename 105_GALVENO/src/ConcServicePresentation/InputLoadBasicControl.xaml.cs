/*
 * Shows a section's load input as two grids beside a 2D picture of the section. One grid holds
 * forces per combination type; the other, shown only when allowed, holds limitation checks. The
 * constructor draws the section into a private Scene2D and records a warning when the section
 * origin is not its centre of gravity; both are displayed when the control loads. When the
 * DataContext becomes an InputLoadBasicControlVM, the grids get their headers, rows and read-only
 * cells. Each grid value change recomputes the read-only state and calls the view model's Edit,
 * and multi-cell edits are framed by BeginMultiEdit and EndMultiEdit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;
using CI.SceneDrw2D;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Common.Controls;
using GALVENO.Analysis;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.NonConformity.Concrete.Ec2;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Interaction logic for InputLoadBasicControl.xaml
	/// </summary>
	public partial class InputLoadBasicControl : ObjectPresentationControl
	{
		/// <summary>
		/// Given in the constructor. The flags EnableForceTable, EnableLimitationCheck and
		/// MemberType used below are read from this instance, not from the DataContext.
		/// </summary>
		InputLoadBasicControlVM viewModel;
		Scene2D scene = new Scene2D();
		/// <summary>
		/// Stays null unless the constructor found the origin away from the centre of gravity.
		/// UserControl_Loaded shows it when it is set.
		/// </summary>
		string warning;

		public event EventHandler ValueChanged;

		public void OnValueChanged()
		{
			if (ValueChanged != null)
			{
				ValueChanged(this, EventArgs.Empty);
			}
		}
		
		public InputLoadBasicControl(InputLoadBasicControlVM viewModel)
		{
			InitializeComponent();
			this.viewModel = viewModel;
			// The section is drawn into the scene here, but the scene reaches the screen only in
			// UserControl_Loaded.
			ReinfSectionPresenter3D.Present(viewModel.ReinfSection, viewModel.LcsRotation, scene, viewModel.SetupPresenter, new Point(0, 0));
			SceneControl2D.PresenterScene.CoordShapeFlag = ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.NoScale;

			if (!viewModel.ReinfSection.IsOriginInCenterOfGravity())
			{
				var issue = new CentreOfGravityIsNotCoordinateOrigin();
				warning = issue.Description;
			}

			DataContextChanged += InputLoadBasicControl_DataContextChanged;
		}

		private void InputLoadBasicControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// This local variable hides the field, so the grid rows come from the new DataContext.
			var viewModel = e.NewValue as InputLoadBasicControlVM;
			if (viewModel != null)
			{
				var loadHeaders = new List<object>();
				List<CellRef> readOnlyCells = null;
				List<int> readOnlyRows = null;
				foreach (InputLoadVM load in viewModel.Loads)
				{
					var tbHeader = new TextBlock()
					{
						Text = InputLoadConverter.GetCombiType(load.CombiType),
						ToolTip = InputLoadConverter.GetCombiTypeToolTip(load.CombiType)
					};

					loadHeaders.Add(tbHeader);
					// The row index is the header count minus one, so it matches the load's
					// position in Loads. Both lists start null and are created only when needed.
					SetReadOnlyCells(load.CombiType, loadHeaders.Count() - 1, load.Use, ref readOnlyCells, ref readOnlyRows);
				}

				this.loadGrid.RowHeaders = loadHeaders;
				this.loadGrid.ReadOnlyCells = readOnlyCells;
				this.loadGrid.ReadOnlyRows = readOnlyRows;
				this.loadGrid.Content = viewModel.Loads;

				var checkLimitations = viewModel.CheckLimitations.Cast<CheckLimitationVM>().ToList();

				bool isGridDisplayable;
				// The limitation grid is shown only when limitation checks are enabled and one of
				// two cases holds. Either the force table is editable and any limitation exists,
				// or it is not editable and at least one limitation has CheckLimitation set.
				// Because CheckLimitations returns two items, the first case always shows the
				// grid.
				if (this.viewModel.EnableLimitationCheck)
					if ((this.viewModel.EnableForceTable && checkLimitations.Any()) ||
						(!this.viewModel.EnableForceTable && checkLimitations.Any(c => c.CheckLimitation)))
						isGridDisplayable = true;
					else
						isGridDisplayable = false;
				else
					isGridDisplayable = false;

				if (isGridDisplayable)
				{
					var checkLimitationHeaders = new List<object>();
					var checkLimitationsReadonlyRows = new List<int>();
					var checkLimitationItems = viewModel.CheckLimitations.ToList();
					foreach (CheckLimitationVM checkLimitation in checkLimitationItems)
					{
						var tbHeader = new TextBlock()
						{
							Text = InputLoadConverter.GetCombiType(checkLimitation.CombiType),
							ToolTip = InputLoadConverter.GetCombiTypeToolTip(checkLimitation.CombiType)
						};
						checkLimitationHeaders.Add(tbHeader);
						// A limitation row is read-only when the force table cannot be edited or
						// its Use flag is off.
						if (!this.viewModel.EnableForceTable || !checkLimitation.Use)
							checkLimitationsReadonlyRows.Add(checkLimitationItems.IndexOf(checkLimitation));
					}

					this.limitationGrid.RowHeaders = checkLimitationHeaders;
					this.limitationGrid.ReadOnlyRows = checkLimitationsReadonlyRows;
					this.limitationGrid.Content = viewModel.CheckLimitations;

					this.limitationText.Visibility = Visibility.Visible;
					this.limitationBorder.Visibility = Visibility.Visible;
				}
				else
				{
					// The grid is emptied as well as hidden.
					this.limitationGrid.Content = null;

					this.limitationText.Visibility = Visibility.Collapsed;
					this.limitationBorder.Visibility = Visibility.Collapsed;
				}
			}
		}

		/// <summary>
		/// Marks one load row. With an editable force table it adds single read-only cells from
		/// GetCellIndexes; otherwise the whole row becomes read-only. So only one of the two lists
		/// gets filled, and the other keeps whatever was passed in, null at the start.
		/// </summary>
		void SetReadOnlyCells(CombinationType combinationType, int lineIndex, bool use, ref List<CellRef> readOnlyCells, ref List<int> readOnlyRows)
		{
			//Enable cell edit
			if (viewModel.EnableForceTable)
			{
				if (readOnlyCells == null)
				{
					readOnlyCells = new List<CellRef>();
				}
				var readOnlyCellIndexes = GetCellIndexes(combinationType, use);
				foreach (var item in readOnlyCellIndexes)
				{
					readOnlyCells.Add(new CellRef(lineIndex, item));
				}
			}
			//Disable cell edit
			else
			{
				if (readOnlyRows == null)
				{
					readOnlyRows = new List<int>();
				}
                readOnlyRows.Add(lineIndex);
			}
		}

		/// <summary>
		/// Get list of ReadOnly cell indexes in line
		/// </summary>
		/// <param name="combinationType">Combo type</param>
		/// <param name="use">Use of the load line</param>
		List<int> GetCellIndexes(CombinationType combinationType, bool use)
		{
			// Examples: an unused row gives 1 to 6. A used Characteristic row on a non-slab member
			// gives 2, 3, 4. A used Fatigue row on a slab gives 4, 2, 4, 6, because the slab
			// indexes are appended without removing repeats. Index 0 is never returned.
			var readOnlyCellIndexes = new List<int>();

            //set enable state of cells N, Vy, Vz
            if (!use)
            {
                readOnlyCellIndexes.Add(1);
                readOnlyCellIndexes.Add(2);
                readOnlyCellIndexes.Add(3);
                readOnlyCellIndexes.Add(4);
                readOnlyCellIndexes.Add(5);
                readOnlyCellIndexes.Add(6);
                return readOnlyCellIndexes;
            }
			// For a used row, Fatigue and FatigueCyclic lock only cell 4. Fundamental, Accidental
			// and FireResistance lock nothing at this step, and every other type locks 2, 3 and 4.
			if (combinationType == CombinationType.Fatigue || combinationType == CombinationType.FatigueCyclic)
			{
				readOnlyCellIndexes.Add(4);
			}
			else if (combinationType != CombinationType.Fundamental && combinationType != CombinationType.Accidental && combinationType != CombinationType.FireResistance)
            {
				readOnlyCellIndexes.Add(2);
				readOnlyCellIndexes.Add(3);
				readOnlyCellIndexes.Add(4);
            }

            //set enable state of cells Mzt
            if (viewModel.MemberType == StructModel.Structure.MemberType.Slab)
			{
				readOnlyCellIndexes.Add(2);
				readOnlyCellIndexes.Add(4);
				readOnlyCellIndexes.Add(6);
			}
			return readOnlyCellIndexes;
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Renders the scene filled in the constructor and zooms it to fit.
			SceneControl2D.PresenterScene.RewriteScene(scene, true);
			SceneControl2D.PresenterScene.ZoomAll(3);

			if (warning != null)
			{
				statusBorder.Visibility = Visibility.Visible;
				statusText.Visibility = Visibility.Visible;
				statusText.Text = warning;
			}
			else
			{
				statusBorder.Visibility = Visibility.Collapsed;
				statusText.Visibility = Visibility.Collapsed;
			}

			// Removing each handler before adding it keeps a single subscription per event, even
			// if Loaded fires more than once, as it can in WPF when the control is re-attached.
			this.loadGrid.ValueChanged -= GridEdit;
			this.loadGrid.MultiEditing -= GridBeginMultiEdit;
			this.loadGrid.MultiEdited -= GridEndMultiEdit;
			this.loadGrid.ValueChanged += GridEdit;
			this.loadGrid.MultiEditing += GridBeginMultiEdit;
			this.loadGrid.MultiEdited += GridEndMultiEdit;

			this.limitationGrid.ValueChanged -= GridEdit;
			this.limitationGrid.MultiEditing -= GridBeginMultiEdit;
			this.limitationGrid.MultiEdited -= GridEndMultiEdit;
			this.limitationGrid.ValueChanged += GridEdit;
			this.limitationGrid.MultiEditing += GridBeginMultiEdit;
			this.limitationGrid.MultiEdited += GridEndMultiEdit;
		}

		/// <summary>
		/// Rebuilds the read-only state from scratch after every change, because editing a Use
		/// value changes which cells and rows must be locked. Then it lets the view model notify.
		/// </summary>
		void GridEdit(object sender, EventArgs e)
		{
			if (viewModel != null)
			{
				List<CellRef> readOnlyCells = null;
				List<int> readOnlyRows = null;
				for (int i = 0; i < viewModel.Loads.Length; i++)
				{
					InputLoadVM load = viewModel.Loads[i] as InputLoadVM;
					SetReadOnlyCells(load.CombiType, i, load.Use, ref readOnlyCells, ref readOnlyRows);
				}

				var readOnlyRowsLimit = new List<int>();
				for (int i = 0; i < viewModel.CheckLimitations.Length; i++)
				{
					var checkLimitation = viewModel.CheckLimitations[i] as CheckLimitationVM;
					if (!viewModel.EnableForceTable || !checkLimitation.Use)
						readOnlyRowsLimit.Add(i);
				}
				
				this.loadGrid.ReadOnlyCells = readOnlyCells;
				this.loadGrid.ReadOnlyRows = readOnlyRows;

				this.limitationGrid.ReadOnlyRows = readOnlyRowsLimit;

				viewModel.Edit();
			}
		}

		void GridBeginMultiEdit(object sender, EventArgs e)
		{
			this.viewModel.BeginMultiEdit();
		}

		void GridEndMultiEdit(object sender, EventArgs e)
		{
			this.viewModel.EndMultiEdit();
		}
	}
}
