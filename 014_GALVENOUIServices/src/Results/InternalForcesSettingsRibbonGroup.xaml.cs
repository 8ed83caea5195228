/*
 * Ribbon group that edits internal force display settings through the
 * InternalForcesSettingsViewModel in its DataContext. The constructor loads the current
 * InternalForcesSettings, at first the metadata default, into the view model, and writes each new
 * model from ModelChanged back to the property. Because the property binds two-way by default,
 * that new object reaches the bound source, and the change callback then loads it into the view
 * model again.
 */
using System.ComponentModel;
using System.Windows;
using GALVENO.UI.Results;
using GALVENO.Results;

namespace GALVENO.UI.Services.Results
{
  public partial class InternalForcesSettingsRibbonGroup
  {
    /// <summary>
    /// The default value is one instance created when the property is registered.
    /// </summary>
    public static readonly DependencyProperty InternalForcesSettingsProperty = DependencyProperty.Register(nameof(InternalForcesSettings),
      typeof(InternalForcesSettings),
      typeof(InternalForcesSettingsRibbonGroup),
      new FrameworkPropertyMetadata(new InternalForcesSettings(), OnInternalForcesSettingsChanged)
      {
        BindsTwoWayByDefault = true
      });

    public static readonly DependencyProperty LoadListProperty = DependencyProperty.Register(nameof(LoadList),
      typeof(ICollectionView),
      typeof(InternalForcesSettingsRibbonGroup),
      new FrameworkPropertyMetadata(null, OnLoadListChanged)
      {
        BindsTwoWayByDefault = true
      });

    public InternalForcesSettingsRibbonGroup()
    {
      InitializeComponent();
      var vm = DataContext as InternalForcesSettingsViewModel;
      vm.SetModel(InternalForcesSettings);
      vm.ModelChanged += (_, __) => { InternalForcesSettings = vm.Model; };
    }

    public InternalForcesSettings InternalForcesSettings
    {
      get => (InternalForcesSettings)GetValue(InternalForcesSettingsProperty);
      set => SetValue(InternalForcesSettingsProperty, value);
    }

    public ICollectionView LoadList
    {
      get => (ICollectionView)GetValue(LoadListProperty);
      set => SetValue(LoadListProperty, value);
    }

    private static void OnInternalForcesSettingsChanged(DependencyObject d,
      DependencyPropertyChangedEventArgs e)
    {
      ((InternalForcesSettingsRibbonGroup)d).OnInternalForcesSettingsChanged(e.NewValue as InternalForcesSettings);
    }

    private static void OnLoadListChanged(DependencyObject d,
      DependencyPropertyChangedEventArgs e)
    {
      ((InternalForcesSettingsRibbonGroup)d).OnLoadListChanged(e.NewValue as ICollectionView);
    }

    private void OnInternalForcesSettingsChanged(InternalForcesSettings model)
    {
      // A null value is ignored, so the view model keeps its current settings.
      if (model == null)
        return;

      // Pattern matching skips the update when the DataContext is not the expected view model.
      if (DataContext is InternalForcesSettingsViewModel viewModel)
        viewModel.SetModel(model);
    }

    private void OnLoadListChanged(ICollectionView loadList)
    {
      if (loadList == null)
        return;

      LoadList = loadList;
    }
  }
}
