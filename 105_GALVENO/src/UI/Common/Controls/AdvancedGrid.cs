using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GALVENO.UI.Common.Controls
{
	/// <summary>
	/// The table of the load forms: one row for each item of <see cref="Content"/>, headed by the element
	/// of <see cref="RowHeaders"/> at the same index. Its columns are the <see cref="ColumnDefinitions"/>;
	/// where none is given, they are the item's own values: its public properties that hold a flag, a
	/// text or a number, in the order they are declared (the kind of a row, an enum, is told by its header
	/// and gets no column). Rows, columns and single cells can be made read-only, and single cells
	/// invisible (a value a row doesn't have); such a cell is neither edited nor pasted into.
	/// </summary>
	public class AdvancedGrid : SimpleGrid
	{
		private IEnumerable content;
		private List<object> rowHeaders;
		private List<int> readOnlyRows;
		private List<int> readOnlyColumns;
		private List<CellRef> readOnlyCells;
		private List<CellRef> invisibleCells;

		public AdvancedGrid()
		{
			AutoGenerateColumns = false;
			CanUserAddRows = false;
			CanUserDeleteRows = false;
			// The rows and columns are told by their index: they keep the order they are given in.
			CanUserSortColumns = false;
			CanUserReorderColumns = false;
			// Every row is made and kept, so that each header element stands on one row only.
			EnableRowVirtualization = false;
			SelectionUnit = DataGridSelectionUnit.Cell;
			HeadersVisibility = DataGridHeadersVisibility.All;
			LoadingRow += OnLoadingRow;
			BeginningEdit += OnBeginningEdit;
		}

		/// <summary>Gets the columns given by the grid's user; the columns are made from them when <see cref="Content"/> is set.</summary>
		public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();

		/// <summary>Gets or sets the items shown, one a row; setting it makes the columns again.</summary>
		public IEnumerable Content
		{
			get => content;
			set
			{
				content = value;
				ItemsSource = null;
				Columns.Clear();
				if (value != null)
				{
					CreateColumns(value);
					ItemsSource = value;
				}
			}
		}

		/// <summary>Gets or sets the rows' headers (a text or an element each), by row index.</summary>
		public List<object> RowHeaders
		{
			get => rowHeaders;
			set
			{
				rowHeaders = value;
				ForEachRow((row, index) => row.Header = GetRowHeader(index));
			}
		}

		/// <summary>Gets or sets the indexes of the rows none of whose cells can be edited.</summary>
		public List<int> ReadOnlyRows
		{
			get => readOnlyRows;
			set
			{
				readOnlyRows = value;
				ApplyCellStates();
			}
		}

		/// <summary>Gets or sets the indexes of the columns none of whose cells can be edited.</summary>
		public List<int> ReadOnlyColumns
		{
			get => readOnlyColumns;
			set
			{
				readOnlyColumns = value;
				ApplyCellStates();
			}
		}

		/// <summary>Gets or sets the single cells that can't be edited.</summary>
		public List<CellRef> ReadOnlyCells
		{
			get => readOnlyCells;
			set
			{
				readOnlyCells = value;
				ApplyCellStates();
			}
		}

		/// <summary>Gets or sets the single cells that show nothing (and so can't be edited).</summary>
		public List<CellRef> InvisibleCells
		{
			get => invisibleCells;
			set
			{
				invisibleCells = value;
				ApplyCellStates();
			}
		}

		/// <summary>Tells whether the cell can't be edited: its row, its column or itself is read-only, or it is invisible.</summary>
		private bool IsCellLocked(int row, int column)
		{
			return (readOnlyRows != null && readOnlyRows.Contains(row))
				|| (readOnlyColumns != null && readOnlyColumns.Contains(column))
				|| (readOnlyCells != null && readOnlyCells.Contains(new CellRef(row, column)))
				|| IsCellInvisible(row, column);
		}

		/// <summary>Tells whether the cell shows nothing.</summary>
		private bool IsCellInvisible(int row, int column)
		{
			return invisibleCells != null && invisibleCells.Contains(new CellRef(row, column));
		}

		/// <inheritdoc/>
		protected override bool CanPasteInto(int rowIndex, DataGridColumn column)
		{
			return base.CanPasteInto(rowIndex, column) && !IsCellLocked(rowIndex, Columns.IndexOf(column));
		}

		private void CreateColumns(IEnumerable items)
		{
			if (ColumnDefinitions.Count > 0)
			{
				foreach (ColumnDefinition definition in ColumnDefinitions)
				{
					Columns.Add(CreateColumn(definition));
				}

				return;
			}

			object first = items.Cast<object>().FirstOrDefault(item => item != null);
			if (first == null)
			{
				return;
			}

			IEnumerable<PropertyInfo> properties = first.GetType()
				.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && IsValueType(p.PropertyType))
				.OrderBy(p => p.MetadataToken);
			foreach (PropertyInfo property in properties)
			{
				var binding = new Binding(property.Name) { Mode = property.CanWrite ? BindingMode.TwoWay : BindingMode.OneWay };
				DataGridBoundColumn column;
				if (property.PropertyType == typeof(bool))
				{
					column = new DataGridCheckBoxColumn();
				}
				else
				{
					column = new DataGridTextColumn();
				}

				column.Header = property.Name;
				column.Binding = binding;
				column.IsReadOnly = !property.CanWrite;
				Columns.Add(column);
			}
		}

		private static DataGridColumn CreateColumn(ColumnDefinition definition)
		{
			// A path names an item's indexer by its CLR name, Item; a binding names it by its brackets alone.
			string path = definition.DataField ?? string.Empty;
			if (path.StartsWith("Item[", StringComparison.Ordinal))
			{
				path = path.Substring("Item".Length);
			}

			var cellStyle = new Style(typeof(TextBlock));
			cellStyle.Setters.Add(new Setter(FrameworkElement.HorizontalAlignmentProperty, definition.HorizontalAlignment));
			return new DataGridTextColumn
			{
				Header = definition.Header,
				Binding = new Binding(path) { Converter = definition.Converter, Mode = BindingMode.TwoWay },
				ElementStyle = cellStyle,
			};
		}

		/// <summary>A flag, a text or a number (or a number that may be missing).</summary>
		private static bool IsValueType(Type type)
		{
			Type plain = Nullable.GetUnderlyingType(type) ?? type;
			return plain == typeof(string) || (plain.IsPrimitive && plain != typeof(char) && plain != typeof(IntPtr) && plain != typeof(UIntPtr)) || plain == typeof(decimal);
		}

		private object GetRowHeader(int index)
		{
			return rowHeaders != null && index >= 0 && index < rowHeaders.Count ? rowHeaders[index] : null;
		}

		private void ForEachRow(Action<DataGridRow, int> action)
		{
			for (int i = 0; i < Items.Count; i++)
			{
				if (ItemContainerGenerator.ContainerFromIndex(i) is DataGridRow row)
				{
					action(row, i);
				}
			}
		}

		private void ApplyCellStates()
		{
			ForEachRow(ApplyCellStates);
		}

		private void ApplyCellStates(DataGridRow row, int rowIndex)
		{
			for (int c = 0; c < Columns.Count; c++)
			{
				if (Columns[c].GetCellContent(row)?.Parent is DataGridCell cell)
				{
					cell.IsEnabled = !IsCellLocked(rowIndex, c);
					cell.Visibility = IsCellInvisible(rowIndex, c) ? Visibility.Hidden : Visibility.Visible;
				}
			}
		}

		private void OnLoadingRow(object sender, DataGridRowEventArgs e)
		{
			e.Row.Header = GetRowHeader(e.Row.GetIndex());
			e.Row.Loaded -= OnRowLoaded;
			e.Row.Loaded += OnRowLoaded;
		}

		private void OnRowLoaded(object sender, RoutedEventArgs e)
		{
			var row = (DataGridRow)sender;
			ApplyCellStates(row, row.GetIndex());
		}

		private void OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e)
		{
			if (IsCellLocked(e.Row.GetIndex(), Columns.IndexOf(e.Column)))
			{
				e.Cancel = true;
			}
		}
	}
}
