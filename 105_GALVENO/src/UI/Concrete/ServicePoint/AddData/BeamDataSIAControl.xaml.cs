using System.Linq;
using System.Windows;
using System.Windows.Controls;

using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SIA;
using CI.SceneDrw2D;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
  /// <summary>
  /// Interaction logic for BeamDataSIAControl.xaml
  /// </summary>
  public partial class BeamDataSIAControl : ObjectPresentationControl
  {
    #region Fields

    /// <summary>
    /// Scene storing visualization of beam data.
    /// </summary>
    private Scene2D scene = new Scene2D();

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
		public BeamDataSIAControl()
		{
      InitializeComponent();
      SceneControl2D.PresenterScene.CoordShapeFlag =
        CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.none;

      AddHandler(WpfModelItemHelper.ModelItemChangedEvent,
        new ModelItemChangedEventHandler(OnModelItemChanged));
    }

    #endregion

    /// <summary>
    /// Model to decide functionality.
    /// </summary>
    public IRcsModeler RcsModeler { get; set; }

    #region Methods

    /// <summary>
    /// Change of Support condition left.
    /// </summary>
    /// <param name="sender">Combo box firing event.</param>
    /// <param name="e">Event args.</param>
    private void SupportConditionLeft_Changed(object sender, SelectionChangedEventArgs e)
    {
      if (e.AddedItems.Count > 0)
      {
        bool rightVisible = true;
        // A custom left support hides the right support rows, and a custom right support hides the
        // left ones.
        if ((e.AddedItems[0] as ValueDescriptionPair).Key.Equals(TypeOfSupportConditions.Custom))
        {
          rightVisible = false;
        }

        RowVisibility(supportR, rightVisible);
        RowVisibility(widthR, rightVisible);

        // Rows 4 and 5 hold the right support combo box and its width panel, matching the row
        // definitions supportR and widthR.
        var ids = new int[] { 4, 5 }.ToList();
        VisibilityControlOnRows(ids, rightVisible);
      }
    }

    /// <summary>
    /// Change of support condition right.
    /// </summary>
    /// <param name="sender">Combo box firing event.</param>
    /// <param name="e">Event args.</param>
    private void SupportConditionRight_Changed(object sender, SelectionChangedEventArgs e)
    {
      if (e.AddedItems.Count > 0)
      {
        bool leftVisible = true;
        if ((e.AddedItems[0] as ValueDescriptionPair).Key.Equals(TypeOfSupportConditions.Custom))
        {
          leftVisible = false;
        }

        RowVisibility(supportL, leftVisible);
        RowVisibility(widthL, leftVisible);

        // Rows 2 and 3 hold the left support combo box and its width panel, matching supportL and
        // widthL.
        var ids = new int[] { 2, 3 }.ToList();
        VisibilityControlOnRows(ids, leftVisible);
      }
    }

    /// <summary>
    /// Row (in Grid) visibility.
    /// </summary>
    /// <param name="row">Row.</param>
    /// <param name="visible">Visibility.</param>
    private void RowVisibility(RowDefinition row, bool visible)
    {
      if (visible)
      {
        GridLengthConverter conv = new GridLengthConverter();
        // Auto height restores the row to the size of its content; a height of zero collapses it.
        GridLength auto = (GridLength) conv.ConvertFromString("Auto");
        row.Height = auto;
        return;
      }

      // A zero height only shrinks the row, so the controls in it are also collapsed separately so
      // they cannot take focus.
      row.Height = new GridLength(0);
    }

    /// <summary>
    /// Visibility of controls in rows in grid.
    /// </summary>
    /// <param name="rows">Set of rows.</param>
    /// <param name="visibility">Visibility.</param>
    private void VisibilityControlOnRows(System.Collections.Generic.IList<int> rows, bool visibility)
    {
      foreach (UIElement element in MainGrid.Children)
      {
        var r = Grid.GetRow(element);
        if (rows.Contains(r))
        {
          element.Visibility = visibility ? Visibility.Visible : Visibility.Collapsed;

          if (element is Control c)
          {
            // Hidden controls are taken out of the tab order so keyboard navigation skips them.
            c.IsTabStop = visibility;
          }
        }
      }
    }

    /// <summary>
    /// Model fires event telling control has been loaded. 
    /// </summary>
    /// <param name="sender">Model.</param>
    /// <param name="e">Event args.</param>
    private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
    {
      // Without data there is nothing to draw and no reason to check functionality.
      if (DataContext == null)
      {
        return;
      }

      if (RcsModeler != null)
      {
        // The whole control is editable only when the advanced verification module is part of the
        // available functionality; without an RcsModeler, enablement is left unchanged.
        IsEnabled = RcsModeler.GetFunctionality().Any(
          c => c == RcsFuncion.MODULE_VER_ADV);
      }

      RefreshScene();
    }

    /// <summary>
    /// Property of model changed.
    /// </summary>
    /// <param name="sender">Model.</param>
    /// <param name="e">Event args.</param>
    private void OnModelItemChanged(object sender, ModelItemChangedEventArgs e)
    {
      // Only changes to beam data redraw the sketch; changes to other bound items are ignored.
      if (e.BindingExpression.DataItem is IBeamDataSIA)
      {
        RefreshScene();
      }
    }

    /// <summary>
    /// Refresh scene
    /// </summary>
    private void RefreshScene()
    {
      IBeamDataSIA beamData = DataContext as IBeamDataSIA;
      if (beamData != null)
      {
        // The scene is cleared before it is redrawn so shapes from the previous state do not pile
        // up.
        scene.ClearItems();
        BeamDataPresenter.Present(beamData, scene);

        SceneControl2D.PresenterScene.RewriteScene(scene, true);
        // After a rewrite the view is re-zoomed so the whole beam fits.
        SceneControl2D.PresenterScene.ZoomAll(3);
      }
    }
    #endregion
  }
}
