/*
 * Stores eight float stress components per 2D element node: three for the top face, three for the
 * bottom face and two more for the top face, addressed by index 0 to 7. SetValues fills all of
 * them from an array multiplied by a single factor, SetValue and GetValue read or write one index,
 * and SetZero resets every component.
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

  public class ResultStressesElement2DNode : ResultElement2DNode
  {
    #region data
    /// <summary>
    /// Index layout: 0 to 2 are the top x, y and xy components, 3 to 5 the same three for the
    /// bottom, 6 and 7 csigma_1_top and csigma_2_top.
    /// </summary>
    private float csigma_x_top;
    private float csigma_y_top;
    private float ctau_xy_top;
    
    private float csigma_x_bot;
    private float csigma_y_bot;
    private float ctau_xy_bot;
    
    private float csigma_1_top;
    private float csigma_2_top;
    #endregion
    
    #region constructor
    public ResultStressesElement2DNode(int nodeId, bool isNode) : base(nodeId, isNode)
    {
      #region code 
      #endregion
    }
    #endregion

    #region implements ResultElement2DNode

    /// <summary>
    /// Each of the first eight entries is multiplied by coeff, so an entry of 2.5 with coeff 0.001
    /// is stored as 0.0025; the default of 1 keeps values as they are, and an array shorter than
    /// eight throws IndexOutOfRangeException.
    /// </summary>
    public override void SetValues(float[] values, float coeff = 1.0f)
    {
      #region code
      IdeaUtilities.AssertM(this, values);
      csigma_x_top    = values[0] * coeff;
      csigma_y_top    = values[1] * coeff;
      ctau_xy_top     = values[2] * coeff;
      csigma_x_bot    = values[3] * coeff;
      csigma_y_bot    = values[4] * coeff;
      ctau_xy_bot     = values[5] * coeff;
      csigma_1_top    = values[6] * coeff;
      csigma_2_top    = values[7] * coeff;
      #endregion
    }

    /// <summary>
    /// The value is stored unscaled, since no coeff applies here; an index outside 0 to 7 matches
    /// no case and is ignored.
    /// </summary>
    public override void SetValue(int inx, float value)
    {
      #region code
      IdeaUtilities.AssertM(this, inx);
      switch (inx)
      {
        case 0:
          csigma_x_top = value;
          break;
        case 1:
          csigma_y_top = value;
          break;
        case 2:
          ctau_xy_top = value;
          break;
        case 3:
          csigma_x_bot = value;
          break;
        case 4:
          csigma_y_bot = value;
          break;
        case 5:
          ctau_xy_bot = value;
          break;
        case 6:
          csigma_1_top = value;
          break;
        case 7:
          csigma_2_top = value;
          break;
      }
      #endregion
    }

    /// <summary>
    /// No AssertM call is made here, unlike in SetValue; an index outside 0 to 7 yields NaN.
    /// </summary>
    public override float GetValue(int inx)
    {
      #region code
      switch (inx)
      {
        case 0:
          return csigma_x_top;
        case 1:
          return csigma_y_top;
        case 2:
          return ctau_xy_top;
        case 3:
          return csigma_x_bot;
        case 4:
          return csigma_y_bot;
        case 5:
          return ctau_xy_bot;
        case 6:
          return csigma_1_top;
        case 7:
          return csigma_2_top;
        default:
          return float.NaN;
      }
      #endregion
    }

    public override void SetZero()
    {
      #region code
      csigma_x_top = csigma_y_top = ctau_xy_top = 0.0f;
      csigma_x_bot = csigma_y_bot = ctau_xy_bot = 0.0f;
      csigma_1_top = csigma_2_top = 0.0f; 
      #endregion
    }

    /// <summary>
    /// Has to match the eight indexed components handled by GetValue and SetValue.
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
