/*
 * Contract for opening the settings dialog over a given window.
 */
using System.Windows;

namespace PrideZa.SettingsUI.Services.Application
{
    public interface IAppSettingsDialogService
    {
        void ShowSettingsDialog(Window caller);
    }
}
