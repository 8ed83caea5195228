/*
 * Presents the initial-state settings of a staged section. It forwards the effect type and the
 * reinforcement initial type straight to the section's action stages and exposes child view models
 * for the cross-section and reinforcement initials, which read the same action stages instance.
 * Changes reach the model through the action stages' NotifyPropertyChanged. Between BeginMultiEdit
 * and EndMultiEdit, calls to Edit are suppressed through canDeleteResults, and a single
 * notification is raised when the batch ends.
 */
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Setup;
using GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation
{
  public class InitialsControlVM : CI.DataModel.IPropertyDataChanged
  {
    private InputLoadsActionStages inputLoadsActionStages;
    private SingleCheckViewModel viewModel;
    
    public InitialsControlVM(ISingleCheckSection selectedSingleCheckSection, SingleCheckViewModel viewModel)
    {

      if (selectedSingleCheckSection is StagedSection)
      {
        this.inputLoadsActionStages = ((StagedSection)selectedSingleCheckSection).ActionStages;
      }

      this.viewModel = viewModel;

      // Starts true so single edits notify at once; only BeginMultiEdit clears it.
      this.canDeleteResults = true;

      this.cssInitialsVM = new CssInitialsControlVM(selectedSingleCheckSection, viewModel);

      this.reinfInitialsVN = new ReinfInitialsControlVM(selectedSingleCheckSection, viewModel);
    }

    /// <summary>
    /// The setter writes into the shared action stages object, so CssInitialsControlVM.Loads sees
    /// the new effect type the next time it is read.
    /// </summary>
    public CssEffectType CssEffectType
    {
      get { return this.inputLoadsActionStages.CssEffectType; }
      set { this.inputLoadsActionStages.CssEffectType = value; }
    }

    public Concrete.SingleCheckProject.ReinfInitialType ReinfInitialType
    {
      get { return this.inputLoadsActionStages.ReinfInitialType; }
      set { this.inputLoadsActionStages.ReinfInitialType = value; }
    }

    private bool canDeleteResults;
    public bool CanDeleteResults
    {
      get { return this.canDeleteResults; }
    }

    private CssInitialsControlVM cssInitialsVM;
    public CssInitialsControlVM CssInitialsVM
    {
      get { return this.cssInitialsVM; }
    }

    private ReinfInitialsControlVM reinfInitialsVN;
    public ReinfInitialsControlVM ReinfInitialsVM
    {
      get { return this.reinfInitialsVN; }
    }

    public bool EnableForceTable
    {
      get
      {
        return this.viewModel.IsStandAloneRCS;
      }
    }

    public bool IsAvailable
    {
      get
      {

        // False both for non-staged sections and for stages whose initial values are not
        // determined by a calculation object.
        return this.inputLoadsActionStages != null && this.inputLoadsActionStages.InitialDetermination == InitialDetermination.CalculationObject;
      }
    }

    /// <summary>
    /// The property name is ignored; every call raises the action stages' own change notification.
    /// </summary>
    public void NotifyPropertyChanged(string property)
    {
      this.inputLoadsActionStages.NotifyPropertyChanged();
    }

    /// <summary>
    /// Skipped while a multi-edit is open, so a batch of edits yields one notification from
    /// EndMultiEdit instead of one per edit.
    /// </summary>
    internal void Edit()
    {
      if (this.canDeleteResults)
      {
        this.inputLoadsActionStages.NotifyPropertyChanged();
      }
    }

    internal void BeginMultiEdit()
    {
      this.canDeleteResults = false;
    }

    /// <summary>
    /// Re-enables per-edit notifications and raises one notification covering every change made
    /// since BeginMultiEdit.
    /// </summary>
    internal void EndMultiEdit()
    {
      this.canDeleteResults = true;
      this.inputLoadsActionStages.NotifyPropertyChanged();
    }
  }
}
