using System.Runtime.Serialization;
using System.Windows.Media;

namespace FrameModeler.DataProviderService {
  /// <summary>
  /// The text that one kind of label is written with in the frame pictures: its colour and its
  /// height (a negative height is a part of the picture's size).
  /// </summary>
  [DataContract]
  public class TextPictSetup {
    public TextPictSetup(Color color, double height) {
      Color = color;
      Height = height;
    }

    [DataMember]
    public Color Color { get; set; }

    [DataMember]
    public double Height { get; set; }
  }
}
