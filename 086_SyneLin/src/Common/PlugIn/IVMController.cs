/*
 * Declares a view-model controller that owns a Unity container and drives the data lifecycle,
 * views, ribbon controls and task switching. Data operations report through callbacks, and
 * OpenData and RefreshData pass a bool result. CanEnterTask receives the old and new task IDs and
 * answers through a bool callback. OnChangedData raises with a sender and a DataChangedEventArg.
 */
using System;
using System.Collections.Generic;
using Unity;
using System.Windows.Controls;
using SyneLin.Common;

namespace SyneLin.Common.PlugIn
{
    public interface IVMController : IVMControllerDrawing, IDisposable
    {
        IUnityContainer Container { get; }
        
        #region Open + Close + Update
        void OpenData(Action<bool> callback);
        void CloseData(Action callback);
        void UpdateData(Action callback);
        #endregion Open + Close + Update
        
        #region Refresh

        void RefreshData(Action<bool> callback);

        #endregion Refresh

        void CanClose(Action<bool> callback);

        Control GetMainControl();
        Control GetDataControl();
        Control GetDetailControl();

        IEnumerable<Control> GetRibbonControls();

        void OnIdle();

        #region Task
        void CanEnterTask(string _oldTask, string _newTask, Action<bool> callback);
        string TaskID { get; set; }
        bool CanEnableTask(string task);
        #endregion Task


        event Action<object, DataChangedEventArg> OnChangedData;

        IUrService UndoRedo { get; }

        void RefreshUI();
    }
}
