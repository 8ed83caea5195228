/*
 * Drives the copying of one chosen reinforced section's reinforcement onto other sections of the
 * project. From storage it builds a cached candidate list once: the sections referenced by a
 * single check section that are not two-way slabs, with proxies of the same subject kept once. The
 * combo source is filled from that cache, the copy list is the cache passed through the shape
 * filter, and each copy entry gets a cloned preview carrying the copied reinforcement. Changing
 * the selection, the filter or DeleteExistReinf rebuilds the affected parts. Commit reports
 * whether copying may proceed, and NonConformityString holds the reason it may not.
 */
using CI.Common;
using GALVENO.Concrete.CssProj;
using GALVENO.Concrete.ReinforcedSection.Proxy;
using GALVENO.Concrete.ReinforcedSection.Proxy3D;
using GALVENO.Concrete.ReinforcedSection.SpatialProxy;
using GALVENO.Concrete.Services;
using GALVENO.Concrete.Services.ControlLibrary;
using GALVENO.Concrete.Services.Geometry.StructModel.ServicePoint;
using GALVENO.Concrete.Services.Load;
using GALVENO.Concrete.Services.Setup;
using GALVENO.Concrete.Setup;
using GALVENO.Concrete.Setup.ClQ;
using GALVENO.Concrete.Setup.ClS;
using GALVENO.Concrete.Setup.ConcSet;
using GALVENO.Concrete.Setup.ConfSet.Factors;
using GALVENO.Concrete.Setup.ConfSet.SynthesisExpos;
using GALVENO.Concrete.Setup.ECS;
using GALVENO.Concrete.Utils;
using CI.DataModel;
using GALVENO.MaterialData;
using CI.Common.NugetVersion;
using CI.Geometry;
using CI.Geometry.Load;
using CI.Geometry2D;
using CI.Math;
using CI.ProjectData;
using GALVENO.ReinfSect;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Annotations;
using GALVENO.Services.Concrete.Dimension;
using GALVENO.Services.Concrete.Load;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection.Properties;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Data;
using GALVENO.Services.Libraries.Services;
using GALVENO.Services.Load;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Presentation;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete;
using GALVENO.UI.Concrete.Libraries.ReinforcedSection;
using GALVENO.UI.Concrete.Load;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Concrete.ServicePoint.SpatialProxy;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Libraries.ReinforcedSection;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Unity;
using Resources_UI = GALVENO.UI.Concrete.ServicePoint.Properties.Resources;

namespace GALVENO.ConcServicePresentation.Presenters.AddData
{
  public class ReinforcementCopyVM : NotifyPropertyChangedImpl
  {
    private IUnityContainer container;

    private IContainerStorage storage;

    private IReinforcedSection selectedReinforcedSect;

    /// <summary>
    /// Copy targets shown to the user. It holds the same SelectedReinfSection objects as
    /// AllReinfSectionSelection, so their Selected flags survive when the filter hides them and
    /// later shows them again.
    /// </summary>
    private ObservableCollection<SelectedReinfSection> containerReinfSectionCopy = new ObservableCollection<SelectedReinfSection>();

    /// <summary>
    /// Source sections offered for choosing. It is refilled only when GenerateContainerReinfSection
    /// gets true, which only the constructor passes.
    /// </summary>
    private ObservableCollection<IReinforcedSection> containerReinfSection = new ObservableCollection<IReinforcedSection>();

    private Scene2D scene;

    private SetupPresenter setupPresenter;

    private ReinfSectDrawingSetup drawingSetup;

    private ReinfSectFilterType reinfSectFilter;

    private bool deleteExistReinf;

    private string nonConfString;

    private ICalculationSetup concSetup;

    /// <summary>
    /// The setter goes through SelectedReinforcedSectChanged, which rebuilds the copy list and
    /// redraws. The getter returns the field directly.
    /// </summary>
    public IReinforcedSection SelectedReinforcedSect { get => this.selectedReinforcedSect; set => this.SelectedReinforcedSectChanged(value); }

    public ObservableCollection<IReinforcedSection> ReinfSectionSource => this.containerReinfSection;

    public ObservableCollection<SelectedReinfSection> ReinfSectionCopySource => this.containerReinfSectionCopy;

    public Scene2D Scene { get => this.scene; set => this.scene = value; }

    public ReinfSectFilterType ReinfSectFilter
    {
      get => this.reinfSectFilter;
      set
      {
        if (this.reinfSectFilter == value)
          return;
        this.reinfSectFilter = value;
        this.OnPropertyChanged("ReinfSectFilter");
        // Passing false rebuilds only the copy list and leaves ReinfSectionSource untouched.
        this.GenerateContainerReinfSection(false);
      }
    }

    public bool CopyReinforcement { get; set; }

    public bool CopyTendons { get; set; }

    public bool DeleteExistReinf
    {
      get => this.deleteExistReinf;
      set
      {
        if (this.deleteExistReinf == value)
          return;
        this.deleteExistReinf = value;
        // Every preview clone is rebuilt, because each clone is made with the current flag value.
        this.CreateReinfSectionForPreview();
      }
    }

    public string NonConformityString
    {
      get => this.nonConfString;
      set
      {
        // Notifies only on a real change. The comparison is by string value.
        if (value.Equals(this.nonConfString))
          return;
        this.nonConfString = value;
        this.OnPropertyChanged("NonConformityString");
      }
    }

    public DelegateCommand<object> SelectCommand { get; set; }

    /// <summary>
    /// Cache built by CreateAllReinfSectionSelection. It is rebuilt only while null or empty, so
    /// sections added to storage after the first successful build do not appear.
    /// </summary>
    private IList<SelectedReinfSection> AllReinfSectionSelection { get; set; }

    public ReinforcementCopyVM(
      IContainerStorage storage,
      IUnityContainer container,
      IReinforcedSection selectedReinfSect,
      ICalculationSetup concSetup)
    {
      this.container = container;
      this.storage = storage;
      this.selectedReinforcedSect = selectedReinfSect;
      this.concSetup = concSetup;
      // A proxy is swapped for the first stored proxy of the same subject that passes the checks
      // CreateAllReinfSectionSelection uses. With the container enumerated in the same order, the
      // selection is then the instance kept in the list and not a duplicate the list dropped.
      if (selectedReinfSect is ReinfSectionProxy)
        this.selectedReinforcedSect = this.GetProxyReinfSectionForCopying(selectedReinfSect);
      this.CopyReinforcement = true;
      this.CopyTendons = true;
      // Defaults are written to fields, not through the setters, so no regeneration runs before
      // the scene, setups and command exist.
      this.reinfSectFilter = ReinfSectFilterType.IdenticalShapeDim;
      this.deleteExistReinf = true;
      this.scene = new Scene2D();
      this.setupPresenter = new SetupPresenter();
      this.drawingSetup = new ReinfSectDrawingSetup();
      this.nonConfString = string.Empty;
      this.SelectCommand = new DelegateCommand<object>(new Action<object>(this.SelectAction), new Func<object, bool>(this.CanSelectAction));
      // Builds the cache, both lists and the previews. It must follow the setup above because
      // filtering and previews read SelectedReinforcedSect and concSetup.
      this.GenerateContainerReinfSection(true);
      this.RefreshScene();
    }

    private void SelectedReinforcedSectChanged(IReinforcedSection value)
    {
      // Reference comparison, so choosing the same instance again does nothing.
      if (value == this.selectedReinforcedSect)
        return;
      this.selectedReinforcedSect = value;
      // The message is refreshed before notifying. GenerateContainerReinfSection calls this method
      // again, and that call decides whether the no-section-to-copy text may be shown.
      this.CheckActualReinfSection();
      this.OnPropertyChanged("SelectedReinforcedSect");
      this.GenerateContainerReinfSection(false);
      this.RefreshScene();
    }

    public bool Commit()
    {
      // Requires a selected section whose cross-section has at least one component and at least
      // one stirrup, longitudinal group or looped bar. It also needs one visible copy entry marked
      // Selected. Example: a section with two stirrups and no selected entries returns false.
      if (this.SelectedReinforcedSect != null && this.SelectedReinforcedSect.CrossSection != null && this.SelectedReinforcedSect.CrossSection.Components.Items.Count > 0 && (this.SelectedReinforcedSect.ShearReinf.Stirrups.Count > 0 || this.SelectedReinforcedSect.LongReinf.Groups.Count > 0 || this.SelectedReinforcedSect.ShearReinf.LoopedBars.Count > 0))
        return this.ReinfSectionCopySource.Where<SelectedReinfSection>((Func<SelectedReinfSection, bool>) (rs => rs.Selected)).Count<SelectedReinfSection>() > 0;
      return false;
    }

    private bool CreateAllReinfSectionSelection()
    {
      // Rebuilt from scratch. usedProxy records RealSubject ids so that several proxies of one
      // subject yield a single entry, the first one met.
      this.AllReinfSectionSelection = (IList<SelectedReinfSection>) new List<SelectedReinfSection>();
      List<int> usedProxy = new List<int>();
      foreach (IReinforcedSection reinfSect in this.storage.GetContainer<IReinforcedSection>().GetElements().Values)
      {
        IReinforcedSection reinf = reinfSect;
        ISingleCheckSection singleCheckSect = this.storage.GetContainer<ISingleCheckSection>().GetElements().Values.Where<ISingleCheckSection>((Func<ISingleCheckSection, bool>) (rs => rs.ReinfSection.Equals((object) reinf))).FirstOrDefault<ISingleCheckSection>();
        // A section becomes a candidate only when some single check section references it and it
        // is not a two-way slab.
        if (singleCheckSect != null && !singleCheckSect.ReinfSection.TwoWaySlabSection())
        {
          if (reinfSect is ReinfSectionProxy reinfSectionProxy)
          {
            int prxId = ((IModelItem) reinfSectionProxy.RealSubject).Id;
            if (usedProxy.Count > 0 && ((IEnumerable<int>) usedProxy).Any<int>((Func<int, bool>) (u => u == prxId)))
              continue;
            usedProxy.Add(prxId);
          }
          // The equality test prevents duplicate entries. Each entry is constructed with the
          // selected section's current rotation and shape type, not its own, and the cache is not
          // rebuilt when the selection changes.
          if (this.AllReinfSectionSelection.Where<SelectedReinfSection>((Func<SelectedReinfSection, bool>) (s => s.ReinfSection.Equals((object) reinf))).Count<SelectedReinfSection>() == 0)
            this.AllReinfSectionSelection.Add(new SelectedReinfSection(reinfSect, this.storage, this.container, this.SelectedSingleCheckSectionLcsRotation(), this.SelectedReinforcedSect.ShapeType));
        }
      }
      return this.AllReinfSectionSelection.Count > 0;
    }

    private void GenerateContainerReinfSection(bool createComboRF)
    {
      if (this.containerReinfSection == null)
        this.containerReinfSection = new ObservableCollection<IReinforcedSection>();
      if (this.containerReinfSectionCopy == null)
        this.containerReinfSectionCopy = new ObservableCollection<SelectedReinfSection>();
      // The copy list is emptied first, so an early return below leaves it empty. That return also
      // skips the message and the change notifications.
      this.containerReinfSectionCopy.Clear();
      // The cache is built only when it is missing or empty. If storage has no candidates, nothing
      // further happens.
      if ((this.AllReinfSectionSelection == null || this.AllReinfSectionSelection.Count < 1) && !this.CreateAllReinfSectionSelection())
        return;
      if (createComboRF)
      {
        this.containerReinfSection.Clear();
        foreach (SelectedReinfSection reinfSectionSelection in (IEnumerable<SelectedReinfSection>) this.AllReinfSectionSelection)
          this.containerReinfSection.Add(reinfSectionSelection.ReinfSection);
        this.CheckActualReinfSection();
        this.OnPropertyChanged("ReinfSectionSource");
      }
      foreach (SelectedReinfSection selectedReinfSection in this.AllReinfSectionSelection.Where<SelectedReinfSection>((Func<SelectedReinfSection, bool>) (s => this.CheckFilterReinfSection(s.ReinfSection))))
        this.containerReinfSectionCopy.Add(selectedReinfSection);
      // Resets the message to the selected section's own problem, or to empty when it has none.
      this.CheckActualReinfSection();
      // The no-section-to-copy text appears only when the selected section itself is valid.
      // Missing cross-section or reinforcement messages therefore take precedence.
      if (this.containerReinfSectionCopy.Count < 1 && this.NonConformityString.Equals(string.Empty))
        this.NonConformityString = Resources_UI.NotSectionForCopy;
      // Previews are made after the list is filled because they are built per visible entry.
      this.CreateReinfSectionForPreview();
      this.OnPropertyChanged("ReinfSectionCopySource");
    }

    private bool CheckFilterReinfSection(IReinforcedSection reinfSection)
    {
      // Rejects the selected section itself and two-way slabs. It rejects every candidate when the
      // selected section carries no stirrups, longitudinal groups or looped bars.
      if (reinfSection.Equals((object) this.SelectedReinforcedSect) || reinfSection.TwoWaySlabSection() || this.SelectedReinforcedSect.ShearReinf.Stirrups.Count < 1 && this.SelectedReinforcedSect.LongReinf.Groups.Count < 1 && this.SelectedReinforcedSect.ShearReinf.LoopedBars.Count < 1)
        return false;
      if (this.reinfSectFilter == ReinfSectFilterType.IdenticalShapeType)
        return reinfSection.ShapeType == this.SelectedReinforcedSect.ShapeType;
      // With IdenticalShapeDim the geometry must match. Any filter value other than the two
      // handled here admits every remaining candidate, because the inequality is then true.
      return this.reinfSectFilter != ReinfSectFilterType.IdenticalShapeDim || this.CheckCssShape(reinfSection);
    }

    private bool CheckCssShape(IReinforcedSection reinfSection)
    {
      if (reinfSection.ShapeType != this.SelectedReinforcedSect.ShapeType)
        return false;
      if (reinfSection.CrossSection == null || this.SelectedReinforcedSect.CrossSection == null)
        return false;
      // Component counts must be equal and non-zero before the pairwise comparison.
      if (reinfSection.CrossSection.Components.Items.Count != this.SelectedReinforcedSect.CrossSection.Components.Items.Count || reinfSection.CrossSection.Components.Items.Count < 1)
        return false;
      for (int index = 0; index < reinfSection.CrossSection.Components.Items.Count; ++index)
      {
        ICssComponent cssComponent = reinfSection.CrossSection.Components.Items.ElementAt<ICssComponent>(index);
        ICssComponent selectedCssComponent = this.SelectedReinforcedSect.CrossSection.Components.Items.ElementAt<ICssComponent>(index);
        // Components are matched by position with a tolerance of 1E-05, so identical components in
        // a different order fail. Example: A,B against B,A returns false at index 0.
        if (cssComponent == null || selectedCssComponent == null || !GeomTools2D.CompareRegion2DGeometry(cssComponent.Geometry, selectedCssComponent.Geometry, 1E-05))
          return false;
      }
      return true;
    }

    private void RefreshScene()
    {
      if (this.scene == null)
        return;
      this.Scene.ClearItems();
      // The rotation is looked up on each redraw, so it follows the current selection.
      this.drawingSetup.LcsRotation = this.SelectedSingleCheckSectionLcsRotation();
      ReinfSectionPresenter.Present(this.SelectedReinforcedSect, (IReinforcedSection) null, this.scene, this.setupPresenter, string.Empty, (Func<object, object>) null, this.drawingSetup, "", true);
      this.OnPropertyChanged("Scene");
    }

    private double SelectedSingleCheckSectionLcsRotation()
    {
      // Uses the first single check section that references the selected section. If there is
      // none, or it has no presentation attribute, the rotation is 0.0.
      ISingleCheckSection singleCheckSection = this.storage.GetContainer<ISingleCheckSection>().GetElements().Values.Where<ISingleCheckSection>((Func<ISingleCheckSection, bool>) (rs => rs.ReinfSection.Equals((object) this.SelectedReinforcedSect))).FirstOrDefault<ISingleCheckSection>();
      if (singleCheckSection != null)
      {
        IPresentationAttribute attribute = (singleCheckSection as IMemberAttributes).GetAttribute<IPresentationAttribute>();
        if (attribute != null)
          return attribute.CssRotation;
      }
      return 0.0;
    }

    private void SelectAction(object obj)
    {
      // The command parameter is matched by its string form. Any text other than the three handled
      // values is ignored.
      if (obj.ToString() == "SelectAll")
      {
        // SelectAll and UnSelectAll change only the filtered, visible entries.
        foreach (SelectedReinfSection reinfSectionCopy in (IEnumerable<SelectedReinfSection>) this.ReinfSectionCopySource)
          reinfSectionCopy.Selected = true;
      }
      else if (obj.ToString() == "UnSelectAll")
      {
        foreach (SelectedReinfSection reinfSectionCopy in (IEnumerable<SelectedReinfSection>) this.ReinfSectionCopySource)
          reinfSectionCopy.Selected = false;
      }
      else
      {
        if (!(obj.ToString() == "SelectIdentical"))
          return;
        // Unlike the two bulk actions, this updates every cached entry, including ones hidden by
        // the filter. Their flags show when the filter later admits them.
        this.SelectReinfSectAccType();
      }
    }

    private bool CanSelectAction(object obj) => true;

    private void CreateReinfSectionForPreview()
    {
      if (this.SelectedReinforcedSect == null || this.SelectedReinforcedSect.CrossSection == null)
        return;
      foreach (SelectedReinfSection reinfSectionCopy in (IEnumerable<SelectedReinfSection>) this.ReinfSectionCopySource)
      {
        if (reinfSectionCopy != null && reinfSectionCopy.ReinfSection != null && reinfSectionCopy.ReinfSection.CrossSection != null)
        {
          // The copy is applied to a clone, so the stored section stays unchanged and the clone
          // becomes the entry's preview.
          IReinforcedSection reinfSectionClone = ((ICloneable) reinfSectionCopy.ReinfSection).Clone() as IReinforcedSection;
          // A fresh NonConformityInSection is passed and then discarded, so findings from building
          // the preview are not kept.
          reinfSectionClone.CopyReinforcement(this.concSetup, (INonConformityInSection) new NonConformityInSection(), this.SelectedReinforcedSect, this.DeleteExistReinf);
          reinfSectionCopy.ReinfSectionCopy = reinfSectionClone;
        }
      }
    }

    private void SelectReinfSectAccType()
    {
      // Marks each entry whose shape type equals the selected one and clears the flag on the rest.
      foreach (SelectedReinfSection allReinfSectionSelection in (IEnumerable<SelectedReinfSection>) this.AllReinfSectionSelection)
        allReinfSectionSelection.Selected = allReinfSectionSelection.ReinfSection.ShapeType == this.SelectedReinforcedSect.ShapeType;
    }

    private void CheckActualReinfSection()
    {
      // Cleared first so that a valid selection shows no message.
      this.NonConformityString = string.Empty;
      if (this.SelectedReinforcedSect == null || this.SelectedReinforcedSect.CrossSection == null || this.SelectedReinforcedSect.CrossSection.Components.Items.Count < 1)
        this.NonConformityString = Resources_UI.NotDefinedCssForCopy;
      // If the selected section has no stirrups, longitudinal groups or looped bars, the
      // reinforcement message replaces the cross-section one. Example: a null cross-section with
      // no reinforcement ends with NotDefinedReinfForCopy, while a null selection keeps
      // NotDefinedCssForCopy.
      if (this.SelectedReinforcedSect == null || this.SelectedReinforcedSect.ShearReinf.Stirrups.Count >= 1 || this.SelectedReinforcedSect.LongReinf.Groups.Count >= 1 || this.SelectedReinforcedSect.ShearReinf.LoopedBars.Count >= 1)
        return;
      this.NonConformityString = Resources_UI.NotDefinedReinfForCopy;
    }

    private IReinforcedSection GetProxyReinfSectionForCopying(IReinforcedSection selectedReinfSect)
    {
      if (selectedReinfSect is ReinfSectionProxy reinfSectionProxy)
      {
        int subjectId = ((IModelItem) reinfSectionProxy.RealSubject).Id;
        IContainer<ISingleCheckSection> container = this.storage.GetContainer<ISingleCheckSection>();
        foreach (IReinforcedSection reinfSect in this.storage.GetContainer<IReinforcedSection>().GetElements().Values)
        {
          IReinforcedSection reinf = reinfSect;
          if (reinfSect is ReinfSectionProxy reinfProxy)
          {
            ISingleCheckSection singleCheckSect = container.GetElements().Values.Where<ISingleCheckSection>((Func<ISingleCheckSection, bool>) (rs => rs.ReinfSection.Equals((object) reinf))).FirstOrDefault<ISingleCheckSection>();
            // Uses the same conditions as CreateAllReinfSectionSelection: referenced by a single
            // check section, not a two-way slab, and the same RealSubject id. The first match is
            // returned, and it may be the passed proxy itself.
            if (singleCheckSect != null && !singleCheckSect.ReinfSection.TwoWaySlabSection() && subjectId == ((IModelItem) reinfProxy.RealSubject).Id)
              return reinfSect;
          }
        }
      }
      // Non-proxy sections, and proxies with no qualifying match, are returned unchanged.
      return selectedReinfSect;
    }
  }
}
