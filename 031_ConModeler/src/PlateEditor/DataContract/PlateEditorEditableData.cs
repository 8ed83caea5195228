using System.Runtime.Serialization;
using SyneLin.Connections.Data.PlateEditor;

namespace ConModeler.PlateEditor.DataContract
{
  /// <summary>
  /// What the plate editor edits and hands back: the plate's shape and its bolts or anchors.
  /// </summary>
  [DataContract]
  public class PlateEditorEditableData
  {
    [DataMember]
    public PlateEditorData ShapeData
    {
      get;
      set;
    }

    [DataMember]
    public AnchoringEditorData2 AnchoringData
    {
      get;
      set;
    }
  }
}
