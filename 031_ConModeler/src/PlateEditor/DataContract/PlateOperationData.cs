/*
 * Serializable plate operation that extends WsLibData with an id, a NextId value and an IsActive
 * flag, which the constructor sets to true.
 */
using System.Runtime.Serialization;
using SyneLin.Common;
using SyneLin.WsLib;

namespace ConModeler.PlateEditor.DataContract
{
  [DataContract]
  public class PlateOperationData : WsLibData
  {
    #region Constructors

    public PlateOperationData()
    {
      IsActive = true;
    }

    #endregion

    #region Properties

    [DataMember]
    public int Id
    {
      get; set;
    }

    [DataMember]
    public int NextId
    {
      get; set;
    }

    [DataMember]
    public bool IsActive
    {
      get; set;
    }
    #endregion

    #region Static members

    public static
    void
    Copy(
  PlateOperationData from,
  PlateOperationData to
)
    {
      // Base members are copied first through WsLibData.Copy, then the three own properties, so
      // the target matches the source in both layers.
      WsLibData.Copy(from, to);

      to.Id = from.Id;
      to.NextId = from.NextId;
      to.IsActive = from.IsActive;
    }

    #endregion
  }
}
