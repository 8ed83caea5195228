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

    public int Id { get; set; }

    public bool ImportRecommendedWelds { get; set; }
  }
}
