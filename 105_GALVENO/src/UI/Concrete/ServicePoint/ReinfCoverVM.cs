/*
 * Lets a user edit the concrete cover for each edge of a reinforced cross-section and shows a live
 * preview of the result. InitCovers builds one EdgeCoverVM row per outline edge, per opening edge,
 * or per round shape. Each row's PropertyChanged triggers RefreshScene. RefreshScene applies the
 * rows to a clone of the section, collects nonconformity messages into CoverError, and redraws the
 * section, the optional bars and dashed offset outlines. Commit and UpdateCover reuse the same
 * clone-and-check path before anything is written to a real section.
 */
using CI.Common;
using CI.Dialogs;
using CI.DataModel;
using CI.Diagnostics.Trace;
using CI.Geometry2D;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.NonConformity;
using GALVENO.Services.NonConformity.Concrete;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using GALVENO.StructModel;

namespace GALVENO.UI.Concrete.ServicePoint
{
  class ReinfCoverVM : NotifyPropertyChangedImpl
  {
    Scene2D scene;
    CrossSectionPresenterSetup cssSetup;
    ReinfSectDrawingSetup drawingSetup;
    bool drawReinforcement;
    ICalculationSetup concreteSetup;
    /// <summary>
    /// Starts empty and stays empty while RefreshScene finds no nonconformity items.
    /// </summary>
    string coverError = String.Empty;

    /// <summary>
    /// The order matters: InitCovers must fill Covers before RefreshScene, and the scene and both
    /// setups must exist by then, because RefreshScene reads all of them.
    /// </summary>
    internal ReinfCoverVM(IReinforcedSection reinfSection, ICalculationSetup concreteSetup, double lcsRotation)
    {
      ReinfSection = reinfSection;
      this.concreteSetup = concreteSetup;
      // InitCovers overwrites this header unless the section has no cross-section.
      ColumnEdgeHeader = "Edge";
      InitCovers(reinfSection);

      ReadOnlyColumns = new List<int>() { 0 };

      // Scene
      scene = new Scene2D();
      cssSetup = new CrossSectionPresenterSetup();
      drawingSetup = new ReinfSectDrawingSetup();

      cssSetup.LcsRotation = lcsRotation;
      drawingSetup.LcsRotation = lcsRotation;
      // BarsAsGroup is off so that each bar layer is presented individually when DrawReinforcement
      // is on.
      drawingSetup.BarsAsGroup = false;

      drawReinforcement = false;
      RefreshScene();
    }
    public IList<EdgeCoverVM> Covers { get; set; }
    public List<int> ReadOnlyColumns { get; set; }
    public string ColumnEdgeHeader { get; set; }
    /// <summary>
    /// The setter raises no change notification; RefreshScene raises one for Scene after each
    /// redraw.
    /// </summary>
    public Scene2D Scene
    {
      get { return scene; }
      set
      {
        scene = value;
      }
    }
    /// <summary>
    /// Redraws only when the value actually changes.
    /// </summary>
    public bool DrawReinforcement
    {
      get { return drawReinforcement; }
      set
      {
        if (drawReinforcement != value)
        {
          drawReinforcement = value;
          RefreshScene();
        }
      }
    }

    /// <summary>
    /// RefreshScene clears this and then appends to it one description at a time, so listeners may
    /// see several notifications per redraw.
    /// </summary>
    public string CoverError
    {
      get { return coverError; }
      set
      {
        if (value != coverError)
        {
          coverError = value;
          OnPropertyChanged(nameof(CoverError));
        }
      }
    }


    IReinforcedSection ReinfSection { get; set; }

    #region Methods public

    /// <summary>
    /// Passes no setup and no nonconformity sink, so the bar-count check cannot record anything;
    /// only a stirrup whose shape fails its check yields false.
    /// </summary>
    internal bool Commit()
    {
      return CheckCover(ReinfSection, null, null);
    }
    /// <summary>
    /// The &amp;&amp; short-circuits, so covers are written into reinfSection only after the check
    /// on a clone passes.
    /// </summary>
    internal bool UpdateCover(IReinforcedSection reinfSection, ICalculationSetup concSetup)
    {
      return ((CheckCover(reinfSection, concSetup, null) && UpdateCoverCalc(reinfSection, concSetup, null)));
    }

    #endregion

    #region Methods private
    /// <summary>
    /// Works on a clone so the caller's section is untouched. The method returns false as soon as
    /// any stirrup fails CheckStirrupShape. Losing bars is not a failure here: it only adds a
    /// nonconformity, and only when both setup and sink are supplied.
    /// </summary>
    private bool CheckCover(IReinforcedSection reinfSection, ICalculationSetup concSetup, INonConformityInSection nonConformity)
    {
      if (reinfSection != null)
      {
        // The clone is built with the passed concSetup, while the covers are applied with the view
        // model's own concreteSetup.
        IReinforcedSection reinfSectionCopy = reinfSection.CreateCloneReinfSection(concSetup, null);
        UpdateCoverCalc(reinfSectionCopy, this.concreteSetup, nonConformity);

        if (reinfSectionCopy.ShearReinf != null && reinfSectionCopy.ShearReinf.Stirrups != null)
        {
          foreach (IOneStirrup stirrup in reinfSectionCopy.ShearReinf.Stirrups)
          {
            if (!(reinfSectionCopy.CheckStirrupShape(stirrup, concSetup, nonConformity)))
            {
              return false;
            }
          }
        }

        if (reinfSectionCopy.LongReinf != null)
        {
          reinfSectionCopy.LongReinf.UpdateAllLayersBarsPosition(reinfSectionCopy, concSetup, nonConformity);
          // Example: if the original has groups of 3 and 4 bars (7) and the repositioned copy
          // holds 6, the larger covers squeezed a bar out of a layer.
          if (NumBars(reinfSectionCopy.LongReinf) < NumBars(reinfSection.LongReinf))
          {
            if (concSetup != null && nonConformity != null)
            {
              var c = concSetup.NonConformity.GetNonConformityIssue(typeof(ReinfSecNumberBarInLayerChangedBecauseCover).GUID).GetNonConformity();
              nonConformity.AddNonConformity(c);
            }
          }
        }
      }
      return true;
    }
    /// <summary>
    /// Same checks as CheckCover, but on a copy the caller has already updated. Here a drop in bar
    /// count returns false instead of recording an issue.
    /// </summary>
    private bool CheckCoverUpdatedReinfSect(IReinforcedSection reinfSectOrig, IReinforcedSection reinfSectionCopy, ICalculationSetup concSetup, INonConformityInSection nonConformity)
    {
      if (reinfSectionCopy.ShearReinf != null && reinfSectionCopy.ShearReinf.Stirrups != null)
      {
        foreach (IOneStirrup stirrup in reinfSectionCopy.ShearReinf.Stirrups)
        {
          if (!(reinfSectionCopy.CheckStirrupShape(stirrup, concSetup, nonConformity)))
          {
            return false;
          }
        }
      }

      if (reinfSectionCopy.LongReinf != null)
      {
        reinfSectionCopy.LongReinf.UpdateAllLayersBarsPosition(reinfSectionCopy, concSetup, nonConformity);
        if (NumBars(reinfSectionCopy.LongReinf) < NumBars(reinfSectOrig.LongReinf))
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Sums Bars.Count over every group; a null layer set counts as 0.
    /// </summary>
    int NumBars(ICssLongReinfLayers longReinf)
    {
      int numBars = 0;
      if (longReinf != null)
      {
        foreach (var bg in longReinf.Groups)
        {
          numBars += bg.Bars.Count;
        }
      }
      return numBars;
    }

    /// <summary>
    /// Writes the row values into reinfSection's covers. Existing covers are matched on component
    /// id, opening id and edge index. Each match is removed from the cloned list, so the covers
    /// that remain are the rows with no counterpart in the section.
    /// </summary>
    private bool UpdateCoverCalc(IReinforcedSection reinfSection, ICalculationSetup concSetup, INonConformityInSection nonConformity)
    {
      // check if all covers are equal
      IList<EdgeCoverVM> covers = this.Covers.Clone();
      if (reinfSection.ShearReinf != null && reinfSection.ShearReinf.Covers != null)
      {
        foreach (ICssEdgeCover cover in reinfSection.ShearReinf.Covers.Covers)
        {
          var coverVM = covers.FirstOrDefault((c) => { return c.IdCss == cover.IdCss && c.IdOpening == cover.IdOpening && c.IndexEdge == cover.IndexEdge; });
          if (coverVM != null)
          {
            cover.Cover = coverVM.Cover;
            covers.Remove(coverVM);
          }
        }
      }
      // A section without shear reinforcement or covers has nowhere to store the unmatched
      // covers, so only the reinforcement points are updated.
      if (reinfSection.ShearReinf == null || reinfSection.ShearReinf.Covers == null)
      {
        reinfSection.UpdateReinfPoints(concSetup, nonConformity);
        return true;
      }
      // Appends the unmatched covers through ShearReinf.Covers.
      foreach (var cover in covers)
      {
        // The section is passed as its observer so it can react to the new cover.
        reinfSection.ShearReinf.Covers.Covers.Add(new CssEdgeCover(reinfSection as IReinforcedSectionObserver, cover.IdCss, cover.IdOpening, cover.IndexEdge, cover.Cover, EdgeCoverType.None));
      }
      // The first cover tied to a real component and edge; covers with an id or index of -1 are
      // default entries and are skipped here.
      var firstCover = reinfSection.ShearReinf.Covers.Covers.FirstOrDefault((c) => { return c.IndexEdge > -1 && c.IdCss > -1; });
      // Only when every real edge cover agrees with the first one within 1e-05 are the others
      // aligned to it. Example: edges all 0.04 and a -1/-1 default of 0.03 leave the default at
      // 0.04.
      if (firstCover != null && !reinfSection.ShearReinf.Covers.Covers.Any((c) => { return c.IdCss > -1 && c.IndexEdge > -1 && (!Extension.IsEqual(c.Cover, firstCover.Cover, 1e-05)); }))
      {
        // This Where has no id filter, so the default entries are overwritten too.
        foreach (var cover in reinfSection.ShearReinf.Covers.Covers.Where((c) => { return !Extension.IsEqual(c.Cover, firstCover.Cover, 1e-05); }))
        {
          cover.Cover = firstCover.Cover;
        }
      }

      reinfSection.UpdateReinfPoints(concSetup, nonConformity);
      return true;
    }

    /// <summary>
    /// Rows are created only for non-null components, so i counts just those.
    /// </summary>
    void InitCovers(IReinforcedSection reinfSection)
    {
      if (reinfSection.CrossSection == null)
      {
        return;
      }
      // The component name is shown when there is more than one component or any component has
      // openings, since edge numbers alone would then be ambiguous.
      bool showCompName = (reinfSection.CrossSection.Components.Items.Where(c => c != null).Count() > 1
        || reinfSection.CrossSection.Components.Items.Any(c => c != null && c.Geometry.Openings != null && c.Geometry.Openings.Count > 0));

      ColumnEdgeHeader = showCompName ? Resources.Component + "/" + Resources.Edge : Resources.Edge;
      // Used when the section has no stored covers at all. Otherwise the -1/-1 entry from the
      // section's covers is used.
      double defaultCover = 0.030;
      if (reinfSection.ShearReinf != null && reinfSection.ShearReinf.Covers != null && reinfSection.ShearReinf.Covers.Covers.Count > 0)
      {
        defaultCover = reinfSection.ShearReinf.Covers.GetCssEdgeCover(-1, -1);
      }
      int i = 0;
      foreach (var comp in reinfSection.CrossSection.Components.Items)
      {
        if (comp != null)
        {
          // Round and oval shapes get a single row with edge index -1 instead of one row per
          // segment.
          if (AddArcSegment(comp.Geometry))
          {
            if (Covers == null)
            {
              Covers = new ObservableCollection<EdgeCoverVM>();
            }
            double? maxCover = GetMaxCover(comp.Geometry, -1);
            EdgeCoverVM ec = new EdgeCoverVM(showCompName, comp.Id, i, -1, defaultCover, maxCover);
            ec.PropertyChanged += NewCover_PropertyChanged;
            Covers.Add(ec);
          }
          else
          {
            int numEdges = comp.Geometry.Outline.Segments.Count;
            if (numEdges > 0)
            {
              if (Covers == null)
              {
                Covers = new ObservableCollection<EdgeCoverVM>();
              }
              // GetLength takes the start point by ref because a segment stores only its end
              // point. edgeStart is advanced after every segment, counted or not.
              Point edgeStart = new Point(comp.Geometry.Outline.StartPoint.X, comp.Geometry.Outline.StartPoint.Y);
              for (int en = 0; en < numEdges; en++)
              {
                // Zero-length segments get no row, but en still advances, so each stored edge
                // index keeps matching the segment's position in the outline.
                if (comp.Geometry.Outline.Segments.ElementAt(en).GetLength(ref edgeStart).IsGreater(0))
                {
                  double value = defaultCover;
                  if (reinfSection.ShearReinf != null && reinfSection.ShearReinf.Covers != null && reinfSection.ShearReinf.Covers.Covers.Count > 0)
                  {
                    value = reinfSection.ShearReinf.Covers.GetCssEdgeCover(comp.Id, en);
                  }
                  double? maxCover = GetMaxCover(comp.Geometry, en);
                  EdgeCoverVM ec = new EdgeCoverVM(showCompName, comp.Id, i, en, value, maxCover);
                  ec.PropertyChanged += NewCover_PropertyChanged;
                  Covers.Add(ec);
                }
                edgeStart = (Point)comp.Geometry.Outline.Segments.ElementAt(en).EndPoint;
              }
            }
          }
          i++;
        }
      }

      // Polygon openings
      int j = 0;
      // This filter skips null components before c.Geometry is read.
      foreach (var comp in reinfSection.CrossSection.Components.Items.Where(c => c != null && c.Geometry.Openings != null && c.Geometry.Openings.Count > 0))
      {
        if (comp != null)
        {
          foreach (var opening in comp.Geometry.Openings)
          {
            if (AddArcSegment(opening))
            {
              if (Covers == null)
              {
                Covers = new ObservableCollection<EdgeCoverVM>();
              }
              double? maxCover = GetMaxCover(opening, -1);
              // j++ here gives each round opening its own opening index.
              EdgeCoverVM ec = new EdgeCoverVM(showCompName, comp.Id, i, opening.Id, j++, -1, defaultCover, maxCover);
              ec.PropertyChanged += NewCover_PropertyChanged;
              Covers.Add(ec);
            }
            else
            {
              int numEdges = opening.Segments.Count;
              if (numEdges > 0)
              {
                if (Covers == null)
                {
                  Covers = new ObservableCollection<EdgeCoverVM>();
                }
                Point edgeStart = new Point(opening.StartPoint.X, opening.StartPoint.Y);
                for (int en = 0; en < numEdges; en++)
                {
                  if (opening.Segments.ElementAt(en).GetLength(ref edgeStart).IsGreater(0))
                  {
                    double value = defaultCover;
                    if (reinfSection.ShearReinf != null && reinfSection.ShearReinf.Covers != null && reinfSection.ShearReinf.Covers.Covers.Count > 0)
                    {
                      value = reinfSection.ShearReinf.Covers.GetCssOpeningEdgeCover(comp.Id, opening.Id, en);
                    }
                    double? maxCover = GetMaxCover(opening, en);
                    // Every edge row of one polygonal opening shares the same j; it is incremented
                    // once after the loop.
                    EdgeCoverVM ec = new EdgeCoverVM(showCompName, comp.Id, i, opening.Id, j, en, value, maxCover);
                    ec.PropertyChanged += NewCover_PropertyChanged;
                    Covers.Add(ec);
                  }
                  edgeStart = (Point)opening.Segments.ElementAt(en).EndPoint;
                }
                j++;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns false for outlines made only of line segments, so the caller lists them edge by
    /// edge. Curved outlines return true only for the listed round or oval shape types.
    /// </summary>
    private bool AddArcSegment(IRegion2D region)
    {
      if (region.Outline.Segments.Any((s) => {return !(s is LineSegment2D);}))
      {
        if(region is ShapeO || region is ShapeOHollow)
        {
          return true;
        }
        else if(region is ShapeOval)
        {
          return true;
        }
        throw new NotImplementedException();
      }
      return false;
    }
    /// <summary>
    /// Only ShapeOPoly openings are treated as a single round cover.
    /// </summary>
    private bool AddArcSegment(IPolyLine2D polyline)
    {
      if (polyline is ShapeOPoly)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Gives the upper bound for a row, or null when the shape has none. Example: an oval of height
    /// 0.4 and width 0.6 gives 0.18 for edges 0 and 2 and for the whole-shape row (-1), and 0.28
    /// for the other edges.
    /// </summary>
    private double? GetMaxCover(IRegion2D region, int indexEdge)
    {
      if (region is ShapeOval)
      {
        if (indexEdge < 0)
        {
          return (region as ShapeOval).Height / 2 - 0.02;
        }
        else if (indexEdge == 0 || indexEdge == 2)
        {
          return (region as ShapeOval).Height / 2 - 0.02;
        }
        else
        {
          return (region as ShapeOval).Width / 2 - 0.02;
        }
      }
      else if(region is ShapeO)
      {
        // Example: diameter 0.5 gives 0.25 - 0.02 = 0.23.
        return (region as ShapeO).Diameter / 2 - 0.02;
      }
      else if(region is ShapeOHollow)
      {
        // For a hollow circle the wall thickness, not the radius, limits the cover.
        return (region as ShapeOHollow).Thickness - 0.02;
      }
      return null;
    }

    private double? GetMaxCover(IPolyLine2D poly, int indexEdge)
    {
      if (poly is ShapeOPoly)
      {
        return (poly as ShapeOPoly).Diameter / 2 - 0.02;
      }
      return null;
    }

    /// <summary>
    /// Any edit to a row redraws the preview and recomputes CoverError.
    /// </summary>
    private void NewCover_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      RefreshScene();
    }

    private void RefreshScene()
    {
      // Guards the call from the constructor before the scene exists.
      if (scene == null)
      {
        return;
      }

      Scene.ClearItems();

      if (ReinfSection != null)
      {
        // The preview works on a clone so edits are never written to the stored section until
        // UpdateCover is called.
        var reinfSectionCopy = ReinfSection.CreateCloneReinfSection(this.concreteSetup, null);

        // Without a calculation setup, issues could not be turned into descriptions, so none are
        // collected.
        NonConformityInSection nonConformity = concreteSetup == null ? null : new NonConformityInSection();
        UpdateCoverCalc(reinfSectionCopy, this.concreteSetup, nonConformity);
        CheckCoverUpdatedReinfSect(ReinfSection, reinfSectionCopy, this.concreteSetup, nonConformity);
        CoverError = String.Empty;
        if (nonConformity != null && nonConformity.Items.Count > 0)
        {
          foreach (var nci in nonConformity.Items)
          {
            if (nci != null)
            {
              INonConformityIssue issue = concreteSetup.NonConformity.GetNonConformityIssue(nci.Purpose);
              // Descriptions are joined with newlines, one per non-null nonconformity item.
              CoverError = CoverError.Length == 0 ? issue.Description : CoverError + "\n" + issue.Description;
            }
          }
        }

        // Section
        ReinfSectionPresenter.PresentReinfSectionInDlg(reinfSectionCopy, cssSetup, scene, -1, false, drawReinforcement);

        // Bars are drawn only when the user has asked for them.
        if (drawReinforcement && reinfSectionCopy.LongReinf != null)
        {
          Color longColor = Colors.Brown;
          string barDescName = string.Empty;
          // Bars are drawn only when the section has longitudinal reinforcement.
          foreach (var layer in reinfSectionCopy.LongReinf.Groups)
          {
            Scene2D layerDrw = ReinfSectionPresenter.PresentLongReinfLayer(reinfSectionCopy, layer, drawingSetup, longColor, false, ref barDescName, false);
            if (layerDrw != null)
            {
              scene.AddBlockInsert(layerDrw, 1, 0, new Point(), barDescName, null, "");
            }
          }
        }
        // Edge labels come from the stored section, whose geometry the clone shares in shape.
        CrossSectionPresenter.LabelComponentEdges(ReinfSection.CrossSection, cssSetup, scene, true);

        if (ReinfSection.CrossSection != null)
        {
          foreach (var comp in ReinfSection.CrossSection.Components.Items)
          {
            ICssCovers compCovers = CreateCoversForComponent(comp.Id);
            // The offset is built from the outline and the rows for this component, giving the
            // dashed line at cover depth.
            IList<IPolyLine2D> offsetPoly = ReinfCreatorHelper.GetComponentPolygonOffset(comp.Geometry.Outline, compCovers, 0.0, comp.Id, -1);
            if (offsetPoly != null && offsetPoly.Count > 0)
            {
              IPolyLine2D polyLine = offsetPoly.FirstOrDefault();
              // Only the first offset polyline is drawn.
              DrawPolyLineOffset(polyLine);
            }

            if (comp.Geometry.Openings != null && comp.Geometry.Openings.Count > 0)
            {
              foreach (var opening in comp.Geometry.Openings)
              {
                // Opening offsets use only the rows whose opening id matches.
                compCovers = CreateCoversForOpening(comp.Id, opening.Id);
                offsetPoly = ReinfCreatorHelper.GetComponentPolygonOffset(opening, compCovers, 0.0, comp.Id, opening.Id);
                if (offsetPoly != null && offsetPoly.Count > 0)
                {
                  IPolyLine2D polyLine = offsetPoly.FirstOrDefault();
                  DrawPolyLineOffset(polyLine);
                }
              }
            }
          }
        }
      }
      OnPropertyChanged(nameof(Scene));
    }

    /// <summary>
    /// The polyline is turned into a polygon before drawing. The result is drawn as a dashed black
    /// line inside its own block.
    /// </summary>
    private void DrawPolyLineOffset(IPolyLine2D polyLine)
    {
      if (polyLine != null)
      {
        PolyLine2DDiscretizator discretizator = new PolyLine2DDiscretizator();
        IPolygon2D poly = new Polygon2D();
        discretizator.Discretize(polyLine, ref poly, null);
        if (poly != null)
        {
          Scene2D.Pen pen = new Scene2D.Pen(Colors.Black, 0.0);
          pen.Dash(-0.0025);
          Scene2D sceneOffPoly = new Scene2D();
          sceneOffPoly.AddPolyLine(poly, pen);
          // rotate back
          double angle = cssSetup.LcsRotation * 180 / Math.PI;
          scene.AddBlockInsert(sceneOffPoly, 1, angle, new Point(), "", null, "");
        }
      }
    }

    /// <summary>
    /// Collects every row whose component id matches, whether it belongs to the outline or to an
    /// opening. The result is a detached CssCovers with no observer, used only for the preview
    /// offset.
    /// </summary>
    private ICssCovers CreateCoversForComponent(int compId)
    {
      var compCovers = Covers.Where((c) => { return c.IdCss == compId; });
      CssCovers covers = new CssCovers();
      foreach (var c in compCovers)
      {
        covers.Covers.Add(new CssEdgeCover(null, c.IdCss, c.IndexEdge, c.Cover, EdgeCoverType.None));
      }
      return covers;
    }

    /// <summary>
    /// Like CreateCoversForComponent, but restricted to one opening and keeping its opening id on
    /// each cover.
    /// </summary>
    private ICssCovers CreateCoversForOpening(int compId, int openingId)
    {
      var compCovers = Covers.Where((c) => { return c.IdCss == compId && c.IdOpening == openingId; });
      CssCovers covers = new CssCovers();
      foreach (var c in compCovers)
      {
        covers.Covers.Add(new CssEdgeCover(null, c.IdCss, c.IdOpening, c.IndexEdge, c.Cover, EdgeCoverType.None));
      }
      return covers;
    }

    #endregion
  }
}
