/*
 * Holds the settings and working values for one graph drawn in a 2D plot. The public properties
 * carry options a caller can set, such as colours, a limit, a name, a multiplier, the zero-level
 * mode, how extremes are handled, an off switch and a unit converter. The internal members hold
 * vertical-axis values such as extremes, scale, spacing and the zero position, which other code in
 * the same assembly reads and writes. The class does no computing of its own beyond the two
 * sign-adjusting getters at the end.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Data;

namespace GALVENO.Graph2D
{
  public class SettingsSingleGraph2D {
 
    #region -   Private variables   -
 
    internal Rect PlotBounds; //2D plot region in SceneDrw2D
    
    private Color colorSalmon;
    private Color colorBlue;
    private bool exLimit;
    private double limitValue;
    private string name;
    private string nameForConverter;
    private double multiple;
    private ZeroLevel zeroLevelX;
    private double zeroLevelXValue;
    private FunctionExtreme functExtreme;
    private bool off;
    private IValueConverter unit;
    private double extremeMinY;
    private double extremeMaxY;
    private double scaleY;
    private double maxY;
    private double minY;
    private double absUpY;
    private double absDownY;
    private bool nulaEx;
    private double bottomSpaceY;
    private double topSpaceY;
    private double zeroY;
    


    #endregion - Private variables -
    //=================================================================================

    #region B  Constructor

    public SettingsSingleGraph2D() {
      // Multiple starts at 1.0, which is positive, so GetAbsoluteUp and GetAbsoluteDown return
      // AbsUpY and AbsDownY unchanged until a caller sets a value of zero or below.
      Multiple = 1.0;
      ZeroLevelX = ZeroLevel.Absolute;
      ZeroLevelXValue = 0.0;
      Off = false;
      // The other defaults are an absolute zero level at 0.0, the graph switched on, no limit, a
      // limit value of 1.0 and salmon and blue colours; Name, NameForConverter and Unit stay null
      // until a caller assigns them.
      FunctExtreme = FunctionExtreme.Together;
      ExLimit = false;
      LimitValue = 1.0;
      ColorSalmon = Colors.Salmon;
      ColorBlue = Colors.Blue;
    }

    #endregion B Constructor


    #region === Public properties ============================================

    public Color ColorSalmon {
      get { return colorSalmon; }
      set { colorSalmon = value; }
    }

    public Color ColorBlue {
      get { return colorBlue; }
      set { colorBlue = value; }
    }

    public bool ExLimit {
      get { return exLimit; }
      set { exLimit = value; }
    }

    public double LimitValue {
      get { return limitValue; }
      set { limitValue = value; }
    }

    public string Name {
      get { return name; }
      set { name = value; }
    }

    public string NameForConverter {
      get { return nameForConverter; }
      set { nameForConverter = value; }
    }

    public double Multiple {
      get { return multiple; }
      set { multiple = value; }
    }

    public ZeroLevel ZeroLevelX {
      get { return zeroLevelX; }
      set { zeroLevelX = value; }
    }

    public double ZeroLevelXValue {
      get { return zeroLevelXValue; }
      set { zeroLevelXValue = value; }
    }

    public FunctionExtreme FunctExtreme {
      get { return functExtreme; }
      set { functExtreme = value; }
    }

    public bool Off {
      get { return off; }
      set { off = value; }
    }

    public IValueConverter Unit {
      get { return unit; }
      set { unit = value; }
    }


    /// <summary>
    /// From here on, the members are internal, so only code in this assembly can set them, and none
    /// of them is given a value in the constructor.
    /// </summary>
    internal double ExtremeMinY {
      get { return extremeMinY; }
      set { extremeMinY = value; }
    }

    internal double ExtremeMaxY {
      get { return extremeMaxY; }
      set { extremeMaxY = value; }
    }

    internal double ScaleY {
      get { return scaleY; }
      set { scaleY = value; }
    }

    internal double MaxY {
      get { return maxY; }
      set { maxY = value; }
    }

    internal double MinY {
      get { return minY; }
      set { minY = value; }
    }

    internal double AbsUpY {
      get { return absUpY; }
      set { absUpY = value; }
    }

    internal double AbsDownY {
      get { return absDownY; }
      set { absDownY = value; }
    }

    internal bool NulaEx {
      get { return nulaEx; }
      set { nulaEx = value; }
    }



    internal double BottomSpaceY {
      get { return bottomSpaceY; }
      set { bottomSpaceY = value; }
    }

    internal double TopSpaceY {
      get { return topSpaceY; }
      set { topSpaceY = value; }
    }

    internal double ZeroY {
      get { return zeroY; }
      set { zeroY = value; }
    }

    /// <summary>
    /// The zero level of the value axis under the name SingleDataGraph2D10000 reads it by: the
    /// callers set it as ZeroLevelX.
    /// </summary>
    internal ZeroLevel ZeroType {
      get { return ZeroLevelX; }
    }

    /// <summary>
    /// The value that goes with ZeroType (ZeroLevelXValue): the lowest mark with ZeroLevel.None,
    /// a fraction of the plotted height with ZeroLevel.Relative.
    /// </summary>
    internal double MinMarkY {
      get { return ZeroLevelXValue; }
    }

    /// <summary>
    /// These auto-properties have no backing fields of their own and start at 0.0 or false until
    /// code in the assembly sets them.
    /// </summary>
    internal double NextMarkY { get; set; }

    internal double NazyPix { get; set; }

    internal double ZhoraPix { get; set; }

    internal double ToNomarkFormatY { get; set; }

    internal double SpaceAxeStepY { get; set; }

    internal double BottomMarkY { get; set; }

    internal bool SetInfinity { get; set; }


    /// <summary>
    /// Returns AbsUpY as it is when Multiple is positive and negated otherwise. For example, AbsUpY
    /// = 5 gives 5 with Multiple = 2, and -5 with Multiple = -2. Because the test is strictly
    /// greater than zero, Multiple = 0.0 also gives -5.
    /// </summary>
    internal double GetAbsoluteUp() {
      if (Multiple > 0.0) {
        return AbsUpY;
      }
      return -AbsUpY;
    }

    /// <summary>
    /// Applies the same sign rule to AbsDownY as GetAbsoluteUp applies to AbsUpY. For example,
    /// AbsDownY = -3 with Multiple = -1 returns 3, and with Multiple = 0.5 returns -3.
    /// </summary>
    internal double GetAbsoluteDown() {
      if (Multiple > 0.0) {
        return AbsDownY;
      }
      return -AbsDownY;
    }
    #endregion - Public properties -
  }
}
