/*
 * Builds the list of reinforced sections offered for selection from project storage and carries a
 * description and a preselected section. The constructor stores the storage, fills the list and
 * only then sets the selection, so the list exists before the selection is assigned. The list
 * first holds each section referenced by a single check section, then any stored section that no
 * single check section references, with duplicates dropped.
 */
using CI.Common;
using CI.DataModel;
using CI.Common.NugetVersion;
using CI.ProjectData;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Setup;
using GALVENO.UI.Concrete;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace GALVENO.ConcServicePresentation.Presenters.AddData
{
  public class ReinfSectionCopyVM : NotifyPropertyChangedImpl
  {
    private IContainerStorage storage;

    private IUnityContainer container;

    /// <summary>
    /// GenerateContainerReinfSection replaces this initial instance with a new one, which is why
    /// that method raises the ReinfSectionSource change notification.
    /// </summary>
    private System.Collections.ObjectModel.ObservableCollection<IReinforcedSection> containerReinfSection = new System.Collections.ObjectModel.ObservableCollection<IReinforcedSection>();

    public ReinfSectionCopyVM(
      IContainerStorage storage,
      IUnityContainer container,
      string name,
      IReinforcedSection selectedReinfSect)
    {
      this.storage = storage;
      this.container = container;
      this.Description = name;
      this.GenerateContainerReinfSection();
      this.SelectedReinforcedSect = selectedReinfSect;
    }

    public string Description { get; set; }

    public System.Collections.ObjectModel.ObservableCollection<IReinforcedSection> ReinfSectionSource => this.containerReinfSection;

    /// <summary>
    /// Plain auto-property: assigning it raises no change notification, so bindings only see the
    /// constructor's value or one written back by the view.
    /// </summary>
    public IReinforcedSection SelectedReinforcedSect { get; set; }

    private void GenerateContainerReinfSection()
    {
      this.containerReinfSection = new System.Collections.ObjectModel.ObservableCollection<IReinforcedSection>();
      if (this.containerReinfSection == null)
        return;
      // Fetched once and reused by the second loop to test whether a stored section is referenced
      // by any single check section.
      IContainer<ISingleCheckSection> container = this.storage.GetContainer<ISingleCheckSection>();
      foreach (ISingleCheckSection singleCheckSection in container.GetElements().Values)
      {
        // Several single check sections can share one reinforced section, and the Contains check
        // keeps it once. Example: checks A and B both pointing at section S add S a single time.
        if (!this.containerReinfSection.Contains(singleCheckSection.ReinfSection))
          this.containerReinfSection.Add(singleCheckSection.ReinfSection);
      }
      foreach (IReinforcedSection reinfSect in this.storage.GetContainer<IReinforcedSection>().GetElements().Values)
      {
        IReinforcedSection reinf = reinfSect;
        // Each stored section is tested against every single check section, so the cost grows with
        // the product of the two container sizes.
        if (container.GetElements().Values.Where<ISingleCheckSection>(rs => rs.ReinfSection.Equals(reinf)).FirstOrDefault<ISingleCheckSection>() == null && !this.containerReinfSection.Contains(reinfSect))
          this.containerReinfSection.Add(reinfSect);
      }
      this.OnPropertyChanged("ReinfSectionSource");
    }
  }
}
