/*
 * A WPF user control for the steel service navigator. It hands the explorer bar's children to an
 * AutoExpandController, which tracks the active expander and button and moves the selection when
 * buttons, expanders or the previous/next buttons are clicked. On construction it activates button
 * 0 and subscribes to ResetControlEvent, so other parts of the UI can publish a string payload
 * that moves the selection to the first button or to button 2. Dispose runs once, guarded by a
 * flag. It detaches data contexts, item sources and commands from the combo boxes and buttons,
 * then ends the event subscription.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using GALVENO.Services.Steel.ServiceOne.DataModel;
using GALVENO.UI.Common;
using Prism.Events;

namespace GALVENO.UI
{
    /// <summary>
    /// Interaction logic for NavigatorServiceOneSWCCSteel.xaml
    /// </summary>
    public partial class NavigatorServiceOneSWCCSteel : System.Windows.Controls.UserControl, System.IDisposable
    {
        /// <summary>
        /// Holds the expander and button selection state. It is created after InitializeComponent
        /// because it is built from the explorer bar's child list.
        /// </summary>
        AutoExpandController navigatorControler;
        private bool disposed;
        /// <summary>
        /// Held weakly so this control does not keep the aggregator alive. Dispose reads it back
        /// through MyEventAggegator.
        /// </summary>
        WeakReference eventAggWeak;

        /// <summary>
        /// Returns null once the aggregator has been collected, because Target is then null and
        /// casting null yields null.
        /// </summary>
        IEventAggregator MyEventAggegator { get => (IEventAggregator)this.eventAggWeak.Target; }

        public NavigatorServiceOneSWCCSteel(IEventAggregator eventAggregator)
        {
            this.eventAggWeak = new WeakReference(eventAggregator);

            // InitializeComponent must run first so that explorerBar exists when the controller is
            // built from its children.
            this.InitializeComponent();
            this.navigatorControler = new AutoExpandController(this.explorerBar.Children);
            // Automatic first-button selection is off because the constructor selects button 0
            // explicitly below.
            this.navigatorControler.AutoSelectTheFirstButton = false;

            // Choose active button non visual style.
            this.navigatorControler.ActiveExpanderIndex = 0;
            this.navigatorControler.ActiveButtonIndex = 0;
            // Both indices are stored first and then button 0's click behaviour is fired, so the
            // controller state and the activated button agree from the start.
            this.navigatorControler.SetActiveButtonWithOnClickEvent(0);

            // The aggregator now holds a delegate to this control, and Dispose removes it.
            eventAggregator.GetEvent<Common.ResetControlEvent>().Subscribe(ResetControl);
        }

        // This is called by ResetControlEvent
        public void ResetControl(object obj)
        {
            // Choose active button non visual style.
            if (obj.ToString() == "ResetNavigator")
            {
                // obj must not be null, since ToString is called on it. This branch returns to the
                // first button of the first expander, the same state the constructor sets.
                this.navigatorControler.ActiveExpanderIndex = 0;
                this.navigatorControler.ActiveButtonIndex = 0;
                this.navigatorControler.SetActiveButtonWithOnClickEvent(0);
            }
            // The payload "1.3" selects index 2, the third button of the first expander. Any other
            // text leaves the selection unchanged.
            if (obj.ToString() == "1.3")
            {
                this.navigatorControler.ActiveExpanderIndex = 0;
                this.navigatorControler.ActiveButtonIndex = 2;
                this.navigatorControler.SetActiveButtonWithOnClickEvent(2);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls do nothing because the flag is checked first. The flag is set only
            // inside the disposing branch.
            if (!disposed)
            {
                if (disposing)
                {
                    // Clearing DataContext here also clears the value that children inherit from
                    // this control.
                    SetValue(DataContextProperty, null);

                    // Each combo has its ItemsSource, DisplayMemberPath and SelectedValue cleared
                    // so it drops references to bound collections, and then its field is nulled.
                    if (this.NavigatorItem != null)
                    {
                        this.NavigatorItem.SetValue(ItemsControl.ItemsSourceProperty, null);
                        this.NavigatorItem.SetValue(ItemsControl.DisplayMemberPathProperty, null);
                        this.NavigatorItem.SetValue(Selector.SelectedValueProperty, null);
                        this.NavigatorItem = null;
                    }

                    if (this.memberGroupCombo != null)
                    {
                        this.memberGroupCombo.SetValue(ItemsControl.ItemsSourceProperty, null);
                        this.memberGroupCombo.SetValue(ItemsControl.DisplayMemberPathProperty, null);
                        this.memberGroupCombo.SetValue(Selector.SelectedValueProperty, null);
                        this.memberGroupCombo = null;
                    }

                    // DisconnectButton nulls the field through ref, so a later call on the same
                    // field sees null and does nothing.
                    DisconnectButton(ref this.navBtnPrev);
                    DisconnectButton(ref this.navBtnNext);

                    DisconnectButton(ref this.btnOverallCheck);

                    DisconnectButton(ref this.btnProjectData);


                    DisconnectButton(ref this.btnProjectData);
                    DisconnectButton(ref this.btnCombiList);
                    DisconnectButton(ref this.btnListOfbeam);
                    DisconnectButton(ref this.btnDesignGroups);
                    DisconnectButton(ref this.btnListofCSS);

                    DisconnectButton(ref this.btnInternalForces);
                    DisconnectButton(ref this.btnDeformations);

                    DisconnectButton(ref this.btnLTBRestraints);
                    DisconnectButton(ref this.btnBucklingLength);

                    DisconnectButton(ref this.btnStrengthCheckSummaryResults);
                    DisconnectButton(ref this.btnStrengthCheckDetailedResults);
                    DisconnectButton(ref this.btnStabilityCheckSummaryResults);
                    DisconnectButton(ref this.btnStabilityCheckDetailedResults);
                    DisconnectButton(ref this.btnDeflectionCheckSummaryResults);
                    DisconnectButton(ref this.btnDeflectionCheckDetailedResults);

                    DisconnectButton(ref this.btnReportSettings);
                    DisconnectButton(ref this.btnReportSummary);
                    DisconnectButton(ref this.btnReportDetailed);

                    // The aggregator is read through the weak reference. Unsubscribing with the
                    // same method group removes the delegate added in the constructor.
                    this.MyEventAggegator.GetEvent<Common.ResetControlEvent>().Unsubscribe(ResetControl);
                    disposed = true;
                }
            }
        }

        /// <summary>
        /// Clears DataContext and Command on a plain Button, then sets the caller's field to null
        /// through ref.
        /// </summary>
        static void DisconnectButton(ref Button button)
        {
            if (button != null)
            {
                button.SetValue(DataContextProperty, null);
                button.SetValue(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, null);
                button = null;
            }
        }

        /// <summary>
        /// Does the same for ExpanderButton fields. A separate overload is needed because a ref
        /// argument must match the parameter type exactly.
        /// </summary>
        static void DisconnectButton(ref ExpanderButton button)
        {
            if (button != null)
            {
                button.SetValue(DataContextProperty, null);
                button.SetValue(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, null);
                button = null;
            }
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // Marking the event handled stops Expanded from bubbling up to enclosing elements.
            e.Handled = true;
            // An Expanded event raised during InitializeComponent would arrive before the
            // controller is assigned, and this check skips it.
            if (this.navigatorControler != null)
            {
                // The controller identifies the expander by its x:Name, so names in the XAML must
                // match what it looks up.
                this.navigatorControler.SetActiveExpander(((FrameworkElement)sender).Name);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.navigatorControler.SetPrevButton();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.navigatorControler.SetNextButton();
        }

        private void ToggleButton_Click_1(object sender, RoutedEventArgs e)
        {
            // The toggle button is also identified by its Name.
            this.navigatorControler.SetActiveButton(((FrameworkElement)sender).Name);
        }

        private void menuExpandAll_Click(object sender, RoutedEventArgs e)
        {
            // NavigatorItem.SelectedIndex is preserved in ExpandAll
            var prevButton = new NavigatorSetting(this.navigatorControler.ActiveExpanderIndex,
                                                  this.navigatorControler.ActiveButtonIndex,
                                                  this.navigatorControler.ActiveButtonIndex);

            // After ExpandAll, the captured indices go to ResetControl. That method acts only when
            // the argument's ToString text is "ResetNavigator" or "1.3".
            this.navigatorControler.ExpandAll();
            this.ResetControl(prevButton);
            e.Handled = true;
        }

        private void menuCollapse_Click(object sender, RoutedEventArgs e)
        {
            // The menu item's checked state decides whether the controller collapses expanders
            // automatically.
            this.navigatorControler.AutoColapsExpanders = ((MenuItem)sender).IsChecked;
            e.Handled = true;
        }

    }
}
