/*
 * Builds a readable summary of a reinforced section's longitudinal bars, stirrups, grouped bars
 * and nonconformities as one string. The public entry method adds each part in a fixed order:
 * longitudinal bars, stirrups, grouped bars, then nonconformities. Each later part is placed into
 * a resource format string together with everything built so far. The two private helpers produce
 * the stirrup and grouped-bar parts and return an empty string when there is nothing to show,
 * which tells the caller to skip that part.
 */
#region Using directives

using CI.Common.UnitConverters;
using GALVENO.Presentation.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Constructions.Cs.Cross;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Services.Concrete.ReinfSectPresenter;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
  #region ReinfSectionModelPresenter

  /// <summary>
  /// Vrije metode voor het presenteren van doorsnedegegevens.
  /// </summary>
  public static partial class ReinfSectionModelPresenter
  {

    #region Private

    #region Methods

    ///<summary>
    ///Verzorgt het parameterdeel van een beugel.
    ///</summary>
    ///<param name="reinforcedSection">Inzichbare voor toegang tot de gegevensset.</param>
    ///<returns>Een string met parameters van een beugel.</returns>
    private static string BuildStirrupsText( IReinforcedSection reinforcedSection )
    {
      // With no stirrup items the method returns an empty string, which the caller treats as
      // nothing to show.
      if (reinforcedSection.GetStirrupItems().ToList().Count() > 0)
      {

        // Diameter and spacing both use this same converter instance.
        var diaFactor = PLConverter.PLConverterDia4
          ;
        var lenFactor = PLConverter.PLConverterDia4
          ;
        var sep = "/";
        var result = string.Empty;

        // add all stirrup items
        foreach (var stirrup in reinforcedSection.GetStirrupItems().ToList())
        {

          var matBar = stirrup.MatReinfRebar;

          // Stirrups without a rebar material add no text and no separator.
          if (matBar != null)
          {
            // add  bar
            var r = string.Concat(Resources.Resources.L150Dia,
                    (string)diaFactor.Convert(stirrup.Diameter, typeof(double), null, null));
            r = string.Concat(
              r, Resources.Resources.NameVolumineStirrup, 
              matBar.VolumenStirrupPerLengthString(), 
              Resources.Resources.NotationVolumeStirrup);

            // The spacing appears twice, separated by "/". The second conversion also passes the
            // circle-stirrup notation resource as the converter parameter.
            r = string.Concat(new string[] { r,
              Resources.Resources.NameCircleStirrup,
              (string)lenFactor.Convert(stirrup.Spacing, typeof(double), null, null),
              sep,
              (string)lenFactor.Convert(stirrup.Spacing, typeof(double), Resources.Resources.NotationCircleStirrup, null) });
            if (stirrup.IncreasedDevelopLength())
            {
              r = string.Concat(r , Resources.Resources.L150Sep, Resources.Resources.OpAtt20);
            }
            // The first entry is added as it is, and every later one is preceded by the L222
            // separator. For example, three stirrups give r1 + L222 + r2 + L222 + r3.
            result = string.Concat(result , string.IsNullOrEmpty(result) ? r : string.Concat(Resources.Resources.L222, r));

          }
        }

        return result;
      }
      else
      {
        return string.Empty;
      }
    }

    ///<summary>
    ///Verzorgt het parameterdeel van de langswapening.
    ///</summary>
    ///<param name="reinforcedSection">Inzichbare voor toegang tot de gegevensset.</param>
    ///<returns>Een string met parameters van de langswapening.</returns>
    private static string BuildBarsText(IReinforcedSection reinforcedSection)
    {
      // The two-argument BuildBarSummary overload is called only when the section has at least one
      // bar group.
      if (((IEnumerable<IReinfBarsGroupBase>)reinforcedSection.GetBarsGroups()).Count() > 0)
      {
        return BuildBarSummary(reinforcedSection, (IEnumerable<IReinfBarsGroupBase>)reinforcedSection.GetBarsGroups());
      }
      return string.Empty;
    }

    #endregion

    #endregion

    #region Public

    #region Methods

    /// <summary> 
    /// Geeft de parameters van langs- en dwarsslappening.
    /// </summary>
    public static string PresentReinfSectionInfo(IReinforcedSection reinfSection, ICalculationSetup concrSetup,
      INonConformityInSection nonconformities, bool addStirrup = true, bool addBars = true)
    {
      // A null section returns the no-info text before any other part is built.
      if (reinfSection == null)
      {
        return Resources.Resources.L182NoInfo;
      }

      var result = string.Empty;

      // presentation of bars
      if (addBars)
      {
        var ofiApply = BuildBarSummary(reinfSection);
        if (ofiApply != string.Empty)
        {
          // A non-empty bar summary starts on a new line under the longitudinal heading.
          result = Environment.NewLine + Resources.Resources.Longitudinal; // long
          result = result + ofiApply;
        }
      }

      // presentation of stirrup
      var uwApply = 0;
      // The non-short-circuit & reads the stirrup items even when addStirrup is false.
      if (((IEnumerable<IOneStirrup>)reinfSection.GetStirrupItems().ToList()).Count() > uwApply & addStirrup)
      {
        var qdstw = BuildStirrupsText(reinfSection);
        if (qdstw != string.Empty)
        {
          // The separator is added only when earlier text exists. The accumulated text then
          // becomes argument {0} of the Stirrup format, with a newline as {1} and the stirrup text
          // as {2}.
          result = (result == string.Empty) ? result : result + Resources.Resources.L222;
          result = string.Format(Resources.Resources.Stirrup, result, Environment.NewLine, qdstw);
        }
      }


      // presentation of grouped bars
      if (((IEnumerable<IReinfBarsGroupBase>)reinfSection.GetBarsGroups()).Count() > uwApply & addBars)
      {
        // This part is built the same way as the stirrup part but uses the Grouped format.
        var cqstw = BuildBarsText(reinfSection);
        if (cqstw != string.Empty)
        {
          result = (result == string.Empty) ? result : result + Resources.Resources.L222;
          result = string.Format(Resources.Resources.Grouped, result, Environment.NewLine, cqstw);
        }
      }

      // Nonconformities are reported only when both the setup and the nonconformity source are
      // given. The & operator evaluates both null checks.
      if ((concrSetup != null) & (nonconformities != null))
      {
        var nconf = nonconformities.Nonconformities();
        if (nconf != null)
        {
          if (nconf.Count() > 0)
          {
            foreach (var oneNConf in nconf)
            {
              // Each nonconformity is evaluated against the setup, and a null issue is skipped.
              // Each issue wraps all earlier text in the StressDiscr format, so several issues
              // nest one after another.
              var nconfIssue = oneNConf.Nonconformity(concrSetup);
              if (nconfIssue != null)
              {
                result = (result == string.Empty) ? result : result + Resources.Resources.L222;
                result = string.Format(Resources.Resources.StressDiscr, result, nconfIssue.Nonconformity);
              }
            }
          }
        }
      }

      // end it all
      if (result == string.Empty)
      {
        // When every part is empty or skipped, the result is replaced by the no-info text.
        result = Resources.Resources.L182NoInfo;
      }

      return result;
    }

    #endregion

    #endregion
  }

  #endregion

}
