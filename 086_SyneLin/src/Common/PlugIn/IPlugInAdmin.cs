/*
 * Declares a plugin registry that exposes its plugins and the current actual one, with add, remove
 * and enable switching. Status changes go out through OnChangeStatusPlugIn with the old and new
 * StatusPlugInAdmin value. Task and data changes are re-exposed with the same delegates IPlugIn
 * uses.
 */
using System;
using System.Collections.Generic;
using SyneLin.Common;

namespace SyneLin.Common.PlugIn
{
    public interface IPlugInAdmin : IDisposable
    {
        IEnumerable<IPlugIn> PlugIns { get; }
        IPlugIn ActualPlugIn { get; }

        event ChangedActualPlugInDelegate OnChangedActualPlugIn;

        void AddPlugIn(IPlugIn _new);

        void RemovePlugIn(IPlugIn removed);

        #region CanClose + Close + SaveTempData

        void CanClose(Action<bool> callback);
        void Close(bool bSave, Action callback);

        event ChangeStatusPlugInDelegate OnChangeStatusPlugIn;
        void SetPlugInEnable(IPlugIn plugin, bool enable);

        event ChangedActualTaskDelegate OnChangedActualTask;

        event ChangedDataDelegate OnChangedData;
        #endregion CanClose + Close + SaveTempData
    }

    public delegate void ChangeStatusPlugInDelegate(IPlugIn plugin, StatusPlugInAdmin _old, StatusPlugInAdmin _new);

    public enum StatusPlugInAdmin
    {
        Nothing,
        Add,
        Enable,
        Disable,
        Remove
    }
}
