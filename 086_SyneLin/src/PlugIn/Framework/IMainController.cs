/*
 * Navigates to a task, whose ID is optional and null by default, and closes through callbacks.
 */
using System;
using System.Windows.Controls;

namespace SyneLin.PlugIn.Framework
{
    public interface IMainController
    {
        void NavigateTask(string task = null);

        void CanClose(Action<bool> callback);
        void Close(bool bSave, Action callback);
    }
}
