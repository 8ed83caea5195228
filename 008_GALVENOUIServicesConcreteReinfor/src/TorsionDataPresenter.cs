/*
 * Draws a torsion view of a reinforced cross-section into a 2D scene, rotated by the local
 * coordinate angle, and writes stirrup labels into an optional second scene. PresentTorsionStirrup
 * drives the whole view: it builds the original section in a separate scene, asks the section data
 * for the torsion region and stirrup polygon, and then hands off to the private helpers for
 * dimension chains, stirrup drawing and labels, and the optional inscribed circle with its bars.
 * The rotation angle arrives in radians and is turned into degrees wherever a scene or a WPF
 * matrix is rotated. Geometry computed unrotated is always rotated before it is drawn, so every
 * layer lines up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using CI.Math;
using CI.Math.Matrix;
using CI.Math.Polygon2D;

using CI.Common;
using CI.Common.UnitConverters;
using CI.DataModel;

using CI.GiCL2D;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.CrossSection.SurfFndrs;

using CI.SceneDrw2D;
using GALVENO.ServPresentTypes;
using GALVENO.SectionM;
using GALVENO.Services;
using GALVENO.Services.Setup;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.Services.Concrete.Project;
using GALVENO.Services.Concrete.Diagrams;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.StructModel.Libraries.StructMaterial;
using GALVENO.StructModel.Libraries.CrossSection;

using Singletons;


namespace GALVENO.UI.Services.Concrete.ReinforcedSection
   {
    public static partial class TorsionDataPresenter
      {
       /// <summary>
       /// Returns false when the scene or section is null, when no IReinfSectionData attribute
       /// exists, or when the torsion geometry cannot be built; otherwise draws every layer and
       /// returns true. The width and height are passed through unchanged to GetTorsStirrups.
       /// </summary>
       public static bool PresentTorsionStirrup(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, ICalculationSetup concSetup, SetupPresenter setupPresent, Scene2D scene, Scene2D sceneLabel, double width, double height, double lcsRotation)
         {
          if ((scene == null) || (reinfSection == null)) return false;
          // scene hilfmittel
          Rect2D cRect = (reinfSection.CssComponents.CircumscribedRect(0.0, DevExtensions.Revolution.Clockwise));
          IReinfSectionData reinfSectData = reinfSection.GetAttribute<IReinfSectionData>();
          if (reinfSectData == null) return false;

          // The original section goes into its own unrotated scene so it can be placed once with
          // UseScene at the rotation angle, on both the failure path and the success path.
          Scene2D scenePCSS = new Scene2D();
          DrawOriginalCrossSection(reinfSection, reinfSectModel, scenePCSS);

          IList<IOneStirrup> stirrupsTors = null;
          IRegion2D stirrupPolyTors = null;
          IRegion2D cssRegionTors = null;
          double Aokxx = 0.0;

          // Failure covers both a false return and a success that still leaves the stirrup polygon
          // or torsion region null; either way the caller gets the plain section and false.
          if (!reinfSectData.GetTorsStirrups(reinfSectModel, reinfSection, width, height, null, concSetup, out stirrupsTors, out cssRegionTors, out stirrupPolyTors, out Aokxx) || (stirrupPolyTors == null) || (cssRegionTors == null)) 
            {
             ISceneItem sceneItem = scene.UseScene(scenePCSS, 1.0, lcsRotation * 180.0 / System.Math.PI, new Point(0.0, 0.0));
             return false;
            }

          ISceneItem sceneItem2 = scene.UseScene(scenePCSS, 1.0, lcsRotation * 180.0 / System.Math.PI, new Point(0.0, 0.0));

          // The line width scales with the print font scale and is clamped so it is never
          // negative.
          double prn = System.Math.Max(RCMath.PrintSetup.FontScale / 1000.0, 0.0);
          Scene2D.Pen penM = new Scene2D.Pen(System.Windows.Media.Colors.MediumBlue, prn);
          Scene2D.Brush brushM = new Scene2D.Brush(RCMath.PrintSetup.BackgroundColor);

          // The torsion region is rotated here for drawing, but the unrotated cssRegionTors is
          // kept for GetCentreCoords below, whose points are rotated afterwards with rotMi.
          IRegion2D cssRegionTorsRot = cssRegionTors.RotateAndMoveRegion(lcsRotation);
          scene.DrawRegion(LinearPath2D.RegionToLinearPath(cssRegionTorsRot, false), penM, brushM);


          Scene2D.Pen penDim = new Scene2D.Pen(System.Windows.Media.Colors.MediumBlue, 0.0);
          // Dash length is one twentieth of the shorter side of the circumscribed rectangle, for
          // example 300 by 500 gives 15.
          penDim.SetDash(System.Math.Min(cRect.Width, cRect.Height) / 20.0, 0.5);
          IRegion2D stirrupPolyTorsRot = stirrupPolyTors.RotateAndMoveRegion(lcsRotation);
          Point p0 = RCMath.VecToPoint(stirrupPolyTorsRot.OuterBoundary.Start);
          // p0 carries the end of the previous segment, so each segment is drawn from there to its
          // own end; arcs also pass through their PArcPoint.
          foreach (ISegment2D seg in stirrupPolyTorsRot.OuterBoundary.Segments)
            {
             if (seg is CircularArcSegment2D)
                    scene.DrawArc(p0, ((CircularArcSegment2D)seg).PArcPoint, RCMath.VecToPoint(seg.End), penDim);
             else scene.DrawLine(p0, RCMath.VecToPoint(seg.End), penDim);
             p0 = RCMath.VecToPoint(seg.End);
             }

          reinfSection.CssComponents.PresentCssDimensions(scene, setupPresent.RPrintSetup, new Point(), 0.0, lcsRotation, true);

          System.Windows.Media.Matrix rotMi = new System.Windows.Media.Matrix();
          rotMi.Rotate(lcsRotation * 180.0 / System.Math.PI);
          // With no stirrups, null or empty, firstStirrup stays null, and the dimension helper
          // then falls back to the outer extents only.
          IOneStirrup firstStirrup = ((stirrupsTors == null) || (stirrupsTors.Count <= 0)) ? null : stirrupsTors.FirstOrDefault();
          IPolyLine2D firstStirrupPoly = (firstStirrup != null) ? reinfSection.TorsStirrups.OutlinePolyLine(firstStirrup, true) : null;

          PresentAlternativeCssDimLines((firstStirrupPoly != null) ? firstStirrupPoly.RotatePolyLine(ref rotMi) : null, cssRegionTorsRot, scene, setupPresent);
          PresentTorsionStirrups(reinfSection, stirrupsTors, lcsRotation, scene, sceneLabel);

          Point fc, fi, sc;
          // A returned type of -1 means no centre points are available, and the centre dimension
          // is skipped.
          int type = cssRegionTors.GetCentreCoords(stirrupPolyTors, out fc, out fi, out sc);
          if (type > -1)
            {
             Point fcRot = rotMi.Transform(fc);
             Point fiRot = rotMi.Transform(fi);
             Point scRot = rotMi.Transform(sc);

             // Two polylines are drawn: one from fc through fi to sc, and a direct one from fc to
             // sc whose length is passed as the dimension value.
             Point[][] dim = new Point[2][] { new Point[] { fcRot, fiRot, scRot }, new Point[] { fcRot, scRot } };
             double angle = RCMath.RadToDeg(VectorMath.Angle(new Vector(scRot.X - fcRot.X, scRot.Y - fcRot.Y)));

             // Angles within 1e-3 degrees of 90 become 270, and those near 180 become 0, so the
             // two opposite directions of a vertical or horizontal line end up with the same
             // angle.
             angle = Number.IsEqual(angle, 90.0, 1.0e-3) ? 270.0 : angle;
             angle = Number.IsEqual(angle, 180.0, 1.0e-3) ? 0.0 : angle;

             scene.DrawMultiLines(dim, fcRot, angle, setupPresent.RPrintSetup.UnitFactCCMP, fcRot.DistanceTo(scRot));
            }

          PresentIncsribedCircle(reinfSection, scene, lcsRotation);

          return true;
         }

       /// <summary>
       /// Draws into the given scene without rotation. When a section model is supplied, only
       /// components and stirrups that intersect a matching model component are drawn; with no
       /// model, everything is drawn.
       /// </summary>
       private static void DrawOriginalCrossSection(IReinforcedSection reinfSection, IReinforcedSectModel reinfSectModel, Scene2D scene)
         {
          // scene hilfmittel
          double prn = System.Math.Max(RCMath.PrintSetup.FontScale / 1000.0, 0.0);
          Scene2D.Pen penD = new Scene2D.Pen(System.Windows.Media.Colors.Black, prn);
          Scene2D.Brush brushD = new Scene2D.Brush(System.Windows.Media.Colors.Transparent);

          // A pipe component is kept only if some PCSS model component intersects it.
          foreach (ICssComponent comp in reinfSection.CssComponents.CrossSection.PipeCssRegionComponents())             
            {              
             if (reinfSectModel != null)
               {
                if (!reinfSectModel.CssComponents.Any(c => (c.Type == CssCompModelAttribute.PCSS) && c.RCComp.IntersectWith(comp))) continue;
               }

             ISceneItem sceneItem = scene.DrawRegion(LinearPath2D.RegionToLinearPath(comp.Region2D, false), penD, brushD);
            }

          foreach (IOneStirrup stirrup in reinfSection.TorsStirrups.OutlineStirrups())
            {
             // The pen width equals the stirrup diameter, so the line shows the bar thickness at
             // drawing scale.
             Scene2D.Pen penSl = new Scene2D.Pen(System.Windows.Media.Colors.Red, stirrup.Diameter);
             // The polyline is looked up by the stirrup's index in OutlineStirrups, which is
             // enumerated again for every stirrup.
             IPolyLine2D stirrupPoly = reinfSection.TorsStirrups.OutlinePolyLine(reinfSection.TorsStirrups.OutlineStirrups().IndexOf(stirrup), true);
             if (stirrupPoly != null)
               {
                if (reinfSectModel != null)
                  {
                   foreach (ISectCompModel sectComp in reinfSectModel.CssComponents)
                     {
                      // The stirrup path is drawn once for each intersecting ESS component, offset
                      // by OffsetFactor times the diameter.
                      if ((sectComp.Type != CssCompModelAttribute.ESS) || (!sectComp.RCComp.IntersectWith(stirrup))) continue;
                      ISceneItem sceneItem = scene.DrawLinearPath(LinearPath2D.PolyLineToLinearPath(stirrupPoly, stirrup.OffsetFactor * stirrup.Diameter, false), penSl);
                     }
                  }
                else scene.DrawLinearPath(LinearPath2D.PolyLineToLinearPath(stirrupPoly, stirrup.OffsetFactor * stirrup.Diameter, false), penSl);
               }
            }
         }

       /// <summary>
       /// Builds a horizontal chain of points along the top edge of the scene and a vertical chain
       /// along its right edge, then draws both with one shared scale. cssRegion must be non-null,
       /// because its outer boundary is read without a check; stirrupPoly may be null.
       /// </summary>
       private static void PresentAlternativeCssDimLines(IPolyLine2D stirrupPoly, IRegion2D cssRegion, Scene2D scene, SetupPresenter setupPresent)
         {
          // g0 is the first inner boundary, if there is one; when present it supplies the inner
          // measuring points in place of the stirrup.
          IPolyLine2D g0 = ((cssRegion != null) && (cssRegion.InnerBoundaries != null) && (cssRegion.InnerBoundaries.Count() > 0)) ? cssRegion.InnerBoundaries.ElementAt(0) : null;

          // All horizontal points share the Y of the scene's top limit, so the chain sits on that
          // edge.
          double h = scene.GetCoordLims().Top;
          // gw counts segment end points whose X lies within the outer bounding box, plus one more
          // if the start point lies within it as well.
          int gw = cssRegion.OuterBoundary.Segments.Count(s => Number.IsLessOrEqual(s.End.X, cssRegion.OuterBoundary.BoundingBox.Right, 1.0e-3) && Number.IsGreaterOrEqual(s.End.X, cssRegion.OuterBoundary.BoundingBox.Left, 1.0e-4));
          if (Number.IsGreaterOrEqual(cssRegion.OuterBoundary.Start.X, cssRegion.OuterBoundary.BoundingBox.Left, 1.0e-4) && Number.IsLessOrEqual(cssRegion.OuterBoundary.Start.X, cssRegion.OuterBoundary.BoundingBox.Right, 1.0e-4)) gw++;
          Point[] pTo = null;
          if ((gw == 0) && (stirrupPoly != null))
            {
             // Four points: the outer left edge, then the hole's left and right edges (or the
             // stirrup's, with no hole), then the outer right edge.
             pTo = new Point[4] { new Point(cssRegion.OuterBoundary.BoundingBox.Left, h), (g0 != null) ? new Point(g0.BoundingBox.Left, h) : new Point(stirrupPoly.BoundingBox.Left, h), (g0 != null) ? new Point(g0.BoundingBox.Right, h) : new Point(stirrupPoly.BoundingBox.Right, h), new Point(cssRegion.OuterBoundary.BoundingBox.Right, h) };
             gw = 4;
            }
          else if (stirrupPoly == null)
            {
             pTo = new Point[2] { new Point(cssRegion.OuterBoundary.BoundingBox.Left, h), new Point(cssRegion.OuterBoundary.BoundingBox.Right, h) };
             gw = 2;
            }
          else
            {
             // One point per outer segment end, projected onto the top line, so each corner gets
             // its own dimension step.
             gw = cssRegion.OuterBoundary.Segments.Count();
             pTo = new Point[gw];
             int i = 0;
             foreach (ISegment2D seg in cssRegion.OuterBoundary.Segments)
               {
                pTo[i] = new Point(seg.End.X, h);
                i++;
               }
            }

          int gh = cssRegion.OuterBoundary.Segments.Count(s => Number.IsLessOrEqual(s.End.Y, cssRegion.OuterBoundary.BoundingBox.Bottom, 1.0e-3) && Number.IsGreaterOrEqual(s.End.Y, cssRegion.OuterBoundary.BoundingBox.Top, 1.0e-4));
          if (Number.IsGreaterOrEqual(cssRegion.OuterBoundary.Start.Y, cssRegion.OuterBoundary.BoundingBox.Top, 1.0e-4) && Number.IsLessOrEqual(cssRegion.OuterBoundary.Start.Y, cssRegion.OuterBoundary.BoundingBox.Bottom, 1.0e-4)) gh++;
          // posY holds the scene's right limit and is used as the X of every point in the vertical
          // chain.
          double posY = scene.GetCoordLims().Right;
          Point[] pLe = null;
          if ((gh == 0) && (stirrupPoly != null))
            {
             // This mirrors the horizontal case: outer top, hole or stirrup top, hole or stirrup
             // bottom, outer bottom.
             pLe = new Point[4] { new Point(posY, cssRegion.OuterBoundary.BoundingBox.Top), (g0 != null) ? new Point(posY, g0.BoundingBox.Top) : new Point(posY, stirrupPoly.BoundingBox.Top), (g0 != null) ? new Point(posY, g0.BoundingBox.Bottom) : new Point(posY, stirrupPoly.BoundingBox.Bottom), new Point(posY, cssRegion.OuterBoundary.BoundingBox.Bottom) };
             gh = 4;
            }
          else if (stirrupPoly == null)
            {
             gh = 2;
             pLe = new Point[2] { new Point(posY, cssRegion.OuterBoundary.BoundingBox.Top), new Point(posY, cssRegion.OuterBoundary.BoundingBox.Bottom) };
            }
          else
            {
             gh = cssRegion.OuterBoundary.Segments.Count();
             pLe = new Point[gh];
             int j = 0;
             foreach (ISegment2D seg in cssRegion.OuterBoundary.Segments)
               {
                pLe[j] = new Point(posY, seg.End.Y);
                j++;
               }
            }

          // scaleW is the larger of the horizontal span and the vertical span, so both chains use
          // the same scale. For example, X from 0 to 0.4 and Y from 0 to 0.6 give 0.6.
          double scaleW = gw > 0 ? pTo.OrderBy(pt => pt.X).FirstOrDefault().DistanceTo(pTo.OrderBy(pt => pt.X).LastOrDefault()) : 0.0;
          scaleW = gh > 0 ? System.Math.Max(scaleW, pLe.OrderBy(pt => pt.Y).FirstOrDefault().DistanceTo(pLe.OrderBy(pt => pt.Y).LastOrDefault())) : scaleW;
          if ((gw > 0) && (pTo != null)) pTo.DrawDimLines(false, scene, setupPresent.RPrintSetup.UnitFactCCMP, null, scaleW);
          // The vertical chain is drawn with the flag set to true and is left out for ShapeOHollow
          // regions.
          if ((gh > 0) && (pLe != null) && !(cssRegion is ShapeOHollow)) pLe.DrawDimLines(true, scene, setupPresent.RPrintSetup.UnitFactCCMP, null, scaleW);
         }

       /// <summary>
       /// Draws each stirrup rotated into the main scene. If a label scene is given, it also writes
       /// one text block into it, listing all stirrups under a loaded heading.
       /// </summary>
       private static void PresentTorsionStirrups(IReinforcedSection reinfSection, IList<IOneStirrup> stirrupsTors, double lcsRotation, Scene2D scene, Scene2D sceneLabel)
         {
          if ((stirrupsTors == null) || (stirrupsTors.Count() < 1)) return;
          System.Windows.Media.Matrix rotMi = new System.Windows.Media.Matrix();
          rotMi.Rotate(lcsRotation * 180.0 / System.Math.PI);

          IList<string> torsLabels = new List<string>();
          PLConverter plLengthConverter = new PLConverter();
          foreach (var stirrup in stirrupsTors)
            {
             // Unlike DrawOriginalCrossSection, the path here is built without the diameter-based
             // offset.
             IPolyLine2D stirrupPoly = reinfSection.TorsStirrups.OutlinePolyLine(stirrup, true);
             IPolyLine2D stirrupPolyRot = (stirrupPoly != null) ? stirrupPoly.RotatePolyLine(ref rotMi) : null;
             if (stirrupPolyRot != null)
               {
                Scene2D.Pen penSl = new Scene2D.Pen(System.Windows.Media.Colors.Red, stirrup.Diameter);
                ISceneItem sceneItem = scene.DrawLinearPath(LinearPath2D.PolyLineToLinearPath(stirrupPolyRot, false), penSl);

                if (sceneLabel != null)
                  {
                   // Each label starts with a fixed character prefix followed by the diameter,
                   // formatted by PLConverter.
                   string strLabel = string.Concat(char.ConvertFromUtf32(248), (string)plLengthConverter.Convert(stirrup.Diameter, typeof(double), null, null));
                   if (stirrup.StrAlign != null)
                     {
                      // The alignment text is added only when StrAlign is set, placed between two
                      // loaded strings.
                      strLabel = string.Concat(strLabel, StringLoader.ReadString(360), stirrup.StrAlign.ToString(), StringLoader.ReadString(365));
                     }
                   // The distance is converted twice, once without a parameter and once with the
                   // string loaded as 15, and the two results are placed one after the other.
                   strLabel = string.Concat(strLabel, StringLoader.ReadString(368), (string)plLengthConverter.Convert(stirrup.Distance, typeof(double), null, null), (string)plLengthConverter.Convert(stirrup.Distance, typeof(double), StringLoader.ReadString(15), null));
                   strLabel = string.Concat(strLabel, StringLoader.ReadString(375));
                   torsLabels.Add(strLabel);
                  }
                }
            }
          Point Anker = new Point();
          if (sceneLabel != null)
            {
             if (torsLabels.Count() > 0)
               {
                double height = 0.0;
                Rect coordLims = scene.GetCoordLims();
                // height is always 0, so the label anchor sits at the left end of the bottom edge
                // of the scene.
                Anker = new Point(coordLims.Left + height, coordLims.Bottom);
                // The block starts with a newline and the heading, and the stirrup labels are then
                // appended directly with no separator added.
                string torsLabel = string.Concat(Environment.NewLine, StringLoader.ReadString(378));
                foreach (var tL in torsLabels)
                  {
                   torsLabel = string.Concat(torsLabel, tL);
                  }
                ISceneItem sceneItemLabel = sceneLabel.DrawText(torsLabel, RCMath.PrintSetup.LabelFontSize, Anker, 0.0, Scene2D.TextAlign.bottomLeft);
               }
            }
         }

       /// <summary>
       /// Runs only for SIA section data that uses the crack model and has torsion data. It draws
       /// bar symbols for the listed longitudinal bar IDs, and then the first valid inscribed
       /// circle whose diameter matches ACorePH.
       /// </summary>
       private static void PresentIncsribedCircle(IReinforcedSection reinfSection, Scene2D scene, double lcsRotation)
         {
          IReinfSectionDataSIA reinfSectData = reinfSection.GetAttribute<IReinfSectionDataSIA>();
          if (reinfSectData == null) return;

          if ((reinfSectData.TorsionMethod != TorsionMethod.crackModel) || (reinfSectData.TorsD == null)) return;
          if (reinfSectData.TorsD.BddLongiID != null)
            {
             foreach (int bI in reinfSectData.TorsD.BddLongiID)
               {
                // IDs for which GetBar returns null are skipped without notice.
                IReinfBarBase bB0 = reinfSection.ReinfBars.GetBar(bI);
                if (bB0 != null)
                  {
                   string bb;
                   Scene2D sBSym = TorsionDataPresenter.Barsymbol(reinfSection, bB0, null, System.Windows.Media.Colors.Black, false, out bb);
                   if (sBSym != null)
                     {
                      // The bar symbol scene is placed with the same rotation as the cross-section
                      // so the bars line up with it.
                      ISceneItem sceneItem = scene.UseScene(sBSym, 1.0, lcsRotation * 180.0 / System.Math.PI, new Point(0.0, 0.0));
                     }
                  }
                }
             }

          if (reinfSectData.TorsD.InscCircD != null)
            {
             double? t1ink = reinfSectData.TorsD.ACorePH;
             if (t1ink.HasValue)
                {
                 // A circle is drawn only if its diameter equals ACorePH within 1e-5; otherwise
                 // nothing is drawn.
                 IInscribeCircleData inCirlceD = reinfSectData.TorsD.InscCircD.FirstOrDefault(d => d.IsValid && Number.IsEqual(d.Diameter, reinfSectData.TorsD.ACorePH.Value, 1.0e-5));
                 if (inCirlceD != null)
                    {
                     // draw incscribed circle - if values are ok
                     Scene2D.Pen penI = new Scene2D.Pen(System.Windows.Media.Colors.MediumBlue, 0.0);
                     // The width is set to a fixed negative value after construction, which
                     // replaces the 0.0 given above.
                     penI.Width = -0.002;

                     Scene2D sInsCirc = new Scene2D();
                     // The circle is drawn unrotated at M0 with a radius of half the diameter, and
                     // is rotated only when its scene is placed into the main scene.
                     ISceneItem sceneItem = sInsCirc.DrawCircle(inCirlceD.M0, inCirlceD.Diameter / 2.0, penI, null);

                     if (sInsCirc != null)                     
                        {
                         scene.UseScene(sInsCirc, 1.0, lcsRotation * 180.0 / System.Math.PI, new Point(0.0, 0.0));
                        }
                    }
               }
            }
         }
      }
   }
