namespace GALVENO.UI.Presentation2D.Mesh.Misc
{
  using System;
  using System.Windows;
  using System.Windows.Media;

  using CI.SceneDrw2D;
  using static CI.SceneDrw2D.Scene2D;
  using static CI.GiCL2D.Path2D;
  using CI.GiCL2D;

  /// <summary>
  /// Строчит знак max/min
  /// </summary>
  public class ExtremeMark : ItemBase
  {
    /// <summary>
    /// The mark position
    /// </summary>
    private Point markPosition;

    /// <summary>
    /// The value
    /// </summary>
    private string value;
    /// <summary>
    /// The mark size
    /// </summary>
    private double markSize;

    /// <summary>
    /// The text height
    /// </summary>
    private double textHeight;

    /// <summary>
    /// The text angle
    /// </summary>
    private double textAngle = 30;

    /// <summary>
    /// The background color
    /// </summary>
    private Color bckgColor = Colors.White;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExtremeMark"/> class.
    /// </summary>
    /// <param name="position">The position.</param>
    /// <param name="value">The value.</param>
    /// <param name="markSize">Size of the mark.</param>
    /// <param name="textHeight">Height of the text.</param>
    /// <param name="textAngle">The text angle.</param>
    public ExtremeMark(Point position, string value, double markSize, double textHeight, double textAngle = 30)
    {
      // This constructor keeps the white background default from the field initialiser.
      this.markPosition = position;
      this.value = value;
      this.markSize = markSize;
      this.textHeight = textHeight;
      this.textAngle = textAngle;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ExtremeMark" /> class.
    /// </summary>
    /// <param name="position">The position.</param>
    /// <param name="value">The value.</param>
    /// <param name="markSize">Size of the mark.</param>
    /// <param name="textHeight">Height of the text.</param>
    /// <param name="textAngle">The text angle.</param>
    /// <param name="bckgColor">The background color.</param>
    public ExtremeMark(Point position, string value, double markSize, double textHeight, double textAngle, Color bckgColor)
    {
      this.markPosition = position;
      this.value = value;
      this.markSize = markSize;
      this.textHeight = textHeight;
      this.textAngle = textAngle;
      this.bckgColor = bckgColor;
    }

    /// <summary> 
    /// It returns the minimum bounding rectangle of the item in the FEM coordinate system.
    /// </summary>
    public override Rect2D Boundary
    {
      get
      {
        // The boundary is a zero-size rectangle at the anchor, since mark and text sizes are only
        // resolved against the output context.
        return new Rect2D(this.markPosition, new Size(0, 0));
      }
    }

    /// <summary>
    /// Отрисовка элемента сцены на внешнем холсте.
    /// </summary>
    /// <param name="context">Отрисовывоемый холст.</param>
    /// <returns>Если отрисовка прошла успешно, вернет <c>true</c>; иначе - <c>false</c>.</returns>
    /// <remarks>Этот метод необходимо переопределить.</remarks>
    public override bool Draw(ISceneDC context)
    {
      ISceneItemDC itdc = context.OpenSceneItemDC(this);
      if (itdc == null)
      {
        return false;
      }

      // The mark colours are fixed to black on white; bckgColor applies only to the text
      // background.
      Color markColor = Colors.Black;

      Color backgroundColor = Colors.White;

      // Mark and text sizes are converted through the context, which is why IsDependToOutput
      // always returns true.
      double markDepend = context.DependLength(this.markSize);
      itdc.DrawMark(this.markPosition, MarkShape.Ellipse, markDepend, markColor, backgroundColor);
      itdc.DrawMark(this.markPosition, MarkShape.Diagonal, markDepend, markColor, backgroundColor);

      double textDepend = context.DependLength(this.textHeight);
      // The text starts one mark size away from the centre along the text angle, so it does not
      // cover the mark; e.g. at 30 degrees with size 1 the offset is (0.87, 0.5).
      Point textRotateOffset = new Point(
                                         Math.Cos(this.textAngle / 180 * Math.PI) * markDepend,
                                         Math.Sin(this.textAngle / 180 * Math.PI) * markDepend);
      FontPattern font = new FontPattern(
                                         FontPattern.Default.FontFamily,
                                         Colors.Black,
                                         FontPattern.Default.Style,
                                         this.bckgColor);
      itdc.DrawText(this.value, textDepend, this.markPosition, this.textAngle, textRotateOffset, TextAlign.DwnLeft, font);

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
      return true;
    }
  }
}
