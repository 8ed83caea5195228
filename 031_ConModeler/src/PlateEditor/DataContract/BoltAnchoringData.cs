/*
 * Serializable bolt position on a plate, holding an id, X and Y coordinates, a grid id, a
 * read-only flag, a slotted-hole angle and a size factor.
 */
using SyneLin.Common;
using System.Runtime.Serialization;
using SyneLin.WsLibCssService;
using SyneLin.WsLib;

namespace ConModeler.PlateEditor.DataContract
{
  [DataContract]
  public class BoltAnchoringData
  {
    #region Constructors

    public BoltAnchoringData()
    {
    }

    #endregion

    #region Properties
    [DataMember]
    public int Id
    {
      get; set;
    }
    [DataMember]
    public double X
    {
      get;
      set;
    }
    [DataMember]
    public double Y
    {
      get;
      set;
    }
    [DataMember]
    public bool ReadOnly
    {
      get; set;
    }
    [DataMember]
    public int GridId
    {
      get; set;
    }

    [DataMember]
    public double SlottedHoleAngle { get; set; }

    [DataMember]
    public double SizeFactor { get; set; }

    #endregion

    #region Static members

    /// <summary>
    /// Copies all seven properties onto an existing target; both arguments must be non-null. Every
    /// property is a value type, so the target shares no state with the source afterwards.
    /// </summary>
    public static
    void
    Copy(
  BoltAnchoringData @from,
  BoltAnchoringData to
)
    {
      to.Id = @from.Id;
      to.ReadOnly = @from.ReadOnly;
      to.X = @from.X;
      to.Y = @from.Y;
      to.GridId = from.GridId;
      to.SlottedHoleAngle = from.SlottedHoleAngle;
      to.SizeFactor = from.SizeFactor;
    }

    #endregion

  }
}
