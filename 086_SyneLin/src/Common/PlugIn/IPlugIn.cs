/*
 * Defines the contract every plugin meets on top of report providing and disposal: identity,
 * tasks, views, undo/redo and lifecycle. Refresh, CanClose, Close, SaveTempData and
 * FilterItemsApplicable report back through callbacks rather than return values. Events carry the
 * sender plugin, so one handler can serve several plugins. Task changes pass the old and new task,
 * view-visibility events pass a flag, and ribbon-group events pass the controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using SyneLin.Common;
using SyneLin.Common.PlugIn.AdapterUI;

namespace SyneLin.Common.PlugIn
{
    public interface IPlugIn : IReportProvider, IDisposable
    {
        System.Guid ID { get; }
        string Name { get; }
        string ToolTip { get; }
        #region Refresh

        void Refresh(Action callback);

        #endregion

        IUrService UndoRedo { get; }
        
        #region Tasks

        IEnumerable<IPlugInTask> Tasks { get; }

        IPlugInTask ActualTask { set; get; }

        event ChangedActualTaskDelegate OnChangedActualTask;
        event ChangedActualTaskDelegate OnChangedRibbon;
        
        ICommand SetActualTaskCommand { get; }

        #endregion 

        #region CanClose + Close + SaveTempData

        void CanClose(Action<bool> callback);
        void Close(bool bSave, Action callback);

        void SaveTempData(bool bSaveChange, Action callback);

        #endregion CanClose + Close + SaveTempData

        #region View

        Control MainView { get; }
        Control DataView { get; }
        
        /// <summary>
        /// Special control is used when item visualization on the scene should be overwritten.
        /// With TypeLayout.SpecialControl the control provided by this variable should be displayed.
        /// </summary>
        Control SpecialControl { get; }
        
        event ChangeViewVisibleDelegate OnChangeVisibleDataView;

        Control DetailView { get; }

        event ChangeViewVisibleDelegate OnChangeVisibleDetailView;

        event VisibleRibbonGroupsDelegate OnVisibleRibbonGroup;

        event ChangeViewVisibleDelegate OnSetVerticalLayout;

        
        #endregion

        /// <summary>
        /// Takes the candidate items and hands the resulting items to the callback instead of
        /// returning them.
        /// </summary>
        void FilterItemsApplicable(IEnumerable<ModelItemIdentifier> items, Action<IEnumerable<ModelItemIdentifier>> callback);

        event ChangedDataDelegate OnChangedData;
    }

    /// <summary>
    /// IPlugInAdmin.OnChangedActualPlugIn uses this to report the previous and new actual plugin.
    /// </summary>
    public delegate void ChangedActualPlugInDelegate(IPlugIn _old, IPlugIn _new);

    public delegate void ChangedActualTaskDelegate(IPlugIn sender, IPlugInTask _old, IPlugInTask _new);
    public delegate void ChangeViewVisibleDelegate(IPlugIn sender, bool visible);
    public delegate void VisibleRibbonGroupsDelegate(IPlugIn sender, IEnumerable<Control> groups);
}
