/*
 * Builds 2D scene content that shows shear load results for a reinforced concrete cross-section,
 * with one path for SIA results and one for EC2 results. Both paths ask the section's
 * IReinfSectionData attribute for a reference line, hatch it, add stirrup arcs when the check type
 * is Less, dimension the line and add a text scene placed at the top of the section limits. The
 * SIA path returns its text scene through an out parameter. The EC2 path stacks the cross-section
 * scene and a label scene into a grid added to the caller's scene.
 */
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.GiCL2D;
using GALVENO.UI.Presentation2D.CrossSection;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using System;
using System.Windows;
using CI.Presentation2D;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using C = GALVENO.Resource.Labeling.Labels.Concrete.ShearViewCommand;
using GALVENO.Labeling;
using GALVENO.Results;
using GALVENO.ConcreteResults.Checks;
using CI.DataModel;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using App.Metadata;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
  public static partial class ShearPresenter
  {
    /// <summary>
    /// Returns false without drawing when the result is not an SIA single-combination shear result,
    /// so the caller can try another presenter; outputError is then null.
    /// </summary>
    static private bool ShearLoad_Sia(IReinforcedSection rs, IReinforcedSectModel rsm, IResultCheckBase resci, double scale, double offsetDist, Scene2D scene, CrossSectionPresenterSetup setup, out Scene2D outputError)
    {
      outputError = null;
      IResULSShearOneCombiSIA sia = resci as IResULSShearOneCombiSIA;
      if (sia == null)
        return false;
      PresentShearLoad(scene, rs, rsm, scale, offsetDist, sia.CheckType, sia.ShearLength, sia.ShearStress, sia.ShearLine.Offset, sia.ShearLine.Spacing,
        (Point) sia.StartPoint, (Point) sia.EndPoint, setup, out outputError);
      return true;
    }

    static private void PresentShearLoad(Scene2D scene, IReinforcedSection rs, IReinforcedSectModel rsm, double scale, double offsetDist, DeterminationType checkType, double shearLength, double shearStress, double lineOffset, double lineSpacing, Point bLineStart, Point bLineEnd, CrossSectionPresenterSetup setup, out Scene2D outputError)
    {
      outputError = null;
      // q starts as the result's shear length and is replaced by the computed line length only
      // when a reference line is built, and it is the value the dimension shows.
      double q = shearLength;
      // NaN marks a missing line, and TargetFunction then prints the not-available text instead of
      // a length.
      double lineLength = double.NaN;
      IPolyLine2D bLine = null;
      bool flag = false;
      IReinfSectionData attribute = ((IMemberAttributes) rs).GetAttribute<IReinfSectionData>();
      Rect2D limits;
      if (attribute != null)
      {
        double sh = 0.0;
        // bLine, lineLength and sh are filled through ref. The bool result sets the hatching mode
        // and, stored in flag, decides whether the dimension is drawn.
        bool hull = attribute.InitReferenceLine(rs.CrossSection, lineOffset, lineSpacing, bLineStart, bLineEnd, null, null, ref bLine, ref lineLength, ref sh);
        // When no line comes back, lineLength is reset to NaN so a value written by the call is
        // not reported.
        if (bLine != null)
        {
          flag = hull;
          DrawShearHatching(scale, offsetDist, scene, bLine, bLineStart, bLineEnd, hull);
          q = lineLength;
        }
        else
          lineLength = double.NaN;
      }
      // The SIA path passes NaN as the width, while the EC2 path passes the shear width.
      if (checkType == DeterminationType.Less)
        DrawShearStirrupArcs(rs, rsm, scale, offsetDist, scene, bLineStart, bLineEnd, double.NaN, shearStress, flag, setup);
      if (flag)
        DrawShearPolyLineDimension(rs, rsm, offsetDist, scene, bLine, q, setup);
      limits = Functions.SetMMLimits(rs.CrossSection, scale, -1);
      // With hasLine true and showNote false, the left and right branches and the note are
      // skipped. Only the shear length and the line length or not-available text are shown.
      outputError = TargetFunction(limits.YMax, shearLength, double.NaN, double.NaN, lineLength, true, false);
    }

    /// <summary>
    /// Builds one text block from resource strings, each value being converted by the PL converter
    /// and followed by the unit. Example: shearValue NaN with hasLine true appends the
    /// not-available text instead of a number.
    /// </summary>
    static private Scene2D TargetFunction(double yPos, double shearValue, double leftValue, double rightValue, double lineValue, bool hasLine, bool showNote)
    {
      Scene2D scene = new Scene2D();
      string str = string.Empty;
      PLConverter pl = CommonServicesPresent.PL;
      // The unit suffix is computed once and reused after every numeric value.
      string unit = (string) pl.Convert(1.0, typeof (string), StringResolver.ReadString(69), null);
      str = string.Concat(StringResolver.ReadString(669), Environment.NewLine);
      if (!double.IsNaN(shearValue))
        str = string.Concat(str, string.Concat(StringResolver.ReadString(680), (string) pl.Convert(shearValue, typeof (double), null, null), unit));
      else if (hasLine)
        str = string.Concat(str, string.Concat(StringResolver.ReadString(707), C.NotAvailable()));
      if (!hasLine)
      {
        if (!double.IsNaN(leftValue))
          str = string.Concat(str, string.Concat(StringResolver.ReadString(726), (string) pl.Convert(leftValue, typeof (double), null, null), unit));
        if (!double.IsNaN(rightValue))
          str = string.Concat(str, string.Concat(StringResolver.ReadString(751), (string) pl.Convert(rightValue, typeof (double), null, null), unit));
      }
      if (hasLine)
      {
        str = string.Concat(str, string.Concat(StringResolver.ReadString(669), C.MultiplySign()));
        if (!double.IsNaN(lineValue))
          str = string.Concat(str, string.Concat(StringResolver.ReadString(776), (string) pl.Convert(lineValue, typeof (double), null, null), unit));
        else
          str = string.Concat(str, string.Concat(StringResolver.ReadString(801), C.NotAvailable()));
      }
      if (showNote)
        str = string.Concat(str, string.Concat(StringResolver.ReadString(818), C.Note()));
      if (str.Equals(string.Empty))
        return null;
      // The text is centred horizontally at x = 0 with its bottom at yPos, which places it at the
      // top edge of the section limits.
      Functions.AddTextItem(scene, str, TextItems.DefCch(), new Point(0.0, yPos), 0.0, Scene2D.TextAlign.BC, null, null);
      return scene;
    }

    static private void PresentReferenceLoad(IReinforcedSection rs, IReinforcedSectModel rsm, IResultCheckBase resci, Scene2D scene, SetupPresenter setup, double scale)
    {
      // Unlike the SIA path, a wrong result type throws instead of returning false.
      if (!(resci is IResULSShearOneCombiEC2))
        throw new InvalidCastException(StringResolver.ReadString(827));
      IResULSShearOneCombiEC2 res = resci as IResULSShearOneCombiEC2;
      Scene2D targetSceneCrSect = new Scene2D();
      // This copy carries the current scale for the stirrup arcs and the dimension.
      CrossSectionPresenterSetup crossSectionPresenterSetup = new CrossSectionPresenterSetup(setup.CrossSectionSetup);
      crossSectionPresenterSetup.Scale = scale;
      CrossSectionDrawing.PresentCrossSectionVolume(rsm, rs, targetSceneCrSect, setup, scale, false, false, true, true, null, null, res.IsBasedOnSWRuleSectionHeight, null);
      double offsetDist = GetShearPointDistance(res);
      DrawShearDiagram(rs, scale, offsetDist, targetSceneCrSect, rs.CrossSection, res.ShearLine.Offset, res.ShearLine.Spacing, (Point) res.StartPoint, (Point) res.EndPoint);
      // These defaults from the result are overwritten by the computed geometry only when
      // InitReferenceLine returns true.
      double shearWidth = res.ShearWidth;
      double shearLength = res.ShearLength;
      IPolyLine2D bLine = null;
      IReinfSectionData attribute = ((IMemberAttributes) rs).GetAttribute<IReinfSectionData>();
      if (attribute != null)
      {
        double length = 0.0;
        double width = 0.0;
        if (attribute.InitReferenceLine(rs.CrossSection, res.ShearLine.Offset, res.ShearLine.Spacing, (Point) res.StartPoint, (Point) res.EndPoint, null, null, ref bLine, ref length, ref width))
        {
          DrawShearHatching(scale, offsetDist, targetSceneCrSect, bLine, (Point) res.StartPoint, (Point) res.EndPoint, true);
          shearWidth = width;
          shearLength = length;
        }
      }
      if (res.CheckType == DeterminationType.Less)
      {
        // Arcs are drawn only when both the shear check and the stirrup check are of type Less.
        if (res.StirrupCheckType == DeterminationType.Less)
          DrawShearStirrupArcs(rs, rsm, scale, offsetDist, targetSceneCrSect, (Point) res.StartPoint, (Point) res.EndPoint, shearWidth, res.ShearStress, true, crossSectionPresenterSetup);
      }
      // The dimension is drawn even when no line was built, in which case bLine is null.
      DrawShearPolyLineDimension(rs, rsm, offsetDist, targetSceneCrSect, bLine, shearLength, crossSectionPresenterSetup);
      Rect2D limits = Functions.SetMMLimits(rs.CrossSection, scale, -1);
      // The labels show the result's stored length and width, not the values recomputed from the
      // reference line.
      Scene2D targetSceneGraph = CreateParameterLabelScene(limits.YMax, res.ShearLength, res.ShearWidth, res.ShearStress);
      // A grid with two rows and one column places the cross-section above the label scene.
      Scene2D[,] sceneInt = new Scene2D[2, 1];
      sceneInt[0, 0] = targetSceneCrSect;
      sceneInt[1, 0] = targetSceneGraph;
      double angle1 = CommonServicesPresent.GetAngle();
      scene.AddSceneItem(sceneInt, 0.0, new Point(), angle1, null);
    }
  }
}
