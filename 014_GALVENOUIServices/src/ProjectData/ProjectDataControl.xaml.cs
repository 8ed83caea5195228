/*
 * Hosts a property grid that edits project data through the ProjectDataViewModel in the
 * DataContext. Values flow both ways: setting ProjectData loads it into the view model, and each
 * edit in the view model produces a new model that is written back to ProjectData. The view
 * model's SetModel does not raise ModelChanged, so this round trip does not loop.
 */
using System.Windows;
using CI.Common;
using CI.ProjectData;
using GALVENO.UI.Common.Mvvm;
using Resources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.ProjectData
{
  public partial class ProjectDataControl
  {
    public static readonly DependencyProperty ProjectDataProperty = DependencyProperty.Register(nameof(ProjectData),
      typeof(IProjectData),
      typeof(ProjectDataControl),
      new FrameworkPropertyMetadata(OnProjectDataChanged)
      {
        BindsTwoWayByDefault = true
      });

    public ProjectDataControl()
    {
      InitializeComponent();

      var vm = DataContext as ProjectDataViewModel;
      vm.ModelChanged += (_,__) => { ProjectData = vm.Model; };
      // The view model is stored in the base field before BuildProperties runs, because AddString
      // binds each row to that field when no source is given.
      viewModel = vm;

      BuildProperties();
      propertyGrid.ItemsSource = Items;
    }

    public IProjectData ProjectData
    {
      get => (IProjectData)GetValue(ProjectDataProperty);
      set => SetValue(ProjectDataProperty, value);
    }

    private static void OnProjectDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((ProjectDataControl)d).OnProjectDataChanged(e.NewValue as IProjectData);
    }

    private void OnProjectDataChanged(IProjectData model)
    {
      // A null value is ignored, so clearing the property leaves the grid showing the previous
      // project.
      if (model == null)
        return;

      var viewModel = DataContext as ProjectDataViewModel;
      viewModel?.SetModel(model);
    }


    private void BuildProperties()
    {

      AddCategory("pp", PrideZa.Translation.Resources.ProjectParameters);
      // DesignCode is read-only here because it is set only from the model's code in SetModel.
      AddString("pp", nameof(ProjectDataViewModel.DesignCode), PrideZa.Translation.Resources.ProjectData_CodeSettingControl_code, readOnly: true);


      AddCategory( DefaultCategory, PrideZa.Translation.Resources.Identification);
      AddString(DefaultCategory, nameof(ProjectDataViewModel.Name),  PrideZa.Translation.Resources.AddDataDictionary_name);
      AddString(DefaultCategory, nameof(ProjectDataViewModel.Number), PrideZa.Translation.Resources.ReinfSectionDictionary_number);
      AddString(DefaultCategory, nameof(ProjectDataViewModel.Author), PrideZa.Translation.Resources.WizardDialog_author);
      AddString(DefaultCategory, nameof(ProjectDataViewModel.Description), PrideZa.Translation.Resources.CodeValuesDictionary_description);
      AddString(DefaultCategory, nameof(ProjectDataViewModel.Date), PrideZa.Translation.Resources.ConnInProject_date);


      propertyGrid.ItemsSource = Items;
    }
  }
}
