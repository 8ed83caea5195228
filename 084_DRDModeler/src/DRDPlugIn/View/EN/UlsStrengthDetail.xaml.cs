/*
 * Code-behind for a WPF control that shows one of three Telerik grids, for concrete, reinforcement
 * or tendon results, depending on which data its view model carries. A DataContext change stores
 * the view model and switches the grids' visibility. SetTaskCheckVM must come after that, because
 * it reads the stored view model's values. The Loaded handler installs a custom sort comparer on
 * each numeric column and copies identifiers into the task-check view model, which happens only
 * when that view model has already been supplied. Selection changes in any of the grids, and
 * SetTaskCheckVM, refresh the display through SetView.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using SyneLin.Controls;
using Telerik.Windows.Controls.GridView;

namespace DRDModeler.DRDPlugIn.View.EN
{
    /// <summary>
    /// Shows the details of the ULS strength check for concrete, reinforcement and tendons.
    /// </summary>
    public partial class UlsStrengthDetail : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Taske check vm
        /// </summary>
        private TaskCheckVM taskCheckVM;

        /// <summary>
        /// my vm
        /// </summary>
        private UlsStrengthCheckResDataVM myVM;

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="UlsStrengthDetail" /> class.
        /// </summary>
        public UlsStrengthDetail()
        {
            // InitializeComponent creates the named grids and columns that every handler below
            // reads, so it runs before anything else in the constructor.
            this.InitializeComponent();
            // The subscription keeps myVM and the grid visibility in step with every later change
            // of DataContext.
            this.DataContextChanged += this.UlsStrengthDetail_DataContextChanged;
            // Both fields stay null until a DataContext of the right type arrives and
            // SetTaskCheckVM is called.
            this.myVM = null;
            this.taskCheckVM = null;
        }

        /// <summary>
        /// Sets the task check vm.
        /// </summary>
        /// <param name="vm">The vm.</param>
        internal void SetTaskCheckVM(TaskCheckVM vm)
        {
            // Precondition: myVM and its values collection must already be set, or the lookup
            // below throws a NullReferenceException.
            this.taskCheckVM = vm;
            // currentValue is replaced only when some value shares the task's
            // ConcreteOrConcreteInterface; otherwise it keeps its earlier value. FirstOrDefault
            // then picks the first such match.
            if (this.myVM.values.Any(c => c.ConcreteOrConcreteInterface == this.taskCheckVM.ConcreteOrConcreteInterface))
            {
                this.myVM.currentValue = this.myVM.values.FirstOrDefault(c => c.ConcreteOrConcreteInterface == this.taskCheckVM.ConcreteOrConcreteInterface);
            }

            this.SetView();
            // When the task is not referenced by check settings, the column at index 7 of the
            // concrete grid is removed. The grid must hold at least eight columns at that moment,
            // otherwise RemoveAt throws.
            if (!this.taskCheckVM.ReferencedByCheckSettings)
            {
                this.concreteList.Columns.RemoveAt(7);
            }
        }

        /// <summary>
        /// Designs the view control loaded.
        /// </summary>
        /// Calls only from XAML
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void designViewControl_Loaded(object sender, RoutedEventArgs e)
        {
            // local applications
            this.SetSelectedId();

            // library functions https://docs.telerik.com/devtools/wpf/controls/radgridview/sorting/specifying-custom-sorting
            this.sigmaEq.CustomSortComparer = new AspectComparer(this.sigmaEq.DataMemberBinding.Path.Path);
            // Each column gets its own AspectComparer, built from the path of the property the
            // column is bound to. The concrete grid's columns are covered here.
            this.epsEq.CustomSortComparer = new AspectComparer(this.epsEq.DataMemberBinding.Path.Path);
            this.sigmaCheck.CustomSortComparer = new AspectComparer(this.sigmaCheck.DataMemberBinding.Path.Path);
            this.checkValue.CustomSortComparer = new AspectComparer(this.checkValue.DataMemberBinding.Path.Path);
            this.pointX.CustomSortComparer = new AspectComparer(this.pointX.DataMemberBinding.Path.Path);
            this.pointY.CustomSortComparer = new AspectComparer(this.pointY.DataMemberBinding.Path.Path);
            this.kc.CustomSortComparer = new AspectComparer(this.kc.DataMemberBinding.Path.Path);

            // Reinforcement
            this.reinfSigmaX.CustomSortComparer = new AspectComparer(this.reinfSigmaX.DataMemberBinding.Path.Path);
            // The reinforcement grid's columns get comparers in the same way, each from its own
            // binding path.
            this.reinfEpsX.CustomSortComparer = new AspectComparer(this.reinfEpsX.DataMemberBinding.Path.Path);
            this.reinfSigmaCheck.CustomSortComparer = new AspectComparer(this.reinfSigmaCheck.DataMemberBinding.Path.Path);
            this.reinfSigmaYieldCheck.CustomSortComparer = new AspectComparer(this.reinfSigmaYieldCheck.DataMemberBinding.Path.Path);
            this.reinfCheckValue.CustomSortComparer = new AspectComparer(this.reinfCheckValue.DataMemberBinding.Path.Path);
            this.reinfPointX.CustomSortComparer = new AspectComparer(this.reinfPointX.DataMemberBinding.Path.Path);
            this.reinfPointY.CustomSortComparer = new AspectComparer(this.reinfPointY.DataMemberBinding.Path.Path);

            // Tendon
            this.tendSigmaX.CustomSortComparer = new AspectComparer(this.tendSigmaX.DataMemberBinding.Path.Path);
            // The tendon grid's columns get comparers in the same way, each from its own binding
            // path.
            this.tendEpsX.CustomSortComparer = new AspectComparer(this.tendEpsX.DataMemberBinding.Path.Path);
            this.tendSigmaCheck.CustomSortComparer = new AspectComparer(this.tendSigmaCheck.DataMemberBinding.Path.Path);
            this.tendSigmaYieldCheck.CustomSortComparer = new AspectComparer(this.tendSigmaYieldCheck.DataMemberBinding.Path.Path);
            this.tendCheckValue.CustomSortComparer = new AspectComparer(this.tendCheckValue.DataMemberBinding.Path.Path);
            this.tendPointX.CustomSortComparer = new AspectComparer(this.tendPointX.DataMemberBinding.Path.Path);
            this.tendPointY.CustomSortComparer = new AspectComparer(this.tendPointY.DataMemberBinding.Path.Path);
        }

        /// <summary>
        /// Data Context Changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private void UlsStrengthDetail_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // With a DataContext of another type, myVM becomes null and the grid visibility is
            // left as it was.
            this.myVM = this.DataContext as UlsStrengthCheckResDataVM;

            if(this.myVM != null)
            {
                // The tests run in a fixed order: condInfo first, then ceInteractionPoints, then
                // ceInteractionPath. A view model that carries more than one of them shows only
                // the grid of the first match, and one with none collapses all three grids.
                if (this.myVM.condInfo != null)
                {
                    this.concreteList.Visibility = Visibility.Visible;
                    this.reinforcementList.Visibility = Visibility.Collapsed;
                    this.tendonList.Visibility = Visibility.Collapsed;
                }
                else if (this.myVM.ceInteractionPoints != null)
                {
                    this.reinforcementList.Visibility = Visibility.Visible;
                    this.concreteList.Visibility = Visibility.Collapsed;
                    this.tendonList.Visibility = Visibility.Collapsed;
                }
                else if (this.myVM.ceInteractionPath != null)
                {
                    this.tendonList.Visibility = Visibility.Visible;
                    this.concreteList.Visibility = Visibility.Collapsed;
                    this.reinforcementList.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.concreteList.Visibility = Visibility.Collapsed;
                    this.reinforcementList.Visibility = Visibility.Collapsed;
                    this.tendonList.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Concrete list selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelectionChangeEventArgs" /> instance containing the event data.</param>
        private void concreteList_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // All three selection handlers do the same thing, re-running SetView after the
            // selection changes.
            this.SetView();
        }

        /// <summary>
        /// Reinforcement list selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelectionChangeEventArgs" /> instance containing the event data.</param>
        private void reinforcementList_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            this.SetView();
        }

        /// <summary>
        /// Tendons list selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelectionChangeEventArgs" /> instance containing the event data.</param>
        private void tendonList_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            this.SetView();
        }
        /// <summary>
        /// Sets the selected id.
        /// </summary>
        private void SetSelectedId()
        {
            // This uses the same order of tests as the DataContext handler, and writes different
            // identifier fields for each kind of result.
            if (this.myVM != null)
            {
                if (this.myVM.condInfo != null)
                {
                    // Nothing is written when taskCheckVM is still null, for example when the
                    // control loads before SetTaskCheckVM has been called.
                    if (this.taskCheckVM != null)
                    {
                        // For concrete results, the member and condition ids come from
                        // MemberDesign, which must be non-null once condInfo is set.
                        this.taskCheckVM.TaskCheckId = this.myVM.MemberDesign.IdMember;
                        this.taskCheckVM.ConditionId = this.myVM.MemberDesign.IdCondition;
                    }
                }
                else if (this.myVM.ceInteractionPoints != null)
                {
                    if (this.taskCheckVM != null)
                    {
                        // For reinforcement results, both values come from CrossSection.
                        this.taskCheckVM.SettingsID = this.myVM.CrossSection.IdCrossSection;
                        this.taskCheckVM.LoadCaseOrCicse = this.myVM.CrossSection.extr;
                    }
                }
                else if (this.myVM.ceInteractionPath != null)
                {
                    if (this.taskCheckVM != null)
                    {
                        // For tendon results, both values come from ConnectionDesign.
                        this.taskCheckVM.BoltIdAndNumber = this.myVM.ConnectionDesign.IdConnection;
                        this.taskCheckVM.ImperfectionlCase = this.myVM.ConnectionDesign.extr;
                    }
                }
            }
        }
    }
}
