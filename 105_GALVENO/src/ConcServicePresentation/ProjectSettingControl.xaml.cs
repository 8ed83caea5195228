/*
 * Edits project settings on a clone of the model. OnModelChanged puts a clone of the incoming
 * ProjectDataViewModel into DataContext, so edits do not touch the model until Commit. Commit
 * pushes the clone back through UpdateModel and copies its concrete and general project data onto
 * the model's own objects. It then points the clone at those objects and releases it, while Cancel
 * only releases the clone. The control also shows or hides member settings by country and hides
 * the credentials area when the modeler offers MPRL export.
 */
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.ConcServicePresentation.Presenters.RcsModelerPresentation;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Concrete.ServicePoint.AddData;
using System.Linq;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// Interaction logic for ProjectSettingControl.xaml
    /// </summary>
    public partial class ProjectSettingControl : ObjectViewModelControlBase
    {
        #region constructor

        public ProjectSettingControl()
        {
            this.InitializeComponent();
        }
        #endregion

        public override bool Commit()
        {
            var viewModel = this.DataContext as ProjectDataViewModel;
            var vm = this.Model as ProjectDataViewModel;
            // The model's own data objects are taken first, so the values copied from the clone
            // land in these instances instead of replacing them.
            var p = vm.ProjectDataConcreteVM.ProjectDataConcrete;
            var d = vm.ProjectDataConcreteVM.ProjectData;

            UpdateModel(this.DataContext, this.Model);
            CI.Common.ReflectionTools.CopyProperties(viewModel.ProjectDataConcreteVM.ProjectDataConcrete, p);
            CI.Common.ReflectionTools.CopyProperties(viewModel.ProjectDataConcreteVM.ProjectData, d);

            // After this, the clone and the model share the same data instances.
            viewModel.ProjectDataConcreteVM.ProjectDataConcrete = p;
            viewModel.ProjectDataConcreteVM.ProjectData = d;


            if (viewModel != null)
            {
                viewModel.Release();
            }
            return base.Commit();
        }

        public override void Cancel()
        {
            var viewModel = this.DataContext as ProjectDataViewModel;

            if (viewModel != null)
            {
                viewModel.Release();
            }

            base.Cancel();
        }

        #region protected & private metods

        protected override void OnModelChanged(object oldValue, object newValue)
        {
            if (newValue == null)
            {
                return;
            }

            // When the same model instance is set again, the existing clone and its edits stay in
            // place.
            if (oldValue == newValue)
            {
                return;
            }

            // The clone, not the model itself, becomes DataContext, so bindings edit a copy.
            object viewModel = ((ProjectDataViewModel)newValue).Clone();
            this.DataContext = viewModel;
        }

        #endregion

        private void CodeSettingControl_Click(object sender, RoutedEventArgs e)
        {
            var vm = (e.Source as CodeSettingControl).DataContext as MemberTypeViewModel;
            if (vm != null)
            {
                // Taiwan hides both the member settings and the 1D column; every other country
                // shows both.
                if ((vm.CountryCode == CountryCode.Taiwan))
                {
                    vm.MemberSettingsVisibility = false;
                    vm.Member1DColumnVisibility = false;
                }
                else
                {
                    vm.MemberSettingsVisibility = true;
                    vm.Member1DColumnVisibility = true;
                }
            }


            // Handled stops the click from bubbling past this control.
            e.Handled = true;
        }

        private void ProjectSettingControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = this.DataContext as ProjectDataViewModel;
            if (vm != null)
            {
                // Checked once on Loaded, so DataContext must already hold the
                // ProjectDataViewModel by then; otherwise nothing is hidden.
                if (vm.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.MPRLExport))
                {
                    this.ProjectCredentials.Visibility = Visibility.Collapsed;
                }
            }
        }
    }
}
