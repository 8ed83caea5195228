/*
 * Builds combined internal forces, one per enabled combination type, for members whose Ec2 or SIA
 * reduction data switches on moment or shear reduction or moment redistribution. Loads takes the
 * combination flags and the load list from the section's loading, for either a standard or a
 * staged extreme section. It derives the reduction and redistribution flags from the member's
 * reduction data and calls SetInternalForce once per combination type in a fixed order, which also
 * fixes the order of the result. SetInternalForce sums the base loads that match the combination
 * with the redistribution and/or reduction result loads, then appends one InputLoad. The list is
 * rebuilt on every read.
 */
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.ConcServicePresentation
{
  public class InputLoadWithReductionVM
  {
    private ISingleCheckSection section;
    private IConcreteMemberData memberData;
    private CI.ProjectData.IProjectData projectData;

    public InputLoadWithReductionVM(ISingleCheckSection section, IConcreteMemberData memberData, CI.ProjectData.IProjectData projectData)
    {
      this.section = section;
      this.memberData = memberData;
      this.projectData = projectData;
    }

    public IList<InputLoad> Loads
    {
      get
      {
        List<InputLoad> returnList = new List<InputLoad>();
        // The Ec2 and SIA branches are separate casts; if memberData implements both interfaces,
        // entries from both are appended to the same list, Ec2 first.
        IConcreteMemberDataEc2 memberDataEc = this.memberData as IConcreteMemberDataEc2;
        if(memberDataEc != null)
        {
          IReductionRedistributionDataEc2 rrEc = memberDataEc.ReductionData;
          if(rrEc != null)
          {
            // Null for a project without Ec data. In that case a standard section never gets a
            // Frequent row, and fatigue combinations are skipped.
            CI.ProjectData.IProjectDataEc projDataEc = this.projectData.CodeDependentData as CI.ProjectData.IProjectDataEc;

            IList<InputLoad> loads = null;
            bool useFundamental = false;
            bool useAccidental = false;
            bool useFatigue = false;
            bool useCharacteristic = false;
            bool useFrequent = false;
            bool useQuasiPermanent = false;
            bool useFire = false;
            bool staged = false;
            // If the section is neither kind, loads stays null and every flag stays false, so each
            // SetInternalForce call returns at its first check without touching the list.
            if(this.section is StandardSectionExtreme)
            {
              InputLoads loading = ((StandardSectionExtreme)this.section).LoadingInSection;
              useFundamental = loading.UseFundamental;
              useAccidental = loading.UseAccidental;
              useFatigue = loading.UseFatigue;
              useCharacteristic = loading.UseCharacteristic;
              // For a standard section the Frequent flag is read only under the Slovak national
              // annex; otherwise no Frequent row is produced. Staged sections always take the
              // flag.
              if(projDataEc != null && projDataEc.AnnexCode == Services.Setup.NationalAnnexCode.Slovakia)
              {
                useFrequent = loading.UseFrequent;
              }
              useQuasiPermanent = loading.UseQuasiPermanent;
              useFire = loading.UseFireResistance;
              loads = loading.Loads;
            }
            if (this.section is StagedSectionExtreme)
            {
              InputLoadsStagedSectionExtreme loading = ((StagedSectionExtreme)this.section).LoadingInSection;
              useFundamental = loading.UseFundamental;
              useAccidental = loading.UseAccidental;
              useFatigue = loading.UseFatigue;
              useCharacteristic = loading.UseCharacteristic;
              useFrequent = loading.UseFrequent;
              useQuasiPermanent = loading.UseQuasiPermanent;
              useFire = loading.UseFireResistance;
              // This makes SetInternalForce sum the four staged load parts instead of the single
              // member load.
              staged = true;
              loads = loading.Loads;
            }

            // Moment and shear reduction share one flag, so enabling either one adds the
            // ResultBasicReduction load.
            bool reduction = rrEc.MomentReduction || rrEc.ShearForceReduction;
            bool redistribution = rrEc.MomentRedistribution;

            // The order of these calls is the order of rows in the returned list.
            this.SetInternalForce(loads, reduction, redistribution, useFundamental, CombinationType.Fundamental, staged, ref returnList);
            this.SetInternalForce(loads, reduction, redistribution, useAccidental, CombinationType.Accidental, staged, ref returnList);
            // Fatigue yields two rows, LoadFatLongT1 then LoadFatLongT2. Both are gated by the
            // same useFatigue flag, and only when the project's Ec data has the fatigue check on.
            if(projDataEc != null && projDataEc.FatigueCheck)
            {
              this.SetInternalForce(loads, reduction, redistribution, useFatigue, CombinationType.LoadFatLongT1, staged, ref returnList);
              this.SetInternalForce(loads, reduction, redistribution, useFatigue, CombinationType.LoadFatLongT2, staged, ref returnList);
            }
            this.SetInternalForce(loads, reduction, redistribution, useCharacteristic, CombinationType.Characteristic, staged, ref returnList);
            this.SetInternalForce(loads, reduction, redistribution, useFrequent, CombinationType.Frequent, staged, ref returnList);
            this.SetInternalForce(loads, reduction, redistribution, useQuasiPermanent, CombinationType.QuasiPermanent, staged, ref returnList);
            // The Fire row needs both the project-level fire resistance check and the section's
            // UseFireResistance flag.
            if(this.projectData != null && this.projectData.FireResistanceCheck)
            {
              this.SetInternalForce(loads, reduction, redistribution, useFire, CombinationType.Fire, staged, ref returnList);
            }
          }
        }

        // The SIA path has no fatigue or fire combinations, and its Frequent flag carries no annex
        // condition.
        IConcreteMemberDataSIA memberDataSia = this.memberData as IConcreteMemberDataSIA;
        if(memberDataSia != null)
        {
          IReductionRedistributionDataSIA rrSia = memberDataSia.ReductionData;
          if (rrSia != null)
          {
            IList<InputLoad> loads = null;
            bool useFundamental = false;
            bool useAccidental = false;
            bool useCharacteristic = false;
            bool useFrequent = false;
            bool useQuasiPermanent = false;
            bool staged = false;
            if (this.section is StandardSectionExtreme)
            {
              InputLoads loading = ((StandardSectionExtreme)this.section).LoadingInSection;
              useFundamental = loading.UseFundamental;
              useAccidental = loading.UseAccidental;
              useCharacteristic = loading.UseCharacteristic;
              useFrequent = loading.UseFrequent;
              useQuasiPermanent = loading.UseQuasiPermanent;
              loads = loading.Loads;
            }
            if (this.section is StagedSectionExtreme)
            {
              InputLoadsStagedSectionExtreme loading = ((StagedSectionExtreme)this.section).LoadingInSection;
              useFundamental = loading.UseFundamental;
              useAccidental = loading.UseAccidental;
              useCharacteristic = loading.UseCharacteristic;
              useFrequent = loading.UseFrequent;
              useQuasiPermanent = loading.UseQuasiPermanent;
              staged = true;
              loads = loading.Loads;
            }

            bool reduction = rrSia.MomentReduction || rrSia.ShearForceReduction;
            bool redistribution = rrSia.MomentRedistribution;

            this.SetInternalForce(loads, reduction, redistribution, useFundamental, CombinationType.Fundamental, staged, ref returnList);
            this.SetInternalForce(loads, reduction, redistribution, useAccidental, CombinationType.Accidental, staged, ref returnList);
            this.SetInternalForce(loads, reduction, redistribution, useCharacteristic, CombinationType.Characteristic, staged, ref returnList);
            this.SetInternalForce(loads, reduction, redistribution, useFrequent, CombinationType.Frequent, staged, ref returnList);
            this.SetInternalForce(loads, reduction, redistribution, useQuasiPermanent, CombinationType.QuasiPermanent, staged, ref returnList);
          }
        }
        return returnList;
      }
    }

    /// <summary>
    /// Appends nothing unless the combination is enabled and reduction or redistribution is on;
    /// otherwise it appends exactly one load. For example, a staged Fundamental case with
    /// redistribution on and reduction off sums the permanent, stressing, other, creep-shrinkage
    /// and moment-redistribution loads and ignores the reduction result.
    /// </summary>
    private void SetInternalForce(IList<InputLoad> list, bool reduction, bool redistribution, bool use, CombinationType combinationType, bool staged, ref List<InputLoad> loads)
    {
      if(use && (redistribution || reduction))
      {
        InternalForce force = new InternalForce();
        if(staged)
        {
          // Only the first entry for each combination and load type is used; further duplicates
          // are ignored.
          var g = list.FirstOrDefault(c => c.CombiType == combinationType && c.LoadType == LoadType.LoadPermanent);
          if(g != null)
          {
            force.AddAssign(g.LoadImpulse as InternalForce);
          }

          var h = list.FirstOrDefault(c => c.CombiType == combinationType && c.LoadType == LoadType.LoadStressing);
          if(h != null)
          {
            force.AddAssign(h.LoadImpulse as InternalForce);
          }

          var i = list.FirstOrDefault(c => c.CombiType == combinationType && c.LoadType == LoadType.LoadOther);
          if(i != null)
          {
            force.AddAssign(i.LoadImpulse as InternalForce);
          }

          var j = list.FirstOrDefault(c => c.CombiType == combinationType && c.LoadType == LoadType.LoadCreepShrinkage);
          if(j != null)
          {
            force.AddAssign(j.LoadImpulse as InternalForce);
          }
        }
        else
        {
          // A non-staged section contributes a single LoadMember entry per combination.
          var k = list.FirstOrDefault(c => c.CombiType == combinationType && c.LoadType == LoadType.LoadMember);
          if(k != null)
          {
            force.AddAssign(k.LoadImpulse as InternalForce);
          }
        }

        // Redistribution and reduction can both apply, in which case both result loads are added
        // to the same force.
        if(redistribution)
        {
          var l = list.FirstOrDefault(c => c.CombiType == combinationType && c.LoadType == LoadType.ResultMomentRedistribution);
          if(l != null)
          {
            force.AddAssign(l.LoadImpulse as InternalForce);
          }
        }

        if(reduction)
        {
          var l = list.FirstOrDefault(c => c.CombiType == combinationType && c.LoadType == LoadType.ResultBasicReduction);
          if(l != null)
          {
            force.AddAssign(l.LoadImpulse as InternalForce);
          }
        }
          

        // Appended even when no matching part was found, so every enabled combination gets a row,
        // holding a new InternalForce with nothing added.
        loads.Add(new InputLoad() { LoadImpulse = force, CombiType = combinationType });
      }
    }
  }
}
