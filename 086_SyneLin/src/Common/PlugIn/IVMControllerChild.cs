/*
 * Declares a child view model that IVMControllerMulti.GetChild returns by task ID. It covers
 * initialization and cleanup, enter and leave, views, and ribbon contributions for a given ribbon
 * type. Its scene providers hand a Scene2D to a callback.
 */
using System;
using System.Collections.Generic;
using CI.SceneDrw2D;
using SyneLin.PlugIn.Framework;
using Prism.Commands;
using System.Windows.Controls;

namespace SyneLin.Common.PlugIn
{
    public interface IVMControllerChild : IDisposable
    {
        void InitializeVM(bool bStart);
        void CleanVM();

        void Enter(); 
        void Leave();

        void OnDataChanged(DataChangedEventArg arg);

        Control GetMainControl();
        Control GetDataControl();
        Control GetDetailControl();

        void OnIdle();

        void AddRibbonControls(List<Control> controls, TypeRibbon typeRibbon);

        DelegateCommand<String> ActionCommand { get; }
        
        void SceneProvider(Action<Scene2D> callback);
        void DetailSceneProvider(Action<Scene2D> callback);
        void OnSceneRegenerate();
    }
}
