/*
 * Serializable plate editor content: operations, bolts and bolt grids, each in a dictionary keyed
 * by int. No dictionary is created here, so each one stays null until it is assigned.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using ConModeler.PlateEditor.Service.Tools;

namespace ConModeler.PlateEditor.DataContract
{
  [DataContract]
  public class PlateEditorDataContract
  {
    [DataMember]
    public Dictionary<int, PlateOperationData> Operations
    {
      get;
      set;
    }

    [DataMember]
    public Dictionary<int, BoltAnchoringData> Bolts
    {
      get;
      set;
    }

    [DataMember]
    public Dictionary<int, BoltGridData> BoltGrids
    {
      get;
      set;
    }
  }
}
