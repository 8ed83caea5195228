// Stand-in for Prism's DialogService (Prism is not served here): shows the view registered in
// the container under the dialog's name in a window, opens its IDialogAware view model with the
// parameters, and hands the result that closes it (None when the window is just closed) to the
// callback.
using System;
using System.Windows;
using Prism.Ioc;

namespace Prism.Services.Dialogs
{
    public class DialogService : IDialogService
    {
        private readonly IContainerProvider containerProvider;

        public DialogService(IContainerProvider containerProvider)
        {
            this.containerProvider = containerProvider;
        }

        public void Show(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            CreateWindow(name, parameters, callback).Show();
        }

        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            CreateWindow(name, parameters, callback).ShowDialog();
        }

        private Window CreateWindow(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            object view = containerProvider.Resolve(typeof(object), name);
            if (view == null || view.GetType() == typeof(object))
            {
                throw new InvalidOperationException($"No dialog view is registered under the name '{name}'.");
            }
            var window = new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            Window owner = Application.Current?.MainWindow;
            if (owner != null && owner != window && owner.IsLoaded)
            {
                window.Owner = owner;
            }
            var aware = (view as FrameworkElement)?.DataContext as IDialogAware ?? view as IDialogAware;
            IDialogResult result = null;
            if (aware != null)
            {
                aware.OnDialogOpened(parameters ?? new DialogParameters());
                window.Title = aware.Title;
                Action<IDialogResult> requestClose = r =>
                {
                    result = r;
                    window.Close();
                };
                aware.RequestClose += requestClose;
                window.Closing += (sender, e) => e.Cancel = !aware.CanCloseDialog();
                window.Closed += (sender, e) =>
                {
                    aware.RequestClose -= requestClose;
                    aware.OnDialogClosed();
                };
            }
            window.Closed += (sender, e) => callback?.Invoke(result ?? new DialogResult());
            return window;
        }
    }
}
