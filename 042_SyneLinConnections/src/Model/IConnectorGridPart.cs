/*
 * Links a plate to an insertion point given as a 2D System.Windows.Point.
 */
using GALVENO.StructModel.Structure;
using System.Windows;

namespace SyneLin.Connections.Model
{
    public interface IConnectorGridPart
    {
        IPlate Plate { get; set; }

        Point InsertionPoint { get; set; }
    }
}
