using System.Collections.Generic;

namespace PrideZa.CADCommon
{
  /// <summary>
  /// The stored form of one joint selection (a ".selection" XML file): the joint's point, the
  /// identificators of its members and of the connected objects, its id and whether recommended
  /// welds are imported.
  /// </summary>
  [System.Serializable]
  public class SelectionDescriptorSerializable
  {
    public double X { get; set; }

    public double Y { get; set; }

    public double Z { get; set; }

    public List<Selectionidentificator> Beams { get; set; } = new List<Selectionidentificator>();

    public List<Selectionidentificator> ConectedObjects { get; set; } = new List<Selectionidentificator>();

    /// <summary>The joint point's X (<see cref="X"/>), under the name 152's selection descriptor gives it.</summary>
    [System.Xml.Serialization.XmlIgnore]
    public double ConnectionPointX
    {
      get => this.X;
      set => this.X = value;
    }

    /// <summary>The joint point's Y (<see cref="Y"/>).</summary>
    [System.Xml.Serialization.XmlIgnore]
    public double ConnectionPointY
    {
      get => this.Y;
      set => this.Y = value;
    }

    /// <summary>The joint point's Z (<see cref="Z"/>).</summary>
    [System.Xml.Serialization.XmlIgnore]
    public double ConnectionPointZ
    {
      get => this.Z;
      set => this.Z = value;
    }

    /// <summary>The connected objects (<see cref="ConectedObjects"/>), under the name 152's selection descriptor gives them.</summary>
    [System.Xml.Serialization.XmlIgnore]
    public List<Selectionidentificator> SelectedObjects
    {
      get => this.ConectedObjects;
      set => this.ConectedObjects = value;
    }

    public int Id { get; set; }

    public bool ImportRecommendedWelds { get; set; }
  }
}
