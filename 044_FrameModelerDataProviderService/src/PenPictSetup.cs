using System.Runtime.Serialization;
using System.Windows.Media;

namespace FrameModeler.DataProviderService {
  /// <summary>
  /// The pen that one kind of entity is drawn with in the frame pictures: its colour and its width
  /// (a negative width is a part of the picture's size).
  /// </summary>
  [DataContract]
  public class PenPictSetup {
    public PenPictSetup(Color color, double width) {
      Color = color;
      Width = width;
    }

    [DataMember]
    public Color Color { get; set; }

    [DataMember]
    public double Width { get; set; }
  }
}
