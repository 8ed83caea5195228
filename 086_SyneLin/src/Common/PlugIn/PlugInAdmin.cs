using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// The plug-ins of one loaded project (the main controllers make one per data set): the plug-in
    /// whose task is set becomes the actual one, and the plug-ins' task and data changes are passed
    /// on. The first plug-in added is the actual one until another's task is set.
    /// </summary>
    public class PlugInAdmin : IPlugInAdmin
    {
        private readonly List<IPlugIn> myPlugIns = new List<IPlugIn>();
        private readonly Dictionary<IPlugIn, StatusPlugInAdmin> myStatus = new Dictionary<IPlugIn, StatusPlugInAdmin>();

        public IEnumerable<IPlugIn> PlugIns => myPlugIns;

        public IPlugIn ActualPlugIn { get; private set; }

        public event ChangedActualPlugInDelegate OnChangedActualPlugIn;

        public event ChangeStatusPlugInDelegate OnChangeStatusPlugIn;

        public event ChangedActualTaskDelegate OnChangedActualTask;

        public event ChangedDataDelegate OnChangedData;

        public void AddPlugIn(IPlugIn _new)
        {
            if (_new == null || myPlugIns.Contains(_new))
                return;
            myPlugIns.Add(_new);
            _new.OnChangedActualTask += PlugIn_OnChangedActualTask;
            _new.OnChangedData += PlugIn_OnChangedData;
            SetStatus(_new, StatusPlugInAdmin.Add);
            if (ActualPlugIn == null)
                SetActualPlugIn(_new);
        }

        public void RemovePlugIn(IPlugIn removed)
        {
            if (removed == null || !myPlugIns.Remove(removed))
                return;
            removed.OnChangedActualTask -= PlugIn_OnChangedActualTask;
            removed.OnChangedData -= PlugIn_OnChangedData;
            SetStatus(removed, StatusPlugInAdmin.Remove);
            myStatus.Remove(removed);
            if (ActualPlugIn == removed)
                SetActualPlugIn(myPlugIns.FirstOrDefault());
        }

        /// <summary>Asks the plug-ins one after another, stopping at the first that refuses.</summary>
        public void CanClose(Action<bool> callback) => CanClose(myPlugIns.ToList(), 0, callback);

        /// <summary>
        /// Closes the actual plug-in (its pending changes kept where bSave); the controller closes
        /// its main plug-in itself when that was not the actual one.
        /// </summary>
        public void Close(bool bSave, Action callback)
        {
            if (ActualPlugIn == null)
                callback?.Invoke();
            else
                ActualPlugIn.Close(bSave, callback);
        }

        public void SetPlugInEnable(IPlugIn plugin, bool enable)
        {
            SetStatus(plugin, enable ? StatusPlugInAdmin.Enable : StatusPlugInAdmin.Disable);
        }

        public void Dispose()
        {
            foreach (IPlugIn plugIn in myPlugIns)
            {
                plugIn.OnChangedActualTask -= PlugIn_OnChangedActualTask;
                plugIn.OnChangedData -= PlugIn_OnChangedData;
            }
            myPlugIns.Clear();
            myStatus.Clear();
            ActualPlugIn = null;
        }

        private void SetStatus(IPlugIn plugin, StatusPlugInAdmin status)
        {
            myStatus.TryGetValue(plugin, out StatusPlugInAdmin old);
            myStatus[plugin] = status;
            OnChangeStatusPlugIn?.Invoke(plugin, old, status);
        }

        private void SetActualPlugIn(IPlugIn plugIn)
        {
            if (plugIn == ActualPlugIn)
                return;
            IPlugIn old = ActualPlugIn;
            ActualPlugIn = plugIn;
            OnChangedActualPlugIn?.Invoke(old, plugIn);
        }

        private void PlugIn_OnChangedActualTask(IPlugIn sender, IPlugInTask _old, IPlugInTask _new)
        {
            if (_new != null)
                SetActualPlugIn(sender);
            OnChangedActualTask?.Invoke(sender, _old, _new);
        }

        private void PlugIn_OnChangedData(IPlugIn sender, TypeChanged typeChange)
        {
            OnChangedData?.Invoke(sender, typeChange);
        }

        private static void CanClose(List<IPlugIn> plugIns, int index, Action<bool> callback)
        {
            if (index >= plugIns.Count)
            {
                callback(true);
                return;
            }
            plugIns[index].CanClose(ok =>
            {
                if (ok)
                    CanClose(plugIns, index + 1, callback);
                else
                    callback(false);
            });
        }
    }
}
