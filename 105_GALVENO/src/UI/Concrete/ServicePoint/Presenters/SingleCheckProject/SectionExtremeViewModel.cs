/*
 * Presents one single-check section to WPF bindings by wrapping the section, project data and a
 * result provider. GetOverallResult computes the overall check result lazily and caches it, and
 * CheckValue, Result, CheckResults and IsCalculated all read through it. Assigning
 * ResultsInSection or calling Release drops the cache. Min and Max come from the member's time
 * axis, and LimitProvider binds a LimitValueProvider to them. A Time edit is written to the
 * section and notified both here and on the section.
 */
using GALVENO.Analysis;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.ConcServicePresentation.Presenters;
using CI.DataModel;
using CI.Mathematics;
using CI.ProjectData;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.AddData.Converters;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject
{
  public class SectionExtremeViewModel : NotifyPropertyChangedImpl, ISectionExtremeViewModel, ISectionViewModel, INotifyPropertyChanged, IPropertyDataChanged
  {
    private ISingleCheckSection section;
    private IProjectDataConcrete projectDataConcrete;
    private IProjectData projectData;
    /// <summary>
    /// Source of the overall result; replacing it through the property clears overallResult.
    /// </summary>
    private IResultInSectionProvider resultsInSection;
    /// <summary>
    /// Cache filled by GetOverallResult; null means not computed yet, no provider, or the provider
    /// returned null.
    /// </summary>
    private IResultCheckBase overallResult;
    /// <summary>
    /// Set once in the constructor; gates IsPropertyEnable and IsPropertyTimeEnable.
    /// </summary>
    private bool isPropertyEnable;
    private ICalculationSetup concreteSetup;

    /// <summary>
    /// Section and ResultsInSection are assigned through their properties, so the result cache
    /// starts empty.
    /// </summary>
    public SectionExtremeViewModel(
      ISingleCheckSection section,
      IProjectData projectData,
      IProjectDataConcrete projectDataConcrete,
      IResultInSectionProvider resultsInSection,
      bool isPropertyEnable,
      ICalculationSetup concreteSetup)
    {
      this.Section = section;
      this.projectData = projectData;
      this.projectDataConcrete = projectDataConcrete;
      this.ResultsInSection = resultsInSection;
      this.isPropertyEnable = isPropertyEnable;
      this.concreteSetup = concreteSetup;
    }

    /// <summary>
    /// Clears the section, concrete project data and cached result; projectData and the result
    /// provider stay set.
    /// </summary>
    public void Release()
    {
      this.Section = null;
      this.projectDataConcrete = null;
      this.overallResult = null;
    }

    public ISingleCheckSection Section
    {
      get
      {
        return this.section;
      }
      set
      {
        this.section = value;
      }
    }

    public IProjectDataConcrete ProjectDataConcrete
    {
      get
      {
        return this.projectDataConcrete;
      }
      set
      {
        this.projectDataConcrete = value;
      }
    }

    public IResultInSectionProvider ResultsInSection
    {
      get
      {
        return this.resultsInSection;
      }
      set
      {
        this.resultsInSection = value;
        // Forces the next GetOverallResult call to ask the new provider.
        this.overallResult = null;
      }
    }

    /// <summary>
    /// Taken from the wrapped section; assigning it has no effect.
    /// </summary>
    public ICheckMember CheckMember
    {
      get
      {
        return this.section.CheckMember;
      }
      set
      {
      }
    }

    public string CheckMemberName
    {
      get
      {
        // Same "Name (type)" format as the member view model; a null conversion gives "Name ()".
        return CheckMember.Name + " (" + new ConcreteMemberDataConverter().Convert(MemberData, typeof (string), "MemberType", null)?.ToString() + ")";
      }
    }

    public IConcreteMemberData MemberData
    {
      get
      {
        // Read from the member's attributes on every access rather than stored.
        return section.CheckMember.GetAttribute<IConcreteMemberData>();
      }
      set
      {
      }
    }

    public IReinforcedSection ReinfSection
    {
      get
      {
        return this.section.ReinfSection;
      }
      set
      {
      }
    }

    public string ReinfSectionName
    {
      get
      {
        return ReinfSection.Name;
      }
    }

    public ISectionExtremeViewModel SelectedSectionExtreme
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    public string Description
    {
      get
      {
        if (this.section == null)
          return string.Empty;
        return this.section.Description;
      }
      set
      {
        // Only the section raises the change here; this view model does not raise PropertyChanged
        // for Description.
        this.section.Description = value;
        (this.section as IPropertyDataChanged).NotifyPropertyChanged("Description");
      }
    }

    public double Time
    {
      get
      {
        return (this.section as ISectionExtremeBase).Time;
      }
      set
      {
        (this.section as ISectionExtremeBase).Time = value;
        // Raised on this view model and on the section, so bindings on either object see the new
        // time.
        this.NotifyPropertyChanged("Time");
        (this.section as ISectionExtremeBase as IPropertyDataChanged).NotifyPropertyChanged("Time");
      }
    }

    public double CheckValue
    {
      get
      {
        IResultCheckBase overallResult = this.GetOverallResult();
        if (overallResult == null)
          return 0.0;
        return overallResult.CheckValue;
      }
    }

    public CheckResult Result
    {
      get
      {
        IResultCheckBase overallResult = this.GetOverallResult();
        // Without a result the status is NotCalculated rather than a pass or fail value.
        if (overallResult == null)
          return CheckResult.NotCalculated;
        return overallResult.Result;
      }
    }

    /// <summary>
    /// List of individual checks held by the overall result; null when there is no section or no
    /// result.
    /// </summary>
    public IEnumerable CheckResults
    {
      get
      {
        if (this.Section != null)
        {
          IResultCheckBase overallResult = this.GetOverallResult();
          if (overallResult != null)
            return (overallResult as ResOverallCheck).OverallList;
        }
        return null;
      }
    }

    public bool IsCalculated
    {
      get
      {
        // Reading this triggers the lazy computation if nothing is cached.
        return this.GetOverallResult() != null;
      }
    }

    public ILimitValueProvider LimitProvider
    {
      get
      {
        // A new provider is built on each read, with its MinValue and MaxValue dependency
        // properties bound to this object's Min and Max.
        LimitValueProvider limitValueProvider = new LimitValueProvider();
        limitValueProvider.SetBinding(LimitValueProvider.MinValueProperty, new Binding(nameof(Min))
        {
          Source = this
        });
        limitValueProvider.SetBinding(LimitValueProvider.MaxValueProperty, new Binding(nameof(Max))
        {
          Source = this
        });
        return limitValueProvider;
      }
    }

    public double Min
    {
      get
      {
        // Time points of the section's design time axis (axis 0 when there is no section), sorted
        // by ascending time.
        IOrderedEnumerable<ITimePoint> timePoints = (this.section != null ? MemberData.GetTimeAxis(section.DesignMemberTimeAxisIndex).Times : MemberData.GetTimeAxis(0).Times).OrderBy<ITimePoint, double>(c => c.Time);
        // Default minimum concrete age of 3 days, converted to system time units.
        double val2 = Conversions.DaysToSystem(3.0);
        // When the axis allows checks below 3 days and a reinforced section exists, the minimum
        // age becomes that section's MinTimeFromConcreteStrength.
        if (this.MemberData.GetTimeAxis(this.section.DesignMemberTimeAxisIndex).AllowCheckInAgeLess3Days.HasValue && this.MemberData.GetTimeAxis(this.section.DesignMemberTimeAxisIndex).AllowCheckInAgeLess3Days.Value && this.Section != null && this.Section.ReinfSection != null)
          val2 = this.Section.ReinfSection.MinTimeFromConcreteStrength;
        if (timePoints != null && timePoints.Any<ITimePoint>())
        {
          ITimePoint timePoint = timePoints.First<ITimePoint>();
          // Time minus age gives the moment the concrete age is zero; adding the minimum age and
          // 0.01 day gives the earliest check time, clamped at 0. In days: time 10, age 7, minimum
          // 3 gives 10 - 7 + 3 + 0.01 = 6.01. Without time points the raw minimum age is returned.
          val2 = Math.Max(0.0, timePoint.Time - timePoint.Age + val2 + Conversions.DaysToSystem(0.01));
        }
        return val2;
      }
    }

    public double Max
    {
      get
      {
        IOrderedEnumerable<ITimePoint> source = (this.section != null ? MemberData.GetTimeAxis(section.DesignMemberTimeAxisIndex).Times : MemberData.GetTimeAxis(0).Times).OrderBy<ITimePoint, double>(c => c.Time);
        // Time of the latest point, or 100 years when the axis has no points.
        return source.LastOrDefault<ITimePoint>() != null ? source.LastOrDefault<ITimePoint>().Time : Conversions.YearsToSystem(100.0);
      }
    }

    public bool IsPropertyEnable
    {
      get
      {
        return this.isPropertyEnable;
      }
    }

    public bool IsPropertyTimeEnable
    {
      get
      {
        // Time is editable only when properties are enabled and the section is an IStagedSection.
        if (!this.isPropertyEnable)
          return this.isPropertyEnable;
        return this.section is IStagedSection;
      }
    }

    public string CombinationToolTip
    {
      get
      {
        // Builds one tooltip line per combination as "name (type): description", adding position
        // and extreme type when present; returns null when there is no attribute or no
        // combinations.
        ISectionExtremeAttribute attribute = ((IMemberAttributes) (this.section as ISectionExtremeBase)).GetAttribute<ISectionExtremeAttribute>();
        if (attribute == null)
          return null;
        // CombinationAttr is used only when it is a dictionary keyed by CombinationType; any other
        // value ends in null.
        IDictionary<CombinationType, ISectionExtremeAttributeCombi> combinations = (object) attribute.CombinationAttr as IDictionary<CombinationType, ISectionExtremeAttributeCombi>;
        if (combinations == null || combinations.Count <= 0)
          return null;
        string str1 = string.Empty;
        foreach (KeyValuePair<CombinationType, ISectionExtremeAttributeCombi> keyValuePair in combinations)
        {
          string str2 = str1;
          // A newline is added only before the second and later entries.
          if (!string.IsNullOrEmpty(str2))
            str2 += "\n";
          string str3 = str2 + keyValuePair.Value.CombiName + " (" + new InputLoadConverter().Convert(keyValuePair.Key, typeof (string), "CombiType", null)?.ToString() + "): ";
          string combiDescription = keyValuePair.Value.CombiDescription;
          // Long descriptions are cut to 100 characters plus "..."; a 130-character description
          // becomes its first 100 characters followed by "...".
          if (keyValuePair.Value.CombiDescription.Length > 100)
            combiDescription = keyValuePair.Value.CombiDescription.Remove(100) + "...";
          string str4 = str3 + combiDescription;
          if (keyValuePair.Value.Position != "")
            str4 = str4 + "   " + Properties.Resources.Position + ": " + keyValuePair.Value.Position + (string) new GLConverter().Convert(0.0, typeof (string), "signOnly", null);
          if (keyValuePair.Value.Extreme != "")
            str4 = str4 + "   " + Properties.Resources.ExtremeType + ": " + keyValuePair.Value.Extreme;
          str1 = str4;
        }
        return str1;
      }
    }

    /// <summary>
    /// Raises this object's PropertyChanged on behalf of callers through IPropertyDataChanged.
    /// </summary>
    public void NotifyPropertyChanged(string propertyName)
    {
      this.OnPropertyChanged(propertyName);
    }

    /// <summary>
    /// Settings are built from the member's calculation setup, both project data objects, the
    /// member type, whether the section is staged and whether the reinforced section has tendons.
    /// The provider's answer is then cached. With no provider the cache is cleared and null is
    /// returned.
    /// </summary>
    public IResultCheckBase GetOverallResult()
    {
      if (this.ResultsInSection != null)
      {
        // A null answer from the provider is not cached, so the next call asks the provider again.
        if (this.overallResult == null)
        {
          ResultProviderSettings settings = new ResultProviderSettings(this.MemberData.GetCalculationSetup(), this.projectData, this.projectDataConcrete, this.MemberData.MemberType, this.section is IStagedSection, this.ReinfSection.ExistTendon(), false, false);
          this.overallResult = this.ResultsInSection.GetOverallResult(settings, true);
        }
      }
      else
        this.overallResult = null;
      return this.overallResult;
    }
  }
}
