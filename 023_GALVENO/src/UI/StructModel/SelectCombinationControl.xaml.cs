/*
 * A WPF dialog that lets the user move result-class items between a list of available items and a
 * list of selected items, and pick a result-class type through three tiers of radio lists. A small
 * view model holding a result class follows it. The constructor binds both lists it is given to
 * the two list boxes, enables or disables the editing controls from the editable flag, and sets
 * the radio selections and visibility from the incoming type. Each move changes those same list
 * objects in place, then rebinds the boxes so they redraw. After the window closes, callers read
 * TypeResultsClass, ChangeContent and DialogResult.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GALVENO.StructModel.Loading;
using GALVENO.UI.Common.Controls;
using CI.Common;

namespace GALVENO.UI.StructModel
{
    /// <summary>
    /// Interaction logic for SelectCombinationControl.xaml  .
    /// </summary>
	public partial class SelectCombinationControl: Window
	{
		/// <summary>
		/// Items still available; an item moved into the selection is removed here, and it is
		/// appended again when it is removed from the selection.
		/// </summary>
		IList<ResultClassItem> allList;
		/// <summary>
		/// The selection list, changed in place, so whoever passed it in sees the result.
		/// </summary>
		IList<ResultClassItem> selList;
		/// <summary>
		/// Together with editable, this decides whether the radio handlers may rewrite
		/// typeResultsClass.
		/// </summary>
		bool fromRibbon;
		/// <summary>
		/// When false, every add, remove and double-click handler returns at once, and the radio
		/// groups stay disabled.
		/// </summary>
		bool editable;
		/// <summary>
		/// Starts as the caller's value and is rewritten only by the three radio handlers; exposed
		/// through TypeResultsClass.
		/// </summary>
		GALVENO.StructModel.Loading.TypeResultsClass typeResultsClass;

		public SelectCombinationControl(string Name, string Description,
			IList<ResultClassItem> allList,
			IList<ResultClassItem> selList, GALVENO.StructModel.Loading.TypeResultsClass typeResultsClass, bool fromRibbon, bool editable)
		{
			InitializeComponent();

			ChangeContent = false;
			this.fromRibbon = fromRibbon;
			this.editable = editable;

			// The radio groups can be used only when the dialog is both opened from the ribbon and
			// editable, which is the same test each SelectionChanged handler makes.
			if (!fromRibbon || !editable)
			{
				EnableRadio1(false);
				EnableRadio2(false);
				EnableRadio3(false);
			}

			Add.IsEnabled = editable;
			AddAll.IsEnabled = editable;
			AddULS.IsEnabled = editable;
			AddSLS.IsEnabled = editable;
			Remove.IsEnabled = editable;
			RemoveAll.IsEnabled = editable;

			this.typeResultsClass = typeResultsClass;

			// XAML bindings resolve against this window's own properties.
			DataContext = this;

			// Uses the new Name property below, so this fills the name text box rather than
			// setting FrameworkElement.Name.
			this.Name = Name;
			this.Description = Description;

			this.selList = selList;
			this.allList = allList;

			listAll.ItemsSource = allList;
			listSel.ItemsSource = selList;

			// Maps the type onto three tiers. The top tier uses 0 for ULS and 1 for SLS. The SLS
			// tier uses 0 for characteristic, 1 for quasi-permanent and 2 for fatigue. The ULS
			// tier uses 0 for the continuous per-item type, 1 for upper and 2 for lower. The tier
			// not in use gets -1 and is collapsed. For example, SLSQuasiPermanent gives top 1, SLS
			// 1, ULS -1, with only the SLS tier shown. A type not listed here keeps the selections
			// and visibility set in XAML.
			switch (typeResultsClass)
			{
				case GALVENO.StructModel.Loading.TypeResultsClass.OneForeachItem:
					{
						selULSSLSRadio.SelectedIndex = 0;
						selSLSRadio.SelectedIndex = -1;
						selULSRadio.SelectedIndex = 0;
						VisibilityRadio2(false);
						VisibilityRadio3(true);
					}
					break;
				case GALVENO.StructModel.Loading.TypeResultsClass.OneForeachItemCont:
					{
						selULSSLSRadio.SelectedIndex = 0;
						selSLSRadio.SelectedIndex = -1;
						selULSRadio.SelectedIndex = 0;
						VisibilityRadio2(false);
						VisibilityRadio3(true);
					}
					break;
				case GALVENO.StructModel.Loading.TypeResultsClass.ULSNonContUpper:
					{
						selULSSLSRadio.SelectedIndex = 0;
						selSLSRadio.SelectedIndex = -1;
						selULSRadio.SelectedIndex = 1;
						VisibilityRadio2(false);
						VisibilityRadio3(true);
					}
					break;
				case GALVENO.StructModel.Loading.TypeResultsClass.ULSNonContLower:
					{
						selULSSLSRadio.SelectedIndex = 0;
						selSLSRadio.SelectedIndex = -1;
						selULSRadio.SelectedIndex = 2;
						VisibilityRadio2(false);
						VisibilityRadio3(true);
					}
					break;
				// Plain SLS and SLSCharacteristic produce the same selection, SLS index 0.
				case GALVENO.StructModel.Loading.TypeResultsClass.SLS:
				case GALVENO.StructModel.Loading.TypeResultsClass.SLSCharacteristic:
					{
						selULSSLSRadio.SelectedIndex = 1;
						selSLSRadio.SelectedIndex = 0;
						selULSRadio.SelectedIndex = -1;
						VisibilityRadio2(true);
						VisibilityRadio3(false);
					}
					break;
				case GALVENO.StructModel.Loading.TypeResultsClass.SLSQuasiPermanent:
					{
						selULSSLSRadio.SelectedIndex = 1;
						selSLSRadio.SelectedIndex = 1;
						selULSRadio.SelectedIndex = -1;
						VisibilityRadio2(true);
						VisibilityRadio3(false);
					}
					break;
				case GALVENO.StructModel.Loading.TypeResultsClass.SLSFatique:
					{
						selULSSLSRadio.SelectedIndex = 1;
						selSLSRadio.SelectedIndex = 2;
						selULSRadio.SelectedIndex = -1;
						VisibilityRadio2(true);
						VisibilityRadio3(false);
					}
					break;
			}
		}

		/// <summary>
		/// Each Enable helper switches a tier's grid and its radio list together.
		/// </summary>
		void EnableRadio1(bool p)
		{
			selULSSLSGrid.IsEnabled = p;
			selULSSLSRadio.IsEnabled = p;
		}
		void EnableRadio2(bool p)
		{
			selSLSGrid.IsEnabled = p;
			selSLSRadio.IsEnabled = p;
		}

		void EnableRadio3(bool p)
		{
			selULSGrid.IsEnabled = p;
			selULSRadio.IsEnabled = p;
		}

		/// <summary>
		/// Collapsed rather than Hidden, so a hidden tier takes no layout space.
		/// </summary>
		void VisibilityRadio2(bool p)
		{
			selSLSGrid.Visibility = p ? Visibility.Visible : Visibility.Collapsed;
			selSLSRadio.Visibility = p ? Visibility.Visible : Visibility.Collapsed;
		}
		void VisibilityRadio3(bool p)
		{
			selULSGrid.Visibility = p ? Visibility.Visible : Visibility.Collapsed;
			selULSRadio.Visibility = p ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		/// Choosing a family in the top tier resets the type to that family's default:
		/// OneForeachItem for ULS, SLS for SLS. It clears the other tier's selection and enables
		/// and shows only the chosen tier.
		/// </summary>
		void selULSSLSGrid_SelectionChanged(object sender, SelectionChangedEventArgs args)
		{
			if (!fromRibbon || !editable)
				return;
			// The sender must be a RadioButtonList, and only indexes 0 and 1 change anything.
			int switchRes = (sender as RadioButtonList).SelectedIndex;
			switch (switchRes)
			{
				case 0:
					typeResultsClass = GALVENO.StructModel.Loading.TypeResultsClass.OneForeachItem;
					selSLSRadio.SelectedIndex = -1;
					selULSRadio.SelectedIndex = 0;
					EnableRadio2(false);
					EnableRadio3(true);
					VisibilityRadio2(false);
					VisibilityRadio3(true);
					break;
				case 1:
					typeResultsClass = GALVENO.StructModel.Loading.TypeResultsClass.SLS;
					selSLSRadio.SelectedIndex = 0;
					selULSRadio.SelectedIndex = -1;
					EnableRadio2(true);
					EnableRadio3(false);
					VisibilityRadio2(true);
					VisibilityRadio3(false);
					break;
			}
		}

		/// <summary>
		/// Read by the caller once the dialog has closed to learn the chosen type.
		/// </summary>
		public GALVENO.StructModel.Loading.TypeResultsClass TypeResultsClass
		{
			get { return typeResultsClass; }
		}


		/// <summary>
		/// Maps the SLS tier index to a type; any other index, such as -1 after being cleared,
		/// leaves the type unchanged.
		/// </summary>
		void selSLSGrid_SelectionChanged(object sender, SelectionChangedEventArgs args)
		{
			if (!fromRibbon || !editable)
				return;
			int switchRes = (sender as RadioButtonList).SelectedIndex;
			switch (switchRes)
			{
				case 0:
					typeResultsClass = GALVENO.StructModel.Loading.TypeResultsClass.SLSCharacteristic;
					break;
				case 1:
					typeResultsClass = GALVENO.StructModel.Loading.TypeResultsClass.SLSQuasiPermanent;
					break;
				case 2:
					typeResultsClass = GALVENO.StructModel.Loading.TypeResultsClass.SLSFatique;
					break;
			}
		}

		/// <summary>
		/// Maps the ULS tier index the same way; index -1 leaves the type unchanged.
		/// </summary>
		void selULSGrid_SelectionChanged(object sender, SelectionChangedEventArgs args)
		{
			if (!fromRibbon || !editable)
				return;
			int switchRes = (sender as RadioButtonList).SelectedIndex;
			switch (switchRes)
			{
				case 0:
					typeResultsClass = GALVENO.StructModel.Loading.TypeResultsClass.OneForeachItemCont;
					break;
				case 1:
					typeResultsClass = GALVENO.StructModel.Loading.TypeResultsClass.ULSNonContUpper;
					break;
				case 2:
					typeResultsClass = GALVENO.StructModel.Loading.TypeResultsClass.ULSNonContLower;
					break;

			}

		}

		/// <summary>
		/// Hides Window.Name; its value is whatever the name text box shows, and the private setter
		/// leaves writing to the constructor.
		/// </summary>
		public new string Name
		{
			get
			{
				return this.name.Text;
			}
			private set
			{
				this.name.Text = value;
			}
		}
		public string Description
		{
			get
			{
				return this.descript.Text;
			}
			set
			{
				this.descript.Text = value;
			}
		}

		/// <summary>
		/// Moves every highlighted item from the available list into the selection. Items are
		/// gathered in remList first so allList is changed only after SelectedItems has been fully
		/// read.
		/// </summary>
		void listAll_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (!editable)
				return;
			System.Windows.Controls.ListBox myItems = sender as System.Windows.Controls.ListBox;
			if (sender != null)
			{
				List<ResultClassItem> remList = new List<ResultClassItem>();
				foreach (object ob in myItems.SelectedItems)
				{
					ResultClassItem obI = ob as ResultClassItem;
					if (obI != null)
					{
						AddValue(CoefftextBox.Text, obI);
						remList.Add(obI);
					}
				}
				foreach (ResultClassItem ob in remList)
				{
					allList.Remove(ob);
				}
				ChangeContent = true;
				RefreshList();
			}
		}

		/// <summary>
		/// Moves highlighted selected items back. They are appended to the end of allList, so their
		/// earlier position there is not restored.
		/// </summary>
		void listSel_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (!editable)
				return;
			System.Windows.Controls.ListBox myItems = sender as System.Windows.Controls.ListBox;
			if (sender != null)
			{
				List<ResultClassItem> remList = new List<ResultClassItem>();
				foreach (object ob in myItems.SelectedItems)
				{
					ResultClassItem obI = ob as ResultClassItem;
					if (obI != null)
					{
						selList.Remove(obI);
						remList.Add(obI);
					}
				}
				foreach (ResultClassItem ob in remList)
				{
					allList.Add(ob);
				}
				ChangeContent = true;
				RefreshList();
			}
		}

		/// <summary>
		/// Scans all items of the available list, not just the highlighted ones, and moves those
		/// whose combination type is ULS and whose evaluation is superposition of results.
		/// </summary>
		void Add_ClickULS(object sender, RoutedEventArgs e)
		{
			if (!editable)
				return;
			if (sender != null)
			{
				List<ResultClassItem> remList = new List<ResultClassItem>();

				foreach (object ob in listAll.Items)
				{
					ResultClassItem obI = ob as ResultClassItem;
					if (obI != null)
					{
						if (obI.TypeOfCombi == TypeOfCombi.ULS &&
							obI.TypeClassEvaluation == TypeClassEvaluation.SuperpositionOfResults)
						{
							AddValue(CoefftextBox.Text, obI);
							remList.Add(obI);
						}
					}
				}
				foreach (ResultClassItem ob in remList)
				{
					allList.Remove(ob);
				}
				RefreshList();
			}
		}

		/// <summary>
		/// Same scan as the ULS button, matching SLS combinations evaluated by superposition of
		/// results.
		/// </summary>
		void Add_ClickSLS(object sender, RoutedEventArgs e)
		{
			if (!editable)
				return;
			if (sender != null)
			{
				List<ResultClassItem> remList = new List<ResultClassItem>();

				foreach (object ob in listAll.Items)
				{
					ResultClassItem obI = ob as ResultClassItem;
					if (obI != null)
					{
						if (obI.TypeOfCombi == TypeOfCombi.SLS &&
							obI.TypeClassEvaluation == TypeClassEvaluation.SuperpositionOfResults)
						{
							AddValue(CoefftextBox.Text, obI);
							remList.Add(obI);
						}
					}
				}
				foreach (ResultClassItem ob in remList)
				{
					allList.Remove(ob);
				}
				RefreshList();
			}

		}
		/// <summary>
		/// Moves only the highlighted items of the available list.
		/// </summary>
		void Add_Click(object sender, RoutedEventArgs e)
		{
			if (!editable)
				return;
			if (sender != null)
			{
				List<ResultClassItem> remList = new List<ResultClassItem>();
				foreach (object ob in listAll.SelectedItems)
				{
					ResultClassItem obI = ob as ResultClassItem;
					if (obI != null)
					{
						AddValue(CoefftextBox.Text, obI);
						remList.Add(obI);
					}
				}
				foreach (ResultClassItem ob in remList)
				{
					allList.Remove(ob);
				}
				RefreshList();
			}
		}
		/// <summary>
		/// Moves every ResultClassItem in the available list, leaving allList empty of them.
		/// </summary>
		void AddAll_Click(object sender, RoutedEventArgs e)
		{
			if (!editable)
				return;
			if (sender != null)
			{
				List<ResultClassItem> remList = new List<ResultClassItem>();

				foreach (object ob in listAll.Items)
				{
					ResultClassItem obI = ob as ResultClassItem;
					if (obI != null)
					{
						AddValue(CoefftextBox.Text, obI);
						remList.Add(obI);
					}
				}
				foreach (ResultClassItem ob in remList)
				{
					allList.Remove(ob);
				}

				RefreshList();
			}
		}

		/// <summary>
		/// Adds the item only if it is not already selected, so duplicates are skipped and
		/// ChangeContent is set only by a real addition; the callers remove the item from allList
		/// either way.
		/// </summary>
		void AddValue(string text, ResultClassItem obI)
		{
			{
				try
				{
					if (!selList.Contains(obI))
					{
						selList.Add(obI);
						ChangeContent = true;
					}
				}
				catch (System.FormatException)
				{
				}
				catch (System.OverflowException)
				{
				}
			}

		}
		void Remove_Click(object sender, RoutedEventArgs e)
		{
			if (!editable)
				return;
			if (sender != null)
			{
				List<ResultClassItem> remList = new List<ResultClassItem>();

				foreach (object ob in listSel.SelectedItems)
				{
					ResultClassItem obI = ob as ResultClassItem;
					if (obI != null)
					{
						selList.Remove(obI);
						remList.Add(obI);
					}
				}
				foreach (ResultClassItem ob in remList)
				{
					allList.Add(ob);
				}
				RefreshList();
				ChangeContent = true;
			}
		}
		/// <summary>
		/// Clearing and resetting ItemsSource makes both boxes read the lists again after they were
		/// changed in place.
		/// </summary>
		void RefreshList()
		{
			listAll.ItemsSource = null;
			listAll.ItemsSource = allList;
			listSel.ItemsSource = null;
			listSel.ItemsSource = selList;
		}
		/// <summary>
		/// Copies every selected item back before clearing the selection. ChangeContent is set only
		/// if something was selected, and the rebinding repeats RefreshList.
		/// </summary>
		void RemoveAll_Click(object sender, RoutedEventArgs e)
		{
			if (!editable)
				return;
			foreach (ResultClassItem obI in selList)
			{
				allList.Add(obI);
			}
			if (selList.Count > 0)
				ChangeContent = true;
			selList.Clear();
			listAll.ItemsSource = null;
			listAll.ItemsSource = allList;
			listSel.ItemsSource = null;
			listSel.ItemsSource = selList;
		}

		/// <summary>
		/// Width 980 and height 540 in WPF device-independent units.
		/// </summary>
		public Size DefaultSize
		{
			get
			{
				return new Size(980, 540);
			}
		}

		/// <summary>
		/// Setting DialogResult closes a window shown with ShowDialog and returns that value to the
		/// caller.
		/// </summary>
		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		/// <summary>
		/// Set to true by the moves that change the lists, so the caller can tell whether the
		/// selection was edited.
		/// </summary>
		public bool ChangeContent { get; set; }
	}

	/// <summary>
	/// Holds a result class given at construction, which the ResultsClass property can replace, and
	/// an SLS result type set from outside.
	/// </summary>
	public class SelectCombinationVM : NotifyPropertyChangedImpl
	{
		IResultClass resultClass;

		public SelectCombinationVM(IResultClass resultClass)
		{
			this.resultClass = resultClass;
		}

		public TypeResultsClass TypeResultsClassSLS { get; set; }

		public IResultClass ResultsClass
		{
			get
			{
				return this.resultClass;
			}
			set
			{
				resultClass = value;
			}
		}
	}
}
