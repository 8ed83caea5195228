/*
 * Shows the details of one stress check result row, displaying either the concrete list or the
 * reinforcement list, and keeps the selected check Id in step with the owning TaskCheckVM.
 * DataContextChanged caches the row's StressCheckResDataVM in myVM and picks which list is
 * visible. SetTaskCheckVM, which StressLimitationTabControl calls when the row details load,
 * stores the task, preselects the matching concrete check and writes the selection back. After
 * that, both selection-changed handlers push the current Id to the task through SetSelectedId.
 */
namespace DRDModeler.DRDPlugIn.View.EN {
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using Telerik.Windows.Controls.GridView;
  using Telerik.Windows.Controls;
  using System.Linq;

  public partial class StressLimitationDetail : UserControl {
    public StressLimitationDetail() {
      InitializeComponent();
      DataContextChanged += this.StressLimitationDetail_DataContextChanged;
      this.myVM = null;
      this.taskCheckVM = null;
    }
    /// <summary>
    /// The owning task view model; it stays null until SetTaskCheckVM runs, and SetSelectedId skips
    /// writing while it is null.
    /// </summary>
    TaskCheckVM taskCheckVM;
    /// <summary>
    /// The row view model taken from DataContext; it is replaced on every DataContext change.
    /// </summary>
    StressCheckResDataVM myVM;
    internal void SetTaskCheckVM(TaskCheckVM vm) {
      this.taskCheckVM = vm;
      // Preselects the concrete check whose Id equals the task's selected check path, then pushes the current
      // selection back to the task.
      if (this.myVM.ConcreteStressChecks.Where(c => c.Id == this.taskCheckVM.SelectedCheckPath).Any()) {
        this.myVM.SelectedConcreteCheck = this.myVM.ConcreteStressChecks.Where(c => c.Id == this.taskCheckVM.SelectedCheckPath).FirstOrDefault();
      }
      // Runs even when no concrete check matched, so the task receives whatever is currently
      // selected.
      this.SetSelectedId();
    }
    /// <summary>
    /// Gives each concrete and reinforcement column a foreground binding based on its own data
    /// member binding.
    /// </summary>
    private void designViewControl_Loaded(object sender, RoutedEventArgs e) {
      this.pointX.SetForegroundBinding(this.pointX.DataMemberBinding);
      this.pointZ.SetForegroundBinding(this.pointZ.DataMemberBinding);
      this.sigma.SetForegroundBinding(this.sigma.DataMemberBinding);
      this.sigmalim.SetForegroundBinding(this.sigmalim.DataMemberBinding);
      this.checkValue.SetForegroundBinding(this.checkValue.DataMemberBinding);

      this.pointXreinf.SetForegroundBinding(this.pointXreinf.DataMemberBinding);
      this.pointZreinf.SetForegroundBinding(this.pointZreinf.DataMemberBinding);
      this.sigmareinf.SetForegroundBinding(this.sigmareinf.DataMemberBinding);
      this.sigmalimreinf.SetForegroundBinding(this.sigmalimreinf.DataMemberBinding);
      this.checkValuereinf.SetForegroundBinding(this.checkValuereinf.DataMemberBinding);
    }
    /// <summary>
    /// The concrete list wins when it has entries; the reinforcement list is shown only when the
    /// concrete result is null or empty and the reinforcement result has entries.
    /// </summary>
    private void StressLimitationDetail_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
      this.myVM = this.DataContext as StressCheckResDataVM;
      if (this.myVM != null) {
        if (this.myVM.ConcreteStressCheckResult != null) {
          if (this.myVM.ConcreteStressCheckResult.Concrete.Count() > 0) {
            this.concreteList.Visibility = System.Windows.Visibility.Visible;
            this.reinforcementList.Visibility = System.Windows.Visibility.Collapsed;
            return;
          }
        }
        if (this.myVM.ReinforcementStressCheckResult != null) {
          if (this.myVM.ReinforcementStressCheckResult.Reinforcement.Count() > 0) {
            this.reinforcementList.Visibility = System.Windows.Visibility.Visible;
            this.concreteList.Visibility = System.Windows.Visibility.Collapsed;
            return;
          }
        }
        // Neither result has entries, so both lists are hidden; a non-StressCheckResDataVM
        // DataContext leaves visibility unchanged.
        this.concreteList.Visibility = System.Windows.Visibility.Collapsed;
        this.reinforcementList.Visibility = System.Windows.Visibility.Collapsed;
      }
    }
    private void concreteList_SelectionChanged(object sender, SelectionChangeEventArgs e) {
      this.SetSelectedId();
    }
    private void reinforcementList_SelectionChanged(object sender, SelectionChangeEventArgs e) {
      this.SetSelectedId();
    }
    /// <summary>
    /// The concrete branch applies whenever a concrete result and a selected concrete check both
    /// exist, and it writes SelectedCheckPath. Otherwise, a reinforcement result with a selected
    /// reinforcement check writes SelectedReinfCheckPath.
    /// </summary>
    private void SetSelectedId() {
      if (this.myVM != null) {
        if (this.myVM.ConcreteStressCheckResult != null && this.myVM.SelectedConcreteCheck != null) {
        if (this.taskCheckVM != null)
          this.taskCheckVM.SelectedCheckPath = this.myVM.SelectedConcreteCheck.Id;
        }
        else if (this.myVM.ReinforcementStressCheckResult != null) {
          if (this.myVM.SelectedReinforcementCheck != null && this.taskCheckVM != null)
            this.taskCheckVM.SelectedReinfCheckPath = this.myVM.SelectedReinforcementCheck.Id;
        }
      }
    }
  }
}
