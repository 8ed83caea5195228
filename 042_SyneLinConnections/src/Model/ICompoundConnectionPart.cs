/*
 * A connection part built from several pieces: internal welds, plates and rebars kept in int-keyed
 * dictionaries, plus a local coordinate system, a list of uncoiled segments and a cut flag for
 * each end.
 */
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
    public interface ICompoundConnectionPart: IConnectionPart
    {
        ICompoundPartFactory Factory { get; }

        IDictionary<int, IWeld> InternalWelds { get; set; }

        IDictionary<int, IPlate> Plates { get; set; }

        IDictionary<int, IRebar> Rebars { get; set; }

        /// <summary>
        /// True only for opened hollow sections
        /// </summary>
        bool IsUncoiled { get; set; }

        IMatrix44 LCS { get; set; }

        IPlate GetPlate(int key);

        IPlate GetIndexPlate(int key);

        IList<IUncoiledSegment> UncoiledSegments { get; set; }

        /// <summary>
        /// IsAnyCutBegin and IsAnyCutEnd are independent settable flags, one for each end.
        /// </summary>
        bool IsAnyCutBegin { get; set; }

        bool IsAnyCutEnd { get; set; }

        /// <summary>
        /// RemoveWeld takes the weld object, not its key in InternalWelds.
        /// </summary>
        void RemoveWeld(IWeld weld);
    }
}
