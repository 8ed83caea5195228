/*
 * Code-behind for a weld editor control that switches between a read-only text block and an
 * editable text box, and between a wide grid layout and a narrow drop-down layout. A click on the
 * display text, or focus on the first button, shows the editor through SetFocusToEditor. Losing
 * focus calls HideEditor, which pushes the text box and material combo values to their sources,
 * and reloads them and shows an error when validation fails. The mouse wheel over the focused
 * editor runs the up and down button commands. Eleven string dependency properties, each with a
 * CLR wrapper, round out the control.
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
using GALVENO.UI.PermissionHelper;
using CI.Helpers;
using ConModeler.ConnectionPlugIn.Helpers;
using CI.Common.Grid;

namespace ConModeler.ConnectionPlugIn.View
{
    /// <summary>
    /// Interaction logic for WeldDataControl2.xaml
    /// </summary>
    public partial class WeldDataControl2 : UserControl
    {
        #region Data members
        private string previousValue = string.Empty;
        private string nameId = string.Empty;

        /// <summary>
        /// Registered without metadata, so the default is null and no change callback runs. The
        /// same holds for each property below.
        /// </summary>
        public static readonly DependencyProperty NameIdProperty = DependencyProperty.Register(
                                "NameId",
                                typeof(string),
                                typeof(WeldDataControl2));

        public static readonly DependencyProperty WeldLeftProperty = DependencyProperty.Register(
                                "WeldLeft",
                                typeof(string),
                                typeof(WeldDataControl2));

        public static readonly DependencyProperty WeldRightProperty = DependencyProperty.Register(
                                "WeldRight",
                                typeof(string),
                                typeof(WeldDataControl2));

        public static readonly DependencyProperty WeldBothProperty = DependencyProperty.Register(
                                "WeldBoth",
                                typeof(string),
                                typeof(WeldDataControl2));

        public static readonly DependencyProperty WeldProperty = DependencyProperty.Register(
                                "Weld",
                                typeof(string),
                                typeof(WeldDataControl2));

        public static readonly DependencyProperty NotWeldProperty = DependencyProperty.Register(
                                "NotWeld",
                                typeof(string),
                                typeof(WeldDataControl2));

        public static readonly DependencyProperty BtnUpProperty = DependencyProperty.Register(
                                 "BtnUp",
                                 typeof(string),
                                 typeof(WeldDataControl2));

        public static readonly DependencyProperty BtnDownProperty = DependencyProperty.Register(
                                "BtnDown",
                                typeof(string),
                                typeof(WeldDataControl2));

        public static readonly DependencyProperty TextViewProperty = DependencyProperty.Register(
                                 "TextView",
                                 typeof(string),
                                 typeof(WeldDataControl2));

        public static readonly DependencyProperty TextEditProperty = DependencyProperty.Register(
                                "TextEdit",
                                typeof(string),
                                typeof(WeldDataControl2));

        public static readonly DependencyProperty ComboProperty = DependencyProperty.Register(
                                 "Combo",
                                 typeof(string),
                                 typeof(WeldDataControl2));
        #endregion

        #region Constructors
        /// <summary>
        /// The editor starts collapsed, so the display text shows first. The wheel handler is
        /// attached in code, and only to the edit text box.
        /// </summary>
        public WeldDataControl2()
        {
            this.InitializeComponent();
            this.PART_TbEditText.Visibility = Visibility.Collapsed;
            this.PART_TbEditText.MouseWheel += OnMouseWheelHandler;
        }

        /// <summary>
        /// Like each wrapper below, this only calls GetValue or SetValue. Bindings and styles set
        /// the dependency property directly and bypass the setter, so logic added here would not
        /// run for them.
        /// </summary>
        public string NameId
        {
            get { return (string)this.GetValue(NameIdProperty); }
            set { this.SetValue(NameIdProperty, value); }
        }

        public string WeldLeft
        {
            get { return (string)this.GetValue(WeldLeftProperty); }
            set { this.SetValue(WeldLeftProperty, value); }
        }

        public string WeldRight
        {
            get { return (string)this.GetValue(WeldRightProperty); }
            set { this.SetValue(WeldRightProperty, value); }
        }

        public string WeldBoth
        {
            get { return (string)this.GetValue(WeldBothProperty); }
            set { this.SetValue(WeldBothProperty, value); }
        }

        public string Weld
        {
            get { return (string)this.GetValue(WeldProperty); }
            set { this.SetValue(WeldProperty, value); }
        }

        public string NotWeld
        {
            get { return (string)this.GetValue(NotWeldProperty); }
            set { this.SetValue(NotWeldProperty, value); }
        }

        public string BtnUp
        {
            get { return (string)this.GetValue(BtnUpProperty); }
            set { this.SetValue(BtnUpProperty, value); }
        }

        public string BtnDown
        {
            get { return (string)this.GetValue(BtnDownProperty); }
            set { this.SetValue(BtnDownProperty, value); }
        }

        public string TextView
        {
            get { return (string)this.GetValue(TextViewProperty); }
            set { this.SetValue(TextViewProperty, value); }
        }

        public string TextEdit
        {
            get { return (string)this.GetValue(TextEditProperty); }
            set { this.SetValue(TextEditProperty, value); }
        }

        public string Combo
        {
            get { return (string)this.GetValue(ComboProperty); }
            set { this.SetValue(ComboProperty, value); }
        }

        #endregion



        /// <summary>
        /// Moves the editor content when the width changes, with 200 as the threshold. Wider than
        /// 200 moves it out of the drop-down into the grid; 200 or narrower moves the grid's first
        /// child into the drop-down. Example: a resize from 180 to 250 finds DropDownContent set,
        /// clears it, and adds that element to PART_GridContainer.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            if (sizeInfo.WidthChanged)
            {
                if (sizeInfo.NewSize.Width > 200)
                {
                    // The null check stops repeated wide resizes from moving the content twice.
                    // The content is detached from the drop-down before being added to the grid,
                    // so neither holds it at the same time.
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
                        // Requires the grid to hold its content at index 0. Only that first child
                        // moves, and Clear drops any others.
                        object gridContent = this.PART_GridContainer.Children[0];
                        this.PART_GridContainer.Children.Clear();
                        this.PART_DropDownContainer.DropDownContent = gridContent;
                    }
                    this.PART_GridContainer.Visibility = Visibility.Collapsed;
                    this.PART_DropDownContainer.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// Focus that lands on the first button while the editor is hidden is redirected into the
        /// text box. Marking the event handled stops it from going further.
        /// </summary>
        private void PART_wtButton1_OnGotFocus(object sender, RoutedEventArgs e)
        {
            if (this.PART_TbEditText.Visibility == Visibility.Collapsed)
            {
                this.SetFocusToEditor();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only clicks on the display text block or on the control itself open the editor; clicks
        /// on other children pass through.
        /// </summary>
        private void OnMouseTextBlockDown(object sender, MouseButtonEventArgs e)
        {
            if (sender == this.PART_TbDisplayText || sender == this)
            {
                this.SetFocusToEditor();
                e.Handled = true;
            }
        }
        /// <summary>
        /// Closes the editor whenever it is visible, or when keyboard focus has left the control
        /// entirely. In the narrow layout it also closes the drop-down.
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
        /// A disabled text box cannot take focus, so focus goes to PART_FocusTrap and the display
        /// text stays shown. Otherwise all text is selected before focusing, so typing replaces the
        /// whole value.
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
        /// UpdateSource pushes the text and the combo selection into their bindings, and then
        /// Validation.HasError on the text box decides what happens next. On success the display
        /// text simply returns. On error the editor still closes, UpdateTarget reloads both
        /// controls from their sources, and a dialog shows the rejected text.
        /// </summary>
        protected virtual void HideEditor()
        {
            // Guards against calls that arrive before InitializeComponent has created the text
            // box.
            if (this.PART_TbEditText == null)
            {
                return;
            }

            // This is null when Text has no binding; then nothing is pushed here or restored
            // later.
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
            

            // Read only after UpdateSource, because validation rules run while the value is being
            // pushed to the source.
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
                // When the unit data's entry at index 2 has the Imperial format, the imperial
                // example text replaces the formatted bad-format message.
                if (CI.Common.UnitConverters.UnitDataControler.Instance.UnitsData.Data[2].Format == CI.Common.UnitConverters.UnitFormat.Imperial)
                {
                    a = SyneLin.Controls.PropertyGrid.Properties.Resources.ImperialExample;
                }
                
                this.PART_TbDisplayText.Visibility = Visibility.Visible;
                this.previousValue = this.PART_TbEditText.Text;
                this.PART_TbEditText.Visibility = Visibility.Collapsed;

                // Reloads the source values so the rejected text does not stay in the controls.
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
        /// Acts only while the edit text box has keyboard focus. A positive Delta, such as 120,
        /// runs upBtn's command once; zero or negative, such as -120, runs downBtn's. Marking the
        /// event handled keeps a parent from scrolling.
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
        /// In the narrow layout the drop-down opens first. If the material combo's list is open,
        /// the editor is not focused, so focus stays with that list.
        /// </summary>
        public void SetFocus()
        {
            if (this.PART_DropDownContainer.Visibility == Visibility.Visible)
            {
                PART_DropDownContainer.IsOpen = true;
            }

            ////if the drop is open then ... make no action to focus editor
            if (this.PART_MaterialCmb.IsDropDownOpen)
            {
                return;
            }

            this.SetFocusToEditor();
        }
    }
}
