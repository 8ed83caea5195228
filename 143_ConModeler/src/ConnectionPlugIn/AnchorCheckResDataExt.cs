using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// The result of an anchor that a design code's check calculator (loaded by reflection) works
  /// out; the checks add the bearing values to it.
  /// </summary>
  [DataContract]
  public class AnchorCheckResDataExt : BoltCheckResData
  {
  }
}
