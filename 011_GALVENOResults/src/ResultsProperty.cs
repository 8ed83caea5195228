/*
 * Describes one kind of result by ident string, name, numeric ID, Guid, magnitude, unit converter,
 * multiplier, graph direction, and visibility and enabled flags. Each constructor goes through
 * Init, which sets Visible and Enable to true. Equals compares the numeric ID alone.
 */
using System.Windows.Data;

namespace GALVENO.Results
{
  public class ResultsProperty : IResultsProperty
  {
    private float multiple;

    public string IdentString { get; set; }
    // jméno výsledku
    public string Name { get; set; }
    // systémové ID výsledku - vychází z programu GALVENO.Extenze

    public int ID { get; set; }

    public System.Guid Guid { get; set; }

    //jak je výsledek na každém FIN elementu daný - polem, 4 čísla hodnoty nebo 6 hodnot
    public int magnitude { get; set; }
    //je viditelný v programu? false pro sekvenční složky zatížení případů
    public bool Visible { get; set; }
    //je povolen v programu? false pro sekvenční složky zatížení případů
    public bool Enable { get; set; }
    public IValueConverter Unit { get; set; }

    public float Multiple { get => multiple; set => multiple = value; }
    public GraphDirection GraphDirection { get; set; }
    public IResultsPropertyConverter ResultsPropertyConverter { get; set; }

    /// <summary>
    /// magnitude is set to the ID here, so ID 12 gives magnitude 12, and Guid is Guid.Empty.
    /// </summary>
    public ResultsProperty(string IdentString, string _Name, int _ID, IValueConverter unit, float Multiple, GraphDirection graphDirection)
    {
      Init(IdentString, _Name, _ID, _ID, System.Guid.Empty, unit, Multiple, graphDirection);
    }

    /// <summary>
    /// Like the first constructor, this one sets magnitude to the ID, but it keeps the given Guid.
    /// </summary>
    public ResultsProperty(string IdentString, string _Name, int _ID, System.Guid guid, IValueConverter unit, float Multiple, GraphDirection graphDirection)
    {
      Init(IdentString, _Name, _ID, _ID, guid, unit, Multiple, graphDirection);
    }
    /// <summary>
    /// This is the only constructor that takes magnitude separately, and its Guid stays Guid.Empty.
    /// </summary>
    public ResultsProperty(string IdentString, string _Name, int _ID, int _magnitude, IValueConverter unit, float Multiple, GraphDirection graphDirection)
    {
      Init(IdentString, _Name, _ID, _magnitude, System.Guid.Empty, unit, Multiple, graphDirection);
    }

    void Init(string IdentString, string Name, int ID, int magnitude, System.Guid guid, IValueConverter unit, float Multiple, GraphDirection graphDirection)
    {
      this.IdentString = IdentString;
      this.Name = Name;
      this.ID = ID;
      Guid = guid;
      this.magnitude = magnitude;
      this.Unit = unit;
      this.Visible = true;
      this.Enable = true;
      this.Multiple = Multiple;
      this.GraphDirection = graphDirection;
    }

    /// <summary>
    /// Two properties with the same ID are equal even when their names, Guids or units differ.
    /// </summary>
    public bool Equals(IResultsProperty other)
    {
      if (other.ID == ID)
      {
        return true;
      }
      return false;
    }
  }
}
