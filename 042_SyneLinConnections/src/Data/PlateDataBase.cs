using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of an operation that makes a plate: its thickness, material and the plate editor's changes to its shape.
  /// </summary>
  [DataContract]
  public class PlateDataBase : ConnectionPartDataBase
  {
    [DataMember]
    public double Thickness { get; set; }

    [DataMember]
    public string PlateMaterialName { get; set; }

    [DataMember]
    public List<PlateEditor.PlateEditorData> ShapeData { get; set; }

    [DataMember]
    public List<PlateEditor.PlateEditorData> PlateEditor { get; set; }
  }
}
