/*
 * Holds six float result components for one node and exposes them to the ResultNode base by index
 * 0 to 5 through SetValues, GetValue and SetValue, with ValuesCount reporting six.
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

  /// <summary>
  /// Verze obsahující nulové uzly.
  /// </summary>
  public class ResultDeformationNode : ResultNode
  {
    #region data
    /// <summary>
    /// Index order for all accessors: cu_x 0, cu_y 1, cnabla_x 2, cnabla_y 3, ck_x 4, ck_y 5.
    /// </summary>
    private float cu_x;
    private float cu_y;
    private float cnabla_x;
    private float cnabla_y;
    private float ck_x;
    private float ck_y;
    #endregion
    
    #region constructor
    public ResultDeformationNode(int nodeId, int index, bool isNode) : base(nodeId, index, isNode)
    {
      #region code 
      #endregion
    }
    #endregion

    #region implements ResultNode

    /// <summary>
    /// Reads the first six entries in index order; entries past index 5 are ignored, and an array
    /// with fewer than six throws IndexOutOfRangeException.
    /// </summary>
    public override void SetValues(float[] values)
    {
      #region code
      IdeaUtilities.AssertM(this, values);
      cu_x      = values[0];
      cu_y      = values[1];
      cnabla_x  = values[2];
      cnabla_y  = values[3];
      ck_x      = values[4];
      ck_y      = values[5];
      #endregion
    }

    /// <summary>
    /// Any index outside 0 to 5 returns NaN instead of throwing.
    /// </summary>
    public override float GetValue(int inx)
    {
      #region code
      IdeaUtilities.AssertM(this, inx);
      switch (inx)
      {
        case 0:
          return cu_x;
        case 1:
          return cu_y;
        case 2:
          return cnabla_x;
        case 3:
          return cnabla_y;
        case 4:
          return ck_x;
        case 5:
          return ck_y;
        default:
          return float.NaN;
      }
      #endregion
    }

    /// <summary>
    /// An index outside 0 to 5 matches no case and is ignored without error.
    /// </summary>
    public override void SetValue(int inx, float value)
    {
      #region code
      IdeaUtilities.AssertM(this, inx);
      switch (inx)
      {
        case 0:
          cu_x = value;
          break;
        case 1:
          cu_y = value;
          break;
        case 2:
          cnabla_x = value;
          break;
        case 3:
          cnabla_y = value;
          break;
        case 4:
          ck_x = value;
          break;
        case 5:
          ck_y = value;
          break;
      }
      #endregion
    }

    /// <summary>
    /// Must equal the number of indexed components handled by GetValue and SetValue.
    /// </summary>
    protected override int ValuesCount()
    {
      #region code
      return 6;
      #endregion
    }

    #endregion
  }
  #endregion
  #endregion
}
