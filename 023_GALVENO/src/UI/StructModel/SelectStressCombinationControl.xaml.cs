/*
 * Runs a modal dialog in which the user moves result-class items between an all list and a
 * selected list and picks the result class they are evaluated for. The constructor binds the two
 * ListBoxes directly to the lists the caller passes in, so every move edits those lists in place
 * and then re-points the ListBoxes so they show the new contents. The editable flag gates every
 * move, while the radio-list handlers also need fromRibbon, and their choice is read back through
 * TypeResultsClass. ChangeContent records that a move happened, and the OK and Cancel buttons
 * report the outcome through DialogResult.
 */
using GALVENO.StructModel.Loading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls;
using GALVENO.UI.Common.Result;

namespace GALVENO.UI.StructModel
{
    /// <summary>
    /// Interaction logic for SelectStressCombinationControl.xaml
    /// </summary>
    public partial class SelectStressCombinationControl : Window
    {
        // All combination list
        IList<ResultClassItem> allList;
        // Selected combination list
        IList<ResultClassItem> selList;
        /// <summary>
        /// Together with editable, decides whether the radio-list handlers may change
        /// typeResultsClass; both must be true.
        /// </summary>
        bool fromRibbon;
        /// <summary>
        /// When false, every move handler returns at once and the four move buttons are disabled,
        /// so both lists stay as they were passed in.
        /// </summary>
        bool editable;
        /// <summary>
        /// Result class the dialog starts with; the radio handlers overwrite it and the
        /// TypeResultsClass property returns it.
        /// </summary>
        TypeResultsClass typeResultsClass;
        /// <summary>
        /// allList and selList are kept by reference, so the caller sees every move in its own
        /// lists whichever way the dialog is closed.
        /// </summary>
        public SelectStressCombinationControl(String Name, String Description, IList<ResultClassItem> allList, IList<ResultClassItem> selList, TypeResultsClass typeResultsClass, bool fromRibbon, bool editable)
        {
            InitializeComponent();
            // Starts false so that only a move made in this dialog marks the content as changed.
            this.ChangeContent = false;
            this.fromRibbon = fromRibbon;
            this.editable = editable;
            // When either fromRibbon or editable is false, false is passed to EnableRadio1,
            // EnableRadio2 and EnableRadio3, and the selection handlers below return early in the
            // same case.
            if (fromRibbon == false || editable == false)
            {
                this.EnableRadio1(false);
                this.EnableRadio2(false);
                this.EnableRadio3(false);
            };
            // Buttons disabled if not editable - No possibility of change modified data
            this.Add.IsEnabled = editable;
            this.AddAll.IsEnabled = editable;
            this.Remove.IsEnabled = editable;
            this.RemoveAll.IsEnabled = editable;
            this.typeResultsClass = typeResultsClass;
            // Makes the dialog itself the source for any bindings declared in its XAML.
            this.DataContext = this;
            this.Name = Name;
            this.selList = selList;
            this.allList = allList;

            // This is the data we have to bind to our ListView, 
            // everything else is done in the XAML.
            listAll.ItemsSource = allList;
            listSel.ItemsSource = selList;
            // ULS and the three values selULSGrid_SelectionChanged assigns pass false to
            // VisibilityRadio2 and true to VisibilityRadio3; SLS and the three values
            // selSLSGrid_SelectionChanged assigns pass the reverse; any other value calls neither
            // method.
            switch (typeResultsClass)
            {
                case TypeResultsClass.ULS:
                    VisibilityRadio2(false);
                    VisibilityRadio3(true);
                    break;
                case TypeResultsClass.ULS_BASIC:
                    VisibilityRadio2(false);
                    VisibilityRadio3(true);
                    break;
                case TypeResultsClass.SLS_CHARACTERISTIC:
                    VisibilityRadio2(false);
                    VisibilityRadio3(true);
                    break;
                case TypeResultsClass.SLS_FREQUENT:
                    VisibilityRadio2(false);
                    VisibilityRadio3(true);
                    break;
                case TypeResultsClass.SLS_PRACTICALLY_PERMANENT:
                case TypeResultsClass.SLS:
                    VisibilityRadio2(true);
                    VisibilityRadio3(false);
                    break;
                case TypeResultsClass.SLS_QUAS_PER:
                    VisibilityRadio2(true);
                    VisibilityRadio3(false);
                    break;
                case TypeResultsClass.SLS_RARE:
                    VisibilityRadio2(true);
                    VisibilityRadio3(false);
                    break;
                default:
                    break;
            }
        }

        private void EnableRadio1(Boolean p)
        {
        }
        private void EnableRadio2(Boolean p)
        {
        }
        private void EnableRadio3(Boolean p)
        {
        }

        private void VisibilityRadio2(Boolean p)
        {
        }
        private void VisibilityRadio3(Boolean p)
        {
        }

        /// <summary>
        /// Top-level choice: index 0 stores ULS and index 1 stores SLS, passing the same true/false
        /// pattern to the Enable and Visibility methods as the constructor's switch; any other
        /// index, such as -1 with nothing selected, leaves typeResultsClass unchanged. Picking SLS
        /// stores plain SLS until selSLSGrid_SelectionChanged refines it.
        /// </summary>
        private void selULSSLSGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
        {
            // This handler checks both fromRibbon and editable.
            if (this.fromRibbon == false || this.editable == false)
                return;

            RadioButtonList radioListULSSLS = sender as RadioButtonList;
            switch (radioListULSSLS.SelectedIndex)
            {
                case 0: // ULS
                    this.typeResultsClass = TypeResultsClass.ULS;
                    this.EnableRadio2(false);
                    this.EnableRadio3(true);
                    this.VisibilityRadio2(false);
                    this.VisibilityRadio3(true);
                    break;
                case 1: // SLS
                    this.typeResultsClass = TypeResultsClass.SLS;
                    this.EnableRadio2(true);
                    this.EnableRadio3(false);
                    this.VisibilityRadio2(true);
                    this.VisibilityRadio3(false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the constructor's value unless a radio handler replaced it, which only happens
        /// while fromRibbon and editable are both true.
        /// </summary>
        public TypeResultsClass TypeResultsClass
        {
            get { return this.typeResultsClass; }
        }

        /// <summary>
        /// Refines the class on the SLS side: indexes 0, 1 and 2 map to SLS_PRACTICALLY_PERMANENT,
        /// SLS_QUAS_PER and SLS_RARE; any other index leaves the value unchanged.
        /// </summary>
        private void selSLSGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
        {
            if (this.fromRibbon == false || this.editable == false)
                return;

            RadioButtonList radioListSLS = sender as RadioButtonList;
            switch (radioListSLS.SelectedIndex)
            {
                case 0: // Permanent
                    this.typeResultsClass = TypeResultsClass.SLS_PRACTICALLY_PERMANENT;
                    break;
                case 1: // Quasipermanent
                    this.typeResultsClass = TypeResultsClass.SLS_QUAS_PER;
                    break;
                case 2: // Rare
                    this.typeResultsClass = TypeResultsClass.SLS_RARE;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Refines the class on the ULS side: indexes 0, 1 and 2 map to ULS_BASIC,
        /// SLS_CHARACTERISTIC and SLS_FREQUENT; any other index leaves the value unchanged.
        /// </summary>
        private void selULSGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
        {
            if (this.fromRibbon == false || this.editable == false)
                return;

            RadioButtonList radioListULS = sender as RadioButtonList;
            switch (radioListULS.SelectedIndex)
            {
                case 0: // ULS
                    this.typeResultsClass = TypeResultsClass.ULS_BASIC;
                    break;
                case 1: // Characteristic 
                    this.typeResultsClass = TypeResultsClass.SLS_CHARACTERISTIC;
                    break;
                case 2: // Frequent
                    this.typeResultsClass = TypeResultsClass.SLS_FREQUENT;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Double-clicking the all list moves its currently selected items into selList the same
        /// way Add_Click does, and sets ChangeContent even when nothing was moved.
        /// </summary>
        private void listAll_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.editable == false)
                return;

            ListBox selectedItems = sender as ListBox;
            if (sender != null)
            {
                // Items are collected first and removed from allList only after the loop, so the
                // selection being enumerated, which mirrors allList, is not altered while the loop
                // runs.
                List<ResultClassItem> l = new List<ResultClassItem>();
                foreach (Object o in selectedItems.SelectedItems) {
                    ResultClassItem sO = o as ResultClassItem;
                    if (sO != null)
                    {
                        AddValue(this.CoefftextBox.Text, sO);
                        l.Add(sO);
                    }
                };
                foreach (ResultClassItem sO1 in l)
                    {
                        this.allList.Remove(sO1);
                    }
                ChangeContent = true;
                RefreshList();
            }
        }
        /// <summary>
        /// Reverse of listAll_MouseDoubleClick: selected items are removed from selList inside the
        /// loop and appended to the end of allList after it, so a returned item ends up last rather
        /// than at its former position.
        /// </summary>
        private void listSel_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.editable == false)
                return;

            ListBox f = sender as ListBox;
            if (sender != null)
            {
                List<ResultClassItem> l = new List<ResultClassItem>();
                foreach (Object o in f.SelectedItems)
                {
                    ResultClassItem sO = o as ResultClassItem;
                    if (sO != null)
                    {
                        this.selList.Remove(sO);
                        l.Add(sO);
                    }
                };
                foreach (ResultClassItem sO1 in l)
                {
                    this.allList.Add(sO1);
                }
                ChangeContent = true;
                RefreshList();
            }
        }

        /// <summary>
        /// Ignores the selection and moves every item shown in the all list whose TypeOfCombi is
        /// GENERAL and whose TypeClassEvaluation is STR_MAX_PRI_STR; for example, a GENERAL item
        /// with another evaluation stays where it is.
        /// </summary>
        private void Add_ClickULS(object sender, RoutedEventArgs e)
        {
            if (this.editable == false)
                return;

            if (sender != null)
            {
                List<ResultClassItem> l = new List<ResultClassItem>();
                foreach (Object o in this.listAll.Items)
                {
                    ResultClassItem sO = o as ResultClassItem;
                    if (sO == null)
                        continue;
                    if (sO.TypeOfCombi != TypeOfCombi.GENERAL)
                        continue;
                    if (sO.TypeClassEvaluation != TypeClassEvaluation.STR_MAX_PRI_STR)
                        continue;
                    {
                        AddValue(this.CoefftextBox.Text, sO);
                        l.Add(sO);
                    }
                };
                foreach (ResultClassItem sO1 in l)
                {
                    this.allList.Remove(sO1);
                }
                RefreshList();
            }
        }

        /// <summary>
        /// Same as Add_ClickULS, but takes items whose TypeOfCombi is ACCIDENTAL, again only those
        /// with TypeClassEvaluation STR_MAX_PRI_STR.
        /// </summary>
        private void Add_ClickSLS(object sender, RoutedEventArgs e)
        {
            if (this.editable == false)
                return;

            if (sender != null)
            {
                List<ResultClassItem> l = new List<ResultClassItem>();
                foreach (Object o in this.listAll.Items)
                {
                    ResultClassItem sO = o as ResultClassItem;
                    if (sO == null)
                        continue;
                    if (sO.TypeOfCombi != TypeOfCombi.ACCIDENTAL)
                        continue;
                    if (sO.TypeClassEvaluation != TypeClassEvaluation.STR_MAX_PRI_STR)
                        continue;
                    {
                        AddValue(this.CoefftextBox.Text, sO);
                        l.Add(sO);
                    }
                };
                foreach (ResultClassItem sO1 in l)
                {
                    this.allList.Remove(sO1);
                }
                RefreshList();
            }
        }

        // Moves selected Combinations from left list to right list
        private void Add_Click(object sender, RoutedEventArgs e)
        {
            if (this.editable == false)
                return;

            if (sender != null)
                {
                List<ResultClassItem> l = new List<ResultClassItem>();
                foreach (Object o in this.listAll.SelectedItems)
                {
                    ResultClassItem sO = o as ResultClassItem;
                    if (sO != null)
                    {
                        AddValue(this.CoefftextBox.Text, sO);
                        l.Add(sO);
                    }
                };
                // Removal waits until after the loop for the same reason as in
                // listAll_MouseDoubleClick.
                foreach (ResultClassItem sO in l)
                {
                    this.allList.Remove(sO);
                }
                RefreshList();
            }
        }
        /// <summary>
        /// Moves all Combinations from left list to right list
        /// </summary>
        private void AddAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.editable == false)
                return;

            if (sender != null)
            {
                List<ResultClassItem> l = new List<ResultClassItem>();
                // Walks listAll.Items, the displayed items rather than the selection, so every
                // item shown is moved.
                foreach (Object o in this.listAll.Items)
                {
                    ResultClassItem sO = o as ResultClassItem;
                    if (sO != null)
                    {
                        AddValue(this.CoefftextBox.Text, sO);
                        l.Add(sO);
                    }
                };
                foreach (ResultClassItem sO in l)
                {
                    this.allList.Remove(sO);
                }
                RefreshList();
            }

        }
        /// <summary>
        /// Adds obI to selList only if it is not already there, which keeps selList free of
        /// duplicates, and only then sets ChangeContent; the callers remove obI from allList either
        /// way, so an item that is already selected simply leaves the all list.
        /// </summary>
        private void AddValue(String text, ResultClassItem obI)
        {
            try
            {
                if (!this.selList.Contains(obI))
                {
                    this.selList.Add(obI);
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

        /// <summary>
        /// Moves selected Combinations from right list to left list
        /// </summary>
        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            if (this.editable == false)
                return;

            if (sender != null)
            {
                // Items go back to the end of allList, not to their former position, and
                // ChangeContent is set even when no item was selected.
                List<ResultClassItem> l = new List<ResultClassItem>();
                foreach(Object o in this.listSel.SelectedItems){
                    ResultClassItem sO = o as ResultClassItem;
                    if (sO != null)
                    {
                        this.selList.Remove(sO);
                        l.Add(sO);
                    }
                };
                foreach (ResultClassItem sO in l)
                {
                    this.allList.Add(sO);
                }
                RefreshList();
                ChangeContent = true;
            }
        }
        /// <summary>
        /// Refreshes ListBoxes with data
        /// </summary>
        private void RefreshList()
        {
            // Refresh List
            listAll.ItemsSource = null;
            // Assigning each list again right after clearing ItemsSource makes the ListBox rebuild
            // its items from that list, which is how the in-place edits above become visible.
            listAll.ItemsSource = allList;
            listSel.ItemsSource = null;
            listSel.ItemsSource = selList;
        }

        private void RemoveAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.editable == false)
                return;

            // Appends every selected item to allList in selList order and then clears selList; no
            // copy is needed because selList is only read inside the loop, and the refresh below
            // repeats what RefreshList does.
            foreach (ResultClassItem rci in this.selList)
            {
                this.allList.Add(rci);
            }
            this.selList.Clear();
            ChangeContent = true;
            // Refresh
            listAll.ItemsSource = null;
            listAll.ItemsSource = allList;
            listSel.ItemsSource = null;
            listSel.ItemsSource = selList;
        }

        /// <summary>
        /// Fixed width and height for the dialog, built as a new Size on each read and independent
        /// of the window's current size.
        /// </summary>
        public Size DefaultSize
        { get { return new Size(980, 540); } }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog and becomes its return
            // value; moves already made to the lists remain either way.
            this.DialogResult = false;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Becomes true once a move has happened in this dialog, so a caller can check it after
        /// ShowDialog returns.
        /// </summary>
        public bool ChangeContent { get; set; }
    }
}
