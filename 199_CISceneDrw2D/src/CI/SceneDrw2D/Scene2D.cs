// The 2D drawing scene. The renderer that paints a scene on screen is not rebuilt: a scene keeps
// what the parts give it (items, pens, brushes, fonts, blocks, dimensions) and computes the bounds
// of the geometry it holds, so the parts' drawing code runs; nothing is drawn to a screen here.
// The scene's axes are those of a drawing: X to the right, Y up.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using CI.GiCL2D;
using Color = System.Windows.Media.Color;
using Matrix = System.Windows.Media.Matrix;

namespace CI.SceneDrw2D
{
  /// <summary>
  /// A 2D drawing: lines, paths, texts, marks, dimensions and inserted sub-scenes.
  /// </summary>
  public class Scene2D
  {
    private readonly List<ISceneItem> items = new List<ISceneItem>();
    private Rect? fixedBounds;

    /// <summary>A new empty scene.</summary>
    public static Scene2D New => new Scene2D();

    public string Name { get; set; }
    public string LayerName { get; set; }
    public Pen DefaultPen { get; set; } = Pen.Default;
    public Brush DefaultBrush { get; set; }
    public CoordinateSetup Coordinate { get; set; } = new CoordinateSetup();

    /// <summary>The lowest value the scene's items stand for (a legend's scale); 0 until set.</summary>
    public double MinSceneItemValue { get; set; }

    /// <summary>The highest value the scene's items stand for (a legend's scale); 0 until set.</summary>
    public double MaxSceneItemValue { get; set; }

    /// <summary>The items in the order they were added.</summary>
    public IList<ISceneItem> Items => items;

    public bool IsEmpty => items.Count == 0;

    /// <summary>The smallest rectangle that holds every item; Rect.Empty for an empty scene.</summary>
    public Rect Bounds
    {
      get
      {
        Rect r = Rect.Empty;
        foreach (ISceneItem item in items)
        {
          r.Union(item.Bounds);
        }
        return r;
      }
    }

    /// <summary>The rectangle the scene is shown in: the one set by SetBounds, else its bounds.</summary>
    public Rect ViewRect => fixedBounds ?? Bounds;

    public Rect Rect => Bounds;

    public Rect Extent => Bounds;

    public Rect GetSceneExtents() => Bounds;

    public Rect ComputedBoundingBox() => Bounds;

    public Rect GetOverallRect() => ViewRect;

    /// <summary>Fixes the rectangle the scene is shown in; Rect.Empty shows no more than the items.</summary>
    public void SetBounds(Rect bounds) => fixedBounds = bounds.IsEmpty ? null : bounds;

    public void ClearItems() => items.Clear();

    /// <summary>Takes the item (one that an Add method gave back) out of the scene.</summary>
    public void RemoveItem(ISceneItem item) => items.Remove(item);

    private T Put<T>(T item, object tag) where T : SceneItem
    {
      item.Tag = tag;
      items.Add(item);
      return item;
    }

    public static Pen CreatePen() => Pen.Default;

    public static Pen CreatePen(Color color, double width) => new Pen(color, width);

    public static Pen CreatePen(System.Windows.Media.SolidColorBrush brush, double width) => new Pen(brush.Color, width);

    public static FontPattern CreateFontPattern(string fontFamily, Color color, FontStyle style, Color? background) => new FontPattern(fontFamily, color, style, background);

    public static FontPattern CreateTextStyle(string fontFamily, Brush brush, FontStyle style, Color? background) => new FontPattern(fontFamily, brush.Color, style, background);

    public ISceneItem Add(Point begin, Point end, Pen pen, object tag) => AddLine(begin, end, pen, tag);

    public ISceneItem AddLine(Point begin, Point end, Pen pen = null, object tag = null) => Put(new LineItem(begin, end, pen ?? DefaultPen), tag);

    public ISceneItem Line(Point begin, Point end, Pen pen = null, object tag = null) => AddLine(begin, end, pen, tag);

    public ISceneItem CreateLine(Point begin, Point end, Pen pen = null, object tag = null) => AddLine(begin, end, pen, tag);

    public ISceneItem CreateLine2D(Point begin, Point end, Pen pen = null, object tag = null) => AddLine(begin, end, pen, tag);

    public ISceneItem DrawLine(Point begin, Point end, Pen pen, object tag = null) => AddLine(begin, end, pen, tag);

    public ISceneItem AddLineMarked(Point begin, Point end, CommonShape? beginShape, CommonShape? endShape, double shapeSize, Pen pen, object tag = null)
      => Put(new LineItem(begin, end, pen ?? DefaultPen), tag);

    public ISceneItem Add(string text, double height, Point position, double angle, TextAlign align, FontPattern font, object tag)
      => AddText(text, height, position, angle, align, font, tag);

    /// <summary>A text; a negative height is a fixed height on paper.</summary>
    public ISceneItem AddText(string text, double height, Point position = default(Point), double angle = 0, TextAlign align = TextAlign.Default, FontPattern font = null, object tag = null)
      => Put(new Text(text, height, position, angle, align, font), tag);

    public ISceneItem CreateText(string text, double height, Point position, double angle, TextAlign align, FontPattern font = null, object tag = null)
      => AddText(text, height, position, angle, align, font, tag);

    /// <summary>The label of a point.</summary>
    public ISceneItem AddPoint(string text, double height, Point position, double angle, TextAlign align, FontPattern font, object tag = null)
      => AddText(text, height, position, angle, align, font, tag);

    public ISceneItem TextLabel(string text, double height, Point position, double angle, TextAlign align, FontPattern font, object tag = null)
      => AddText(text, height, position, angle, align, font, tag);

    /// <summary>An outline (open or closed polylines) drawn with the pen and, where closed, filled with the brush.</summary>
    public ISceneItem AddRegion(Path2D path, Pen pen, Brush brush = null, object tag = null) => Put(new PathItem(path, pen ?? DefaultPen, brush ?? DefaultBrush), tag);

    public ISceneItem AddRegion(Path2D path, Pen pen, object tag) => AddRegion(path, pen, null, tag);

    public ISceneItem AddRegion(Path2D path, Brush brush, object tag = null) => AddRegion(path, null, brush, tag);

    public ISceneItem AddPath(Path2D path, Pen pen, Brush brush = null, object tag = null) => AddRegion(path, pen, brush, tag);

    /// <summary>An open polyline through the points.</summary>
    public ISceneItem CreateCurve(IEnumerable<Point> points, Pen pen, object tag = null) => AddRegion(new Path2D(points, false), pen, null, tag);

    public ISceneItem AddItem(Path2D path, Brush brush) => AddRegion(path, null, brush, null);

    public ISceneItem AddItem(Path2D path, Pen pen, Brush brush, object tag) => AddRegion(path, pen, brush, tag);

    public ISceneItem AddItem(Path2D path, Pen pen, object tag) => AddRegion(path, pen, null, tag);

    public ISceneItem AddCircle(Point center, double radius, Brush brush, object tag = null) => Put(new Circle(center, radius, null, brush ?? DefaultBrush), tag);

    /// <summary>A circular arc, drawn as a path from its begin through its middle to its end point.</summary>
    public ISceneItem AddArc(Arc2D arc, Pen pen, object tag = null)
    {
      var path = new Path2D();
      path.AddPolyline(arc.Begin).Segments.Add(new Path2D.ArcSegment(arc.Middle, arc.End));
      return Put(new PathItem(path, pen ?? DefaultPen, null), tag);
    }

    /// <summary>A closed polygon through the points.</summary>
    public ISceneItem AddPolygon(IEnumerable<Point> points, Pen pen, Brush brush = null, object tag = null) => AddRegion(new Path2D(points, true), pen, brush, tag);

    /// <summary>A filled dot; data is kept with it for whoever picks it.</summary>
    public ISceneItem AddDot(Point position, double size, Color color, object tag = null, object data = null)
    {
      var dot = Put(new Mark(position, MarkShape.Disk, size, color), tag);
      dot.Data = data;
      return dot;
    }

    /// <summary>Sets the pen that later items drawn without a pen take.</summary>
    public void AppendBrushItem(Pen pen) => DefaultPen = pen;

    /// <summary>Sets the fill that later items drawn without a fill take.</summary>
    public void AppendBrushItem(Brush brush) => DefaultBrush = brush;

    /// <summary>An arrow of the given length from the origin, turned by the angle (degrees), its head at the end.</summary>
    public static Scene2D CreateArrow(double length, double angle, Pen pen)
    {
      var arrow = new Scene2D();
      double a = angle * System.Math.PI / 180;
      arrow.AddLineMarked(new Point(), new Point(length * System.Math.Cos(a), length * System.Math.Sin(a)), CommonShape.None, CommonShape.Arrow, length / 5, pen);
      return arrow;
    }

    /// <summary>The colour a new drawing item takes when none is given.</summary>
    public static Color CreateColor() => System.Windows.Media.Colors.Black;

    /// <summary>Circles of one radius about each centre, as one item.</summary>
    public ISceneItem AddCircle(IEnumerable<Point> centers, double radius, Pen pen, Brush brush, object tag = null)
    {
      var group = new Group();
      foreach (Point c in centers)
      {
        group.Members.Add(new Circle(c, radius, pen, brush));
      }
      return Put(group, tag);
    }

    public ISceneItem AddMark(Point position, MarkShape shape, double size, Color color, object tag = null)
      => Put(new Mark(position, shape, size, color), tag);

    /// <summary>A mark drawn in the outline colour with the tooltip as its info.</summary>
    public ISceneItem AddMark(Point position, MarkShape shape, double size, Color color, Color fillColor, object tag, string tooltip)
    {
      var mark = AddMark(position, shape, size, color, tag);
      mark.Info = tooltip;
      return mark;
    }

    /// <summary>Inserts a sub-scene scaled, turned by angle (degrees) and moved to position.</summary>
    public ISceneItem Add(Scene2D block, double scale, double angle, Point position, string name, object tag, string info)
      => AddBlockInsert(block, scale, angle, position, name, tag, info);

    public ISceneItem AddBlockInsert(Scene2D block, double scale = 1, double angle = 0, Point position = default(Point), string name = "", object tag = null, string info = "")
    {
      var insert = Put(new BlockInsert(block, scale, angle, position, name), tag);
      insert.Info = info;
      return insert;
    }

    public ISceneItem AddScene(Scene2D block, double scale = 1, double angle = 0, Point position = default(Point), string name = "", object tag = null, string info = "")
      => AddBlockInsert(block, scale, angle, position, name, tag, info);

    public ISceneItem Insert(Scene2D block, double scale = 1, double angle = 0, Point position = default(Point), string name = "", object tag = null, string info = "")
      => AddBlockInsert(block, scale, angle, position, name, tag, info);

    public ISceneItem InsertScene(Scene2D block, double scale = 1, double angle = 0, Point position = default(Point), string name = "", object tag = null, string info = "")
      => AddBlockInsert(block, scale, angle, position, name, tag, info);

    public ISceneItem AddBlock(Scene2D block, double scale = 1, double angle = 0, Point position = default(Point), string name = "", object tag = null, string info = "")
      => AddBlockInsert(block, scale, angle, position, name, tag, info);

    public ISceneItem AddBlockOrGroup(Scene2D block, double scale = 1, double angle = 0, Point position = default(Point), string name = "", object tag = null, string info = "")
      => AddBlockInsert(block, scale, angle, position, name, tag, info);

    public ISceneItem AddShapeInsert(Scene2D block, double scale = 1, double angle = 0, Point position = default(Point), string name = "", object tag = null, string info = "")
      => AddBlockInsert(block, scale, angle, position, name, tag, info);

    public ISceneItem PutItem(Scene2D block, double scale = 1, double angle = 0, Point position = default(Point), string name = "", object tag = null, string info = "")
      => AddBlockInsert(block, scale, angle, position, name, tag, info);

    public ISceneItem Add(Scene2D[,] cells, double angle, Point position, double distance, object tag = null) => AddBlockInsertGrid(cells, angle, position, distance, tag);

    public ISceneItem Add(IEnumerable<Scene2D> scenes, double angle, Point position, double offset, object tag = null)
      => AddBlockInsertStack(scenes, angle, position, offset, BlockInsertStack.Orientation.Vertical, tag);

    public ISceneItem AddSymbol(Scene2D block, double scale = 1, double angle = 0, Point position = default(Point), string name = "", object tag = null, string info = "")
      => AddBlockInsert(block, scale, angle, position, name, tag, info);

    public ISceneItem AddInsertion(Scene2D block, double scale = 1, double angle = 0, Point position = default(Point), string name = "", object tag = null, string info = "")
      => AddBlockInsert(block, scale, angle, position, name, tag, info);

    public ISceneItem UseScene(Scene2D block, double scale = 1, double angle = 0, Point position = default(Point), string name = "", object tag = null, string info = "")
      => AddBlockInsert(block, scale, angle, position, name, tag, info);

    /// <summary>
    /// Places the scenes of a grid cell by cell, row 0 at the top, each column as wide and each row
    /// as high as its largest scene, with the given distance between them; empty cells stay empty.
    /// </summary>
    public ISceneItem AddBlockInsertGrid(Scene2D[,] cells, double angle, Point position, double distance, object tag = null)
    {
      int rows = cells.GetLength(0), cols = cells.GetLength(1);
      var widths = new double[cols];
      var heights = new double[rows];
      for (int r = 0; r < rows; r++)
      {
        for (int c = 0; c < cols; c++)
        {
          Rect b = cells[r, c]?.Bounds ?? Rect.Empty;
          if (!b.IsEmpty)
          {
            widths[c] = System.Math.Max(widths[c], b.Width);
            heights[r] = System.Math.Max(heights[r], b.Height);
          }
        }
      }
      var group = new Group();
      double top = position.Y;
      for (int r = 0; r < rows; r++)
      {
        double left = position.X;
        for (int c = 0; c < cols; c++)
        {
          Rect b = cells[r, c]?.Bounds ?? Rect.Empty;
          if (!b.IsEmpty)
          {
            group.Members.Add(new BlockInsert(cells[r, c], 1, angle, new Point(left - b.Left, top - b.Bottom), string.Empty));
          }
          left += widths[c] + distance;
        }
        top -= heights[r] + distance;
      }
      return Put(group, tag);
    }

    /// <summary>
    /// Places the scenes one after another, top to bottom (or left to right for a horizontal
    /// stack), the given offset apart.
    /// </summary>
    public ISceneItem AddBlockInsertStack(IEnumerable<Scene2D> scenes, double angle, Point position, double offset, BlockInsertStack.Orientation orientation, object tag = null)
    {
      var group = new Group();
      Point cursor = position;
      foreach (Scene2D scene in scenes)
      {
        Rect b = scene?.Bounds ?? Rect.Empty;
        if (b.IsEmpty)
        {
          continue;
        }
        group.Members.Add(new BlockInsert(scene, 1, angle, new Point(cursor.X - b.Left, cursor.Y - b.Bottom), string.Empty));
        if (orientation == BlockInsertStack.Orientation.Horizontal)
        {
          cursor.X += b.Width + offset;
        }
        else
        {
          cursor.Y -= b.Height + offset;
        }
      }
      return Put(group, tag);
    }

    public ISceneItem InsertBlock(IEnumerable<Scene2D> scenes, double angle, Point position, double offset, BlockInsertStack.Orientation orientation, object tag = null)
      => AddBlockInsertStack(scenes, angle, position, offset, orientation, tag);

    /// <summary>Puts a scene into a cell of a grid of scenes, making the cell's row and column as needed.</summary>
    public static void AddItemInScene2DArray(Scene2D[,] grid, int row, int column, Scene2D scene) => grid[row, column] = scene;

    /// <summary>
    /// A chain of horizontal dimensions between neighbouring points (sorted by X), drawn the
    /// offset above (plus) or below (minus) the highest or lowest point.
    /// </summary>
    public ISceneItem AddDimHorizontal(IList<Point> points, double offset, double textHeight, DimCollectionType type, DimPattern pattern, bool reversed = false, object tag = null)
    {
      var sorted = points.OrderBy(p => p.X).ToList();
      if (sorted.Count < 2)
      {
        return null;
      }
      double y = offset >= 0 ? sorted.Max(p => p.Y) + offset : sorted.Min(p => p.Y) + offset;
      var dims = new DimCollection(type, pattern);
      for (int i = 1; i < sorted.Count; i++)
      {
        dims.Dimensions.Add(new DimLinear(sorted[i - 1], sorted[i], new Point(sorted[i - 1].X, y), new Point(sorted[i].X, y), textHeight, pattern));
      }
      if (type == DimCollectionType.JoinedLast && sorted.Count > 2)
      {
        dims.Dimensions.Add(new DimLinear(sorted[0], sorted[sorted.Count - 1], new Point(sorted[0].X, y + offset), new Point(sorted[sorted.Count - 1].X, y + offset), textHeight, pattern));
      }
      return Put(dims, tag);
    }

    /// <summary>
    /// A chain of vertical dimensions between neighbouring points (sorted by Y), drawn the offset
    /// right (plus) or left (minus) of the rightmost or leftmost point.
    /// </summary>
    public ISceneItem AddDimVertical(IList<Point> points, double offset, double textHeight, DimCollectionType type, DimPattern pattern, bool reversed = false, object tag = null)
    {
      var sorted = points.OrderBy(p => p.Y).ToList();
      if (sorted.Count < 2)
      {
        return null;
      }
      double x = offset >= 0 ? sorted.Max(p => p.X) + offset : sorted.Min(p => p.X) + offset;
      var dims = new DimCollection(type, pattern);
      for (int i = 1; i < sorted.Count; i++)
      {
        dims.Dimensions.Add(new DimLinear(sorted[i - 1], sorted[i], new Point(x, sorted[i - 1].Y), new Point(x, sorted[i].Y), textHeight, pattern));
      }
      if (type == DimCollectionType.JoinedLast && sorted.Count > 2)
      {
        dims.Dimensions.Add(new DimLinear(sorted[0], sorted[sorted.Count - 1], new Point(x + offset, sorted[0].Y), new Point(x + offset, sorted[sorted.Count - 1].Y), textHeight, pattern));
      }
      return Put(dims, tag);
    }

    /// <summary>
    /// The dimension of the horizontal distance between two points, its line the offset above
    /// (plus) or below (minus) them. Every caller passes true for the last flag and none shows
    /// what it switches, so the dimension is drawn the same either way.
    /// </summary>
    public ISceneItem AddDimHorizontal(Point begin, Point end, double offset, double textHeight, DimAlign align, DimPattern pattern, object tag, bool flag)
    {
      double y = offset >= 0 ? System.Math.Max(begin.Y, end.Y) + offset : System.Math.Min(begin.Y, end.Y) + offset;
      return Put(new DimLinear(begin, end, new Point(begin.X, y), new Point(end.X, y), textHeight, pattern), tag);
    }

    /// <summary>
    /// The dimension of the vertical distance between two points, as the other two-point vertical
    /// dimension, with the alignment and last flag of the horizontal one above.
    /// </summary>
    public ISceneItem AddDimVertical(Point begin, Point end, double offset, double textHeight, DimAlign align, DimPattern pattern, object tag, bool flag)
      => AddDimVertical(begin, end, offset, textHeight, TextAlign.Default, pattern, tag);

    /// <summary>
    /// Stationing: each point is dimensioned by its distance from origin along the direction given
    /// by angle (degrees), the offset to the left of that direction.
    /// </summary>
    public ISceneItem AddDimStationing(Point origin, double angle, IList<Point> points, double offset, double textHeight, DimAlign align, DimPattern pattern, object tag = null)
    {
      var dims = new DimCollection(DimCollectionType.Line, pattern);
      var dir = new Vector(System.Math.Cos(angle * System.Math.PI / 180), System.Math.Sin(angle * System.Math.PI / 180));
      var normal = new Vector(-dir.Y, dir.X) * offset;
      foreach (Point p in points)
      {
        double station = Vector.Multiply(p - origin, dir);
        dims.Dimensions.Add(new DimLinear(origin, p, origin + normal, origin + dir * station + normal, textHeight, pattern));
      }
      return Put(dims, tag);
    }

    /// <summary>The dimension of the distance between two points, its line the offset to the left of begin-to-end.</summary>
    public ISceneItem AddDimGeneral(Point begin, Point end, double offset, double textHeight, DimAlign align, DimPattern pattern, object tag = null)
    {
      Vector along = end - begin;
      Vector normal = along.Length > 0 ? new Vector(-along.Y, along.X) / along.Length * offset : new Vector();
      return Put(new DimLinear(begin, end, begin + normal, end + normal, textHeight, pattern), tag);
    }

    /// <summary>
    /// The diameter of a circle: a dimension across the circle through its centre, in the direction
    /// of angle (degrees), its text prefixed with the diameter sign.
    /// </summary>
    public ISceneItem AddDimDiameter(Circle2D circle, double angle, double textHeight, DimAlign align, DimPattern pattern, object tag = null)
    {
      var dir = new Vector(System.Math.Cos(angle * System.Math.PI / 180), System.Math.Sin(angle * System.Math.PI / 180)) * circle.Radius;
      Point begin = circle.Center - dir;
      Point end = circle.Center + dir;
      return Put(new DimLinear(begin, end, begin, end, textHeight, pattern) { Prefix = "\u00D8" }, tag);
    }

    /// <summary>The radius of an arc: a dimension from its centre to a point on it, its text prefixed with R.</summary>
    public ISceneItem AddDimRadius(Point center, Point pointOnArc, double textHeight, DimAlign align, DimPattern pattern, object tag = null)
    {
      return Put(new DimLinear(center, pointOnArc, center, pointOnArc, textHeight, pattern) { Prefix = "R" }, tag);
    }

    /// <summary>The radius of a circle: from its centre to the point of it in the direction of angle (degrees).</summary>
    public ISceneItem AddDimRadius(Circle2D circle, double angle, double textHeight, DimAlign align, DimPattern pattern, object tag = null)
    {
      var dir = new Vector(System.Math.Cos(angle * System.Math.PI / 180), System.Math.Sin(angle * System.Math.PI / 180)) * circle.Radius;
      return AddDimRadius(circle.Center, circle.Center + dir, textHeight, align, pattern, tag);
    }

    /// <summary>
    /// Chains of dimensions on several levels along the direction given by angle (degrees) from
    /// origin: each level's points are sorted along that direction and dimensioned one to the next,
    /// level i drawn i times levelOffset to the left of the direction.
    /// </summary>
    public ISceneItem AddDimMultiLevel(Point[][] levels, Point origin, double levelOffset, double angle, double textHeight, DimPattern pattern, object tag = null)
    {
      var dims = new DimCollection(DimCollectionType.Line, pattern);
      var dir = new Vector(System.Math.Cos(angle * System.Math.PI / 180), System.Math.Sin(angle * System.Math.PI / 180));
      var normal = new Vector(-dir.Y, dir.X);
      for (int level = 0; level < levels.Length; level++)
      {
        Vector shift = normal * (level * levelOffset);
        var stations = levels[level].Select(p => new { Point = p, Station = Vector.Multiply(p - origin, dir) }).OrderBy(s => s.Station).ToList();
        for (int i = 1; i < stations.Count; i++)
        {
          dims.Dimensions.Add(new DimLinear(stations[i - 1].Point, stations[i].Point, origin + (dir * stations[i - 1].Station) + shift, origin + (dir * stations[i].Station) + shift, textHeight, pattern));
        }
      }
      return Put(dims, tag);
    }

    /// <summary>
    /// Chains of dimensions on several levels, as the overload above, with texts of their own:
    /// where presentValues is false, a segment of level j whose texts[j][i] is given shows that text
    /// in place of its length (i counts the level's segments in the order of its points), and each
    /// point of innerPoints[j] gets an extension line to the level's dimension line, with no text
    /// (the points a text such as "3x1" stands for). Where presentValues is true, it is the overload
    /// above: every segment shows its length.
    /// </summary>
    public ISceneItem AddDimMultiLevel(Point[][] levels, Point origin, double levelOffset, double angle, double textHeight, DimPattern pattern, object tag, string[][] texts, Point[][] innerPoints, bool presentValues)
    {
      if (presentValues)
      {
        return AddDimMultiLevel(levels, origin, levelOffset, angle, textHeight, pattern, tag);
      }
      var dims = new DimCollection(DimCollectionType.Line, pattern);
      var dir = new Vector(System.Math.Cos(angle * System.Math.PI / 180), System.Math.Sin(angle * System.Math.PI / 180));
      var normal = new Vector(-dir.Y, dir.X);
      for (int level = 0; level < levels.Length; level++)
      {
        if (levels[level] == null)
        {
          continue;
        }
        Vector shift = normal * (level * levelOffset);
        string[] levelTexts = texts != null && level < texts.Length ? texts[level] : null;
        for (int i = 1; i < levels[level].Length; i++)
        {
          Point a = levels[level][i - 1];
          Point b = levels[level][i];
          var dim = new DimLinear(a, b, origin + (dir * Vector.Multiply(a - origin, dir)) + shift, origin + (dir * Vector.Multiply(b - origin, dir)) + shift, textHeight, pattern);
          string text = levelTexts != null && i - 1 < levelTexts.Length ? levelTexts[i - 1] : null;
          if (text != null)
          {
            dim.PresentValue = false;
            dim.Prefix = text;
          }
          dims.Dimensions.Add(dim);
        }
        if (innerPoints != null && level < innerPoints.Length && innerPoints[level] != null)
        {
          foreach (Point p in innerPoints[level])
          {
            Point onLine = origin + (dir * Vector.Multiply(p - origin, dir)) + shift;
            dims.Dimensions.Add(new DimLinear(p, p, onLine, onLine, textHeight, pattern) { PresentValue = false });
          }
        }
      }
      return Put(dims, tag);
    }

    /// <summary>The dimension of the vertical distance between two points, its line the offset right (plus) or left (minus) of them.</summary>
    public ISceneItem AddDimVertical(Point begin, Point end, double offset, double textHeight, TextAlign align, DimPattern pattern, object tag = null)
    {
      double x = offset >= 0 ? System.Math.Max(begin.X, end.X) + offset : System.Math.Min(begin.X, end.X) + offset;
      return Put(new DimLinear(begin, end, new Point(x, begin.Y), new Point(x, end.Y), textHeight, pattern), tag);
    }

    /// <summary>A drawing pen: colour, width (negative is a fixed width on paper) and dash pattern.</summary>
    public class Pen
    {
      public Pen()
        : this(System.Windows.Media.Colors.Black)
      {
      }

      public Pen(Color color, double width = 0, double[] pattern = null)
      {
        Color = color;
        Width = width;
        Pattern = pattern;
      }

      public Pen(System.Drawing.Color color, double width = 0)
        : this(Color.FromArgb(color.A, color.R, color.G, color.B), width)
      {
      }

      public static Pen Default => new Pen(System.Windows.Media.Colors.Black, 0);

      public static Pen BlackPen => new Pen(System.Windows.Media.Colors.Black, 0);

      public static Pen CreateRegular(Color color, double width) => new Pen(color, width);

      public static Pen FromArgb(Color color, double width) => new Pen(color, width);

      public static Pen FromColorAndThickness(Color color, double width) => new Pen(color, width);

      public Color Color { get; set; }
      public double Width { get; set; }
      public double Thickness { get => Width; set => Width = value; }
      public double[] Pattern { get; set; }
      public Brush Brush => new Brush(Color);

      /// <summary>Dash, gap: the gap half the dash.</summary>
      public static double[] PatternDash(double length) => new[] { length, length / 2 };

      /// <summary>Dot, gap: the dot a quarter and the gap half the length.</summary>
      public static double[] PatternDot(double length) => new[] { length / 4, length / 2 };

      /// <summary>The same pen dotted with the given step.</summary>
      public Pen Dot(double length) => new Pen(Color, Width, PatternDot(length));

      public Pen Dash(double length) => new Pen(Color, Width, PatternDash(length));

      /// <summary>Sets a dash-dot pattern: dash of the length, then gaps and a dot by the ratio.</summary>
      public Pen DashDot(double length, double ratio)
      {
        Pattern = new[] { length, length * ratio / 2, length * ratio / 4, length * ratio / 2 };
        return this;
      }

      /// <summary>Sets a dash pattern: dash of the length and a gap of length times ratio.</summary>
      public Pen SetDash(double length, double ratio)
      {
        Pattern = new[] { length, length * ratio };
        return this;
      }

      public Pen SetDashStyle(double length, double ratio) => SetDash(length, ratio);

      public Pen SetWidth(double width)
      {
        Width = width;
        return this;
      }
    }

    /// <summary>A solid fill.</summary>
    public class Brush
    {
      public Brush(Color color)
      {
        Color = color;
      }

      public Brush(System.Drawing.Color color)
        : this(Color.FromArgb(color.A, color.R, color.G, color.B))
      {
      }

      public static Brush Default => new Brush(System.Windows.Media.Colors.Black);

      public static Brush FromColor(Color color) => new Brush(color);

      public Color Color { get; set; }
    }

    /// <summary>A fill of parallel lines at an angle (degrees) and spacing, over an optional background colour.</summary>
    public class HatchingBrush : Brush
    {
      public HatchingBrush(double angle, double spacing, Color color, Pen pen = null)
        : base(color)
      {
        Angle = angle;
        Spacing = spacing;
        Pen = pen ?? new Pen(color, 0);
      }

      public HatchingBrush(double angle, double spacing, System.Drawing.Color color)
        : this(angle, spacing, Color.FromArgb(color.A, color.R, color.G, color.B))
      {
      }

      public double Angle { get; }
      public double Spacing { get; }
      public Pen Pen { get; }
    }

    /// <summary>A text font: family, colour, style and an optional background.</summary>
    public class FontPattern
    {
      public FontPattern()
        : this(string.Empty, System.Windows.Media.Colors.Black)
      {
      }

      public FontPattern(string fontFamily, Color color, FontStyle style = FontStyle.Normal, Color? background = null)
      {
        FontFamily = fontFamily;
        Color = color;
        Style = style;
        BackgroundColor = background;
      }

      public FontPattern(string fontFamily, Brush brush, FontStyle style = FontStyle.Normal, Color? background = null)
        : this(fontFamily, brush.Color, style, background)
      {
      }

      public static FontPattern Default => new FontPattern(string.Empty, System.Windows.Media.Colors.Black);

      public string FontFamily { get; set; }
      public Color Color { get; set; }
      public FontStyle Style { get; set; }
      public Color? BackgroundColor { get; set; }

      public void SetColor(Color color) => Color = color;
    }

    public class Font : FontPattern
    {
      public Font(string fontFamily, Color color, FontStyle style = FontStyle.Normal, Color? background = null)
        : base(fontFamily, color, style, background)
      {
      }
    }

    public class TextStyle : FontPattern
    {
      public TextStyle(string fontFamily, Brush brush, FontStyle style = FontStyle.Normal, Color? background = null)
        : base(fontFamily, brush, style, background)
      {
      }

      public TextStyle(string fontFamily, Color color, FontStyle style = FontStyle.Normal, Color? background = null)
        : base(fontFamily, color, style, background)
      {
      }
    }

    /// <summary>How dimensions look: pen, font, end symbol, digits, units and an optional value converter.</summary>
    public class DimPattern
    {
      public DimPattern(Pen pen, FontPattern font)
      {
        Pen = pen;
        Font = font;
      }

      public static DimPattern Default => new DimPattern(Pen.Default, FontPattern.Default);

      public Pen Pen { get; set; }
      public FontPattern Font { get; set; }
      public DimLinearShape Symbol { get; set; }
      public short NumDigit { get; set; } = 2;
      public double UnitScale { get; set; } = 1;
      public string UnitSuffix { get; set; } = string.Empty;
      public IValueConverter ValueConverter { get; set; }

      /// <summary>The leader a multi-level dimension's texts are drawn with; none set is the plain one.</summary>
      public DimTypeLeader? TypeLeader { get; set; }

      /// <summary>
      /// The text a dimension of the given length shows: through the converter where there is one,
      /// else the length times the unit scale with NumDigit decimals, then the unit suffix.
      /// </summary>
      public string Format(double length)
      {
        if (ValueConverter != null)
        {
          return ValueConverter.Convert(length, typeof(string), null, CultureInfo.CurrentCulture) + UnitSuffix;
        }
        return (length * UnitScale).ToString("F" + NumDigit, CultureInfo.CurrentCulture) + UnitSuffix;
      }
    }

    /// <summary>How the scene shows coordinates: the kind and the scale of a drawing unit.</summary>
    public class CoordinateSetup
    {
      public TypeCoordinate Coordinate { get; set; }
      public double Measure { get; set; } = 1;
    }

    /// <summary>Base of the scene's items.</summary>
    public abstract class SceneItem : ISceneItem
    {
      public object Tag { get; set; }
      public object Data { get; set; }
      public string Info { get; set; }
      public bool Selectable { get; set; }
      public abstract Rect Bounds { get; }
      public Rect Boundary => Bounds;
    }

    public class LineItem : SceneItem
    {
      public LineItem(Point begin, Point end, Pen pen)
      {
        Begin = begin;
        End = end;
        Pen = pen;
      }

      public Point Begin { get; }
      public Point End { get; }
      public Pen Pen { get; }
      public override Rect Bounds => new Rect(Begin, End);
    }

    /// <summary>Polylines of a path, with a pen and a fill.</summary>
    public class PathItem : SceneItem
    {
      public PathItem(Path2D path, Pen pen, Brush brush)
      {
        Path = path;
        Pen = pen;
        Brush = brush;
      }

      public Path2D Path { get; }
      public Pen Pen { get; }
      public Brush Brush { get; }

      /// <summary>The box of the path: its vertices and the farthest points of its arcs.</summary>
      public override Rect Bounds => Path == null ? Rect.Empty : (Rect)Path.MakeBoundary();
    }

    public class Circle : SceneItem
    {
      public Circle(Point center, double radius, Pen pen, Brush brush)
      {
        Center = center;
        Radius = radius;
        Pen = pen;
        Brush = brush;
      }

      public Point Center { get; }
      public double Radius { get; }
      public Pen Pen { get; }
      public Brush Brush { get; }
      public override Rect Bounds => new Rect(Center.X - System.Math.Abs(Radius), Center.Y - System.Math.Abs(Radius), 2 * System.Math.Abs(Radius), 2 * System.Math.Abs(Radius));
    }

    /// <summary>Items added as one.</summary>
    public class Group : SceneItem
    {
      public IList<SceneItem> Members { get; } = new List<SceneItem>();

      public override Rect Bounds
      {
        get
        {
          Rect r = Rect.Empty;
          foreach (SceneItem member in Members)
          {
            r.Union(member.Bounds);
          }
          return r;
        }
      }
    }

    public class Text : SceneItem
    {
      public Text(string value, double height, Point position, double angle, TextAlign align, FontPattern font)
      {
        Value = value ?? string.Empty;
        Height = height;
        Position = position;
        Angle = angle;
        Align = align;
        Font = font;
      }

      public string Value { get; }
      public double Height { get; }
      public Point Position { get; }
      public double Angle { get; }
      public TextAlign Align { get; }
      public FontPattern Font { get; }

      /// <summary>
      /// The box of the text, each character taken 0.6 of the height wide, placed by the alignment
      /// and turned by the angle (degrees) about the position.
      /// </summary>
      public override Rect Bounds
      {
        get
        {
          double h = System.Math.Abs(Height);
          double w = 0.6 * h * Value.Length;
          double x = (Align & TextAlign.Right) != 0 ? -w : (Align & TextAlign.Center) != 0 ? -w / 2 : 0;
          double y = (Align & TextAlign.Top) != 0 ? -h : (Align & TextAlign.Middle) != 0 ? -h / 2 : 0;
          var box = new Rect(x, y, w, h);
          var turn = new Matrix();
          turn.Rotate(Angle);
          turn.Translate(Position.X, Position.Y);
          box.Transform(turn);
          return box;
        }
      }
    }

    public class Mark : SceneItem
    {
      public Mark(Point position, MarkShape shape, double size, Color color)
      {
        Position = position;
        Shape = shape;
        Size = size;
        Color = color;
      }

      public Point Position { get; }
      public MarkShape Shape { get; }
      public double Size { get; }
      public Color Color { get; }
      public override Rect Bounds => new Rect(Position.X - System.Math.Abs(Size) / 2, Position.Y - System.Math.Abs(Size) / 2, System.Math.Abs(Size), System.Math.Abs(Size));
    }

    /// <summary>A sub-scene inserted scaled, turned by the angle (degrees) and moved.</summary>
    public class BlockInsert : SceneItem
    {
      public BlockInsert(Scene2D block, double scale, double angle, Point position, string name)
      {
        Block = block;
        Scale = scale;
        Angle = angle;
        Position = position;
        Name = name;
      }

      public Scene2D Block { get; }
      public double Scale { get; }
      public double Angle { get; }
      public Point Position { get; }
      public string Name { get; }
      public bool Atomized { get; set; } = true;

      public override Rect Bounds
      {
        get
        {
          Rect r = Block?.Bounds ?? Rect.Empty;
          if (r.IsEmpty)
          {
            return r;
          }
          var m = new Matrix();
          m.Scale(Scale, Scale);
          m.Rotate(Angle);
          m.Translate(Position.X, Position.Y);
          r.Transform(m);
          return r;
        }
      }
    }

    /// <summary>One linear dimension: the measured points and the dimension line drawn for them.</summary>
    public class DimLinear : SceneItem
    {
      public DimLinear(Point measuredBegin, Point measuredEnd, Point lineBegin, Point lineEnd, double textHeight, DimPattern pattern)
      {
        MeasuredBegin = measuredBegin;
        MeasuredEnd = measuredEnd;
        Begin = lineBegin;
        End = lineEnd;
        TextHeight = textHeight;
        Pattern = pattern ?? DimPattern.Default;
      }

      public Point MeasuredBegin { get; }
      public Point MeasuredEnd { get; }
      public Point Begin { get; }
      public Point End { get; }
      public double TextHeight { get; }
      public DimPattern Pattern { get; }
      public string Prefix { get; set; } = string.Empty;
      public bool PresentValue { get; set; } = true;

      /// <summary>The length along the dimension line.</summary>
      public double Length => (End - Begin).Length;

      public string Text => Prefix + (PresentValue ? Pattern.Format(Length) : string.Empty);

      /// <summary>The measured points, the extension lines and the dimension line.</summary>
      public override Rect Bounds
      {
        get
        {
          var r = new Rect(Begin, End);
          r.Union(MeasuredBegin);
          r.Union(MeasuredEnd);
          return r;
        }
      }
    }

    /// <summary>A chain of dimensions added together.</summary>
    public class DimCollection : SceneItem
    {
      public DimCollection(DimCollectionType type, DimPattern pattern)
      {
        Type = type;
        Pattern = pattern;
      }

      public DimCollectionType Type { get; }
      public DimPattern Pattern { get; }
      public IList<DimLinear> Dimensions { get; } = new List<DimLinear>();

      public override Rect Bounds
      {
        get
        {
          Rect r = Rect.Empty;
          foreach (DimLinear d in Dimensions)
          {
            r.Union(d.Bounds);
          }
          return r;
        }
      }
    }

    /// <summary>Where a text stands relative to its position; combine a horizontal and a vertical flag.</summary>
    [System.Flags]
    public enum TextAlign
    {
      None = 0,
      Left = 1,
      Center = 2,
      Right = 4,
      Top = 8,
      Middle = 16,
      Bottom = 32,
      BaseLine = 64,
      /// <summary>Set aside from the point, across the text.</summary>
      AltKern = 128,
      /// <summary>Set aside from the point, upwards.</summary>
      AltUp = 256,
      LEFT = Left,
      left = Left,
      txtLeft = Left,
      Since = Left,
      Start = Left,
      right = Right,
      txtRight = Right,
      Until = Right,
      top = Top,
      bottom = Bottom,
      Mid = Center | Middle,
      CntrMid = Mid,
      VCenter = Middle,
      NoneCenter = Center,
      Default = Left | Bottom,
      BottomLeft = Left | Bottom,
      LeftBottom = BottomLeft,
      LEFT_BOTTOM = BottomLeft,
      bottomLeft = BottomLeft,
      DownLeft = BottomLeft,
      DwnLeft = BottomLeft,
      LeftDown = BottomLeft,
      BottomCenter = Center | Bottom,
      CenterBottom = BottomCenter,
      BOTTOM_CENTER = BottomCenter,
      Center_Bottom = BottomCenter,
      BC = BottomCenter,
      AlignDownCenter = BottomCenter,
      MiddleBottom = BottomCenter,
      BottomRight = Right | Bottom,
      RightBottom = BottomRight,
      LeftCenter = Left | Middle,
      LEFT_CENTER = LeftCenter,
      CenterLeft = LeftCenter,
      MiddleLeft = LeftCenter,
      LeftMid = LeftCenter,
      LeftMiddle = LeftCenter,
      ML = LeftCenter,
      vCenterLeft = LeftCenter,
      MiddleCenter = Center | Middle,
      CenterMiddle = MiddleCenter,
      CenterCenter = MiddleCenter,
      CenterMid = MiddleCenter,
      MIDDLE_CENTER = MiddleCenter,
      vCenterCenter = MiddleCenter,
      CenterRight = Right | Middle,
      RightCenter = CenterRight,
      MiddleRight = CenterRight,
      RightMiddle = CenterRight,
      MIDDLE_RIGHT = CenterRight,
      TopLeft = Left | Top,
      LeftTop = TopLeft,
      LeftUp = TopLeft,
      TopCenter = Center | Top,
      CenterTop = TopCenter,
      UpperCenter = TopCenter,
      TopRight = Right | Top,
      RightTop = TopRight,
      BaselineLeft = Left | BaseLine,
      BaseLeft = BaselineLeft,
      CenterBaseLine = Center | BaseLine,
      CenterBaselineLine = CenterBaseLine,
      TopBaseLine = CenterBaseLine,
      RightBaseline = Right | BaseLine,
    }

    public enum FontStyle
    {
      Normal,
      Regular = Normal,
      Default = Normal,
      None = Normal,
      plain = Normal,
      Bold,
      Italic,
    }

    public enum MarkShape
    {
      Point,
      Pixel,
      Cross,
      XCross,
      x,
      mkShapeX,
      Diagonal,
      Slash,
      Circle,
      CIRCLE,
      Bullet,
      Disk,
      Ellipse,
      FillCircleX,
      CrossInCircle,
      Square,
      Rectangle45,
      Triangle,
      SolidTriangle,
      TriangleScHatched,
      Star,
      Speace,
    }

    public enum CommonShape
    {
      None,
      Start,
      Arrow,
      Arrow2,
      ArrowHead,
      Arrowhead,
      ArrowOpen,
      DoubleArrow,
      LineArrow15,
      ShortArrowEnd,
      TriangledArrow,
      TriangleWithLine,
      Square,
      Dot1,
    }

    public enum DimAlign
    {
      Default,
      None,
      Over,
      Above,
      UPPER,
      Midle,
      Bottom,
      BottomRight,
      Left,
      Side,
      Horizontal,
      Vertical,
      LineAligned,
      Radial,
    }

    /// <summary>The leader of a dimension's text: a circle out at the text, linked to the dimension's end.</summary>
    public enum DimTypeLeader
    {
      OutCircleAndLinkToEnd,
    }

    public enum DimCollectionType
    {
      Line,
      Aligned,
      Horizontal,
      NoJoin,
      Separated,
      Together,
      JoinedLast,
      Total,
      HalfWidth,
    }

    public enum DimLinearShape
    {
      Tick,
      Cross,
      Point,
      Sq,
      FLAT,
      Center,
      Horizontal,
      SlashScaled,
    }

    public enum TypeCoordinate
    {
      Cartesian,
      Hide,
      BottomLeft,
      Object,
      NonMirrorOnlyScaling,
    }

    public class BlockInsertStack
    {
      public enum Orientation
      {
        NoOrientation,
        Top,
        TopToDown,
        Vertical,
        Horizontal,
        WCS,
        // The name under which 105's protocol stacks its blocks one under another.
        VERTICali = Vertical,
      }
    }

    public static class Scene2DFactory
    {
      public static Scene2D Scene2D() => new Scene2D();
    }
  }
}
