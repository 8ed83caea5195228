/*
 * WPF user control with an explorer bar of expanders and buttons. The AutoExpandController keeps
 * track of which expander and button are active. The constructor resolves the Prism event
 * aggregator from Unity and keeps it only through a weak reference. It subscribes ResetControl to
 * ResetControlEvent so other code can reset or restore the navigator. Click and expand handlers
 * pass the sender's Name or a direction to the controller and mark the event handled so it does
 * not bubble further. Dispose clears bindings and commands on the named elements and removes the
 * subscription.
 */
using GALVENO.UI.Common;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;
using Unity;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for Navigator.xaml
    /// </summary>
    public partial class Navigator : UserControl, IDisposable
    {


        #region private members
        /// <summary>
        /// Reads the aggregator through the weak reference, so this control does not keep it alive.
        /// Target is null once the aggregator has been collected.
        /// </summary>
        private IEventAggregator MyEventAggegator
        {
            get { return (IEventAggregator)eventAggWeak.Target; }
        }

        private AutoExpandController navigatorControler;
        private WeakReference eventAggWeak;
        /// <summary>
        /// Guards Dispose(bool) so a second call does nothing.
        /// </summary>
        private bool disposed;
        #endregion private members

        #region constructors
        public Navigator(IUnityContainer container)
        {
            IEventAggregator eventAgg = container.Resolve<IEventAggregator>();
            eventAggWeak = new WeakReference(eventAgg);
            eventAgg.GetEvent<ResetControlEvent>().Subscribe(ResetControl);
            // Must run before the controller is built, because explorerBar and its children are
            // created by InitializeComponent.
            InitializeComponent();
            navigatorControler = new AutoExpandController(this.explorerBar.Children);
            // Sets the starting state: expander 1 and button 0 are active. The auto-collapse flag
            // is read from user settings. Button 0 is then activated with its click event, and
            // every expander is expanded.
            navigatorControler.ActiveExpanderIndex = 1;
            navigatorControler.ActiveButtonIndex = 0;
            navigatorControler.AutoColapsExpanders = Properties.Settings.Default.AutoColapsExpanders;
            navigatorControler.SetActiveButtonWithOnClickEvent(0);
            navigatorControler.ExpandAll();
            //special case - hidden
            expander7.Visibility = Visibility.Collapsed;

        }

        #endregion constructors

        #region public

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);           
        }

        public AutoExpandController NavigatorControler
        {
            get { return navigatorControler; }
        }

        /// <summary>
        /// A NavigatorSetting payload restores its expander, button and on-click button indexes.
        /// Null or any other payload resets everything to index 0.
        /// </summary>
        public void ResetControl(Object obj)
        {
            if (obj != null && obj is NavigatorSetting)
            {
                navigatorControler.ActiveExpanderIndex = (obj as NavigatorSetting).ActiveExpanderIndex;
                navigatorControler.ActiveButtonIndex = (obj as NavigatorSetting).ActiveButtonIndex;
                navigatorControler.SetActiveButtonWithOnClickEvent((obj as NavigatorSetting).ActiveButtonWithOnClickIndex);
            }
            else
            {
                navigatorControler.ActiveExpanderIndex = 0;
                navigatorControler.ActiveButtonIndex = 0;
                navigatorControler.SetActiveButtonWithOnClickEvent(0);
            }
        }
        #endregion
        #region private

        /// <summary>
        /// All work happens only when disposing is true, and only then is disposed set. Each block
        /// clears the element's bindable values first and then drops the field reference.
        /// </summary>
        private void Dispose(bool disposing)
          {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (NavigatorItem != null)
                    {
                        this.NavigatorItem.SetValue(ItemsControl.ItemsSourceProperty, null);
                        this.NavigatorItem.SetValue(ItemsControl.DisplayMemberPathProperty, null);
                        this.NavigatorItem.SetValue(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, null);
                        this.NavigatorItem = null;
                    }

                    if (CurrentExtremeCombo != null)
                    {
                        this.CurrentExtremeCombo.SetValue(ItemsControl.ItemsSourceProperty, null);
                        this.CurrentExtremeCombo.SetValue(ItemsControl.DisplayMemberPathProperty, null);
                        this.CurrentExtremeCombo.SetValue(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, null);
                        this.CurrentExtremeCombo = null;
                    }

                    if (butt1 != null)
                    {
                        this.butt1.SetValue(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, null);
                        this.butt1 = null;
                    }

                    if (butt2 != null)
                    {
                        this.butt2.SetValue(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, null);
                        this.butt2 = null;
                    }

                    if (butt3 != null)
                    {
                        this.butt3.SetValue(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, null);
                        this.butt3 = null;
                    }

                    if (butt4 != null)
                    {
                        this.butt4.SetValue(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, null);
                        this.butt4 = null;
                    }

                    // Removes the subscription added in the constructor, so the aggregator no
                    // longer calls ResetControl on this control.
                    MyEventAggegator.GetEvent<ResetControlEvent>().Unsubscribe(ResetControl);
                    disposed = true;
                }
            }
        }

        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            // The controller is created only after InitializeComponent. An expander that expands
            // while the XAML loads would therefore find it null, so the call is skipped in that
            // case.
            e.Handled = true;
            if (navigatorControler != null)
            {
                navigatorControler.SetActiveExpander((sender as FrameworkElement).Name);
            }
          }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.navigatorControler.SetPrevButton();
            e.Handled = true;
        }
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.navigatorControler.SetNextButton();
            e.Handled = true;
        }

        //set active button and raise event
        private void ToggleButton_Click_1(object sender, RoutedEventArgs e)
        {
            // The controller identifies the button by its XAML Name, so renaming a toggle button
            // in XAML changes which entry is activated.
            navigatorControler.SetActiveButton((sender as FrameworkElement).Name);
            e.Handled = true;
        }

        private void menuExpandAll_Click(object sender, RoutedEventArgs e)
        {
            // Snapshots the current state before ExpandAll, then restores it through ResetControl
            // so the active expander and button survive. The active button index is passed twice,
            // so the same button is also clicked again. For example, expander 2 and button 3
            // become NavigatorSetting(2, 3, 3).
            NavigatorSetting state = new NavigatorSetting(navigatorControler.ActiveExpanderIndex, navigatorControler.ActiveButtonIndex, navigatorControler.ActiveButtonIndex);
            navigatorControler.ExpandAll();
            ResetControl(state);
            e.Handled = true; 
        }

        private void menuCollapseAll_Click(object sender, RoutedEventArgs e)
        {

            // Same snapshot and restore as expand all, but around collapsing every expander.
            NavigatorSetting state = new NavigatorSetting(navigatorControler.ActiveExpanderIndex, navigatorControler.ActiveButtonIndex, navigatorControler.ActiveButtonIndex);
            navigatorControler.ColapsAll();
            ResetControl(state);
            e.Handled = true; 
        }

        private void menuCollapse_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Copies the controller's current auto-collapse flag into user settings. The flag
            // itself is not changed here.
            Properties.Settings.Default.AutoColapsExpanders = navigatorControler.AutoColapsExpanders;
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Raises the click event for the current active button once the control is loaded, so
            // the view for that button is shown.
            this.navigatorControler.SetActiveButtonWithOnClickEvent(this.navigatorControler.ActiveButtonIndex);
            e.Handled = true;
            }


        #endregion private
    }
}
