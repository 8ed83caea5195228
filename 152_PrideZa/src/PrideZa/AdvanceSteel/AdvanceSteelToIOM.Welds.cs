/*
 * Turns one Advance Steel weld point into an OpenModel WeldData and attaches it to the most
 * recently added connection in the model. The weld's coordinate-system origin, scaled by 0.001,
 * becomes both endpoints, and its size, scaled the same way, becomes the thickness. Connected
 * plates and beams become string ids, and the upper-seam weld type is mapped onto a smaller set of
 * OpenModel weld types. The shared weldCounter numbers the welds, and connectionDescriptor
 * collects the source weld objects, so calls must come after a connection exists in openModel.
 */
using System.Collections.Generic;
using Autodesk.AdvanceSteel.CADAccess;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;

namespace PrideZa.AdvanceSteel
{
    public partial class AdvanceSteelToIOM
    {
        public void AddWeld(SyneLin.OpenModel.OpenModel openModel, Autodesk.AdvanceSteel.Modelling.WeldPoint weld)
        {
            SyneLin.OpenModel.Connection.WeldData ws = new WeldData();
            // The post-increment hands this weld the current counter value and advances it, so
            // successive calls get consecutive ids.
            ws.Id = weldCounter++;
            ws.ConnectedPartIds = new List<string>();
            // w, wf and wz all refer to this same WeldData object, so assignments through any of
            // them fill in the one weld.
            WeldData w = ws;
            Autodesk.AdvanceSteel.Geometry.Point3d sp = default;
            Autodesk.AdvanceSteel.Geometry.Vector3d vr = default, v = default, n = default;
            weld.CS.GetCoordSystem(out sp, out vr, out v, out n);
            WeldData wf = w;
            SyneLin.OpenModel.Geometry3D.Point3D wb = new SyneLin.OpenModel.Geometry3D.Point3D();
            // Coordinates are scaled by 0.001, so an origin X of 2500 becomes 2.5.
            wb.X = sp.X * 0.001;
            wb.Y = sp.Y * 0.001;
            wb.Z = sp.Z * 0.001;
            wf.Start = wb;
            WeldData wz = w;
            // End is built from the same origin coordinates as Start, in a separate Point3D
            // instance.
            SyneLin.OpenModel.Geometry3D.Point3D g4 = new SyneLin.OpenModel.Geometry3D.Point3D();
            g4.X = sp.X * 0.001;
            g4.Y = sp.Y * 0.001;
            g4.Z = sp.Z * 0.001;
            wz.End = g4;
            // The weld size is scaled like the coordinates, so a size of 6 gives a thickness of
            // 0.006.
            w.Thickness = 0.001 * weld.GetWeldSize();
            System.Collections.Generic.IEnumerable<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> objIds = default;
            // Fills objIds with the parts this weld joins, asking for the in-shop assembly
            // location.
            weld.GetWeldingParts(ref objIds, Autodesk.AdvanceSteel.ConstructionTypes.AtomicElement.eAssemblyLocation.kInShop);
            Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType weldType;
            {
                System.Collections.Generic.IEnumerator<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> pIter = objIds.GetEnumerator();
                // The try/finally disposes the enumerator even if opening or inspecting a part
                // throws.
                try
                {
                    while (pIter.MoveNext())
                    {
                        Autodesk.AdvanceSteel.CADAccess.FilerObject pFoIter = Autodesk.AdvanceSteel.CADAccess.DatabaseManager.Open(pIter.Current);
                        // Only plates and beams pass this filter, and any other welded object adds
                        // no id.
                        if (!pFoIter.IsKindOf(Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kPlate))
                        {
                            if (!pFoIter.IsKindOf(Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kBeam))
                            {
                                continue;
                            }
                        }
                        
                        // Construct id
                        string elementGuid;
                        // A beam's id is just its access id as text, for example "42".
                        long accessID = pFoIter.GetAccessId();
                        elementGuid = accessID.ToString();
                        
                        {
                            Autodesk.AdvanceSteel.Modelling.Plate plate = pFoIter as Autodesk.AdvanceSteel.Modelling.Plate;
                            if (plate != null)
                            {
                                // A plate's id appends its name to the access id, so access id 42
                                // and name "P1" give "42P1".
                                accessID = plate.GetAccessId();
                                elementGuid = accessID.ToString() + plate.GetName();
                            }
                        }
                        // Now add already computed elementGuid
                        w.ConnectedPartIds.Add(elementGuid);
                    }
                }
                finally
                {
                    if (pIter != null)
                        pIter.Dispose();
                }
                
                // Only the upper seam's type is read and mapped.
                weldType = weld.GetWeldType(Autodesk.AdvanceSteel.Modelling.WeldPattern.eSeamPosition.kUpperSeam);
                // The listed joint families map to Square or DoubleFillet, and every weld type not
                // listed falls through to Fillet.
                switch (weldType)
                {
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._01_Butt_Tee_Stg_Fillet:
                        w.WeldType = WeldType.Square;
                        break;
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._011E_C_joint__900_V_ext:
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._011I_C_joint__900_V_int:
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._012E_C_joint__900_U_ext:
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._012I_C_joint__900_U_int:
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._013E_C_joint__900_HV_ext:
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._013I_C_joint__900_HV_int:
                        w.WeldType = WeldType.DoubleFillet;
                        break;
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._07_Lap_Fillet:
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._08_Tee_Lap_Fillet:
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._14_Edge_Dbl_Fillet_Sgl_Prep:
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._15_Edge_Dbl_Fillet_Dbl_Prep:
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._16_Groove_Fillet:
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._17_Square_Prep_Double_Fillet:
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._18_Double_Prep_Double_Fillet:
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._19_Transition_Tee_to_Angle:
                    case Autodesk.AdvanceSteel.Modelling.WeldPattern.eWeldType._20_Sgl_Bevel_Corner_and_Groove:
                        w.WeldType = WeldType.Square;
                        break;
                    default:
                        w.WeldType = WeldType.Fillet;
                        break;
                }
                // The weld goes to the last connection in the list; an empty Connections list
                // would make the index -1 and the lookup would fail.
                List<WeldData> weldDatas = openModel.Connections[openModel.Connections.Count - 1].Welds;
                // The Welds list is created on first use, so a connection without welds starts
                // with an empty list before the add.
                if (weldDatas == null)
                {
                    weldDatas = new List<WeldData>();
                    openModel.Connections[openModel.Connections.Count - 1].Welds = weldDatas;
                }
                weldDatas.Add(w);
                // The source weld object is also recorded in connectionDescriptor alongside its
                // converted WeldData.
                connectionDescriptor.Welds.Add(weld);
            }
        }
    }
}
