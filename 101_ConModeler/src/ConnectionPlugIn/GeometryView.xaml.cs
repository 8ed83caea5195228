/*
 * Geometry task view that shows a help text matching the connection's analysis check and updates
 * it whenever the owner raises OnChangedConnItem. Subscription to that event follows both the data
 * context and the control's Loaded and Unloaded events, so the handler is attached at most once
 * and only while the control is loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using SyneLin.WsBase;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Interakční logika pro GeometryView.xaml
  /// </summary>
  public partial class GeometryView : UserControl
  {
    public GeometryView()
    {
      InitializeComponent();
      DataContextChanged += new DependencyPropertyChangedEventHandler(BeamView_DataContextChanged);

      // Enabled only when SharedAppData.IsCustomUIMode reports true for 32 or for 256.
      IsEnabled = SharedAppData.IsCustomUIMode(32) || SharedAppData.IsCustomUIMode(256);
    }

    private TaskGeometryVM myVM { get { return (TaskGeometryVM)DataContext; } }

    void BeamView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      TaskGeometryVM dataContext = e.NewValue as TaskGeometryVM;
      if (mySubscribedVM != null)
      {
        mySubscribedVM.Owner.OnChangedConnItem -= Owner_OnChangedConnItem;
        mySubscribedVM = null;
      }
      if (dataContext != null)
      {
        InitializeInternal(dataContext);
        // Subscribes to a new context only while loaded; before loading, UserControl_Loaded does
        // it.
        if (bLoaded)
        {
          mySubscribedVM = dataContext;
          mySubscribedVM.Owner.OnChangedConnItem += Owner_OnChangedConnItem;
        }
      }
    }

    private void InitializeInternal(TaskGeometryVM inputVM)
    {
      RefreshAnalysisCheck(inputVM);
    }


    private void RefreshAnalysisCheck(TaskGeometryVM inputVM)
    {
      // Stress variants get the stress help text and stiffness variants the stiffness text.
      switch (inputVM.Owner.Wrapper.HeaderData.AnalysisCheck)
      {
        case ConnectionHeaderData.AnalysisCheckType.Stress:
        case ConnectionHeaderData.AnalysisCheckType.StressSemiRigid:
        case ConnectionHeaderData.AnalysisCheckType.StressRigid:
          myHelpMsg.Text = Properties.Resource.StressHelpMsg;
          break;

        case ConnectionHeaderData.AnalysisCheckType.Stiffness:
        case ConnectionHeaderData.AnalysisCheckType.StiffnessSemiRigid:
          myHelpMsg.Text = Properties.Resource.StiffnessHelpMsg;
          break;

        default:
          throw new NotImplementedException();
      }
    }

    private void Owner_OnChangedConnItem()
    {
      RefreshAnalysisCheck(myVM);
    }

    #region Fix for duplicate boundary states

    /// <summary>
    /// Guards against subscribing twice when Loaded fires again without an Unloaded in between.
    /// </summary>
    bool bLoaded = false;

    /// <summary>
    /// The view model whose event is currently subscribed, kept so the handler can be removed from
    /// it even after the data context has changed.
    /// </summary>
    TaskGeometryVM mySubscribedVM = null;

    private void UserControl_Unloaded(object sender, RoutedEventArgs e)
    {
      if (bLoaded)
      {
        if (mySubscribedVM != null)
        {
          mySubscribedVM.Owner.OnChangedConnItem -= Owner_OnChangedConnItem;
          mySubscribedVM = null;
        }
        bLoaded = false;
      }
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      if (!bLoaded)
      {
        mySubscribedVM = myVM;
        mySubscribedVM.Owner.OnChangedConnItem += Owner_OnChangedConnItem;
        bLoaded = true;
      }
    }
    #endregion
  }
}
