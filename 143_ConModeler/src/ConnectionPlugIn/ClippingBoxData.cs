/*
 * Holds one named, numbered clipping box as six extents, a PlateIdent selection and a Reverse
 * flag, all marked for data contract serialization. Two static members work on it. Copy moves
 * every property from one instance onto another. Default builds a preset starting box.
 */
using System;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Clipping box parameters
  /// </summary>
  [Serializable]
  [SyneLin.Common.WsDataRecordAttribute]
  [System.Runtime.Serialization.DataContractAttribute]
  public class ClippingBoxData
  {
    #region Properties

    [System.Runtime.Serialization.DataMemberAttribute]
    public int Id { get; set; }

    [System.Runtime.Serialization.DataMemberAttribute]
    public string Name { get; set; }

    [System.Runtime.Serialization.DataMemberAttribute]
    public SelectOpCmdWithFilterSwitchProp PlateIdent { get; set; }

    [System.Runtime.Serialization.DataMemberAttribute]
    public double Left { get; set; }

    [System.Runtime.Serialization.DataMemberAttribute]
    public double Top { get; set; }

    [System.Runtime.Serialization.DataMemberAttribute]
    public double Right { get; set; }

    [System.Runtime.Serialization.DataMemberAttribute]
    public double Bottom { get; set; }

    [System.Runtime.Serialization.DataMemberAttribute]
    public double Front { get; set; }

    [System.Runtime.Serialization.DataMemberAttribute]
    public double Back { get; set; }

    [System.Runtime.Serialization.DataMemberAttribute]
    public bool Reverse { get; set; }

    #endregion

    #region Method

    /// <summary>
    /// Assigns all ten properties of from onto to, PlateIdent included. Neither argument is
    /// checked, so a null on either side throws on the first property access.
    /// </summary>
    public static void Copy(ClippingBoxData from, ClippingBoxData to)
    {
      to.Id = from.Id;
      to.Name = from.Name;
      to.Left = from.Left;
      to.Top = from.Top;
      to.Right = from.Right;
      to.Bottom = from.Bottom;
      to.Front = from.Front;
      to.Back = from.Back;
      to.Reverse = from.Reverse;
      to.PlateIdent = from.PlateIdent;
    }

    /// <summary>
    /// Each read builds a new instance, so a caller can change the result without touching later
    /// reads. Back is 0.01 and the other five extents are 0.2. Id, Name, PlateIdent and Reverse
    /// keep their type defaults.
    /// </summary>
    public static ClippingBoxData Default
    {
      get
      {
        ClippingBoxData result = new ClippingBoxData
        {
          Back = 0.01,
          Front = 0.2,
          Left = 0.2,
          Top = 0.2,
          Right = 0.2,
          Bottom = 0.2,
        };
        return result;
      }
    }

    #endregion
  }
}
