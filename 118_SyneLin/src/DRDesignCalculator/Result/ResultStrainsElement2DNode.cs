/*
 * Stores eight float strain components per 2D element node: three for the top face, three for the
 * bottom face and two more for the top face, all addressed by index 0 to 7. SetValues fills all of
 * them from an array scaled by a common factor, SetValue and GetValue work on one index, and
 * SetZero clears them all.
 */
#region using

using CSS = System.Threading.Thread;

using SyneLin.DRDesign;

using SyneLin;

#endregion

namespace SyneLin.DRDesignCalculator.Result
{
  #region interface

  #endregion

  #region type

  #region class declaration

  public class ResultStrainsElement2DNode : ResultElement2DNode
  {
    #region data
    /// <summary>
    /// Index layout: 0 to 2 are the top x, y and xy components, 3 to 5 the same three for the
    /// bottom, 6 and 7 ceps_1_top and ceps_2_top.
    /// </summary>
    private float ceps_x_top;
    private float ceps_y_top;
    private float cgamma_xy_top;
    
    private float ceps_x_bot;
    private float ceps_y_bot;
    private float cgamma_xy_bot;
    
    private float ceps_1_top;
    private float ceps_2_top;
    #endregion
    
    #region constructor
    public ResultStrainsElement2DNode(int nodeId, bool isNode) : base(nodeId, isNode)
    {
      #region code 
      #endregion
    }
    #endregion

    #region implements ResultElement2DNode

    /// <summary>
    /// Each of the first eight entries is multiplied by coeff, so with coeff 1000 an entry of 0.002
    /// is stored as 2; the default of 1 stores the values unchanged, and fewer than eight entries
    /// throws IndexOutOfRangeException.
    /// </summary>
    public override void SetValues(float[] values, float coeff = 1.0f)
    {
      #region code
      IdeaUtilities.AssertM(this, values);
      ceps_x_top      = values[0] * coeff;
      ceps_y_top      = values[1] * coeff;
      cgamma_xy_top   = values[2] * coeff;
      ceps_x_bot      = values[3] * coeff;
      ceps_y_bot      = values[4] * coeff;
      cgamma_xy_bot   = values[5] * coeff;
      ceps_1_top      = values[6] * coeff;
      ceps_2_top      = values[7] * coeff;
      #endregion
    }

    /// <summary>
    /// Stores value as given, without any scaling factor; an index outside 0 to 7 is ignored.
    /// </summary>
    public override void SetValue(int inx, float value)
    {
      #region code
      IdeaUtilities.AssertM(this, inx);
      switch (inx)
      {
        case 0:
          ceps_x_top = value;
          break;
        case 1:
          ceps_y_top = value;
          break;
        case 2:
          cgamma_xy_top = value;
          break;
        case 3:
          ceps_x_bot = value;
          break;
        case 4:
          ceps_y_bot = value;
          break;
        case 5:
          cgamma_xy_bot = value;
          break;
        case 6:
          ceps_1_top = value;
          break;
        case 7:
          ceps_2_top = value;
          break;
      }
      #endregion
    }

    /// <summary>
    /// Unlike SetValue, no AssertM check runs here; an index outside 0 to 7 returns NaN.
    /// </summary>
    public override float GetValue(int inx)
    {
      #region code
      switch (inx)
      {
        case 0:
          return ceps_x_top;
        case 1:
          return ceps_y_top;
        case 2:
          return cgamma_xy_top;
        case 3:
          return ceps_x_bot;
        case 4:
          return ceps_y_bot;
        case 5:
          return cgamma_xy_bot;
        case 6:
          return ceps_1_top;
        case 7:
          return ceps_2_top;
        default:
          return float.NaN;
      }
      #endregion
    }

    public override void SetZero()
    {
      #region code
      ceps_x_top = ceps_y_top = cgamma_xy_top = 0.0f;
      ceps_x_bot = ceps_y_bot = cgamma_xy_bot = 0.0f;
      ceps_1_top = ceps_2_top = 0.0f; 
      #endregion
    }

    /// <summary>
    /// Must equal the eight indexed components listed in GetValue and SetValue.
    /// </summary>
    protected override int ValuesCount()
    {
      #region code
      return 8;
      #endregion
    }
    #endregion
  }
  #endregion
  #endregion
}
