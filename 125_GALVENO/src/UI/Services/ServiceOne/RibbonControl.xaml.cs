/*
 * Code-behind for the Fluent ribbon. The constructor binds the dock controller to the context menu
 * and subscribes to ResetControlEvent so the home tab can be reselected. It also hides the save
 * item whenever an IFESolver is registered in the container. Dispose undoes the subscription and
 * clears the data contexts, guarded by a flag so that repeated calls do nothing.
 */
using System;
using System.Windows;
using System.Windows.Input;
using GALVENO.Services.Common;
using GALVENO.UI.Common;
using GALVENO.UI.Services.ServiceOne.ServiceOneView;
using Fluent;
using Microsoft.Win32;
using Prism.Events;
using Unity;

namespace GALVENO.UI.Services.ServiceOne
{
    /// <summary>
    /// Interaction logic for RibbonControl.xaml
    /// </summary>
    public partial class RibbonControl
        : IDisposable
    {
        #region Fields
        /// <summary>
        /// Flag used to detect redundant calls
        /// </summary>
        private bool disposed = false;

        private IEventAggregator eventAggregator;        
        #endregion

        #region Constructors

        /// <summary>
        /// The container is dereferenced without a check, so it must not be null, while
        /// eventAggregator may be null.
        /// </summary>
        public RibbonControl(DockController dockControler, IUnityContainer container,IEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
            this.InitializeComponent();              
            this.DockControlContextMenu.DataContext = dockControler;

            if (eventAggregator != null)
            {
                // The same method group is passed to Unsubscribe in Dispose, which is how that
                // subscription is found again.
                this.eventAggregator.GetEvent<ResetControlEvent>().Subscribe(SetHomeTabAsActive);
            }

            if (container.IsRegistered<IFESolver>())
            {
                this.saveMenuItem.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        public void SetHomeTabAsActive(object obj)
        {
            // Only a payload whose ToString is exactly "HomeTab" switches tabs; any other payload
            // is ignored.
            if (obj.ToString() == "HomeTab")
               this.ribbonBar.SelectedTabItem = this.homeTab;
        }
        #region Methods

        #region IDisposable Members

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Protected implementation of Dispose pattern.
        /// </summary>
        /// <param name="disposing">If true method called from Dispose() otherwise from finalizer</param>
        private void Dispose(bool disposing)
        {
            // The flag is set only inside the disposing branch, so a call with false leaves it
            // unset.
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.eventAggregator != null)
                    {
                        this.eventAggregator.GetEvent<ResetControlEvent>().Unsubscribe(SetHomeTabAsActive);
                        this.eventAggregator = null;
                    }

                    this.SetValue(FrameworkElement.DataContextProperty, null);
                    this.DockControlContextMenu = null;

                    this.disposed = true;
                }
            }
        }
        #endregion
       
  
        #endregion

        private void saveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Executing with this control as target routes Save up the element tree to whichever
            // ancestor handles it.
            ApplicationCommands.Save.Execute(null, this);
        }
    }
}
