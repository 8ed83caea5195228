/*
 * Serializable editor setup holding four values: ActualOp, ActualBolt and ActualBoltGrid as int
 * ids, and ActualTask as a TaskId.
 */
using System.Runtime.Serialization;

namespace ConModeler.PlateEditor.DataContract
{
  [DataContract]
  public class PlateEditorSetup
  {
    [DataMember]
    public int ActualOp
    {
      get;
      set;
    }
    [DataMember]
    public int ActualBolt
    {
      get;
      set;
    }
    [DataMember]
    public TaskId ActualTask
    {
      get;
      set;
    }

    [DataMember]
    public int ActualBoltGrid { get; set; }
  }
}
