/*
 * Serializable data contract that holds one external reference: its type, a variable name and a
 * path.
 */
using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
  [DataContract]
  public class ExternalRefData
  {
    [DataMember]
    public ExternalRefType Type { get; set; } 
    [DataMember]
    public string VariableName { get; set; } = default!;
    [DataMember]
    public string Path { get; set; } = default!;
  }
}
