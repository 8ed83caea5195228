/*
 * Declares the view settings contract, joining model-item, comparison, change-notification and
 * selection-settings interfaces with properties for view mode, 1-D member view, design data and
 * highlighted members, plus an enum for cross-section drawing.
 */
namespace GALVENO.PresenterSetup.Settings
{
    using System;
    using System.ComponentModel;
    using GALVENO.Commands.Selection;
    using CI.Common.Collection;
    using CI.DataModel;

    public interface IViewSetting : IModelItem, IComparable, INotifyPropertyChanged, ISelectionViewSettings
    {
        ViewMode ViewMode { get; set; }

        ViewMember1D ViewMember1D { get; set; }

        DesignData DesignData { get; set; }

        /// <summary>
        /// Get-only, so callers change the highlighted set through this collection instead of
        /// replacing it.
        /// </summary>
        RemoveAllObservableCollection<IModelItem> HighlitedMembers { get; }

        bool EnableNotification { get; set; }

        ViewCssDimLines ViewCssDimLines { get; set; }
    }

    /// <summary>
    /// Whether to display material points &amp; dim for 3D &amp; unwrapped mode
    /// </summary>
    public enum ViewCssDimLines
    {
        Css,
        TendonDim,
        TendonStat,
        NoDraw,
    }
}
