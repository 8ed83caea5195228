/*
 * Creates a reinforcement net over the selected construction surfaces of a 2D model. For each
 * surface it lays straight two-point bars along the net direction and, when shifted creation is
 * requested, along the perpendicular direction, then attaches post-processing points to every bar
 * it created. Execute reads the net parameters and derives the direction, spacings and bar length,
 * then puts every bar into one temporary group; it returns false when the parameter, the surfaces
 * or a net dimension is missing or zero. For each direction on each surface, the points are
 * computed once from the first bar that was created, using BuildSymmetricBarPositions. For the
 * second direction they can instead come from the first direction's points, shifted by
 * CalculateAdditionalPostProcessingPoints.
 */
using CI.CrossSection;
using CI.GiCL2D;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.DRDesignDRModel2DClearSript;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;

namespace SyneLin.DRDesign.Commands
{
  [Guid("80E09930-89D4-4510-893D-A9C6F7537446")]
  public sealed class CreateReinforcementNetWholeWallCommand : DRDesignCommandBase
  {
    #region Methods

    /// <summary>
    /// Command entry point; it passes its arguments to Execute and returns the boxed bool result.
    /// </summary>
    public override object ExecuteCommand(IScriptExecutionContext context, object param, IDRModel2D model)
    {
      return Execute(context, param, model);
    }

    public static bool Execute(IScriptExecutionContext context, object param, IDRModel2D model)
    {
      // A parameter that is not a net parameter makes the command create nothing and report false.
      var netParam = param as IReinforcementNetParam;

      if (netParam == null)
      {
        return false;
      }

      IDictionary<int, IList<IRegion2D>> surfaces = GetSelectedConstructionSurfaceRegions(model, netParam);

      if (surfaces == null || surfaces.Count == 0)
      {
        return false;
      }

      // The direction is built with AngleZ as its X and AngleX as its Y. A zero-length vector
      // falls back to the X axis, so Normalize always gets a non-zero vector.
      Vector xDirection = new Vector(netParam.AngleZ, netParam.AngleX);

      if (DoubleUtil.IsZero(xDirection.Length, 1e-06))
      {
        xDirection = new Vector(1, 0);
      }

      xDirection.Normalize();

      // Vector.AngleBetween gives signed degrees from -180 to 180, measured from the Y axis.
      double angle = Vector.AngleBetween(new Vector(0, 1), xDirection);

      // Example: (1,1) gives -45 and counts as vertical, (0,-1) gives 180 and counts as vertical,
      // and (1,0) gives -90 and does not.
      bool isVerticalAngle = DoubleHelper.AreClose(Math.Abs(angle), 45, 0.001) || DoubleHelper.IsGreaterOrEqual(Math.Abs(angle), 135, 0.001);

      IDRDesignMemberData memberData = Member2DHelper.GetConstructionSurfaceMembers(context);

      // Without member data the orientation is taken as not reversed.
      bool isReversedOrientation = memberData != null ? memberData.IsReversedOrientation : false;

      // The member thickness is used only when dimensions come from the member and member data
      // exists; otherwise the parameter's BarLength is used. This value is also the base offset
      // and the last two arguments of every post-processing call.
      double locationLengh = memberData != null && netParam.DRBarDimensionsApplication == BarDimensionsApplication.FromMember ? memberData.Thickness : netParam.BarLength;
      int j = 0;

      // The X component becomes modelLengthX, the value passed per bar for the first direction. A
      // zero Y component falls back to X.
      Point netDimensionsFirst = TransformHelper.ReplaceInfinity(netParam.NetDimensionsFirst, 1.0, out j);
      double modelLengthX = netDimensionsFirst.X;

      double locationFirstFraction = DoubleUtil.IsZero(netDimensionsFirst.Y, 1e-06) ? modelLengthX : netDimensionsFirst.Y;

      // The X component becomes modelLengthY, the division step of the first-direction base lines.
      // A zero Y component again falls back to X.
      var netDimensionsSecond = TransformHelper.ReplaceInfinity(netParam.NetDimensionsSecond, 1.0, out j);

      var modelLengthY = netDimensionsSecond.X;

      var locationSecondFraction = DoubleUtil.IsZero(netDimensionsSecond.Y, 1e-06) ? netDimensionsSecond.X : netDimensionsSecond.Y;

      // Both X components must be non-zero, or no group and no bars are created.
      if (DoubleUtil.IsZero(modelLengthX, 1e-06) || DoubleUtil.IsZero(modelLengthY, 1e-06))
      {
        return false;
      }

      DRMaterial material = MaterialHelper.GetReinforcementByName(context, model, netParam.MaterialCategory);

      var startLocation =
        TransformHelper.ReplaceInfinity(
          netParam.LocationFirst, 1.0, out j);

      Matrix44 transformMatrix = Member2DHelper.CreateXYMirrorTransformMatrixFromActiveStructureSurface();

      IList<IRegion2D> outerCurves = ReinforcementHelper.GetReinforcementRegions(model, locationLengh, -1, true, !netParam.IsRectangular, false, false, null);

      // The diameter stays zero for every bar created here.
      double diameter = 0.0;

      // One group collects the bars of all surfaces; the group guid and the creation-plane
      // coordinates are inserted before any bar is made.
      var creationGroup =
        DRModel2DGroupHelper.CreateTemporaryDRModel2DGroup(model.LogicalRoot, context, param);

      DRModel2DGroup.InsertToModel2DGroup(creationGroup, netParam.GroupGuid);
      DRModel2DGroup.InsertToModel2DGroup(creationGroup, TransformHelper.GenerateXYZArray(netParam.CreationPlane));

      // Starting at -1 lets ++i number the bars 0, 1, 2 and so on across both directions and all
      // surfaces, failed lines included.
      int i = -1;
      
      foreach (var construction in surfaces)
      {
        // The points are reset for each surface, so one surface's positions are never applied to
        // another.
        IDictionary<double, double> postProcessingPoints = null;

        List<Line2D> tmpBaseLine = DivideBaseLine(construction.Value, startLocation, xDirection, modelLengthY, locationLengh, netParam.AdditionalLocation, !netParam.IsRectangular);

        #region ось x

        if (tmpBaseLine != null && tmpBaseLine.Count > 0)
        {
          bool inverted = true;

          double locationFirst = locationLengh;

          // The first direction is non-inverted when exactly one of isVerticalAngle and
          // isReversedOrientation holds. The second-direction test below is the negation of this
          // one, so exactly one of the two directions is inverted.
          if (((isVerticalAngle && !isReversedOrientation) || (!isVerticalAngle && isReversedOrientation)))
          {
            inverted = false;

            locationFirst += locationFirstFraction;
          }

          foreach (Line2D line in tmpBaseLine)
          {
            var points = new List<Point>();

            // Each base line becomes a bar path of just its start and end points.
            points.Add(line.Start);

            points.Add(line.End);

            var points2 = points;

            var reinforcement = ReinforcementHelper.CreateFittingReinforcement2D(
              context,
              model,
              creationGroup,
              outerCurves,
              material as DRMaterialReinforcement,
              points2,
              modelLengthX,
              netParam.SafetyLayerThickness,
              diameter,
              netParam.DRBarDimensionsDiametersApplication,
              ++i,
              netParam.GroupGuid,
              netParam.MaterialCategory,
              netParam.LayerFirst,
              netParam.CreateAdjunctReinforcementType,
              null,
              GetNoAdjunctType,
              null,
              null);

            // Lines that produce no bars are skipped, but they still consumed an index.
            if (reinforcement == null || reinforcement.Count <= 0)
            {
              continue;
            }

            // Only the first successful line of the surface fixes the points, from the X and Y of
            // its first Reinforcement2D and that bar's first member part. Later lines reuse the
            // same dictionary.
            if (postProcessingPoints == null)
            {
              var reinfocement2D = reinforcement.OfType<Reinforcement2D>().FirstOrDefault();

              IList<MemberPart2D> memberParts = reinfocement2D?.GetMemberParts(model.StructureModel);

              MemberPart2D memberPart =
                memberParts == null || memberParts.Count <= 0 ? null : memberParts.FirstOrDefault();

              postProcessingPoints = BuildSymmetricBarPositions(
                memberPart,
                reinfocement2D.X,
                reinfocement2D.Y,
                locationFirst,
                inverted);
            }

            // Every Reinforcement2D in the result receives the same position dictionary.
            foreach (Reinforcement2D rebar in reinforcement.OfType<Reinforcement2D>())
            {
              ReinforcementHelper.CreateStructurePostProcessingPoints(
                model,
                rebar,
                transformMatrix,
                postProcessingPoints,
                locationLengh,
                locationLengh);
            }
          }
        }

        #endregion

        #region ось y

        if (netParam.CreateShifted)
        {
          // Perpendicular base lines are spaced by locationSecondFraction instead of modelLengthY.
          var tmps =
            DivideBaseLine(
              construction.Value,
              startLocation,
              TransformHelper.RotateY(xDirection),
              locationSecondFraction,
              locationLengh,
              netParam.AdditionalLocation,
              !netParam.IsRectangular);

          if (tmps != null && tmps.Count > 0)
          {
            bool setInverted = true;
            double locationSecond = locationLengh;

            // This offset grows by modelLengthX, whereas the first direction's offset grows by
            // locationFirstFraction.
            if (((isVerticalAngle && isReversedOrientation) || (!isVerticalAngle && !isReversedOrientation)))
            {
              locationSecond += modelLengthX;

              setInverted = false;
            }

            IDictionary<double, double> postProcessingLocationPoints = null;

            foreach (Line2D line in tmps)
            {
              var points = new List<Point>();

              points.Add(line.Start);
              points.Add(line.End);

              var points2 = points;

              // The per-bar value here is locationFirstFraction, and the bars go to LayerSecond.
              var reinforcement2 = ReinforcementHelper.CreateFittingReinforcement2D(
                context,
                model,
                creationGroup,
                outerCurves,
                material as DRMaterialReinforcement,
                points2,
                locationFirstFraction,
                netParam.SafetyLayerThickness,
                diameter,
                netParam.DRBarDimensionsDiametersApplication,
                ++i,
                netParam.GroupGuid,
                netParam.MaterialCategory,
                netParam.LayerSecond,
                netParam.CreateAdjunctReinforcementType,
                null,
                GetNoAdjunctType,
                null,
                null);

              if (reinforcement2 == null || reinforcement2.Count <= 0)
              {
                continue;
              }

              if (postProcessingLocationPoints == null)
              {
                // If the first direction yielded no points on this surface, the points are built
                // from the first perpendicular bar. Otherwise they are derived from the first
                // direction's points, so both layers share the same positions.
                if (postProcessingPoints == null)
                {
                  var reinfocement2D = reinforcement2.OfType<Reinforcement2D>().FirstOrDefault();

                  IList<MemberPart2D> memberParts = reinfocement2D?.GetMemberParts(model.StructureModel);

                  MemberPart2D memberPart =
                    memberParts == null || memberParts.Count <= 0 ? null : memberParts.FirstOrDefault();

                  postProcessingLocationPoints = BuildSymmetricBarPositions(
                    memberPart,
                    reinfocement2D.X,
                    reinfocement2D.Y,
                    locationSecond,
                    setInverted);
                }
                else
                {
                  postProcessingLocationPoints = CalculateAdditionalPostProcessingPoints(
                    postProcessingPoints,
                    modelLengthX,
                    locationFirstFraction,
                    setInverted);
                }
              }

              foreach (Reinforcement2D rebar in reinforcement2.OfType<Reinforcement2D>())
              {
                ReinforcementHelper.CreateStructurePostProcessingPoints(
                  model,
                  rebar,
                  transformMatrix,
                  postProcessingLocationPoints,
                  locationLengh,
                  locationLengh);
              }
            }
          }
        }
        #endregion
      }


      return true;
    }

    /// <summary>
    /// Returns a map from an offset across the member part to the number of bars at that offset.
    /// Example: Width 1.0, additionalLocation 0.1, locationFirstFraction 0.2 and
    /// locationSecondFraction 3 give ±0.3 with count 1 each, plus ±0.1 with count 1, for a total of
    /// 3.
    /// </summary>
    internal static IDictionary<double, double> BuildSymmetricBarPositions(
      MemberPart2D memberPart,
      double locationFirstFraction,
      double locationSecondFraction,
      double additionalLocation,
      bool inverted)
    {
      IDictionary<double, double> postProcessingLocationPoints = new Dictionary<double, double>();

      // A symmetric layout needs a count of at least 2 and a member part; otherwise only the
      // single fallback entry is produced.
      if (DoubleHelper.IsGreaterOrEqual(locationSecondFraction, 2, 0.001))
      {
        if (memberPart != null)
        {
          // The count is truncated, and an odd count with a fractional part is raised to the next
          // even number. Example: 3.5 becomes 4, while 2.5 stays 2.
          var number = (int)locationSecondFraction;

          if (DoubleHelper.IsGreater(locationSecondFraction - number, 0, 0.001) && number % 2 != 0)
          {
            number++;
          }

          // This is the distance from the center to the outermost position, never less than 0.001.
          double loc = Math.Max(0.001, memberPart.Width / 2 - additionalLocation - locationFirstFraction / 2);

          // The step splits the span from -loc to +loc into number-1 gaps, which is at least one
          // because number is at least 2.
          double partOfModelLengthX = loc * 2 / (number - 1);

          // Pairs of opposite offsets with count 1 are added while walking toward the center. With
          // 4 positions over ±0.3, the step is 0.2, giving ±0.3 and ±0.1.
          while (DoubleHelper.IsGreater(loc, 0, 0.001))
          {
            postProcessingLocationPoints.Add(loc, 1);
            postProcessingLocationPoints.Add(-loc, 1);
            loc -= partOfModelLengthX;
          }

          // When an odd count ends the walk at the center, the remaining count goes to one entry
          // at plus or minus half of locationFirstFraction, chosen by inverted.
          if (DoubleUtil.IsZero(loc, 0.001) && number % 2 != 0)
          {
            postProcessingLocationPoints.Add(
              inverted ? locationFirstFraction / 2 : -locationFirstFraction / 2,
              locationSecondFraction - postProcessingLocationPoints.Count);
          }
        }
      }

      // The fallback puts the whole count at a single offset of half of locationFirstFraction,
      // signed by inverted.
      if (postProcessingLocationPoints.Count == 0)
      {
        postProcessingLocationPoints.Add(
          inverted ? locationFirstFraction / 2 : -locationFirstFraction / 2,
          locationSecondFraction);
      }

      return postProcessingLocationPoints;
    }

    /// <summary>
    /// Moves each offset by the mean of the two given lengths while keeping its sign and count.
    /// Non-inverted offsets move toward zero and inverted offsets move away. Example: lengths 0.2
    /// and 0.2 turn 0.3 into 0.1 when not inverted, and a zero key stays zero.
    /// </summary>
    private static IDictionary<double, double> CalculateAdditionalPostProcessingPoints(
      IDictionary<double, double> postProcessingPoints,
      double locationFirstFraction,
      double locationSecondFraction,
      bool inverted)
    {
      Dictionary<double, double> postProcessingLocationPoints = new Dictionary<double, double>();

      double deviation = (locationFirstFraction + locationSecondFraction) / 2;

      foreach (var keyValue in postProcessingPoints)
      {
        double key = keyValue.Key;
        double newKey;

        if (!inverted)
        {
          newKey = Math.Sign(key) * (Math.Abs(key) - deviation);
        }
        else
        {
          newKey = Math.Sign(key) * (Math.Abs(key) + deviation);
        }

        // An offset whose magnitude matches locationFirstFraction moves the opposite way instead.
        if (DoubleHelper.AreClose(Math.Abs(key), locationFirstFraction, 0.001))
        {
          newKey = !inverted ? Math.Sign(key) * (Math.Abs(key) + deviation) : Math.Sign(key) * (Math.Abs(key) - deviation);
        }

        postProcessingLocationPoints.Add(newKey, keyValue.Value);
      }

      return postProcessingLocationPoints;
    }

    /// <summary>
    /// This is passed as the adjunct-type callback and yields null for any input.
    /// </summary>
    private static Type GetNoAdjunctType(bool value)
    {
      return null;
    }
    #endregion
  }
}
