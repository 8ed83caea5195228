namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
  #region Usings

  using System.Collections.Generic;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Documents;
  using System.Windows.Input;
  using GALVENO.Concrete.ServicePoint;
  using CI.ConcService.Presentation;
  using CI.ConcService.Presentation.SectionResultsFactory;
  using GALVENO.Concrete.SingleCheckProject;
  using CI.ControlLibraryWpf;
  using CI.Diagnostic;
  using CI.SceneDrw2D;
  using GALVENO.Services.Concrete.ReinforcedSection;
  using GALVENO.Services.Concrete.Standards;
  using GALVENO.Services.MemberData.Concrete;
  using GALVENO.Services.MemberData.Concrete.SIA;
  using GALVENO.UI.Common;
  using GALVENO.UI.Common.Controls.IdeaGrid;
  using GALVENO.UI.Services.Concrete.ReinforcedSection;

  #endregion Usings
  /// <summary>
  /// Interaction logic for ColumnDataSIAControl.xaml
  /// </summary>
  public partial class ColumnDataSIAControl : ObjectPresentationControl
  {
    #region Private Fields
    private Scene2D scene = new Scene2D();

    #endregion	Private Fields

    #region Properties
    public GALVENO.Concrete.SingleCheckProject.IRcsModeler RcsModeler { get; set; }
    #endregion  Properties

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="ColumnDataSIAControl" /> class.
    /// </summary>
    public ColumnDataSIAControl ()
    {
      InitializeComponent ();
      SceneControl2D.PresenterScene.CoordShapeFlag = CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.NoneShape;
      // Registered as a routed handler so that model edits raised by any child control reach this
      // panel and redraw the sketch.
      this.AddHandler (WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler (OnModelItemChanged));
    }
    #endregion  Constructors

    #region Methods
    /// <summary>
    /// Handles the Loaded event of the ObjectPresentationControl control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void ObjectPresentationControl_Loaded (object sender, RoutedEventArgs e)
    {
      IColumnDataSIA dataContext = DataContext as IColumnDataSIA;
      if (dataContext != null)
      {
        // Row visibility changes are grouped between BeginEdit and EndEdit so the grid applies
        // them as one edit.
        grid.BeginEdit();
        EffectInputVisibility (dataContext.ImperfectionsInput == InputValue.Initialization);
        grid.EndEdit();
      }

      // Without a modeler supplied from outside, a default one limited to RealSection is created,
      // so the child control and the functionality check never see null.
      if (RcsModeler == null)
      {
        RcsModeler = new RcsModeler () { Functionality = new List<RcsFuncion> () { RcsFuncion.RealSection } };
      }

      columnDataControl.RcsModeler = RcsModeler;
      // The import combo replaces the normal one only when the modeler offers GALVENO or CIUI
      // functionality and the data is set to Import. Otherwise the default layout from the XAML
      // stays in place.
      if (RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.CI || c == RcsFuncion.CIUI) && dataContext != null && dataContext.ImperfectionsInput == InputValue.Import)
      {
        this.columnsEffectInputTT.ToolTip = PrideZa.Translation.Resources.AddDataDictionary_ImportedTT;
        this.effectInputValue.Visibility = Visibility.Collapsed;
        this.effectInputValueImport.Visibility = Visibility.Visible;
      }

      RefreshScene ();
    }

    /// <summary>
    /// Valueses the type combo box selection changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs" /> instance containing the event data.</param>
    private void ValueTypeComboBox_SelectionChanged (object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      if (e.AddedItems.Count > 0)
      {
        // The Tag ("Y" or "Z") on the sending combo picks which user-value row to toggle. The row
        // is shown only for Initialization. A selection that only removes items leaves visibility
        // unchanged.
        bool visible = (ValueTypecSia)((ValueDescriptionPair)e.AddedItems[0]).Key == ValueTypecSia.Initialization;
        string tag = (sender as FrameworkElement).Tag.ToString();
        ValueTypeVisibility (visible, tag);
      }
    }

    /// <summary>
    /// Valueses the type visibility.
    /// </summary>
    /// <param name="visible">if set to <c>true</c> [visible].</param>
    /// <param name="tag">The tag.</param>
    private void ValueTypeVisibility (bool visible, string tag)
    {
      // Tags other than "Y" or "Z" are ignored.
      if (tag == "Y")
      {
        this.rowUserValuecY.IsVisible = visible;
      }
      else if (tag == "Z")
      {
        this.rowUserValuecZ.IsVisible = visible;
      }
    }

    /// <summary>
    /// Effects the combo box selection changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs" /> instance containing the event data.</param>
    private void EffectComboBox_SelectionChanged (object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      if (e.AddedItems.Count > 0)
      {
        bool visible = (InputValue)((ValueDescriptionPair)e.AddedItems[0]).Key == InputValue.Initialization;
        grid.BeginEdit();
        EffectInputVisibility (visible);
        grid.EndEdit();
      }
    }

    /// <summary>
    /// Effects the input visibility.
    /// </summary>
    /// <param name="visible">if set to <c>true</c> [visible].</param>
    private void EffectInputVisibility (bool visible)
    {
      // Walks the rows from last to first and stops before index 0, so the first row (the
      // input-mode combo) always stays visible while every row below it is shown or hidden
      // together.
      for (int i = this.grid.RowDefinitions.Count - 1; i > 0; i--)
      {
        this.grid.RowDefinitions[i].IsVisible = visible;
      }

      // Showing all rows also revealed both user-value rows; each must then be hidden again unless
      // its own value type is Initialization. This assumes DataContext is an IColumnDataSIA here,
      // since a null cast would throw.
      if (visible == true)
      {
        IColumnDataSIA dataContext = DataContext as IColumnDataSIA;
        ValueTypeVisibility (dataContext.ValueTypeOfcY == ValueTypecSia.Initialization, "Y");
        ValueTypeVisibility (dataContext.ValueTypeOfcZ == ValueTypecSia.Initialization, "Z");
      }
    }

    /// <summary>
    /// Refreshes the scene.
    /// </summary>
    private void RefreshScene ()
    {
      IColumnDataSIA columnData = this.DataContext as IColumnDataSIA;
      if (columnData != null)
      {
        // The shared scene is emptied first, so each redraw does not pile new shapes on top of the
        // old ones.
        this.scene.ClearItems();
        ColumnDataPresenter.Present(null, columnData, 1, scene);
        this.SceneControl2D.PresenterScene.RewriteScene(scene, true);
        this.SceneControl2D.PresenterScene.ZoomAll(3);
      }
    }
    #endregion	Methods

    #region CaseServiceObjectPresentation Members
    /// <summary>
    /// Called when model ModelItemChanged.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="ModelItemChangedEventArgs"/> instance containing the event data.</param>
    private void OnModelItemChanged (object sender, ModelItemChangedEventArgs e)
    {
      // Only changes whose bound item is column data trigger a redraw; other model edits inside
      // the panel leave the sketch alone.
      if (e.BindingExpression.DataItem is IColumnDataSIA)
      {
        this.RefreshScene();
      }
    }

    #endregion CaseServiceObjectPresentation Members
  }


}
