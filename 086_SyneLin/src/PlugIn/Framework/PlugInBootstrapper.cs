using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using Unity;

namespace SyneLin.PlugIn.Framework
{
    /// <summary>
    /// Starts the plug-ins of the given types in the pipe's container (Run), goes to the first
    /// one in the setup's start task (GoPlugin), asks them all whether they can close and closes
    /// them one after another.
    /// </summary>
    public abstract class PlugInBootstrapper : IDisposable
    {
        private readonly IWsPipe myService;
        private readonly Type[] myPlugInTypes;
        private readonly List<IPlugIn> myPlugIns = new List<IPlugIn>();

        protected PlugInBootstrapper(IWsPipe service, Type[] plugIns, LayoutSetup setup)
        {
            myService = service;
            myPlugInTypes = plugIns ?? new Type[0];
            LayoutSetup = setup ?? new LayoutSetup();
        }

        public LayoutSetup LayoutSetup { get; }

        public IEnumerable<IPlugIn> PlugIns => myPlugIns;

        public IPlugIn ActualPlugIn { get; private set; }

        /// <summary>Creates the plug-ins in the pipe's container, with the pipe registered in it.</summary>
        public void Run()
        {
            IUnityContainer container = myService.Container;
            if (!container.IsRegistered<IWsPipe>())
                container.RegisterInstance(myService);
            foreach (Type type in myPlugInTypes)
            {
                if (container.Resolve(type) is IPlugIn plugIn)
                    myPlugIns.Add(plugIn);
            }
        }

        /// <summary>Makes the first plug-in the actual one, in the setup's start task where it has one.</summary>
        public void GoPlugin()
        {
            ActualPlugIn = myPlugIns.FirstOrDefault();
            if (ActualPlugIn == null)
                return;
            string task = LayoutSetup.StartTask;
            if (!string.IsNullOrEmpty(task) && ActualPlugIn.SetActualTaskCommand.CanExecute(task))
                ActualPlugIn.SetActualTaskCommand.Execute(task);
            else if (ActualPlugIn.ActualTask == null)
                ActualPlugIn.ActualTask = ActualPlugIn.Tasks?.FirstOrDefault();
            ShowPlugIn(ActualPlugIn);
        }

        /// <summary>True when every plug-in can close (asked one after another, stopping at the first refusal).</summary>
        public void CanClosePlugins(Action<bool> callback) => CanClose(0, callback);

        /// <summary>Closes the plug-ins one after another (saving their data where bSave), then calls back.</summary>
        public void ClosePlugins(bool bSave, Action callback) => Close(0, bSave, callback);

        protected abstract void ShowPlugIn(IPlugIn plugIn);

        public virtual void Dispose()
        {
            foreach (IPlugIn plugIn in myPlugIns)
                plugIn.Dispose();
            myPlugIns.Clear();
            ActualPlugIn = null;
        }

        private void CanClose(int index, Action<bool> callback)
        {
            if (index >= myPlugIns.Count)
            {
                callback(true);
                return;
            }
            myPlugIns[index].CanClose(ok =>
            {
                if (ok)
                    CanClose(index + 1, callback);
                else
                    callback(false);
            });
        }

        private void Close(int index, bool bSave, Action callback)
        {
            if (index >= myPlugIns.Count)
            {
                callback?.Invoke();
                return;
            }
            myPlugIns[index].Close(bSave, () => Close(index + 1, bSave, callback));
        }
    }
}
