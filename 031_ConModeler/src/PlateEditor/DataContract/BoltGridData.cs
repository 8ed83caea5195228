/*
 * Serializable bolt grid with a name, an id, a default size factor and an exploded flag; Copy
 * transfers all four properties onto an existing target object.
 */
using SyneLin.Common;
using System.Runtime.Serialization;
using SyneLin.WsLib;

namespace ConModeler.PlateEditor.DataContract
{
  [DataContract]
  public class BoltGridData
  {
    #region Constructors

    public BoltGridData()
    {
    }

    #endregion

    #region Properties
    [DataMember]
    public string Name
    {
      get; set;
    }
    [DataMember]
    public int ID
    {
      get; set;
    }

    /// <summary>
    /// The value 1.5 applies only to instances built with the constructor. DataContractSerializer
    /// does not run field initializers, so a payload without this member deserializes to 0.
    /// </summary>
    private double defaultSizeFactor = 1.5;
    [DataMember]
    public double DefaultSizeFactor { get => defaultSizeFactor; set => defaultSizeFactor = value; }

    [DataMember]
    public bool Exploded { get; set; }

    #endregion

    #region Static members

    public static
    void
    Copy(
  BoltGridData @from,
  BoltGridData to
)
    {
      to.ID = @from.ID;
      to.Name = from.Name;
      to.DefaultSizeFactor = from.DefaultSizeFactor;
      to.Exploded = from.Exploded;
    }

    #endregion

  }
}
