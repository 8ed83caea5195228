using System.Windows;

namespace SyneLin.PlugIn.Framework
{
    /// <summary>
    /// Arranges the docking panes and tells which ribbon kind the window uses.
    /// </summary>
    public interface IFrameworkLayout
    {
        /// <summary>
        /// Reshapes the panes for a task; customLayout marks a layout specific to that task.
        /// </summary>
        void SwitchLayout(TypeLayout layout, string taskIdent, bool customLayout);

        /// <summary>
        /// Reshapes the panes for a task that has no layout of its own (the page's layout).
        /// </summary>
        void SwitchLayout(TypeLayout layout, string taskIdent);

        bool NavigatorHidden { get; set; }
        bool DataHidden { get; set; }
        bool DetailHidden { get; set; }
        bool UndoButtonsHidden { get; set; }

        FrameworkElement AreaWithoutRibbbonAndStatus { get; }
        /// <summary>
        /// Tells plug-ins which ribbon kind to build controls for, as in AddRibbonControls.
        /// </summary>
        TypeRibbon RibbonDestination { get; }

        void DockingRefresh();
        /// <summary>
        /// Stores the current docking arrangement so it can be restored.
        /// </summary>
        void SaveLayoutDocking();
        void SetFocus();
    }

    public enum TypeRibbon
    {
        Telerik,
        Fluent
    }

    public enum TypeLayout
    {
        Horizontal,
        Vertical,
        /// <summary>
        /// Navigator, data and detail: the data and detail panes docked below the scene.
        /// </summary>
        NDD,
        /// <summary>
        /// The layouts that other versions' task owners name: 040's MainRegionController (Standard,
        /// SceneOnly), 101's ConnectionPlugIn (Large, Default), 107's PlugInTendonCheck (Big, Medium).
        /// </summary>
        Standard,
        SceneOnly,
        Large,
        Default,
        Big,
        Medium
    }

}
