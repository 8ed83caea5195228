// The 2D drawing scene. The renderer that paints a scene on screen is not rebuilt: a scene keeps
// what the parts give it (items, pens, brushes, fonts, blocks) and computes the bounds of the
// geometry it holds, so the parts' drawing code runs; nothing is drawn to a screen here.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Color = System.Windows.Media.Color;
using Colors = System.Windows.Media.Colors;

namespace CI.SceneDrw2D
{
  /// <summary>
  /// A 2D drawing: lines, texts, marks, dimensions and inserted sub-scenes.
  /// </summary>
  public class Scene2D
  {
    private readonly List<ISceneItem> items = new List<ISceneItem>();

    /// <summary>The items in the order they were added.</summary>
    public IList<ISceneItem> Items => items;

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

    public void ClearItems() => items.Clear();

    private T Put<T>(T item, object tag) where T : SceneItem
    {
      item.Tag = tag;
      items.Add(item);
      return item;
    }

    public ISceneItem Add(Point begin, Point end, Pen pen, object tag) => AddLine(begin, end, pen, tag);

    public ISceneItem AddLine(Point begin, Point end, Pen pen, object tag = null) => Put(new Line(begin, end, pen), tag);

    public ISceneItem Add(string text, double height, Point position, double angle, TextAlign align, FontPattern font, object tag)
      => AddText(text, height, position, angle, align, font, tag);

    public ISceneItem AddText(string text, double height, Point position, double angle, TextAlign align, FontPattern font, object tag = null)
      => Put(new Text(text, height, position, angle, align, font), tag);

    /// <summary>Inserts a sub-scene scaled, turned by angle (degrees) and moved to position.</summary>
    public ISceneItem Add(Scene2D block, double scale, double angle, Point position, string name, object tag, string info)
      => AddBlockInsert(block, scale, angle, position, name, tag, info);

    public ISceneItem AddBlockInsert(Scene2D block, double scale = 1, double angle = 0, Point position = default(Point), string name = "", object tag = null, string info = "")
    {
      var insert = Put(new BlockInsert(block, scale, angle, position, name), tag);
      insert.Info = info;
      return insert;
    }

    public ISceneItem AddMark(Point position, MarkShape shape, double size, Color color, object tag = null)
      => Put(new Mark(position, shape, size, color), tag);

    public ISceneItem AddLineMarked(Point begin, Point end, CommonShape? beginShape, CommonShape? endShape, double shapeSize, Pen pen, object tag = null)
      => Put(new Line(begin, end, pen) { BeginShape = beginShape ?? CommonShape.None, EndShape = endShape ?? CommonShape.None, ShapeSize = shapeSize }, tag);

    /// <summary>
    /// A chain of horizontal dimensions between neighbouring points, drawn offset above (plus) or
    /// below (minus) the lowest or highest point.
    /// </summary>
    public ISceneItem AddDimHorizontal(IList<Point> points, double offset, double textHeight, DimCollectionType type, DimPattern pattern, bool reversed = false)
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
        dims.Dimensions.Add(new DimLinear(new Point(sorted[i - 1].X, y), new Point(sorted[i].X, y), textHeight, pattern));
      }
      if (type == DimCollectionType.JoinedLast && sorted.Count > 2)
      {
        dims.Dimensions.Add(new DimLinear(new Point(sorted[0].X, y + offset), new Point(sorted[sorted.Count - 1].X, y + offset), textHeight, pattern));
      }
      return Put(dims, null);
    }

    /// <summary>
    /// Stationing: each point is dimensioned by its distance from origin along the direction given
    /// by angle (degrees), at the given offset.
    /// </summary>
    public ISceneItem AddDimStationing(Point origin, double angle, IList<Point> points, double offset, double textHeight, DimAlign align, DimPattern pattern)
    {
      var dims = new DimCollection(DimCollectionType.Line, pattern);
      var dir = new Vector(System.Math.Cos(angle * System.Math.PI / 180), System.Math.Sin(angle * System.Math.PI / 180));
      var normal = new Vector(-dir.Y, dir.X) * offset;
      foreach (Point p in points)
      {
        double station = Vector.Multiply(p - origin, dir);
        dims.Dimensions.Add(new DimLinear(origin + normal, origin + dir * station + normal, textHeight, pattern));
      }
      return Put(dims, null);
    }

    /// <summary>A drawing pen: colour, width (negative is a fixed width on paper) and dash pattern.</summary>
    public class Pen
    {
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

      public static Pen Default => new Pen(Colors.Black, 0);

      public Color Color { get; set; }
      public double Width { get; set; }
      public double Thickness { get => Width; set => Width = value; }
      public double[] Pattern { get; set; }
      public Brush Brush => new Brush(Color);

      public static double[] PatternDash(double length) => new[] { length, length / 2 };
      public static double[] PatternDot(double length) => new[] { length / 4, length / 2 };

      /// <summary>The same pen dotted with the given step.</summary>
      public Pen Dot(double length) => new Pen(Color, Width, PatternDot(length));

      public Pen Dash(double length) => new Pen(Color, Width, PatternDash(length));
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

      public static Brush Default => new Brush(Colors.Black);

      public Color Color { get; set; }
    }

    /// <summary>A text font: family, colour, style and an optional background.</summary>
    public class FontPattern
    {
      public FontPattern(string fontFamily, Color color, FontStyle style = FontStyle.Normal, Color? background = null)
      {
        FontFamily = fontFamily;
        Color = color;
        Style = style;
        Background = background;
      }

      public static FontPattern Default => new FontPattern(string.Empty, Colors.Black);

      public string FontFamily { get; set; }
      public Color Color { get; set; }
      public FontStyle Style { get; set; }
      public Color? Background { get; set; }
    }

    /// <summary>How dimensions look: pen, font, end symbol, digits and units.</summary>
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

      /// <summary>The text a dimension of the given length shows.</summary>
      public string Format(double length) => (length * UnitScale).ToString("F" + NumDigit) + UnitSuffix;
    }

    /// <summary>Base of the scene's items.</summary>
    public abstract class SceneItem : ISceneItem
    {
      public object Tag { get; set; }
      public string Info { get; set; }
      public bool Selectable { get; set; }
      public abstract Rect Bounds { get; }
    }

    public class Line : SceneItem
    {
      public Line(Point begin, Point end, Pen pen)
      {
        Begin = begin;
        End = end;
        Pen = pen;
      }

      public Point Begin { get; }
      public Point End { get; }
      public Pen Pen { get; }
      public CommonShape BeginShape { get; set; }
      public CommonShape EndShape { get; set; }
      public double ShapeSize { get; set; }
      public override Rect Bounds => new Rect(Begin, End);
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
      /// The box of the text, its width taken as 0.6 of the height a character, placed by the
      /// alignment and turned by the angle about the position.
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
          var turn = new System.Windows.Media.Matrix();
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

    /// <summary>A sub-scene inserted scaled, turned and moved.</summary>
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
          var m = new System.Windows.Media.Matrix();
          m.Scale(Scale, Scale);
          m.Rotate(Angle);
          m.Translate(Position.X, Position.Y);
          r.Transform(m);
          return r;
        }
      }
    }

    /// <summary>One linear dimension between two points.</summary>
    public class DimLinear : SceneItem
    {
      public DimLinear(Point begin, Point end, double textHeight, DimPattern pattern)
      {
        Begin = begin;
        End = end;
        TextHeight = textHeight;
        Pattern = pattern ?? DimPattern.Default;
      }

      public Point Begin { get; }
      public Point End { get; }
      public double TextHeight { get; }
      public DimPattern Pattern { get; }
      public string Prefix { get; set; } = string.Empty;
      public bool PresentValue { get; set; } = true;
      public double Length => (End - Begin).Length;
      public string Text => Prefix + (PresentValue ? Pattern.Format(Length) : string.Empty);
      public override Rect Bounds => new Rect(Begin, End);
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
      Default = Left | Bottom,
      BottomLeft = Left | Bottom,
      LeftBottom = BottomLeft,
      LEFT_BOTTOM = BottomLeft,
      BottomCenter = Center | Bottom,
      CenterBottom = BottomCenter,
      BottomRight = Right | Bottom,
      LeftCenter = Left | Middle,
      LEFT_CENTER = LeftCenter,
      CenterLeft = LeftCenter,
      MiddleLeft = LeftCenter,
      MiddleCenter = Center | Middle,
      CenterRight = Right | Middle,
      RightCenter = CenterRight,
      MiddleRight = CenterRight,
      TopLeft = Left | Top,
      TopCenter = Center | Top,
      TopRight = Right | Top,
      CenterBaseLine = Center | BaseLine,
    }

    public enum FontStyle
    {
      Normal,
      Regular = Normal,
      Bold,
      Italic,
    }

    public enum MarkShape
    {
      Point,
      Cross,
      Circle,
      Square,
      Triangle,
      Slash,
    }

    public enum CommonShape
    {
      None,
      Arrow,
      Arrow2,
      ArrowHead,
    }

    public enum DimAlign
    {
      Default,
      Over,
      Horizontal,
      Left,
    }

    public enum DimCollectionType
    {
      Line,
      Aligned,
      NoJoin,
      JoinedLast,
      Total,
      Horizontal,
    }

    public enum DimLinearShape
    {
      Tick,
      Cross,
      Point,
    }

    public class BlockInsertStack
    {
      public enum Orientation
      {
        NoOrientation,
        Vertical,
        Horizontal,
      }
    }
  }
}
