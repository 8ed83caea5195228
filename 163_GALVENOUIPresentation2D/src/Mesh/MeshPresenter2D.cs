namespace GALVENO.UI.Presentation2D.Mesh
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Linq;
  using System.Windows;
  using System.Windows.Media;

  using CI.Geometry3D;
  using CI.GiCL2D;
  using static CI.GiCL2D.Path2D;
  using CI.SceneDrw2D;
  using CI.GraphicModel.Strategy.RegionStrategy;
  using static AnalysisModel.AnalysisModelNames;
  using static CI.SceneDrw2D.Scene2D;

  using Pen = CI.SceneDrw2D.Scene2D.Pen;
  using Scene2D = CI.SceneDrw2D.Scene2D;

  /// <summary>
  /// It presents a mesh in 2D view.
  /// </summary>
  public class MeshPresenter2D : ItemBase
  {
    /// <summary>
    /// The number of elements that are mimum for setup pen thickness to protect problems in Silverlight
    /// </summary>
    private const short AbsRelPenThicknessElemCount = 500;

    // cached
    /// <summary>
    /// The nodes
    /// </summary>
    private IDictionary<int, IPoint3D> nodes;

    /// <summary>
    /// The elements
    /// </summary>
    private IList<AnalysisModel.IAnalysisElemBase> elements;

    /// <summary>
    /// The mesh size
    /// </summary>
    private double meshSize = -1;

    /// <summary>
    /// The pen
    /// </summary>
    private Scene2D.Pen pen;

    /// <summary>
    /// The boundary
    /// </summary>
    private Rect? boundary;

    /// <summary>
    /// Initializes a new instance of the <see cref="MeshPresenter2D"/> class. 
    /// It constructs presenter with default Pen.
    /// </summary>
    /// <param name="nodes">The nodes of cladding.</param>
    /// <param name="elements">The elements.</param>
    public MeshPresenter2D(IDictionary<int, IPoint3D> nodes, IList<AnalysisModel.IAnalysisElemBase> elements)
    {
      // Both lists are held by reference, not copied; Draw and Boundary read them each time, so
      // later changes to them show up on the next redraw, except where the cached pen or boundary
      // already hold an earlier result.
      this.nodes = nodes;
      this.elements = elements;

      this.DrawNodes = false;
      this.Opacity = 1;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MeshPresenter2D"/> class. 
    /// </summary>
    /// <param name="nodes">The nodes.</param>
    /// <param name="elements">The elements.</param>
    /// <param name="meshSize">Size of the mesh.</param>
    public MeshPresenter2D(IDictionary<int, IPoint3D> nodes, IList<AnalysisModel.IAnalysisElemBase> elements, double meshSize)
      : this(nodes, elements)
    {
      // A positive mesh size lets GetPenThickness skip scanning all element edges; the default of
      // -1 means "unknown" and forces that scan.
      this.meshSize = meshSize;
    }

    /// <summary>
    /// Gets or sets a value indicating whether draw the nodes.
    /// </summary>
    public bool DrawNodes { get; set; }

    /// <summary>
    /// Gets or sets the opacity.
    /// </summary>
    public double Opacity { get; set; }

    /// <summary>
    /// Gets or sets the <see cref="Scene2D.Pen"/> that is used to draw the cladding.
    /// </summary>
    /// <value>The pen.</value>
    /// <remarks>If the pen is Null then it draws with default pen that is defined in the vector scene.</remarks>
    public Scene2D.Pen Pen
    {
      get
      {
        // The default pen is built once and cached, so its colour opacity and thickness are fixed
        // from Opacity and the element count at the first read; later changes to Opacity do not
        // affect it.
        if (this.pen == null)
        {
          Color c = Colors.DarkGray;
          this.pen = new Scene2D.Pen(c.Opacity(this.Opacity), this.GetPenThickness());
        }

        return this.pen;
      }

      set
      {
        this.pen = value;
      }
    }

    /// <summary> 
    /// It returns the minimum bounding rectangle of the item in the FEM coordinate system.
    /// </summary>
    public override CI.GiCL2D.Rect2D Boundary
    {
      get
      {
        // The boundary is computed once and kept, so nodes added after the first read are not
        // reflected in it.
        if (!this.boundary.HasValue)
        {
          this.boundary = (Rect?)this.GetBoundary();
        }

        return this.boundary.Value;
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

      Pen pnCont = this.Pen;
      if (pnCont == null)
      {
        pnCont = context.FindDefaultPen();
      }

      // Every element must be a 2D FEM element; any other type aborts the whole draw with an
      // exception instead of being skipped.
      for (int i = this.elements.Count - 1; i >= 0; i--)
      {
        AnalysisModel.IFemElement2D elem = this.elements[i] as AnalysisModel.IFemElement2D;
        if (elem != null)
        {
          // Each node id used by an element must be a key in the node dictionary, otherwise the
          // indexer throws.
          IPoint3D n0 = this.nodes[elem.IdNode0];
          IPoint3D n1 = this.nodes[elem.IdNode1];
          IPoint3D n2 = this.nodes[elem.IdNode2];

          IList<Point> contour;
          if (elem.IsQuad4)
          {
            IPoint3D n3 = this.nodes[elem.IdNode3];

            // Repeating the first point closes the outline, so a quad needs five points and a
            // triangle four.
            contour = new Point[5];
            contour[0] = new Point(n0.X, n0.Y);
            contour[1] = new Point(n1.X, n1.Y);
            contour[2] = new Point(n2.X, n2.Y);
            contour[3] = new Point(n3.X, n3.Y);
            contour[4] = contour[0];
          }
          else
          {
            contour = new Point[4];
            contour[0] = new Point(n0.X, n0.Y);
            contour[1] = new Point(n1.X, n1.Y);
            contour[2] = new Point(n2.X, n2.Y);
            contour[3] = contour[0];
          }

          itdc.DrawPolyLine(contour, pnCont);
        }
        else
        {
          throw new NotSupportedException("Unsupported element type");
        }
      }

      if (this.DrawNodes)
      {
        Color nodeColor = Colors.DarkRed;
        foreach (IPoint3D pt in this.nodes.Values)
        {
          // A negative mark size follows the scene's convention that negative lengths are in model
          // units rather than device units.
          itdc.DrawMark(new Point(pt.X, pt.Y), MarkShape.Ellipse, -0.001, nodeColor, Colors.Transparent);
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

      // Small meshes use a fixed negative (model-unit) pen width from GetPenThickness, so their
      // output is reported as depending on the output context; above 500 elements it is not.
      return this.elements.Count <= AbsRelPenThicknessElemCount;
    }

    /// <summary>
    /// It returns the boundary rectangle in FEM coordinates.
    /// </summary>
    /// <returns>The boundary rectangle in FEM coordinates</returns>
    private Rect2D GetBoundary()
    {
      // With no nodes the result is Rect2D.Empty rather than a rectangle from infinite limits.
      if (this.nodes.Any())
      {
        double xmin = double.PositiveInfinity;
        double xmax = double.NegativeInfinity;
        double ymin = double.PositiveInfinity;
        double ymax = double.NegativeInfinity;

        foreach (IPoint3D n in this.nodes.Values)
        {
          if (n.X > xmax)
          {
            xmax = n.X;
          }

          if (n.X < xmin)
          {
            xmin = n.X;
          }

          if (n.Y > ymax)
          {
            ymax = n.Y;
          }

          if (n.Y < ymin)
          {
            ymin = n.Y;
          }
        }

        return new Rect2D(new Point(xmin, ymin), new Point(xmax, ymax));
      }
      else
      {
        return Rect2D.Empty;
      }
    }

    /// <summary>
    /// Gets the pen thickness.
    /// </summary>
    /// <returns>Return pen thickness.</returns>
    private double GetPenThickness()
    {
      // Only large meshes get a thickness derived from element size; smaller ones use the fixed
      // value at the end.
      if (this.elements.Count > AbsRelPenThicknessElemCount)
      {
        double minLength = double.PositiveInfinity;
        if (this.meshSize > 0)
        {
          minLength = this.meshSize;
        }
        else
        {
          // Only the edges P0-P1 and P1-P2 of each element are measured, not the closing edges, to
          // find the shortest length.
          for (int i = this.elements.Count - 1; i >= 0; i--)
          {
            AnalysisModel.IFemElement2D elem = this.elements[i] as AnalysisModel.IFemElement2D;
            if (elem != null)
            {
              IPoint3D p0 = this.nodes[elem.IdNode0];                     // P0
              IPoint3D p1 = this.nodes[elem.IdNode1];                     // P1
              IPoint3D p2 = this.nodes[elem.IdNode2];                     // P2

              double p0p1 = CI.Geometry3D.GeomOperation.Subtract(p1, p0).Magnitude;
              double p1p2 = CI.Geometry3D.GeomOperation.Subtract(p2, p1).Magnitude;

              if (p0p1 < minLength)
              {
                minLength = p0p1;
              }

              if (p1p2 < minLength)
              {
                minLength = p1p2;
              }
            }
            else
            {
              throw new NotSupportedException("Unsupported element type");
            }
          }
        }

        // The width is a twentieth of the shortest edge, e.g. an edge of 0.2 gives a thickness of
        // 0.01.
        return minLength / 20;
      }

      // Negative thickness is taken as a length in model units by the scene pen.
      return -0.0005;
    }

    /// <summary>
    /// It draws node id.
    /// </summary>
    /// <param name="itdc">The draw context</param>
    /// <param name="pt">The point</param>
    /// <param name="textHeight">The text height</param>
    [Conditional("DEBUG")]
    private void DrawNodeId(ISceneItemDC itdc, IPoint3D pt, double textHeight)
    {
      // Only compiled in DEBUG builds because of the Conditional attribute; the point must also be
      // an IModelItem or this throws.
      itdc.DrawText((pt as CI.DataModel.IModelItem).Id.ToString(), textHeight, new Point(pt.X, pt.Y), 0, default(Point), TextAlign.CntrMid, FontPattern.Default);
    }
  }
}
