/*
 * Code-behind for a weld editor that implements ICustomPGEditorControl. It toggles between display
 * text and an edit text box, and between grid and drop-down layouts at a width of 200. The
 * constructor builds automation id strings from a prefix and makes the control its own
 * DataContext. Losing focus runs HideEditor, which commits the text box and the material combo to
 * their bindings and reloads them, with an error dialog, when validation fails. The mouse wheel
 * runs the up and down button commands.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GALVENO.UI.Common.UserControls;
using Telerik.Windows.Controls;
using System.Windows.Controls.Primitives;
using PrideZa.ConnectionBasicTypes.AdvanceTypes;
using CI.Geometry2D;
using SyneLin.Connections.Data.PlateEditor;
using CI.Helpers;
using ConModeler.ConnectionPlugIn.Helpers;
using CI.Common.Grid;
using SyneLin.PropertyGrid.Editors;

namespace ConModeler.ConnectionPlugIn.View
{
    public partial class WeldDataControl_American : UserControl, ICustomPGEditorControl
    {
        #region Data members

        private string previousValue = string.Empty;
        #endregion

        #region Constructors
        /// <summary>
        /// The id strings are set before InitializeComponent and raise no change notification, so
        /// bindings see only the values present when DataContext is assigned below. Example: the
        /// prefix "W1_" gives "W1_PART_TbDisplayText".
        /// </summary>
        public WeldDataControl_American(string automationIdPrefix)
        {
            this.textViewEn = automationIdPrefix + "PART_TbDisplayText";
            this.textEditEn = automationIdPrefix + "PART_TbEditText";
            this.InitializeComponent();
            this.PART_TbEditText.Visibility = Visibility.Collapsed;
            this.PART_TbEditText.MouseWheel += OnMouseWheelHandler;
            // Makes bindings without an explicit source resolve against this control's own
            // properties.
            this.DataContext = this;

        }

        public string textViewEn { get; set; }
        public string textEditEn { get; set; }
        #endregion

        /// <summary>
        /// The same width-200 switch: wider moves the drop-down content into the grid, and narrower
        /// moves the grid's first child, which must exist, into the drop-down.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            if (sizeInfo.WidthChanged)
            {
                if (sizeInfo.NewSize.Width > 200)
                {
                    if (this.PART_DropDownContainer.DropDownContent != null)
                    {
                        object dropContent = this.PART_DropDownContainer.DropDownContent;
                        this.PART_DropDownContainer.DropDownContent = null;
                        this.PART_GridContainer.Children.Add(dropContent as UIElement);
                    }
                    this.PART_GridContainer.Visibility = Visibility.Visible;
                    this.PART_DropDownContainer.Visibility = Visibility.Collapsed;
                }
                else
                {
                    if (this.PART_DropDownContainer.DropDownContent == null)
                    {
                        object gridContent = this.PART_GridContainer.Children[0];
                        this.PART_GridContainer.Children.Clear();
                        this.PART_DropDownContainer.DropDownContent = gridContent;
                    }
                    this.PART_GridContainer.Visibility = Visibility.Collapsed;
                    this.PART_DropDownContainer.Visibility = Visibility.Visible;
                }
            }
        }
        private void OnMouseTextBlockDown(object sender, MouseButtonEventArgs e)
        {
            if (sender == this.PART_TbDisplayText || sender == this)
            {
                this.SetFocusToEditor();
                e.Handled = true;
            }
        }
        private void PART_wtButton1_OnGotFocus(object sender, RoutedEventArgs e)
        {
            if (this.PART_TbEditText.Visibility == Visibility.Collapsed)
            {
                this.SetFocusToEditor();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Hides the editor when it is visible or when focus has left the control. In the narrow
        /// layout it also closes the drop-down.
        /// </summary>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (!this.IsKeyboardFocusWithin || this.PART_TbEditText.Visibility == Visibility.Visible)
            {
                //hides the textbox and reverts to the original one
                this.HideEditor();
            }

            if (this.PART_DropDownContainer.Visibility == Visibility.Visible)
            {
                PART_DropDownContainer.IsOpen = false;
            }
        }
        /// <summary>
        /// A disabled text box sends focus to PART_FocusTrap. Otherwise the editor appears with all
        /// its text selected, so typing replaces it.
        /// </summary>
        private void SetFocusToEditor()
        {
            if (this.PART_TbEditText.IsEnabled)
            {
                this.PART_TbDisplayText.Visibility = Visibility.Collapsed;
                this.PART_TbEditText.Visibility = Visibility.Visible;
                this.PART_TbEditText.SelectAll();
                this.PART_TbEditText.Focus();
                this.previousValue = this.PART_TbEditText.Text;
            }
            else
            {
                PART_FocusTrap.Focus();
            }
        }

        /// <summary>
        /// Pushes the text and combo selection to their sources, then reads Validation.HasError. On
        /// error it reloads both controls with UpdateTarget and shows the bad-format message, or
        /// the imperial example when unit entry 2 is Imperial.
        /// </summary>
        protected virtual void HideEditor()
        {
            if (this.PART_TbEditText == null)
            {
                return;
            }

            BindingExpression be = this.PART_TbEditText.GetBindingExpression(TextBox.TextProperty);
            if (be != null)
            {
                be.UpdateSource();
            }

            BindingExpression be2 = this.PART_MaterialCmb.GetBindingExpression(ComboBox.SelectedItemProperty);
            if (be2 != null)
            {
                be2.UpdateSource();
            }

            bool hasError = (bool)this.PART_TbEditText.GetValue(Validation.HasErrorProperty);
            if (!hasError)
            {
                this.PART_TbDisplayText.Visibility = Visibility.Visible;

                this.previousValue = this.PART_TbEditText.Text;

                this.PART_TbEditText.Visibility = Visibility.Collapsed;
            }
            else
            {
                string a = string.Format(SyneLin.Controls.PropertyGrid.Properties.Resources.BadFormat, this.PART_TbEditText.Text);
                if (CI.Common.UnitConverters.UnitDataControler.Instance.UnitsData.Data[2].Format == CI.Common.UnitConverters.UnitFormat.Imperial)
                {
                    a = SyneLin.Controls.PropertyGrid.Properties.Resources.ImperialExample;
                }

                this.PART_TbDisplayText.Visibility = Visibility.Visible;
                this.previousValue = this.PART_TbEditText.Text;
                this.PART_TbEditText.Visibility = Visibility.Collapsed;

                if (be != null)
                {
                    be.UpdateTarget();
                }

                if (be2 != null)
                {
                    be2.UpdateTarget();
                }

                SyneLin.Controls.MessageDialog.Error(a);
            }
        }

        private void OnKeyDownHandler(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Acts only while the edit text box has keyboard focus. A positive Delta runs upBtn's
        /// command, and zero or negative runs downBtn's. The event is marked handled so that no
        /// parent scrolls.
        /// </summary>
        void OnMouseWheelHandler(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.FocusedElement == this.PART_TbEditText)
            {
                if (e.Delta > 0)
                {
                       if (this.upBtn.Command != null)
                    {
                        this.upBtn.Command.Execute(null);
                    }
                }
                else
                {
                       if (this.downBtn.Command != null)
                    {
                        this.downBtn.Command.Execute(null);
                    }
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Unlike WeldDataControl2.SetFocus, this neither opens the drop-down nor checks the
        /// material combo before showing the editor.
        /// </summary>
        public void SetFocus()
        {
            this.SetFocusToEditor();
        }

    }
}
