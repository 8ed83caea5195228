/*
 * Holds a single float result component, crho, for one node, reachable only through index 0 of the
 * ResultNode accessors.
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
  public class ResultDensityNode : ResultNode
  {
    #region data
    private float crho;
    #endregion
    
    #region constructor
    public ResultDensityNode(int nodeId, int index, bool isNode) : base(nodeId, index, isNode)
    {
      #region code 
      #endregion
    }
    #endregion

    #region implements ResultNode

    /// <summary>
    /// Only values[0] is read; an empty array throws IndexOutOfRangeException.
    /// </summary>
    public override void SetValues(float[] values)
    {
      #region code
      IdeaUtilities.AssertM(this, values);
      crho      = values[0];
      #endregion
    }

    /// <summary>
    /// Every index other than 0 returns NaN.
    /// </summary>
    public override float GetValue(int inx)
    {
      #region code
      IdeaUtilities.AssertM(this, inx);
      switch (inx)
      {
        case 0:
          return crho;
        default:
          return float.NaN;
      }
      #endregion
    }

    /// <summary>
    /// Every index other than 0 is ignored without error.
    /// </summary>
    public override void SetValue(int inx, float value)
    {
      #region code
      IdeaUtilities.AssertM(this, inx);
      switch (inx)
      {
        case 0:
          crho = value;
          break;
      }
      #endregion
    }

    protected override int ValuesCount()
    {
      #region code
      return 1;
      #endregion
    }

    #endregion
  }
  #endregion
  #endregion
}
