/*
 * Hosts the 3D scene and three floating windows (model items, project info, results color
 * spectrum) that are anchored to the main window and the scene. The constructor builds each window
 * and records it in a dictionary keyed by FloatingWindow. It then subscribes on the UI thread to
 * the backstage open-state event and the per-window visibility event. Opening the backstage hides
 * the scene and every floating window that is not closed, and closing it shows them again.
 * Selection is initialized on the scene, which is then handed to the presentation service and,
 * when the controller is a SelectionController, to that controller.
 */
namespace PrideZa.SMember.Views;

using System;
using System.Collections.Generic;
using System.Windows;
using CI.Commands.Selection;
using GALVENO.Commands.Selection;
using GALVENO.UI.Common.Controls;
using GALVENO.UI.Common.Events;
using GALVENO.UI.Common.Selection;
using PrideZa.SMember.Services;
using PrideZa.SMember.ViewModels.Events;
using PrideZa.SMember.Views.Results;
using PrideZa.SMember.Views.Settings;
using PrideZa.SMember.Views.Utility;
using Prism.Events;

/// <summary>
/// Main content view covering the 3D view and floating windows.
/// </summary>
public partial class ContentView
{
    /// <summary>
    /// Maps each floating window kind to its window so visibility events can address windows one by
    /// one; each kind is added once, since Dictionary.Add throws on a duplicate key.
    /// </summary>
    private readonly Dictionary<FloatingWindow, AutoPositionFloatingWindow> floatingWindows = new Dictionary<FloatingWindow, AutoPositionFloatingWindow>();

    public ContentView(IEventAggregator ea, IPresentationService presentationSevice, ISelectionController selController)
    {
        // InitializeComponent runs first so the scene field exists before the floating windows are
        // anchored to it.
        this.InitializeComponent();
        this.InitializeModelEntitiesComponent();
        this.InitializeProjectInfoComponent();
        this.InitializeResultsColorSpectrumComponent();

        // With a null aggregator the view gets no event-driven visibility changes. The flag is
        // inverted: a backstage that is open (true) hides the components.
        ea?.GetEvent<BackstageOpenStateChangedEvent>().Subscribe(
            open => this.SetComponentVisibility(!open),
            ThreadOption.UIThread);

        ea?.GetEvent<SetFloatingWindowVisibilityEvent>().Subscribe(
            e => this.SetFloatingWindowsVisibility(e),
            ThreadOption.UIThread);

        // Selection is initialized before the scene is handed to the presentation service and the
        // selection controller.
        this.scene.Scene.InitializeSelection();
        presentationSevice.SetScene(this.scene.Scene);

        // Only the concrete SelectionController receives the scene; other ISelectionController
        // implementations are left untouched.
        if (selController is SelectionController ctrl)
        {
            ctrl.SetScene(this.scene.Scene);
        }
    }

    private void InitializeModelEntitiesComponent()
    {
        ModelEntitiesView view = new ModelEntitiesView();
        view.VerticalAlignment = VerticalAlignment.Top;

        AutoPositionFloatingWindow win = this.CreateRightWindow(view);
        win.Show();

        this.floatingWindows.Add(FloatingWindow.ModelItems, win);
    }

    private void InitializeProjectInfoComponent()
    {
        // Anchored to the top-left, 10 right and 35 down, unlike the two windows built by
        // CreateRightWindow.
        AutoPositionFloatingWindow win = new AutoPositionFloatingWindow(
            Application.Current.MainWindow,
            this.scene,
            FloatingWindowPositionMode.TopLeft);

        ProjectInfoView view = new ProjectInfoView();
        view.VerticalAlignment = VerticalAlignment.Top;

        win.Content = view;
        win.HorizontalOffset = 10;
        win.VerticalOffset = 35;
        win.Show();

        this.floatingWindows.Add(FloatingWindow.ProjectInfo, win);
    }

    private void InitializeResultsColorSpectrumComponent()
    {
        PrideZa.SMember.Views.Results.ResultsColorSpectrumView view = new PrideZa.SMember.Views.Results.ResultsColorSpectrumView();
        view.VerticalAlignment = VerticalAlignment.Top;
        // The color spectrum gets a fixed 200 by 400 size; the other two views size themselves.
        view.Height = 400;
        view.Width = 200;

        AutoPositionFloatingWindow win = this.CreateRightWindow(view);
        win.Show();

        this.floatingWindows.Add(FloatingWindow.ResultsColorSpectrum, win);
    }

    private AutoPositionFloatingWindow CreateRightWindow(object content)
    {
        // Both right-hand windows use the same bottom-right mode and the same offsets (-20, 150),
        // so they share one position.
        AutoPositionFloatingWindow win = new AutoPositionFloatingWindow(Application.Current.MainWindow, this.scene, FloatingWindowPositionMode.BottomRight);
        win.Content = content;
        win.HorizontalOffset = -20;
        win.VerticalOffset = 150;
        return win;
    }

    private void SetComponentVisibility(bool visible)
    {
        // The scene uses Hidden, which keeps its layout space, while the floating windows use
        // Collapsed.
        this.scene.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
        this.SetFloatingWindowsVisibility(visible);
    }

    private void SetFloatingWindowsVisibility(bool visible)
    {
        foreach (AutoPositionFloatingWindow win in this.floatingWindows.Values)
        {
            // Windows that are already closed are skipped and keep their state.
            if (win.IsClosed)
                continue;
            win.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Keys are FloatingWindow values passed as integers. A key that is not defined in the enum, or
    /// a kind with no window, is skipped, so an unknown key such as 99 changes nothing.
    /// </summary>
    private void SetFloatingWindowsVisibility(IDictionary<int, bool> windowsVisibility)
    {
        foreach (KeyValuePair<int, bool> pair in windowsVisibility)
        {
            if (!Enum.IsDefined(typeof(FloatingWindow), pair.Key)) continue;
            FloatingWindow which = (FloatingWindow)pair.Key;
            if (!this.floatingWindows.TryGetValue(which, out AutoPositionFloatingWindow? win))
                continue;
            // A window with no presentation source, or a disposed one, is skipped and its
            // visibility is not set.
            PresentationSource source = PresentationSource.FromVisual(win);
            if (source == null || source.IsDisposed)
                continue;
            win.Visibility = pair.Value ? Visibility.Visible : Visibility.Collapsed;
            // Only windows being shown are repositioned; collapsed ones keep their last position.
            if (pair.Value)
                win.UpdatePosition();
        }
    }

}
