using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// The result of a bolt that a design code's check calculator (loaded by reflection) works out;
  /// the checks read its bearing values back from it.
  /// </summary>
  [DataContract]
  public class BoltCheckResDataExt : BoltCheckResData
  {
  }
}
