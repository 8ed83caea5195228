/*
 * Code-behind for a tendon-layer data grid, plus a converter that styles its cells. BeginningEdit
 * blocks edits to left and right cover for uniform tendon or duct layers whose input lies on an
 * arc edge. SelectionChanged forwards a single selected layer to the collection in DataContext and
 * makes that layer the active one. The converter returns italic for read-only columns, for cover
 * columns on arc-edge layers, and for columns that CssLongReinfLayerVMData reports as unavailable,
 * and normal otherwise.
 */
using System.Windows.Controls;
using System;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	/// <summary>
	/// Interaction logic for CssTendonLayersDataVMPresenter.xaml
	/// </summary>
	public partial class CssTendonLayersDataVMPresenter : ClipboardDataGrid
	{
		public CssTendonLayersDataVMPresenter()
		{
			InitializeComponent();
		}

		private void SingleTendonBarGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
		{
			// Columns are matched by SortMemberPath, so renaming these paths in the grid
			// definition stops the check from applying.
			if (e.Column.SortMemberPath == "LeftCover" || e.Column.SortMemberPath == "RightCover")
			{
				CssUniformLayerVMData settings = null;
				if (e.Row.Item is CssUniformTendonAndDuctLayersVMData)
					settings = e.Row.Item as CssUniformTendonAndDuctLayersVMData;
				else if (e.Row.Item is CssUniformTendonLayerVMData)
					settings = e.Row.Item as CssUniformTendonLayerVMData;
				else if (e.Row.Item is CssUniformTendonDuctLayerVMData)
					settings = e.Row.Item as CssUniformTendonDuctLayerVMData;

				// Row types other than the three uniform tendon and duct types leave settings null
				// and are never cancelled.
				if (settings != null && settings.ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnCssArcEdge)
					e.Cancel = true;
			}
			// The triggering input event is marked handled for every column, whether or not the
			// edit was cancelled.
			e.EditingEventArgs.Handled = true;
		}

		private void SingleTendonBarGridSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Multiple selections and non-layer rows are ignored. DataContext must be a
			// CssTendonLayersVMCollection for the cast to work.
			if (e.AddedItems.Count == 1 && e.AddedItems[0] is CssReinfLayerVMDataBase)
			{
				(DataContext as CssTendonLayersVMCollection).UpdateSelectedObject(e.AddedItems[0] as CssReinfLayerVMDataBase);
				(e.AddedItems[0] as CssReinfLayerVMDataBase).ChangeActualLayer();
			}
		}
	}

	public class DataGridCellReadOnlyConversion : System.Windows.Data.IMultiValueConverter
	{
		public DataGridCellReadOnlyConversion()
		{
		}

		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Fewer than two bound values give normal style. Only the first value, the cell, is
			// examined.
			if (values.Length < 2)
			{
				return System.Windows.FontStyles.Normal;
			}

			DataGridCell cell = values[0] as DataGridCell;

			if (cell == null)
			{
				return System.Windows.FontStyles.Normal;
			}

			if (cell.Column.IsReadOnly)
			{
				return System.Windows.FontStyles.Italic;
			}

			// Cover columns on arc-edge layers are italic, matching the edits that BeginningEdit
			// cancels. The CssLongReinfLayerVMData branch runs only when the context is not a
			// CssReinfLayerVMDataBase.
			if (cell.DataContext is CssReinfLayerVMDataBase)
			{
				if ((cell.DataContext as CssReinfLayerVMDataBase).ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnCssArcEdge
					&& (cell.Column.SortMemberPath == "LeftCover" || cell.Column.SortMemberPath == "RightCover"))
				{
					return System.Windows.FontStyles.Italic;
				}
			}
			else if (cell.DataContext is CssLongReinfLayerVMData && !(cell.DataContext as CssLongReinfLayerVMData).IsCellAvailable(cell.Column.SortMemberPath))
			{
				return System.Windows.FontStyles.Italic;
			}

			return System.Windows.FontStyles.Normal;
		}

		/// <summary>
		/// The converter works one way only, from the cell to a font style.
		/// </summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
