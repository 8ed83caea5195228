/*
 * Builds a WPF editor for the buckling settings of one system length and writes every change back
 * into it. The editor is a horizontal row of gray-bordered grids: one per buckling direction, plus
 * a column of node numbers at each end. Each grid has a checkbox per node, value cells for each
 * segment between restrained nodes, and input-type combo boxes below. Any checkbox or combo change
 * updates the system length or its node restraints. The whole row is then rebuilt by FillStack,
 * change notifications are raised and FillPictureBucklingLengthEventHandler fires. Every build
 * runs with afterInit cleared, so change handlers fired while building update the model without
 * starting a nested rebuild.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using GALVENO.UI.Common;
using CI.Common.UnitConverters;
using GALVENO.Services.Common.ServiceOne;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.BrileRex
{
	/// <summary>
	/// Interaction logic for BucklingLengthControlDlg.xaml
	/// </summary>
	public partial class BucklingLengthControlDlg : UserControl
	{
		#region members

		/// <summary>
		/// System length being edited; every grid reads its nodes, parts and input-type settings
		/// from it, and every handler writes back into it.
		/// </summary>
		private ISystemLength1D sl;

		private IMember1D member;

		/// <summary>
		/// Supplies the coefficients shown for each segment and those handed to
		/// SetDefaultValBuckling when a node restraint changes.
		/// </summary>
		private ISystemLengthProvider systemLengthProvider;

		/// <summary>
		/// False while controls are being built, so that their change handlers update the model
		/// without rebuilding the grids again; set back to true once a build finishes.
		/// </summary>
		private bool afterInit;

		/// <summary>
		/// Only passed on to the lateral-torsional restraint check that decides whether LTB side
		/// cells are locked.
		/// </summary>
		private IContainerStorage contStorage;

		#endregion

		#region constructors



		/// <summary>
		/// Constructor
		/// </summary>
		public BucklingLengthControlDlg()
		{
			// Without a system length no grids are added; only the XAML part is built.
			afterInit = false;
			InitializeComponent();
			afterInit = true;
		}

		public BucklingLengthControlDlg(IContainerStorage contStorage, ISystemLengthProvider systemLengthProvider, ISystemLength1D sl, IMember1D member)
		{
			// The model references are stored before anything else because FillStack, called at
			// the end, reads sl, contStorage and systemLengthProvider.
			this.contStorage = contStorage;
			afterInit = false;
			this.systemLengthProvider = systemLengthProvider;
			this.sl = sl;
			this.member = member;
			InitializeComponent();
			// Shows the flag that decides whether separate zz and yz grids are built; set while
			// afterInit is still false.
			chck1.IsChecked = sl.UseTheSameBucklingSystemForZZandYZasLTB;
			// Every part is flagged as having no valid yy result and is reported modified before
			// the grids read coefficients from the provider; the next loop does the same for zz.
			for (int i = 0; i < sl.Parts.Count; i++)
			{
				sl.Parts[i].IsValidYY = false;
				(sl.Parts[i] as ElementBase).Modify();
			}

			for (int i = 0; i < sl.Parts.Count; i++)
			{
				sl.Parts[i].IsValidZZ = false;
				(sl.Parts[i] as ElementBase).Modify();
			}

			// Built only once all fields are set; afterInit is raised afterwards.
			BucklingControl.Content = FillStack();
			afterInit = true;
		}

		#endregion constructors

		#region events

		/// <summary>
		/// Event signal need refresh picture
		/// </summary>
		public event EventHandler FillPictureBucklingLengthEventHandler;
		/// <summary>
		/// Raises the refresh event with this control as sender and null arguments; nothing happens
		/// when no handler is attached.
		/// </summary>
		public void FillPicture()
		{
			if (FillPictureBucklingLengthEventHandler != null)
			{
				FillPictureBucklingLengthEventHandler(this, null);
			}
		}

		#endregion


		/// <summary>
		/// Fill a stack by a property grid.
		/// </summary>
		/// <returns></returns>
		private StackPanel FillStack()
		{
			// Grids are placed left to right: node numbers, yy, zz and yz when shown, the two LTB
			// sides, the two deflection grids, then node numbers again.
			StackPanel stack = new StackPanel();
			stack.Orientation = System.Windows.Controls.Orientation.Horizontal;
			stack.Margin = new Thickness(5);
			AddNumberHeader(stack);		
			
			// The flags are, in order: first, second and third value column, then first and second
			// combo box. yy shows a factor and a length column with one input-type combo.
			AddPanelPart(stack, BucklingDirection.yy, true, true, false, true, false);


			// When the shared-system flag is set, zz and yz get no grids of their own.
			if (!sl.UseTheSameBucklingSystemForZZandYZasLTB)
			{
				AddPanelPart(stack, BucklingDirection.zz, true, true, false, true, false);
				AddPanelPart(stack, BucklingDirection.yz, true, true, false, true, false);
			}

			// Both LTB side grids get all three columns (kz, kw, Mcr) and both combo boxes: the
			// first for the k-factor input type, the second for the Mcr input type.
			AddPanelPart(stack, BucklingDirection.LtbUpperSide, true, true, true, true, true);
			AddPanelPart(stack, BucklingDirection.LtbBottomSide, true, true, true, true, true);


			// Deflection grids get no value columns and no combo, only the node checkboxes in a
			// widened first column.
			AddPanelPart(stack, BucklingDirection.defy, false, false, false, false, false);
			AddPanelPart(stack, BucklingDirection.defz, false, false, false, false, false);
		
			// Repeated on the right so node numbers also sit next to the last grid.
			AddNumberHeader(stack);

			return stack;
		}

		private void AddNumberHeader(StackPanel mainStack)
		{
			// Top alignment in every grid keeps the 40-pixel header and the per-node rows level
			// across the whole row of grids.
			PropertyGrid propertyGrid = FillBorderNumber();
			propertyGrid.HorizontalAlignment = HorizontalAlignment.Center;
			propertyGrid.VerticalAlignment = VerticalAlignment.Top;
			Border b = GetBorder(true);
			b.Child = propertyGrid;
			mainStack.Children.Add(b);
		}

		private void AddPanelPart(StackPanel mainStack, BucklingDirection dir, bool firstColumn, bool secondColumn, bool thirdColumn, bool exFirstComboBox, bool exSecondComboBox)
		{
			PropertyGrid propertyGrid = FillBorder(dir, firstColumn, secondColumn, thirdColumn, exFirstComboBox, exSecondComboBox);
			propertyGrid.HorizontalAlignment = HorizontalAlignment.Center;
			propertyGrid.VerticalAlignment = VerticalAlignment.Top;
			Border b = GetBorder(true);
			b.Child = propertyGrid;
			mainStack.Children.Add(b);
		}

		private PropertyGrid FillBorderNumber()
		{
			PropertyGrid grid = new PropertyGrid();

			// Row layout matches FillBorder: a 40-pixel header row, then two 20-pixel rows per
			// node.
			int nodesCount = sl.Nodes.Count;
			RowDefinition rowDef1 = new RowDefinition();
			rowDef1.Height = new GridLength(40);
			grid.RowDefinitions.Add(rowDef1);

			for (int r = 0; r < nodesCount; r++)
			{
				RowDefinition rowDef = new RowDefinition();
				rowDef.Height = new GridLength(20);
				grid.RowDefinitions.Add(rowDef);

				rowDef = new RowDefinition();
				rowDef.Height = new GridLength(20);
				grid.RowDefinitions.Add(rowDef);

				INodeOnSystemLength nod = sl.Nodes[r];			
				// Numbers are 1-based and span both rows of their node; with three nodes they
				// cover rows 1–2, 3–4 and 5–6.
				Border bd = BorderTextNumber(r + 1, 1);
				grid.Children.Add(bd);
				Grid.SetColumn(bd, 0);
				Grid.SetRow(bd, r * 2 + 1);
				Grid.SetRowSpan(bd, 2);
			}

			return grid;
		}

		private Border GetBorder(bool gl = false)
		{
			// Common cell frame used by every grid and cell: gray 1-pixel border with 2-pixel
			// radius, margin and padding.
			Border bd = new Border();
			bd.CornerRadius = new CornerRadius(2);
			bd.Margin = new Thickness(2);
			if (gl) bd.BorderThickness = new Thickness(1);
			else bd.BorderThickness = new Thickness(1);
			bd.Padding = new Thickness(2);
			bd.BorderBrush = Brushes.Gray;
			return bd;
		}

		private Border BorderTextNumber(int inx, int mb)
		{
			Border bd = GetBorder(false);
			TextBlock nud1 = new TextBlock();
			nud1.HorizontalAlignment = HorizontalAlignment.Right;
			nud1.VerticalAlignment = VerticalAlignment.Center;
			nud1.FontSize = 12;			
			nud1.Text = inx.ToString();
			bd.Child = nud1;
			return bd;
		}

		private Border BorderCheck(bool val, int inx, BucklingDirection dir)
		{
			Border bd = GetBorder(false);
			CheckBox nud1 = new CheckBox();
			// The Tag carries the node index and direction, so OnClickCheckBox knows which node
			// restraint flag to change.
			InxDir loc = new InxDir(sl);
			loc.inx = inx;
			loc.dir = dir;
			nud1.Tag = loc;

			nud1.HorizontalAlignment = HorizontalAlignment.Center;
			nud1.VerticalAlignment = VerticalAlignment.Center;
			nud1.Width = 15;
			// The initial state is set before the handlers are attached, so building the grid does
			// not fire OnClickCheckBox.
			nud1.IsChecked = val;
			nud1.Checked += new RoutedEventHandler(OnClickCheckBox);
			nud1.Unchecked += new RoutedEventHandler(OnClickCheckBox);
			nud1.FontSize = 12;
			bd.Child = nud1;
			return bd;
		}

		private Border BorderComboBox(int val, int inx, BucklingDirection dir)
		{
			Border bcb = GetBorder(false);
			ComboBox tb = new ComboBox();

			InxDir loc = new InxDir(sl);
			loc.inx = inx;
			loc.dir = dir;
			tb.Tag = loc;
			tb.HorizontalAlignment = HorizontalAlignment.Stretch;
			tb.VerticalAlignment = VerticalAlignment.Center;

			// The passed val is replaced by the stored input type for each direction handled
			// below. On LTB sides, inx 1 selects the k-factor input type and any other inx the Mcr
			// input type.
			if (dir == BucklingDirection.yy)
			{
				val = (int)sl.TypeOfInputBucklingYY;
			}

			if (dir == BucklingDirection.zz)
			{
				val = (int)sl.TypeOfInputBucklingZZ;
			}

			if (dir == BucklingDirection.LtbBeamsAndColumns)
			{
				val = (int)sl.TypeOfInputBucklingMcr;
			}
			
			if (dir == BucklingDirection.LtbBottomSide)
			{
				if (inx == 1)
				{
					val = (int)sl.TypeOfInputBucklingZZBottomSide;
				}
				else
				{
					val = (int)sl.TypeOfInputBucklingMcrBottomSide;
				}
			}
			
			if (dir == BucklingDirection.LtbUpperSide)
			{
				if (inx == 1)
				{
					val = (int)sl.TypeOfInputBucklingZZUpperSide;
				}
				else
				{
					val = (int)sl.TypeOfInputBucklingMcrUpperSide;
				}
			}
			
			if (dir == BucklingDirection.yz)
			{
				// The yz list is offset by one against the enum: a stored value of 2 selects index
				// 1, and combobox_SelectionChanged adds the 1 back.
				val = (int)sl.TypeOfInputBucklingYZ - 1;
			}
			
			// Selection is set before SelectionChanged is attached, so the initial value is not
			// written back to the model.
			tb.SelectedIndex = val;
			tb.SelectionChanged += new SelectionChangedEventHandler(combobox_SelectionChanged);
			string tt = string.Empty;
			System.Windows.Data.Binding myBinding = new System.Windows.Data.Binding();

			// Item list and tooltip follow direction and slot. yz gets its own list and no
			// tooltip. The LTB k-factor slot uses the k-factor list, and yy or zz the general
			// list, both with the factor tooltip. Mcr slots use the LTB list with the Mcr tooltip.
			if (dir == BucklingDirection.yz)
			{
				ComboBoxDataYZ source = new ComboBoxDataYZ();
				myBinding.Source = source;
			}
				
			else if (dir == BucklingDirection.LtbBeamsAndColumns)
			{
				ComboBoxDataLTB source = new ComboBoxDataLTB();
				myBinding.Source = source;
				tt = GALVENO.UI.StructModel.Libraries.Properties.Resources.setMcrT;
			}
				
			else if (dir == BucklingDirection.LtbUpperSide || dir == BucklingDirection.LtbBottomSide)
			{
				if (inx == 1)
				{
					ComboBoxDataLTBKfactors source = new ComboBoxDataLTBKfactors();
					myBinding.Source = source;
					tt = GALVENO.UI.StructModel.Libraries.Properties.Resources.factorT;
				}
				else
				{
					ComboBoxDataLTB source = new ComboBoxDataLTB();
					myBinding.Source = source;
					tt = GALVENO.UI.StructModel.Libraries.Properties.Resources.setMcrT;
				}
			}
			else
			{
				ComboBoxData source = new ComboBoxData();
				myBinding.Source = source;
				tt = GALVENO.UI.StructModel.Libraries.Properties.Resources.factorT;
			}
				
			tb.SetBinding(ComboBox.ItemsSourceProperty, myBinding);
			// The tooltip text wraps at 400 pixels.
			ControlUtil.SetToolTipWrapping(tb, tt, 400);
			bcb.Child = tb;
			return bcb;
		}

		private void combobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// The selected index is cast straight to TypeOfInputBuckling, so each list's item
			// order must follow the enum order, with yz shifted by one.
			int inx = (((e.Source as ComboBox).Tag as InxDir).inx);
			BucklingDirection dir = ((e.Source as ComboBox).Tag as InxDir).dir;

			if (dir == BucklingDirection.yy)
			{
				// Changing the yy or zz input type invalidates every part's result for that axis
				// and reports the part modified, as the constructor does.
				sl.TypeOfInputBucklingYY = (TypeOfInputBuckling)(e.Source as ComboBox).SelectedIndex;
				for (int i = 0; i < sl.Parts.Count; i++)
				{
					sl.Parts[i].IsValidYY = false;
					(sl.Parts[i] as ElementBase).Modify();
				}
			}

			if (dir == BucklingDirection.zz)
			{
				sl.TypeOfInputBucklingZZ = (TypeOfInputBuckling)(e.Source as ComboBox).SelectedIndex;
				for (int i = 0; i < sl.Parts.Count; i++)
				{
					sl.Parts[i].IsValidZZ = false;
					(sl.Parts[i] as ElementBase).Modify();
				}

			}

			if (dir == BucklingDirection.LtbBeamsAndColumns)
			{
				sl.TypeOfInputBucklingMcr = (TypeOfInputBuckling)(e.Source as ComboBox).SelectedIndex;
			}
			
			if (dir == BucklingDirection.LtbBottomSide)
			{
				// inx 1 is the k-factor combo and any other value the Mcr combo, matching
				// BorderComboBox.
				if (inx == 1)
				{
					sl.TypeOfInputBucklingZZBottomSide = (TypeOfInputBuckling)(e.Source as ComboBox).SelectedIndex;
				}
				else
				{
					sl.TypeOfInputBucklingMcrBottomSide = (TypeOfInputBuckling)(e.Source as ComboBox).SelectedIndex;
				}
			}

			if (dir == BucklingDirection.LtbUpperSide)
			{
				if (inx == 1)
				{
					sl.TypeOfInputBucklingZZUpperSide = (TypeOfInputBuckling)(e.Source as ComboBox).SelectedIndex;
				}
				else
				{
					sl.TypeOfInputBucklingMcrUpperSide = (TypeOfInputBuckling)(e.Source as ComboBox).SelectedIndex;
				}
			}

			if (dir == BucklingDirection.yz)
			{
				sl.TypeOfInputBucklingYZ = (TypeOfInputBuckling)((e.Source as ComboBox).SelectedIndex + 1);
			}


			// The rebuild replaces this combo box itself. afterInit is cleared so that selection
			// events raised while rebuilding do not start another rebuild.
			if (afterInit)
			{
				afterInit = false;
				BucklingControl.Content = null;
				BucklingControl.Content = FillStack();
				ModifyObject();
				FillPicture();
				afterInit = true;
			}
		}

		private void ModifyObject()
		{
			// Raises a change notification with an empty property name on the system length and an
			// "Attribute" notification on each of its members; both are cast to ElementBase.
			if (sl != null)
			{
				(sl as ElementBase).NotifyPropertyChanged("");
				foreach (IMember1D mem in sl.Members1D)
				{
					(mem as ElementBase).NotifyPropertyChanged("Attribute");
				}
			}
		}

		private void OnClickCheckBox(object sender, RoutedEventArgs args)
		{
			// The Tag index is a node index into sl.Nodes. The restraint is written through
			// SetCheck even while afterInit is false, but the coefficient update and the rebuild
			// run only after construction.
			bool check = (args.Source as CheckBox).IsChecked.Value;
			int inx = ((args.Source as CheckBox).Tag as InxDir).inx;
			BucklingDirection dir = ((args.Source as CheckBox).Tag as InxDir).dir;
			INodalRestraining nodalRestraining = sl.Nodes[inx].Restraining;
			SetCheck(nodalRestraining, dir, check);
			
			if (afterInit)
			{
				// Runs before the rebuild, so FillStack reads coefficients that
				// SetDefaultValBuckling has already processed.
				UpdateSysLengthAfterChangeCheck(inx, dir, check);
				afterInit = false;
				BucklingControl.Content = null;
				BucklingControl.Content = FillStack();
				ModifyObject();
				FillPicture();
				afterInit = true;
			}
		}

		private void UpdateSysLengthAfterChangeCheck(int inx, BucklingDirection dir, bool check)
		{
			// Node inx lies between part inx - 1 on its left and part inx on its right. Checking a
			// node passes every neighbouring part that exists to SetDefaultValBuckling. Unchecking
			// passes only the left part, or the right one for the first node. With four nodes and
			// three parts: checking node 0 touches part 0 only, checking node 3 touches part 2
			// only, and unchecking node 2 touches part 1.
			int inPartInx = 0;
			if (check)
			{
				if (inx > 0)
				{
					// GetBuckling returns the coefficients together with an index through
					// inPartInx, and both go to SetDefaultValBuckling.
					IBucklingCoefficients buc = systemLengthProvider.GetBuckling(sl, dir, inx - 1, out inPartInx);
					SetDefaultValBuckling(dir, inPartInx, buc);
				}
				if (inx < sl.Parts.Count) 
				{
					IBucklingCoefficients buc = systemLengthProvider.GetBuckling(sl, dir, inx, out inPartInx);
					SetDefaultValBuckling(dir, inPartInx, buc);
				}
			}
			else
			{
				if (inx > 0)
				{
					IBucklingCoefficients buc = systemLengthProvider.GetBuckling(sl, dir, inx - 1, out inPartInx);
					SetDefaultValBuckling(dir, inPartInx, buc);
				}
				else if (inx < sl.Parts.Count)
				{
					IBucklingCoefficients buc = systemLengthProvider.GetBuckling(sl, dir, inx, out inPartInx);
					SetDefaultValBuckling(dir, inPartInx, buc);
				}
			}
			INodalRestraining nodalRestraining = sl.Nodes[inx].Restraining;
		}

		private Border BorderHeaderText(string val, string toolTip)
		{
			// Header cell; the tooltip wraps at 400 pixels.
			Border bd = GetBorder(false);
			TextBlock txt = new TextBlock();
			txt.HorizontalAlignment = HorizontalAlignment.Right;
			txt.VerticalAlignment = VerticalAlignment.Center;
			txt.FontSize = 12;
			txt.Text = val;
			ControlUtil.SetToolTipWrapping(txt, toolTip, 400);
			bd.Child = txt;
			return bd;
		}

		private Border BorderText(double val, int inx, BucklingDirection dir, int column, bool locked)
		{
			// Builds one value cell for a segment. Columns 0 and 1 hold the first and second
			// headed values from GetName (factor and length for yy, zz and yz; kz and kw on LTB
			// sides), and column 2 holds Mcr.
			Border bd = GetBorder(false);
			EditableTextBlockControl etb = new EditableTextBlockControl();
			IValueConverter converter = new CoeffConverter();
			etb.ValueConverter = converter;
			etb.ValueConverterParameter = "default";
			etb.HorizontalAlignment = HorizontalAlignment.Right;
			etb.VerticalAlignment = VerticalAlignment.Center;
			etb.Width = 46;

			// Picks the input type that governs this cell; directions without a case keep
			// Calculate.
			TypeOfInputBuckling typeForYY = TypeOfInputBuckling.Calculate;
			switch (dir)
			{
				case BucklingDirection.yy:
					typeForYY = sl.TypeOfInputBucklingYY;
					break;
				case BucklingDirection.zz:
					typeForYY = sl.TypeOfInputBucklingZZ;
					break;
				case BucklingDirection.LtbBeamsAndColumns:
					typeForYY = sl.TypeOfInputBucklingMcr;
					break;
				case BucklingDirection.yz:
					typeForYY = sl.TypeOfInputBucklingYZ;
					break;
				case BucklingDirection.LtbBottomSide:
					// On LTB sides, kz and kw follow the k-factor combo and Mcr follows the Mcr
					// combo.
					if (column == 0 || column == 1)
					{
						typeForYY = sl.TypeOfInputBucklingZZBottomSide;
					}
					else
					{
						typeForYY = sl.TypeOfInputBucklingMcrBottomSide;
					}
					break;
				case BucklingDirection.LtbUpperSide:
					if (column == 0 || column == 1)
					{
						typeForYY = sl.TypeOfInputBucklingZZUpperSide;
					}
					else
					{
						typeForYY = sl.TypeOfInputBucklingMcrUpperSide;
					}
					break;
			}

			// LTB cells are read-only when their input type is Automatic or when the restraint
			// check locked the segment. The Mcr column shows its value through BendMomentConverter
			// instead of CoeffConverter.
			if (dir == BucklingDirection.LtbBottomSide || dir == BucklingDirection.LtbUpperSide)
			{
				if (typeForYY == TypeOfInputBuckling.Automatic)
				{
					etb.IsEnabled = false;
				}
				if (locked)
				{
					etb.IsEnabled = false;
				}
				if (column == 2)
				{
					IValueConverter converter2 = new BendMomentConverter();
					etb.ValueConverter = converter2;
					etb.ValueConverterParameter = "default";
				}
			}
			else
			{
				// For other directions, Automatic disables both columns. Calculate disables the
				// length, so only the factor is typed. Value disables the factor, so only the
				// length is typed.
				if (typeForYY == TypeOfInputBuckling.Automatic)
				{
					etb.IsEnabled = false;
				}
				if (typeForYY == TypeOfInputBuckling.Calculate && column == 1)
				{
					etb.IsEnabled = false;
				}
				if (typeForYY == TypeOfInputBuckling.Value && column == 0)
				{
					etb.IsEnabled = false;
				}
			}
			// InxDir holds the segment's first part index, direction, column and current value.
			// Its UpdateValEventHandler event is routed to this control's handler of the same
			// name.
			InxDir cft = new InxDir(sl);
			cft.inx = inx;
			cft.dir = dir;
			cft.Column = column;
			cft.Val = val;
			etb.Tag = cft;
			cft.UpdateValEventHandler += UpdateValEventHandler;

			if (!locked)
			{
				// Editable cells bind their text to InxDir.Val, with "default" as the converter
				// parameter.
				System.Windows.Data.Binding myBinding = new System.Windows.Data.Binding("Val");
				myBinding.Source = cft;
				myBinding.ConverterParameter = "default";
				etb.SetBinding(EditableTextBlockControl.TextProperty, myBinding);
			}
			else
			{
				// Locked cells get a plain centred TextBlock. It shows the value once, through the
				// cell's converter and the current thread culture, with no binding and no editing.
				TextBlock txtBlock = new TextBlock();
				txtBlock.VerticalAlignment = VerticalAlignment.Center;
				txtBlock.Width = 46;
				txtBlock.TextAlignment = TextAlignment.Center;
				txtBlock.FontSize = 12;
				txtBlock.Text = etb.ValueConverter.Convert(cft.Val, typeof(double), "default", Thread.CurrentThread.CurrentCulture) as string;
				bd.Child = txtBlock;
				return bd;
			}

			etb.FontSize = 12;
			bd.Child = etb;
			return bd;
		}

		/// <summary>
		/// Update val event handle
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">e</param>
		private void UpdateValEventHandler(object sender, EventArgs e)
		{
			// A value edit only raises notifications and refreshes the picture; the grids are not
			// rebuilt.
			ModifyObject();
			FillPicture();
		}

		/// <summary>
		/// Fill a border by a property grid.
		/// </summary>
		/// <returns></returns>
		private PropertyGrid FillBorder(BucklingDirection dir, bool firstColumn, bool secondColumn, bool thirdColumn, bool exFirstComboBox, bool exSecondComboBox)
		{
			// Column 0 holds the node checkboxes and columns 1 to 3 the optional value cells. Rows
			// follow the node layout of FillBorderNumber, and combo rows are appended below.
			PropertyGrid grid = new PropertyGrid();

			int nodesCount = sl.Nodes.Count;

			// Column 0 widens by 10 when neither the first nor the second value column is shown.
			// Each value column widens by 10 when exactly one of the first two is shown. yy gets
			// widths 42, 50, 50; LTB sides 42, 50, 50, 50; deflections a single 52-pixel column.
			int add1 = 0;
			if (!firstColumn && !secondColumn) add1 = 10;

			int add2 = 0;
			if ((!firstColumn && secondColumn) || (firstColumn && !secondColumn))
				add2 = 10;

			ColumnDefinition colDef1 = new ColumnDefinition();
			colDef1.Width = new GridLength(42 + add1);
			grid.ColumnDefinitions.Add(colDef1);

			if (firstColumn)
			{
				ColumnDefinition cdf = new ColumnDefinition();
				cdf.Width = new GridLength(50 + add2);
				grid.ColumnDefinitions.Add(cdf);
			}

			if (secondColumn)
			{
				ColumnDefinition cdf = new ColumnDefinition();
				cdf.Width = new GridLength(50 + add2);
				grid.ColumnDefinitions.Add(cdf);
			}

			if (thirdColumn)
			{
				ColumnDefinition cdf = new ColumnDefinition();
				cdf.Width = new GridLength(50 + add2);
				grid.ColumnDefinitions.Add(cdf);
			}
		


			RowDefinition rowDef0 = new RowDefinition();
			rowDef0.Height = new GridLength(40);
			grid.RowDefinitions.Add(rowDef0);

			string name = string.Empty;
			string nameT = string.Empty;
			string col1 = string.Empty;
			string col2 = string.Empty;
			string col3 = string.Empty;
			string col1T = string.Empty;
			string col2T = string.Empty;
			string col3T = string.Empty;
			// Fills header texts and tooltips for all columns; those of columns that are not shown
			// go unused.
			GetName(dir, out name, out col1, out col2, out col3, out nameT, out col1T, out col2T, out col3T);
			Border bd = BorderHeaderText(name, nameT);
			Grid.SetColumn(bd, 0);
			Grid.SetRow(bd, 0);
			grid.Children.Add(bd);

			if (firstColumn)
			{
				bd = BorderHeaderText(col1, col1T);
				Grid.SetColumn(bd, 1);
				Grid.SetRow(bd, 0);
				grid.Children.Add(bd);
			}

			if (secondColumn)
			{
				bd = BorderHeaderText(col2, col2T);
				Grid.SetColumn(bd, 2);
				Grid.SetRow(bd, 0);
				grid.Children.Add(bd);
			}

			if (thirdColumn)
			{
				bd = BorderHeaderText(col3, col3T);
				Grid.SetColumn(bd, 3);
				Grid.SetRow(bd, 0);
				grid.Children.Add(bd);
			}


			int r = 0;
			
			// Every node but the last gets its two 20-pixel rows and a checkbox here. The last
			// node is added after the loop, where r equals nodesCount - 1, so at least one node is
			// required.
			for (r = 0; r < nodesCount - 1; r++)
			{
				RowDefinition rowDef = new RowDefinition();
				rowDef.Height = new GridLength(20);
				grid.RowDefinitions.Add(rowDef);

				rowDef = new RowDefinition();
				rowDef.Height = new GridLength(20);
				grid.RowDefinitions.Add(rowDef);

				INodeOnSystemLength nod = sl.Nodes[r];
				Border bdCh = BorderCheck(Check(nod.Restraining, dir), r, dir);
				grid.Children.Add(bdCh);
				Grid.SetColumn(bdCh, 0);
				Grid.SetRow(bdCh, r * 2 + 1);
				Grid.SetRowSpan(bdCh, 2);
			}

			RowDefinition roDef = new RowDefinition();
			roDef.Height = new GridLength(20);
			grid.RowDefinitions.Add(roDef);

			RowDefinition roDef2 = new RowDefinition();
			roDef2.Height = new GridLength(20);
			grid.RowDefinitions.Add(roDef2);

			INodeOnSystemLength nod2 = sl.Nodes[r];
			Border bdCh2 = BorderCheck(Check(nod2.Restraining, dir), nodesCount - 1, dir);
			grid.Children.Add(bdCh2);
			Grid.SetColumn(bdCh2, 0);
			// nodesCount * 2 - 1 is the row the loop would give, (nodesCount - 1) * 2 + 1.
			Grid.SetRow(bdCh2, nodesCount * 2 - 1);
			Grid.SetRowSpan(bdCh2, 2);
		
			
			int partsCount = sl.Parts.Count;

			// par is the row span of the current segment and par1 the running row offset. par2 is
			// the index of the segment's first part, and inxIn counts the parts consumed so far,
			// so parts par2 to inxIn - 1 form the segment.
			int par = 0;
			int par1 = 0;
			int par2 = 0;
			int inxIn = 0;
			// Each outer pass covers one segment, from node i to the next node restrained in this
			// direction or to the last node.
			for (int i = 0; i < sl.Nodes.Count - 1; i++)
			{
				INodeOnSystemLength nod = sl.Nodes[i];
				INodeOnSystemLength next = null;
				int row = par1;
				par = 0;
				next = sl.Nodes[i + 1];
				par2 = i;

				// Every node passed adds one part and two rows; both branches count alike and
				// differ only in stopping at a restrained node. Setting i to j - 1 makes the outer
				// i++ restart at that end node.
				for (int j = i + 1; j < sl.Nodes.Count; j++)
				{
					next = sl.Nodes[j];

					if (!Check(next.Restraining, dir))
					{
						inxIn++;
						par++;
						par++;
						par1++;
						par1++;
					}
					else
					{
						inxIn++;
						par++;
						par1++;
						par++;
						par1++;
						i = j - 1;
						break;

					}
					// Reaching the last node also ends the segment, restrained or not.
					if(j == sl.Nodes.Count - 1)
					{
						i = j - 1;
						break;
					}
				}

				// Example with three nodes and node 1 unrestrained: one segment from node 0 to
				// node 2, with par = 4, par1 = 4, par2 = 0, inxIn = 2. Its cells start at row 2
				// and span rows 2 to 5, between the checkboxes of node 0 (rows 1–2) and node 2
				// (rows 5–6).
				if (par >= 1)
				{
					// The segment's values come from its first part, read at that part's middle
					// position.
					IBucklingCoefficients buc = systemLengthProvider.GetBuckling(sl.Parts[par2].Member, sl.Parts[par2].MidlePosition);
					bool locked = false;
					// On LTB sides, the distinct members along the segment are checked for
					// restraints between the first part's begin and the last part's end position
					// on the beam, against the current LTB length of that side. A true result
					// locks the cells.
					if (dir == BucklingDirection.LtbBottomSide)
					{
						List<IMember1D> checkedMembers = new List<IMember1D>();
						for (int r1 = par2; r1 < inxIn; r1++)
						{
							if (!checkedMembers.Contains(sl.Parts[r1].Member))
							{
								checkedMembers.Add(sl.Parts[r1].Member);
							}
						}
						locked = SystemLengthHelper.CheckLTBRestrainsInsideBucklingLength(contStorage, dir, checkedMembers, sl.Parts[par2].BeginPosOnBeam, sl.Parts[inxIn - 1].EndPosOnBeam, buc.Act_L0LTBBottomSide);
					
					}
					else if (dir == BucklingDirection.LtbUpperSide)
					{

						List<IMember1D> checkedMembers = new List<IMember1D>();
						for (int r1 = par2; r1 < inxIn; r1++)
						{
							if (!checkedMembers.Contains(sl.Parts[r1].Member))
							{
								checkedMembers.Add(sl.Parts[r1].Member);
							}
						}
						locked = SystemLengthHelper.CheckLTBRestrainsInsideBucklingLength(contStorage, dir, checkedMembers, sl.Parts[par2].BeginPosOnBeam, sl.Parts[inxIn - 1].EndPosOnBeam, buc.Act_L0LTBUpperSide);
					}
					
					double val1, val2, val3;
					val1 = 0.0;
					val2 = 0.0;
					val3 = 0.0;
					ValBuckling(dir, buc, out val1, out val2, out val3);			
					if (firstColumn)
					{
						// Cells carry par2 as their index, so edits refer to the segment's first
						// part.
						Border bc = BorderText(val1, par2, dir, 0, locked);
						grid.Children.Add(bc);
						Grid.SetColumn(bc, 1);
						Grid.SetRow(bc, row + 2);
						Grid.SetRowSpan(bc, par);
					}

					if (secondColumn)
					{
						Border bc = BorderText(val2, par2, dir, 1, locked);
						grid.Children.Add(bc);
						Grid.SetColumn(bc, 2);
						Grid.SetRow(bc, row + 2);
						Grid.SetRowSpan(bc, par);
					}

					if (thirdColumn)
					{
						Border bc = BorderText(val3, par2, dir, 2, locked);
						grid.Children.Add(bc);
						Grid.SetColumn(bc, 3);
						Grid.SetRow(bc, row + 2);
						Grid.SetRowSpan(bc, par);
					}
				}
			}

			// Combo rows go below all node rows. With n nodes, par1 ends at 2(n - 1), so par1 + 3
			// is row 2n + 1, the first free row; the second combo takes the next row. Both span
			// all four columns.
			if (exFirstComboBox)
			{
				RowDefinition roDef4 = new RowDefinition();
				roDef4.Height = new GridLength(40);
				grid.RowDefinitions.Add(roDef4);

				// Slot 1 edits the factor input type; the val argument is replaced inside
				// BorderComboBox.
				Border bdcb = BorderComboBox(0, 1, dir);			
				grid.Children.Add(bdcb);
				Grid.SetColumn(bdcb, 0);
				Grid.SetRow(bdcb, par1 + 3);
				Grid.SetColumnSpan(bdcb, 4);
			}

			if (exSecondComboBox)
			{
				RowDefinition roDef4 = new RowDefinition();
				roDef4.Height = new GridLength(40);
				grid.RowDefinitions.Add(roDef4);

				// Slot 2 edits the Mcr input type and is only requested for the LTB sides.
				Border bdcb = BorderComboBox(2, 2, dir);
				grid.Children.Add(bdcb);
				Grid.SetColumn(bdcb, 0);
				Grid.SetRow(bdcb, par1 + 4);
				Grid.SetColumnSpan(bdcb, 4);
			}

			return grid;
		}

		private void ValBuckling(BucklingDirection dir, IBucklingCoefficients buc, out double val1, out double val2, out double val3)
		{
			// Maps a direction to up to three coefficients in the column order of GetName; values
			// a direction does not use stay 0.
			val1 = 0.0;
			val2 = 0.0;
			val3 = 0.0;
			switch (dir)
			{
				case BucklingDirection.yy:
					val1 = buc.Kyy;
					val2 = buc.act_L0Y;
					break;
				case BucklingDirection.zz:
					val1 = buc.Kzz;
					val2 = buc.act_L0Z;
					break;
				case BucklingDirection.yz:
					val1 = buc.Kyz;
					val2 = buc.act_L0YZ;
					break;
				case BucklingDirection.LtbBeamsAndColumns:
					val1 = buc.Kz_ltb;
					val2 = buc.Kw;
					val3 = buc.Mcr;
					break;
				case BucklingDirection.LtbBottomSide:
					val1 = buc.KzzBottomSide;
					val2 = buc.KwBottomSide;
					val3 = buc.McrBottomSide;
					break;
				case BucklingDirection.LtbUpperSide:
					val1 = buc.KzzUpperSide;
					val2 = buc.KwUpperSide;
					val3 = buc.McrUpperSide;
					break;
				case BucklingDirection.defy:
					val1 = buc.DefYY;
					break;
				case BucklingDirection.defz:
					val1 = buc.DefZZ;
					break;
				default:
					break;
			}
		}

		private void GetName(BucklingDirection dir, out string name, out string col1, out string col2, out string col3, out string nameT, out string col1T, out string col2T, out string col3T)
		{
			// Header labels and tooltips for each direction. yz has no header tooltip, and
			// deflection grids have only a name.
			name = string.Empty;
			nameT = string.Empty;
			col1 = string.Empty;
			col2 = string.Empty;
			col3 = string.Empty;
			col1T = string.Empty; 
			col2T = string.Empty;
			col3T = string.Empty;
			switch (dir)
			{
				case BucklingDirection.yy:
					name = "yy";
					nameT = GALVENO.UI.StructModel.Libraries.Properties.Resources.yyT;
					col1 = "ky";
					col1T = GALVENO.UI.StructModel.Libraries.Properties.Resources.kyT;
					col2 = GALVENO.UI.StructModel.Libraries.Properties.Resources.Length;
					col2T = GALVENO.UI.StructModel.Libraries.Properties.Resources.LengthyT;
					break;
				case BucklingDirection.zz:
					name = "zz";
					nameT = GALVENO.UI.StructModel.Libraries.Properties.Resources.zzT;
					col1 = "kz";
					col1T = GALVENO.UI.StructModel.Libraries.Properties.Resources.kzT;
					col2 = GALVENO.UI.StructModel.Libraries.Properties.Resources.Length;
					col2T = GALVENO.UI.StructModel.Libraries.Properties.Resources.LengthzT;
					break;
				case BucklingDirection.yz:
					name = "yz";
					col1 = "kw";
					col1T = GALVENO.UI.StructModel.Libraries.Properties.Resources.kwT;
					col2 = GALVENO.UI.StructModel.Libraries.Properties.Resources.Length;
					col2T = GALVENO.UI.StructModel.Libraries.Properties.Resources.LengthyT;
					break;
				case BucklingDirection.LtbBeamsAndColumns:
					name = "ltb";
					nameT = GALVENO.UI.StructModel.Libraries.Properties.Resources.LtbBT;
					col1 = "kz";
					col1T = GALVENO.UI.StructModel.Libraries.Properties.Resources.kzT;
					col2 = "kw";
					col2T = GALVENO.UI.StructModel.Libraries.Properties.Resources.kwT;
					col3 = "Mcr";
					col3T = GALVENO.UI.StructModel.Libraries.Properties.Resources.McrT;
					break;
				case BucklingDirection.LtbBottomSide:
					name = GALVENO.UI.StructModel.Libraries.Properties.Resources.LtbB;
					nameT = GALVENO.UI.StructModel.Libraries.Properties.Resources.LtbBT;
					col1 = "kz";
					col1T = GALVENO.UI.StructModel.Libraries.Properties.Resources.kzT;
					col2 = "kw";
					col2T = GALVENO.UI.StructModel.Libraries.Properties.Resources.kwT;
					col3 = "Mcr";
					col3T = GALVENO.UI.StructModel.Libraries.Properties.Resources.McrT;
					break;
				case BucklingDirection.LtbUpperSide:
					name = GALVENO.UI.StructModel.Libraries.Properties.Resources.LtbU;
					nameT = GALVENO.UI.StructModel.Libraries.Properties.Resources.LtbUT;
					col1 = "kz";
					col1T = GALVENO.UI.StructModel.Libraries.Properties.Resources.kzT;
					col2 = "kw";
					col2T = GALVENO.UI.StructModel.Libraries.Properties.Resources.kwT;
					col3 = "Mcr";
					col3T = GALVENO.UI.StructModel.Libraries.Properties.Resources.McrT;
					break;
				case BucklingDirection.defy:
					name = GALVENO.UI.StructModel.Libraries.Properties.Resources.Defy;
					nameT = GALVENO.UI.StructModel.Libraries.Properties.Resources.DefyT;
					break;
				case BucklingDirection.defz:
					name = GALVENO.UI.StructModel.Libraries.Properties.Resources.Defz;
					nameT = GALVENO.UI.StructModel.Libraries.Properties.Resources.DefzT;
					break;
				default:
					break;
			}
		}

		private bool Check(INodalRestraining nodalRestraining, BucklingDirection DirectionAct)
		{
			// Reads the node restraint flag matching the direction. A direction without a case
			// counts as restrained, so in FillBorder every one of its nodes would end a segment.
			switch (DirectionAct)
			{
				case BucklingDirection.yy:
					return nodalRestraining.YY;
				case BucklingDirection.zz:
					return nodalRestraining.ZZ;
				case BucklingDirection.yz:
					return nodalRestraining.YZ;
				case BucklingDirection.LtbBeamsAndColumns:
					return nodalRestraining.Ltb;
				case BucklingDirection.LtbBottomSide:
					return nodalRestraining.LtbBottomSide;
				case BucklingDirection.LtbUpperSide:
					return nodalRestraining.LtbUpperSide;
				case BucklingDirection.defy:
					return nodalRestraining.DefYY;
				case BucklingDirection.defz:
					return nodalRestraining.DefZZ;
				case BucklingDirection.Mcr:
					return nodalRestraining.Mcr;
				default:
					return true;
			}
		}

		/// <summary>
		/// Calls when user clicks on the checkbox.
		/// </summary>
		/// <param name="sender">A CheckBox</param>
		/// <param name="e">A RoutedEventArgs</param>
		private void CheckBoxClicked(object sender, RoutedEventArgs e)
		{
			// A null checkbox state counts as set, which hides the separate zz and yz grids.
			sl.UseTheSameBucklingSystemForZZandYZasLTB = ((sender as CheckBox).IsChecked ?? true);
			(sender as CheckBox).IsEnabled = false;
			// The checkbox stays disabled while the grids are rebuilt and the notifications and
			// picture refresh run, and is enabled again afterwards.
			afterInit = false;
			BucklingControl.Content = null;
			BucklingControl.Content = FillStack();
			ModifyObject();
			FillPicture();
			afterInit = true;
			(sender as CheckBox).IsEnabled = true;
		}
	}
}
