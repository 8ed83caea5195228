using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using CI.SceneDrw2D;
using SyneLin.PlugIn.Framework;
using Unity;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// A plug-in's view model with one child view model for each task T (made by
    /// <see cref="CreateChilds"/> on first use; the view model may stand as a task itself). The
    /// actual task's child gives the views and the ribbon; entering a task leaves the old child
    /// and enters the new one; setting the data up, cleaning it and each change of it go to every
    /// child.
    /// </summary>
    public abstract class VMControllerMulti<D, S, T> : VMController<D, S>, IVMControllerMulti, IVMControllerChild where D : class where S : class
    {
        protected Dictionary<T, IVMControllerChild> myChildVM = new Dictionary<T, IVMControllerChild>();
        private bool myChildsCreated;

        protected VMControllerMulti(IUnityContainer container, IPlugIn owner) : base(container, owner)
        {
        }

        /// <summary>The child view models by task.</summary>
        public Dictionary<T, IVMControllerChild> ChildTasks
        {
            get
            {
                if (!myChildsCreated)
                {
                    myChildsCreated = true;
                    CreateChilds(myChildVM);
                }
                return myChildVM;
            }
        }

        /// <summary>The child of the actual task (null when no child stands for it).</summary>
        public IVMControllerChild ActualChild => GetChild(TaskID);

        /// <summary>Adds a child view model for each task.</summary>
        protected abstract void CreateChilds(Dictionary<T, IVMControllerChild> childVM);

        public IVMControllerChild GetChild(string taskID)
        {
            return taskID == null ? null : ChildTasks.FirstOrDefault(c => c.Key.ToString() == taskID).Value;
        }

        public C GetChild<C>(string taskID) where C : class, IVMControllerChild => GetChild(taskID) as C;

        /// <summary>Leaves the old task's child and enters the new one's.</summary>
        public override string TaskID
        {
            get { return base.TaskID; }
            set
            {
                if (value == base.TaskID)
                    return;
                OtherChild(ActualChild)?.Leave();
                base.TaskID = value;
                OtherChild(ActualChild)?.Enter();
                UpdateRibbon();
            }
        }

        public override bool CanEnableTask(string task) => GetChild(task) != null;

        protected override void InitializeDataContract(bool bStart)
        {
            foreach (IVMControllerChild child in Others)
                child.InitializeVM(bStart);
        }

        protected override void CleanDataContract()
        {
            foreach (IVMControllerChild child in Others)
                child.CleanVM();
        }

        /// <summary>The actual task's main view, else the drawing.</summary>
        public override Control GetMainControl() => OtherChild(ActualChild)?.GetMainControl() ?? base.GetMainControl();

        public override Control GetDataControl() => OtherChild(ActualChild)?.GetDataControl();

        public override Control GetDetailControl() => OtherChild(ActualChild)?.GetDetailControl();

        /// <summary>The actual task's controls, for the ribbon kind of the window's layout.</summary>
        public override IEnumerable<Control> GetRibbonControls()
        {
            var controls = new List<Control>();
            TypeRibbon ribbon = _container.IsRegistered<IFrameworkLayout>() ? _container.Resolve<IFrameworkLayout>().RibbonDestination : default(TypeRibbon);
            OtherChild(ActualChild)?.AddRibbonControls(controls, ribbon);
            return controls;
        }

        public override void OnIdle()
        {
            OtherChild(ActualChild)?.OnIdle();
        }

        /// <summary>The actual task's child draws its scene again; the drawing shows the child's scene.</summary>
        public override void RaiseMainSceneRegenerate()
        {
            OtherChild(ActualChild)?.OnSceneRegenerate();
            base.RaiseMainSceneRegenerate();
        }

        protected override void SceneProvider(Action<Scene2D> callback)
        {
            IVMControllerChild child = OtherChild(ActualChild);
            if (child != null)
                child.SceneProvider(callback);
            else
                base.SceneProvider(callback);
        }

        protected override void DispatchDataChanged(DataChangedEventArg arg)
        {
            foreach (IVMControllerChild child in Others)
                child.OnDataChanged(arg);
            base.DispatchDataChanged(arg);
        }

        protected override void OnDispose()
        {
            foreach (IVMControllerChild child in Others)
                child.Dispose();
            myChildVM.Clear();
        }

        #region The view model as a task of its own

        public virtual void InitializeVM(bool bStart)
        {
        }

        public virtual void CleanVM()
        {
        }

        public virtual void Enter()
        {
        }

        public virtual void Leave()
        {
        }

        void IVMControllerChild.OnDataChanged(DataChangedEventArg arg) => OnDataChanged(arg);

        public virtual void AddRibbonControls(List<Control> controls, TypeRibbon typeRibbon)
        {
        }

        void IVMControllerChild.SceneProvider(Action<Scene2D> callback) => SceneProvider(callback);

        /// <summary>The callback gets the detail scene of the task (null: it draws none).</summary>
        public virtual void DetailSceneProvider(Action<Scene2D> callback) => callback?.Invoke(null);

        void IVMControllerChild.OnSceneRegenerate() => OnSceneRegenerate();

        #endregion

        private IEnumerable<IVMControllerChild> Others => ChildTasks.Values.Where(c => c != this).ToList();

        private IVMControllerChild OtherChild(IVMControllerChild child) => child == this ? null : child;
    }
}
