/*
 * Opens the main settings dialog as a WPF command. The constructor builds one MainSetupVM from the
 * supplied setup services. Each Execute shows a modal ExtendedDialog over that same view model,
 * owned by the parent window, and saves and closes the view model only when the dialog ends with
 * OK.
 */
using System;
using System.Windows;
using System.Windows.Input;
using GALVENO.Services.Common;
using GALVENO.Services.Common.Setup;
using GALVENO.Services.CommonUI.BillOfMaterials;
using GALVENO.Services.CommonUI.Setup;
using GALVENO.Services.CommonUI.Setup.Renderers;
using GALVENO.Services.Setup;
using GALVENO.UI.Services;
using Telerik.Windows.Controls;

namespace GALVENO.StartupApp.Commands.Setting
{
    public class ShowMainSetupCommand : ICommand
    {
        Window parent;
        MainSetupVM setupVM;
        public ShowMainSetupCommand(Window parent, IMaterialPriceSetup bomSetup, IScene3DSetup scene3DSetup,
            IPaletteSettingItems palette, IImportToIDSetup importToIDSetup)
        {
            this.parent = parent;
            // The view model is created once here and shared by every later Execute call; the
            // fourth constructor argument is passed as null.
            setupVM = new MainSetupVM(bomSetup, scene3DSetup, palette, null, importToIDSetup);
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;
        public void Execute(object parameter)
        {
            ExtendedDialog settings = new ExtendedDialog(new SetupView(setupVM), false, false);
            settings.Owner = parent;
            settings.Content = setupVM;
            settings.Header = Singletons.StaticHolder027.Call();
            settings.Width = 300;
            settings.MinHeight = 500;
            settings.ResizeMode = System.Windows.ResizeMode.CanResize;

            // ShowDialog blocks until the dialog closes, and Result is read only afterwards, so
            // Save and Close run only for OK and any other result skips both.
            settings.ShowDialog();
            if (settings.Result == ExtendedDialog.ResultStatus.OK)
            {
                bool changed = setupVM.Save();
                setupVM.Close();
            }

        }



        public void RaiseCanExecuteCHanged()
        {
            // The null check skips raising the event when nothing has subscribed.
            if (this.CanExecuteChanged != null) this.CanExecuteChanged(this, new EventArgs());
        }
    }
}
