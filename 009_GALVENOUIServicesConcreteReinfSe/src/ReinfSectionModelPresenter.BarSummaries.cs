/*
 * Turns a reinforced section and its component model into display data: a list of bar entries
 * merged by the holder's coordinate test, and text lines describing stirrups and shear loops. Each
 * builder first tests section items with a predicate over the model's components, so only items
 * that have a matching component appear. A bar entry becomes a tendon detail when the bar's
 * material is prestressing steel, and an entry that matches an earlier one only adds to that
 * entry's bar count. The two description builders share one layout, a header line and then one
 * line per matching item with diameter, an optional material name and leg spacing, and they return
 * null when nothing qualifies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.SectionModel;
using CI.Geometry;
using CI.Geometry2D;
using CI.Math;
using CI.Presentation2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.StructModel.Libraries.Material;
using CI.Common.UnitConverters;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
  public static partial class ReinfSectionModelPresenter
  {
    #region Mehods
    /// <summary>
    /// Walks every bar of every group in order, skips bars with no placed component in the model,
    /// and returns the merged entries; when the setup does not ask for coordinates, both
    /// coordinates of every entry are set to 0.
    /// </summary>
    private static IList<BarLayoutBase> BuildBarSummaries(IReinforcedSectModel inOneSectMod, IReinforcedSection inSect,
      IList<IReinfBarsGroupBase> arrReinfBarsGroups, SetupPresenter inSetupPresenter)
    {
      bool isGraphicWithCoords = inSetupPresenter.IsGraphicWithCoords;
      IList<BarLayoutBase> arrRetMatCompCalc = new List<BarLayoutBase>();
      foreach (var barsGroup in arrReinfBarsGroups)
      {
        foreach (var reinfBar in barsGroup.SetOfItems())
        {
          var summaryHolder = new BarSummaryHolder();
          if (!HasComponentForBar(reinfBar, inOneSectMod))
            continue;
          // A plain entry with a count of 1; the Y coordinate is passed before X.
          summaryHolder.Other = new BarLayoutBase(reinfBar.Value(),
                                                  reinfBar.Material().ToString(),
                                                  1,
                                                  isGraphicWithCoords ? reinfBar.Coord2D().Y : 0,
                                                  isGraphicWithCoords ? reinfBar.Coord2D().X : 0);
          double dTendonArea = 0.0;
          double dRelaxation = 0.0;
          // For prestressing steel the plain entry is replaced by a tendon detail carrying the
          // material's area and relaxation; the tendon count is the bar's own number only for a
          // tendon bar that has one, otherwise 1.
          if (TryGetPrestressProperties(reinfBar.Material(), out dRelaxation, out dTendonArea))
          {
            // get tendon specific data
            summaryHolder.Other = new BarDetail(reinfBar.Value(),
                                                reinfBar.Material().ToString(),
                                                1,
                                                isGraphicWithCoords ? reinfBar.Coord2D().Y : 0,
                                                isGraphicWithCoords ? reinfBar.Coord2D().X : 0)
                                    {
                                      NumberOfTendons = (reinfBar is ITendonBar && (reinfBar as ITendonBar).HasTendonNumber ? (reinfBar as ITendonBar).TendonNumber : 1),
                                      Relaxation = dRelaxation,
                                      DiameterOrArea = dTendonArea
                                    };
          }
          // Merges with the first earlier entry the holder's coordinate test accepts. For example,
          // two bars that pass it, each with count 1, end as one entry with NumOfBars 2, and the
          // second bar's entry object is dropped, so the merged entry keeps the first bar's type
          // and tendon data.
          var matCompCalc1 = arrRetMatCompCalc.FirstOrDefault(summaryHolder.IsCoordinateOnlySame);
          if (matCompCalc1 == null)
            arrRetMatCompCalc.Add(summaryHolder.Other);
          else
            matCompCalc1.NumOfBars += summaryHolder.Other.NumOfBars;
        }
      }
      return arrRetMatCompCalc;
    }

    /// <summary>
    /// Both outputs are reset to 0 first, so callers get zeros and false for any other material,
    /// including null, for which the type test fails.
    /// </summary>
    private static bool TryGetPrestressProperties(IMaterial inMaterial,
      out double outRelaxation, out double outTendonArea)
    {
      outTendonArea = 0.0;
      outRelaxation = 0.0;
      if (inMaterial is IMatPrestressSteel)
      {
        outTendonArea = (inMaterial as IMatPrestressSteel).Area;
        outRelaxation = (inMaterial as IMatPrestressSteel).Relaxation;
        return true;
      }
      return false;
    }

    /// <summary>
    /// True when any model component passes the filter's typed-bar test for this bar and attribute
    /// kind.
    /// </summary>
    private static bool HasAttributedComponent(IReinfBarBase barElement, IReinforcedSectModel model, CssCompModelAttribute context)
    {
      var visitorModelParams = new CompAttributeFilter
      {
        AttributeKind = context,
        Bar = barElement
      };
      return model.Components().Any(visitorModelParams.IsTypedBar);
    }

    /// <summary>
    /// True when any model component passes the placed-bar test for this bar; the bar summaries use
    /// this to decide which bars to list.
    /// </summary>
    private static bool HasComponentForBar(IReinfBarBase barElement, IReinforcedSectModel model)
    {
      var visitorModelParams = new BarMatchFilter
      {
        Bar = barElement
      };
      return model.Components().Any(visitorModelParams.IsPlacedBar);
    }

    /// <summary>
    /// True when any model component passes the filter's reinforced-corner test for this bar.
    /// </summary>
    private static bool HasBarComponent(IReinfBarBase barElement, IReinforcedSectModel model)
    {
      var visitorModelParams = new BarCompFilter
      {
        Bar = barElement
      };
      return model.Components().Any(visitorModelParams.IsReinforcedCorner);
    }

    private static IList<string> BuildStirrupDescriptions(IReinforcedSectModel inModel, IReinforcedSection inSect,
      SetupPresenter inSetupPresenter)
    {
      // The null checks come before the member calls they guard, so the short-circuit avoids
      // calling into a null section or model; no stirrups, or no stirrup-group component, gives
      // null rather than an empty list.
      if (inSect == null || inSect.SectionOfStirrups().Count() < 1 || inModel == null ||
          !inModel.Components().Any(c => c.Element is IReinfStirrupsGroup))
        return null;
      // When no reinforcement material is found in the model, each line names its own stirrup
      // material inside the 1215 and 1220 fragments.
      IMatReinforcement matReinforcement = FindReinforcementMaterial(inModel);
      // Header line from resource 1204 formatted with "1".
      String repNum = String.Format(GuiStringsStorage.GetString(1204), "1");
      IList<string> infoLines = new List<string>();
      AddWrappedLine(repNum, ref infoLines);

      PLConverter converter1 = new PLConverter();
      PLConverter converter2 = new PLConverter();
      bool retVal = false;
      foreach (var list in inSect.SectionOfStirrups())
      {
        if (!HasStirrupComponent(list, inModel))
          continue;
        IMatReinforcement matStirrup = list.Material() as IMatReinforcement;
        if (matStirrup != null)
        {
          // Line layout: the diameter formatted into resource 248, then the optional material,
          // then 1257, the leg spacing, 609, and the spacing again, converted with resource 69 as
          // the converter parameter.
          String partInfoLine = String.Format(GuiStringsStorage.GetString(248),
            (string)converter1.Convert(list.Diameter(), typeof(double), null, null));
          if (matReinforcement == null)
            partInfoLine = String.Concat(partInfoLine, GuiStringsStorage.GetString(1215), matStirrup.ToString(), GuiStringsStorage.GetString(1220));

          partInfoLine = String.Concat(partInfoLine,
                                       GuiStringsStorage.GetString(1257),
                                       (string)converter2.Convert(list.SpacingOfLegs(), typeof(double), null, null),
                                       GuiStringsStorage.GetString(609),
                                       (string)converter2.Convert(list.SpacingOfLegs(), typeof(double),
                                                                  GuiStringsStorage.
                                                                    GetString(69), null));
          AddWrappedLine(partInfoLine, ref infoLines);
          retVal = true;
        }
      }
      // retVal stays false when every stirrup section was skipped or had no reinforcement
      // material; the lone header is then discarded and null is returned.
      if (!retVal)
        return null;
      return infoLines;
    }

    private static IList<string> BuildShearLoopDescriptions(IReinforcedSectModel inModel,
      IReinforcedSection inSect, SetupPresenter inSetupPresenter)
    {
      // Same guards as the stirrup builder, here requiring shear reinforcing bars and a
      // looped-bars group component.
      if (inSect == null || inSect.SectionOfShearReinforcingBars().Count() < 1 || inModel == null ||
          !inModel.Components().Any(c => c.Element is IReinfLoopedBarsGroup))
        return null;
      IMatReinforcement matReinforcement = FindReinforcementMaterial(inModel);
      String repNum = String.Format(GuiStringsStorage.GetString(1204), "1");
      IList<string> infoLines = new List<string>();
      AddWrappedLine(repNum, ref infoLines);
      PLConverter converter1 = new PLConverter();
      PLConverter converter2 = new PLConverter();
      CoeffConverter countConverter = new CoeffConverter();
      bool retVal = false;
      foreach (var sectionOfShearReinforcingBar in inSect.SectionOfShearReinforcingBars())
      {
        int barsNumber = 0;
        // Starts at 1; when at least one loop matched it holds the diameter of the last
        // matching loop.
        double barDiameter = 1;
        // Counts the loops of this section that have a matching component; for example, 4 loops of
        // which 3 match give barsNumber 3, and a section where none match adds no line.
        foreach (var loopedBar in sectionOfShearReinforcingBar.SetOfItems())
        {
          if (HasLoopedBarComponent(loopedBar, inModel))
          {
            barsNumber++;
            barDiameter = loopedBar.Diameter();
          }
        }
        if (barsNumber > 0)
        {
          IMatReinforcement matShLoopedBar = sectionOfShearReinforcingBar.Material() as IMatReinforcement;
          if (matShLoopedBar != null)
          {
            // The leading figure is the count of matching loops, e.g. 3 loops give 3, shown
            // through the coefficient converter.
            string partInfoLine = (string)countConverter.Convert((double)barsNumber, typeof(double), null, null);

            // Resource 248 and the section's diameter are appended after the count, not used as a
            // format as in the stirrup lines.
            partInfoLine = partInfoLine +
                           GuiStringsStorage.GetString(248) +
                           (string)converter1.Convert(sectionOfShearReinforcingBar.Diameter(), typeof(double), null, null);

            if (matReinforcement == null)
              partInfoLine = String.Concat(partInfoLine, GuiStringsStorage.GetString(1215), matShLoopedBar.ToString(), GuiStringsStorage.GetString(1220));
            partInfoLine = String.Concat(partInfoLine,
                                         GuiStringsStorage.GetString(1257),
                                         (string)converter2.Convert(sectionOfShearReinforcingBar.SpacingOfLegs(), typeof(double), null, null),
                                         GuiStringsStorage.GetString(609),
                                         (string)converter2.Convert(sectionOfShearReinforcingBar.SpacingOfLegs(), typeof(double),
                                                                    GuiStringsStorage.
                                                                      GetString(69), null));
            AddWrappedLine(partInfoLine, ref infoLines);
            retVal = true;
          }
        }
      }
      // Null when no shear section produced a line, so the header is never returned alone.
      if (!retVal)
        return null;
      return infoLines;
    }

    /// <summary>
    /// True when any model component passes the filter's stirrup-type test for this stirrup; each
    /// stirrup section is filtered through it before a line is built.
    /// </summary>
    private static bool HasStirrupComponent(IOneStirrup stirrup, IReinforcedSectModel model)
    {
      var visitorModelParams = new StirrupFilter
      {
        Stirrup = stirrup
      };
      return model.Components().Any(visitorModelParams.IsStirrupOfType);
    }
    #endregion
  }
}
