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

  using Pen = CI.SceneDrw2D.Scene2D.Pen;
  using Scene2D = CI.SceneDrw2D.Scene2D;

  /// <summary>
  /// A vector of tenzor with its sign.
  /// </summary>
  public struct TenzorData
  {
    private Vector vect;
    private double sign;

    public TenzorData(Vector vect, double sign)
    {
      this.vect = vect;
      this.sign = sign;

    }

    public Vector Vector
    {
      get
      {
        return this.vect;
      }
    }

    public double Sign
    {
      get
      {
        return this.sign;
      }
    }

    public double Value
    {
      get
      {
        // The sign multiplies the vector length, so the value carries the tension or compression
        // sign, e.g. length 3 and sign -1 give -3.
        return this.vect.Length * this.sign;
      }
    }
  }

  /// <summary>
  /// It presents vectors of tenzor in 2D view. It adds-up for displaying for ‘straind’ diagrams.
  /// </summary>
  public class TenzorPresenter2D : ItemBase
  {
    /// <summary>
    /// The internal <see cref="IEqualityComparer{Pen}"/> implementation used to compare Pens in dictionary
    /// with some taking into account some tolerance as precision of double. 
    /// </summary>
    internal class PenComparer : IEqualityComparer<Pen>
    {
      private double tolerance = 1e-5;
      public PenComparer(double tolerance = 1e-5)
      {
        this.tolerance = tolerance;
      }
      /// <summary>
      /// Determines whether the specified objects are equal.
      /// </summary>
      /// <param name="x">The x.</param>
      /// <param name="y">The y.</param>
      /// <returns>
      ///   <c>true</c> if the specified objects are equal; otherwise, <c>false</c>.
      /// </returns>
      public bool Equals(Pen x, Pen y)
      {
        // Pens that differ in thickness only by less than the tolerance share one drawing group.
        return x.Color == y.Color &&
          x.Thickness.IsEqual(y.Thickness, this.tolerance);
      }

      /// <summary>
      /// Returns the hash code for this instance.
      /// </summary>
      /// <param name="obj">The obj.</param>
      /// <returns>
      /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
      /// </returns>
      public int GetHashCode(Pen obj)
      {
        // The hash uses only the color, since Equals matches thicknesses within a tolerance.
        return obj.Color.GetHashCode();
      }
    }
    /// <summary>
    /// The items
    /// </summary>
    private List<KeyValuePair<Point, List<TenzorData>>> items;

    /// <summary>
    /// The arrow length in meters
    /// </summary>
    private double tenzorLength;

    /// <summary>
    /// The scale
    /// </summary>
    private double scale;

    /// <summary>
    /// The pallete
    /// </summary>
    private TenzorPallete pallete;

    /// <summary>
    /// The pen.
    /// </summary>
    private Pen pen;

    /// <summary>
    /// The cached tenzors grouped by pen
    /// </summary>
    private IDictionary<Pen, List<Polyline>> cachedTenzors;

    /// <summary>
    /// The isobands
    /// </summary>
    private Isobands isobands;

    /// <summary>
    /// The pen thickness
    /// </summary>
    private double penThickness;

    /// <summary>
    /// The minimum value
    /// </summary>
    private double minimumValue;

    /// <summary>
    /// The maximum value
    /// </summary>
    private double maximumValue;

    /// <summary>
    /// Initializes a new instance of the <see cref="TenzorPresenter2D" /> class.
    /// </summary>
    /// <param name="items">The items.</param>
    /// <param name="tenzorLength">The arrow length in meters.</param>
    /// <param name="scale">The scale in meters.</param>
    /// <param name="pallete">The pallet of tenzor value visualization.</param>
    /// <param name="min">The minimum.</param>
    /// <param name="max">The maximum.</param>
    /// <param name="penThickness">The pen thickness. Negative values are in meters. Positive values are in device-dependent units (usually pixels).</param>
    /// <param name="transparency">The transparecy.</param>
    public TenzorPresenter2D(List<KeyValuePair<Point, List<TenzorData>>> items, double tenzorLength, double scale, TenzorPallete pallete, double min, double max, double penThickness, double transparency)
    {
      this.items = items;

      this.tenzorLength = tenzorLength;
      this.scale = scale;
      this.pallete = pallete;
      this.penThickness = penThickness;
      this.minimumValue = min;
      this.maximumValue = max;

      if (pallete != TenzorPallete.None)
      {
        if (items.Any())
        {
          // The passed min and max only widen the range taken from the data; an item with an empty
          // tensor list makes Min or Max throw.
          minimumValue = Math.Min(min, items.Min(i => i.Value.Min(v => v.Value)));
          maximumValue = Math.Max(max, items.Max(i => i.Value.Max(v => v.Value)));
        }

        this.isobands = new Isobands(20);
        if (pallete == TenzorPallete.RedBlue)
        {
          // The red-blue palette uses 16 colours and its own band setup with transparency; other
          // palettes use the default 20 bands.
          this.isobands.NumberColors = 16;
          this.isobands.CheckSpectrum = eTypeColorSpectrum.RedBlueColour;

          this.isobands.PrepareRedBlueIsobands(minimumValue, maximumValue, transparency, false, 16);
        }
        else
        {
          this.isobands.PrepareIsobandLimits(this.isobands.NumberColors, minimumValue, maximumValue);
        }
      }

      this.PenThicknessByValue = false;
    }

    /// <summary>
    /// Gets or sets the <see cref="Scene2D.Pen" /> that is used to draw the tenzor chart.
    /// </summary>
    /// <value>The pen.</value>
    /// <remarks>If the pen is Null then it draws with default pen that is defined in the vector scene.</remarks>
    public Pen Pen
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

    public bool PenThicknessByValue
    {
      get;
      set;
    }

    /// <summary>
    /// It returns normed tenzor. 
    /// </summary>
    private Point[] Tenzor
    {
      get
      {
        return new Point[]
        {
          new Point(0.0, 0.0),
          new Point(1.0, 0.0),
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
      // An empty list returns success without opening a context, so nothing is drawn.
      if (this.items.Count == 0)
      {
        return true;
      }

      ISceneItemDC itdc = context.OpenSceneItemDC(this);
      if (itdc == null)
      {
        return false;
      }

      // Creation of transformation matrix
      if (this.cachedTenzors == null)
      {
        // Everything below runs only once; the pen, ratio and bands used then are kept in the
        // cache for all later redraws.
        Scene2D.Pen pen = this.Pen;
        if (pen == null)
        {
          pen = context.FindDefaultPen();
        }

        double ratio = 1; // fake
        // The largest absolute value is drawn at tenzorLength times scale, e.g. a range of -4 to 2
        // with length 0.5 and scale 2 gives a ratio of 0.25. If both limits are zero the ratio
        // stays 1.
        double maxAllowed = Math.Max(Math.Abs(this.maximumValue), Math.Abs(this.minimumValue));
        if (!maxAllowed.IsZero())
        {
          ratio = this.tenzorLength * this.scale / maxAllowed;
        }

        this.cachedTenzors = new Dictionary<Pen, List<Polyline>>(new PenComparer());
        var baseCachePolyline = new List<Polyline>();

        for (int i = this.items.Count - 1; i >= 0; i--)
        {
          Point pt = this.items[i].Key;
          for (int j = 0; j < this.items[i].Value.Count; j++)
          {
            var tensorItem = this.items[i].Value[j];
            var value = tensorItem.Value;
            // Length comes from the magnitude of the value; the sign affects only the band lookup,
            // not the size or direction.
            var tensorSizeSinged = Math.Abs(value);

            var tenzor = this.Tenzor;
            var transform = new System.Windows.Media.Matrix();
            transform.Scale(tensorSizeSinged * ratio, tensorSizeSinged * ratio);
            transform.Rotate(Math.Atan2(tensorItem.Vector.Y, tensorItem.Vector.X) * 180 / Math.PI);
            transform.Translate(pt.X, pt.Y);
            transform.Transform(tenzor);

            //// fix centre
            var vt = (tenzor[1] - tenzor[0]) / 2;
            tenzor[0] -= vt;
            tenzor[1] -= vt;

            // draw
            if (this.pallete != TenzorPallete.None)
            {
              var ib = this.isobands.BaseBands.FirstOrDefault(ib => ib.MaxValue >= value && ib.MinValue <= value);
              if (ib != null)
              {
                double thck = this.penThickness;
                if (this.PenThicknessByValue && !this.scale.IsZero())
                {
                  // The width follows the band midpoint value, scaled back by scale and adjusted
                  // by a factor that grows with scale, so wider bands of high magnitude draw
                  // thicker lines.
                  thck = Math.Abs( ib.MaxValue + ib.MinValue) / 2 * ratio / this.scale * ((this.scale - 1) * 0.1 +1) * 0.4;
                }
                Pen penColor = new Scene2D.Pen(ib.Color, thck);
                if (!this.cachedTenzors.TryGetValue(penColor, out var colorPolyline))
                {
                  colorPolyline = new List<Polyline>();
                  this.cachedTenzors.Add(penColor, colorPolyline);
                }

                colorPolyline.Add(new Polyline(tenzor, false, null));
              }
              else
              {
                // it works for .NET
                baseCachePolyline.Add(new Polyline(tenzor, false, null));
              }
            }
            else
            {
              if (this.PenThicknessByValue)
              {
                // Min against -0.0001 keeps the width negative, so it is in model units and never
                // thinner than that value.
                Pen penColor = new Scene2D.Pen(pen.Color, Math.Min(-0.0001, -tensorSizeSinged * ratio * 0.4)); 
                if (!this.cachedTenzors.TryGetValue(penColor, out var thicknessPolyline))
                {
                  thicknessPolyline = new List<Polyline>();
                  this.cachedTenzors.Add(penColor, thicknessPolyline);
                }

                thicknessPolyline.Add(new Polyline(tenzor, false, null));
              }
              else
              {
                // it works for .NET
                baseCachePolyline.Add(new Polyline(tenzor, false, null));

              }
            }
          }
        }
        
        // optimalization - paining the same with the same pen
        if (baseCachePolyline.Any())
        {
          // Lines with no band or no value-based width are merged into the group of the base pen;
          // with the tolerant comparer they can also join an equal coloured band pen.
          if (this.cachedTenzors.TryGetValue(pen, out var existedPolyline))
          {
            foreach (var polyline in baseCachePolyline)
            {
              existedPolyline.Add(polyline);
            }
          }
          else
          {
            this.cachedTenzors.Add(pen, baseCachePolyline);
          }
        }
      }

      foreach (var keyValue in this.cachedTenzors)
      {
        // optimalization - paining the same with the same pen
        itdc.DrawRegion(keyValue.Value, keyValue.Key, null);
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
      if (this.items.Count > 0)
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

        // Only anchor points are included; segment extents beyond them are not.
        return new Rect(new Point(xmin, ymin), new Point(xmax, ymax));
      }
      else
      {
        return Rect2D.Empty;
      }
    }
  }
}
