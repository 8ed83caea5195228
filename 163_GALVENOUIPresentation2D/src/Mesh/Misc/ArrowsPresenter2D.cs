namespace GALVENO.UI.Presentation2D.Mesh.Misc
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows;
  using System.Windows.Media;

  using CI.GiCL2D;
  using static CI.GiCL2D.Path2D;
  using CI.SceneDrw2D;
  using static CI.SceneDrw2D.Scene2D;

  using GraphicModel.Strategy.RegionStrategy;
  using CI.GraphicModel.Strategy.RegionStrategy;

  using Scene2D = CI.SceneDrw2D.Scene2D;

  /// <summary>
  /// It presents a cladding mesh in 2D view. It adds-up for displaying for ‘straind’ diagrams.
  /// </summary>
  public class ArrowsPresenter2D : ItemBase
  {
    /// <summary>
    /// The items
    /// </summary>
    private IList<KeyValuePair<Point, Vector>> items;

    /// <summary>
    /// The arrow length
    /// </summary>
    private double arrowLength;

    /// <summary>
    /// The colored
    /// </summary>
    private bool colored;

    /// <summary>
    /// The pen
    /// </summary>
    private Scene2D.Pen pen;

    /// <summary>
    /// The cached arrows
    /// </summary>
    private IList<Tuple<Point[], Scene2D.Pen>> cachedArrows;

    /// <summary>
    /// The isobands
    /// </summary>
    private Isobands isobands;

    /// <summary>
    /// The pen thickness
    /// </summary>
    private double penThickness;

    /// <summary>
    /// Initializes a new instance of the <see cref="ArrowsPresenter2D"/> class. 
    /// </summary>
    /// <param name="items">The items of angles.</param>
    /// <param name="arrowLength">The arrow length in meters.</param>
    /// <param name="colored">If true, presents clorewd</param>
    /// <param name="penThickness">The pen thickness. Negative values are in meters. Positive values are in device-dependent units (usually pixels). </param>
    public ArrowsPresenter2D(IList<KeyValuePair<Point, Vector>> items, double arrowLength, bool colored, double penThickness = -0.0003, double min = double.MaxValue, double max = double.MinValue)
    {
      // The list is held by reference; the drawn arrows are cached on first Draw, so later changes
      // to it are not drawn.
      this.items = items;
      this.arrowLength = arrowLength;
      this.colored = colored;
      this.penThickness = penThickness;

      if (colored)
      {
        // The min and max defaults are swapped extremes, so when no range is passed the limits
        // come only from the item lengths; a passed range can only widen them. An empty list
        // keeps the passed range.
        this.isobands = new Isobands(20);
        if (items.Any())
        {
          min = Math.Min(min, items.Min(i => i.Value.Length));
          max = Math.Max(max, items.Max(i => i.Value.Length));
        }

        this.isobands.PrepareIsobandLimits(this.isobands.NumberColors, min, max);
      }
    }

    /// <summary>
    /// Gets or sets the <see cref="Scene2D.Pen"/> that is used to draw the arrow ordinate-grid.
    /// </summary>
    /// <value>The pen.</value>
    /// <remarks>If the pen is Null then it draws with default pen that is defined in the vector scene.</remarks>
    public Scene2D.Pen Pen
    {
      get
      {
        if (this.pen == null)
        {
          this.pen = new Scene2D.Pen(Colors.Black, this.penThickness);
        }

        return this.pen;
      }

      set
      {
        this.pen = value;
      }
    }

    /// <summary>
    /// It returns normed arrow. 
    /// </summary>
    private Point[] Arrow
    {
      get
      {
        // The unit arrow runs from the origin to (1,0), with a barb at (0.7,0.13); a new array is
        // returned on each read because Transform changes it in place.
        return new Point[]
        {
          new Point(0.0, 0.0),
          new Point(1.0, 0.0),
          new Point(0.7, 0.13),

        };
      }
    }

    /// <summary> 
    /// It returns the minimum bounding rectangle of the item in the FEM coordinate system.
    /// </summary>
    public override Rect2D Boundary
    {
      get
      {
        return this.GetBoundary();
      }
    }

    /// <summary>
    /// The override fill method. This method fills an off-screen two-dimensional vector drawing context.
    /// </summary>
    /// <param name="context">The context of drawn off-screen.</param>
    /// <returns>
    ///   <c>false</c> when it fails.
    /// </returns>
    public override bool Draw(ISceneDC context)
    {
      ISceneItemDC itdc = context.OpenSceneItemDC(this);
      if (itdc == null)
      {
        return false;
      }

      Scene2D.Pen pn = this.Pen;
      if (pn == null)
      {
        pn = context.FindDefaultPen();
      }

      // The longest vector is drawn at arrowLength and the others in proportion, e.g. lengths 2
      // and 1 with arrowLength 0.5 give 0.5 and 0.25. An empty list or all-zero vectors give a
      // zero ratio.
      double lengthSqMax = this.items.Select(i => i.Value.LengthSquared).DefaultIfEmpty(0.0).Max();
      double ratio = lengthSqMax > 0.0 ? this.arrowLength / Math.Sqrt(lengthSqMax) : 0.0;

      // Creation of transformation matrix
      if (this.cachedArrows == null)
      {
        this.cachedArrows = new List<Tuple<Point[], Scene2D.Pen>>(this.items.Count);
        for (int i = this.items.Count - 1; i >= 0; i--)
        {
          Point pt = this.items[i].Key;
          Vector vt = this.items[i].Value;
          double vtSize = vt.Length;

          var arrow = this.Arrow;
          var transform = new System.Windows.Media.Matrix();
          // The order scale, then rotate, then translate matters: the arrow is sized and turned
          // about its own tail before it is moved to the point.
          transform.Scale(vtSize * ratio, vtSize * ratio);
          transform.Rotate(Math.Atan2(vt.Y, vt.X) * 180 / Math.PI);
          transform.Translate(pt.X, pt.Y);
          transform.Transform(arrow);

          //// fix centre
          vt = (arrow[1] - arrow[0]) / 2;
          arrow[0] -= vt;
          arrow[1] -= vt;
          arrow[2] -= vt;

          // draw arrow
          if (this.colored)
          {
            // A vector length outside every band falls back to the default pen.
            var ib = this.isobands.BaseBands.FirstOrDefault(ib => ib.MaxValue >= vtSize && ib.MinValue <= vtSize);
            if (ib != null)
            {
              Scene2D.Pen penColor = new Scene2D.Pen(ib.Color, this.penThickness);
              itdc.DrawPolyLine(arrow, penColor);
              this.cachedArrows.Add(new Tuple<Point[], Scene2D.Pen>(arrow, penColor));
            }
            else
            {
              itdc.DrawPolyLine(arrow, pn);
              this.cachedArrows.Add(new Tuple<Point[], Scene2D.Pen>(arrow, pn));
            }
          }
          else
          {
            itdc.DrawPolyLine(arrow, pn);
            this.cachedArrows.Add(new Tuple<Point[], Scene2D.Pen>(arrow, pn));
          }
        }
      }
      else
      {
        // The cache holds finished geometry and pens, so later changes to Pen, ratio or items have
        // no effect after the first draw.
        for (int i = this.cachedArrows.Count - 1; i >= 0; i--)
        {
          var arrow = this.cachedArrows[i];
          itdc.DrawPolyLine(arrow.Item1, arrow.Item2);
        }
      }

      context.CloseSceneItemDC(itdc);

      return true;
    }

    /// <summary>
    /// The override fill method. This method sets if the output depends on output context.
    /// </summary>
    /// <param name="context">It is context of drawn off-screen.</param>
    /// <param name="flags">Modifies conditions to test.</param>
    /// <returns>
    /// It returns <c>true</c> only if the output depends on output context.
    /// </returns>
    public override bool IsDependToOutput(ISceneDC context, DependtToOutputFlags flags)
    {
      if ((flags & DependtToOutputFlags.DpdOperationFlag) > 0)
      {
        return false;
      }

      // Negative widths are model units and zero is the thinnest line, so those depend on the
      // output scale; positive device widths do not.
      return this.penThickness <= 0;
    }

    /// <summary>
    /// It returns the boundary rectangle in FEM coordinates.
    /// </summary>
    /// <returns>The boundary rectangle in FEM coordinates</returns>
    private Rect2D GetBoundary()
    {
      if (this.items.Any())
      {
        double xmin = double.PositiveInfinity;
        double xmax = double.NegativeInfinity;
        double ymin = double.PositiveInfinity;
        double ymax = double.NegativeInfinity;

        for (int i = this.items.Count - 1; i >= 0; i--)
        {
          Point item = this.items[i].Key;
          if (item.X > xmax)
          {
            xmax = item.X;
          }

          if (item.X < xmin)
          {
            xmin = item.X;
          }

          if (item.Y > ymax)
          {
            ymax = item.Y;
          }

          if (item.Y < ymin)
          {
            ymin = item.Y;
          }
        }

        // Only anchor points are included; arrow extents beyond them are not.
        return new Rect(new Point(xmin, ymin), new Point(xmax, ymax));
      }
      else
      {
        return Rect2D.Empty;
      }
    }
  }
}
