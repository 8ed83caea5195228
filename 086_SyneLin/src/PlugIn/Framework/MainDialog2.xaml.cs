/*
 * Hosts a set of plug-in types in a modal window through a plug-in bootstrapper. The constructor
 * builds the bootstrapper, picks an owner and restores the saved window layout. On Loaded, the
 * service's Unity container is swapped for a fresh one before the bootstrapper runs. OK and Apply
 * first ask the bootstrapper whether the plug-ins can close. On close, the plug-ins are closed
 * with the dialog result; their completion callback saves the layout, disposes the bootstrapper,
 * puts the original container back and invokes the caller's callback.
 */
using GALVENO.UI.Common;
using SyneLin.Common;
using SyneLin.Controls;
using SyneLin.WsBase;
using System;
using System.Windows;
using System.Windows.Controls;
using Unity;
using Unity.Lifetime;

namespace SyneLin.PlugIn.Framework
{
	/// <summary>
	/// Binary dialog (class MainDialog2)
	/// </summary>
	public partial class MainDialog2: Window
	{
		#region Construction and destruction
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="service"></param>
		/// <param name="plugIns"></param>
		/// <param name="actualTask"></param>
		/// <param name="header"></param>
		/// <param name="callback"></param>
		/// <param name="onApplyCallback"></param>
		public MainDialog2(IWsPipe service, Type[] plugIns, string actualTask, string header, Action<bool> callback, Action
			onApplyCallback = null)
			: this(service, plugIns, new LayoutSetup { LayoutHeader = header, StartTask = actualTask }, callback, onApplyCallback)
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="service"></param>
		/// <param name="plugIns"></param>
		/// <param name="setup"></param>
		/// <param name="callback"></param>
		/// <param name="onApplyCallback"></param>
		public MainDialog2(IWsPipe service, Type[] plugIns, LayoutSetup setup, Action<bool> callback, Action onApplyCallback = null)
		{
			InitializeComponent();
			myCallback = callback;
			myOnApplyCallback = onApplyCallback;
			// Without an apply callback the Apply button is collapsed, so OnApplyButtonClick is
			// normally reached only when the callback exists.
			if (myOnApplyCallback == null)
				ApplyButton.Visibility = Visibility.Collapsed;
			myService = service;

			myBootstrapper = new PlugInBootstrapper2(myArea, service, plugIns, setup);


			Title = setup.LayoutHeader;

			// If no default message owner is a Window, the owner falls back to the application's
			// main window; the icon is copied only when an owner is found.
			Owner = MessageDialog.DefaultOwner as Window;
			if (Owner == null)
				Owner = Application.Current.MainWindow;
			if (Owner != null)
			{
				Icon = Owner.Icon;
			}
			// While this dialog is open, MessageDialog uses it as the default owner; Window_Closed
			// restores the previous owner.
			MessageDialog.DefaultOwner = this;
			// read settings from storage to set window layout
			WsWindowLayout wsLayout = SettingsStorage.ReadData<WsWindowLayout>(myBootstrapper.LayoutSetup.LayoutID);
			if (wsLayout != null)
			{
				wsLayout.SetLayout(this);
			}
		}

		/// <summary>
		/// Setting myBootstrapper to null makes repeated calls do nothing. The layout is written
		/// under the same LayoutID the constructor read. The dialog's container is disposed and the
		/// original restored only if InitializeWsPipeContainer stored a backup.
		/// </summary>
		private void CloseBootstraper()
		{
			if (myBootstrapper != null)
			{
				WsWindowLayout wsLayout = WsWindowLayout.GetLayout(this);
				if (wsLayout != null)
				{
					SettingsStorage.WriteData<WsWindowLayout>(wsLayout, myBootstrapper.LayoutSetup.LayoutID);
				}
				((IDisposable)myBootstrapper).Dispose();
				myBootstrapper = null;
				if (myBackupContainer != null)
				{
					myService.Container.Dispose();
					myService.Container = myBackupContainer;
				}
			}
		}
		#endregion

		#region Variables
		private IUnityContainer myBackupContainer;
		private PlugInBootstrapper myBootstrapper;
		private Action<bool> myCallback;
		private Action myOnApplyCallback;
		private IWsPipe myService;
		#endregion

		#region Methods
		/// <summary>
		/// Gives the plug-ins an isolated container that holds only the service and, if the
		/// original has one, its IIdleEvent. Both are registered as externally controlled, so
		/// disposing this container later leaves them alive.
		/// </summary>
		private void InitializeWsPipeContainer()
		{
			myBackupContainer = myService.Container;
			IUnityContainer container = new UnityContainer();
			container.RegisterInstance(myService, new ExternallyControlledLifetimeManager());
			if (myBackupContainer.IsRegistered<IIdleEvent>())
			{
				container.RegisterInstance(myBackupContainer.Resolve<IIdleEvent>(), new ExternallyControlledLifetimeManager());
			}
			myService.Container = container; // changing of WsPipe.Container
		}

		private void OnApplyButtonClick(object sender, RoutedEventArgs e)
		{
			if (myOnApplyCallback != null)
			{
				// The Apply callback runs only when the bootstrapper reports true.
				myBootstrapper.CanClosePlugins((b) =>
				{
					if (b)
					{
						myOnApplyCallback();
					}
				});
			}
		}

		private void OnOkButtonClick(object sender, RoutedEventArgs e)
		{
			myBootstrapper.CanClosePlugins((b) =>
			{
				if (b)
				{
					// DialogResult is assigned only while the window is loaded; Close runs either
					// way once the plug-ins agree.
					if (IsLoaded)
						DialogResult = true;
					Close();
				}
			});
		}

		private void Window_Closed(object sender, EventArgs e)
		{
			// A window closed any other way, such as from the title bar, reports false.
			if (!DialogResult.HasValue && IsLoaded)
				DialogResult = false;
			// Teardown and the caller's callback wait until ClosePlugins invokes this action; both
			// receive the same result, with false when none was set.
			myBootstrapper.ClosePlugins(DialogResult.GetValueOrDefault(), new Action(() =>
				{
					CloseBootstraper();
					myCallback?.Invoke(DialogResult.GetValueOrDefault());
				}));
			// This runs as soon as ClosePlugins returns, without waiting for its callback.
			MessageDialog.DefaultOwner = Owner;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// A failure in container setup or plug-in start is shown in a message box and the
			// window stays open; the window is brought to the top in both cases.
			try
			{
				InitializeWsPipeContainer();
				myBootstrapper.Run();
				myBootstrapper.GoPlugin();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Title, MessageBoxButton.OK, MessageBoxImage.Error);
			}
			// Cim387 - otevreni u sebe
			CommonUIHelper.BringWindowToTop(this);
		}
		#endregion
	}
}
