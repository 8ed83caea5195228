/*
 * Builds the row view models for the initial-state table of a staged section's cross-section. The
 * constructor takes the section's action stages and resolves the real reinforced section, using
 * the project's concrete setup when both the view model and its project exist and passing null
 * otherwise. Loads keeps only the concrete forces that match the current effect type (internal
 * force or plane deformation). It sorts them by time, then by first component id, and wraps each
 * one in a row view model tagged with the 1-based position of its component in the cross-section.
 */
using GALVENO.Concrete.SingleCheckProject;
using CI.DataModel;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.UI.Concrete.ServicePoint;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.ConcServicePresentation
{
  public class CssInitialsControlVM
  {
    private IReinforcedSection reinfSection;
    private InputLoadsActionStages inputLoadsActionStages;
    private SingleCheckViewModel viewModel;

    public CssInitialsControlVM(ISingleCheckSection selectedSingleCheckSection, SingleCheckViewModel viewModel)
    {
      this.viewModel = viewModel;

      // Only staged sections carry action stages; for any other section both fields stay null and
      // Loads returns null.
      if (selectedSingleCheckSection is StagedSection)
      {
        this.inputLoadsActionStages = ((StagedSection)selectedSingleCheckSection).ActionStages;
        Services.Setup.ICalculationSetup calSetup = this.viewModel != null && this.viewModel.Project != null ? this.viewModel.Project.ConcreteSetup : null;
        this.reinfSection = ((StagedSection)selectedSingleCheckSection).GetRealReinfSection(calSetup);
      }
    }

    public bool EnableForceTable
    {
      get
      {
        return this.viewModel.IsStandAloneRCS;
      }
    }

    public object[] Loads
    {
      get
      {
        if (this.inputLoadsActionStages == null || this.reinfSection == null)
        {
          return null;
        }

        if (this.inputLoadsActionStages.CssEffectType == CssEffectType.CssInternalForce)
        {
          // Rows sort by time, then by the id of the first component, falling back to the load's
          // own id when it has no components; for example, two loads at the same time on
          // components with ids 3 and 1 list component 1 first.
          List<InputLoadInComponent> conc = this.inputLoadsActionStages.ConcreteForces.Where(c => c.LoadImpulse is CI.Common.InternalForce).OrderBy(c => c.Time).ThenBy(c => c.Components.Any() ? c.Components.First().Id : c.Id).ToList();
          object[] returnVal = new object[conc.Count];
          for (int i = 0; i < conc.Count; i++)
          {
            // A load whose first component is missing or not an ICssComponent leaves a null slot,
            // so the array length always equals the number of filtered loads.
            StructModel.Libraries.CrossSection.ICssComponent component = conc[i].Components.FirstOrDefault() as StructModel.Libraries.CrossSection.ICssComponent;
            if (component != null)
            {
              // IndexOf is zero-based and gives -1 when the component is not found, so adding 1
              // yields a 1-based position, or 0 if the component is absent from the cross-section.
              int cc = this.reinfSection.CrossSection.Components.Items.IndexOf(component) + 1;
              returnVal[i] = new InputLoadCssInternalForceVM(cc, conc[i], this.viewModel.Project, this.viewModel.SelectedCheckSection as ISectionBase);
            }
          }

          return returnVal;
        }
        else if (this.inputLoadsActionStages.CssEffectType == CssEffectType.CssPlaneDeformation)
        {
          // Same ordering as the internal-force branch, but only plane-deformation impulses are
          // kept.
          List<InputLoadInComponent> conc = this.inputLoadsActionStages.ConcreteForces.Where(c => c.LoadImpulse is CI.Common.PlaneDeformation).OrderBy(c => c.Time).ThenBy(c => c.Components.Any() ? c.Components.First().Id : c.Id).ToList();
          object[] returnVal = new object[conc.Count];
          for (int i = 0; i < conc.Count; i++)
          {
            StructModel.Libraries.CrossSection.ICssComponent component = conc[i].Components.FirstOrDefault() as StructModel.Libraries.CrossSection.ICssComponent;
            if (component != null)
            {
              int cc = this.reinfSection.CrossSection.Components.Items.IndexOf(component) + 1;
              returnVal[i] = new InputLoadCssDeformationPlaneVM(cc, conc[i]);
            }
          }

          return returnVal;
        }

        // Any other effect type produces no table.
        return null;
      }
    }

  }
}
