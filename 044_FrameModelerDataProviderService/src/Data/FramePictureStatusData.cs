using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// The state of the frame modeler's pictures and tables that the modeler hands to its data
  /// service with the data it draws. The modeler keeps its settings in the StatusWrapper around it.
  /// </summary>
  [DataContract]
  public class FramePictureStatusData {
  }
}
