/*
 * Reads comma-separated record lines from an MCT text model and fills this class's lookup state:
 * slab thicknesses in mapThickness, 2D elements in anmFemel2D with their material and thickness
 * ids in mapMaterialElem2D and mapThicknessElem2D, CSS material links in mapCssMaterials, and
 * tendon strands in mapTendonGroups. Each reader first drops the lines listed in the matching
 * settings value via Except, which also collapses repeated lines, then splits on commas and skips
 * lines whose fields fail to parse. GetIsInGroup reads the element maps, so it only finds real ids
 * after AddElem2D has run; unknown ids fall back to 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AnalysisModel;
using CI.BasicTypes;
using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.Vector3DService;
using CI.ServiceTypes;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using CI.StructuralElements;
using StructuralModelTools.Properties;

namespace StructuralModelTools
{
    public partial class StructuralModelFromMCT
    {
        /// <summary>
        /// Compares thickness of elements 
        /// </summary>
        [Obsolete]
        private bool GetIsInGroup(IFemElement2D copyFem, IList<IFemElement2D> groupElem, IDictionary<int, Vector3D> vectors)
        {
            int thicknessIdCopy;
            int materialId;

            // Missing ids leave 0, so an unmapped element only matches group members that are also
            // unmapped or mapped to id 0.
            mapThicknessElem2D.TryGetValue(copyFem.ID, out thicknessIdCopy);
            mapMaterialElem2D.TryGetValue(copyFem.ID, out materialId);
            Vector3D normalVectorCopy;
            vectors.TryGetValue(copyFem.ID, out normalVectorCopy);
            foreach (var elem in groupElem)
            {
                int thicknessId;
                int matId;
                mapThicknessElem2D.TryGetValue(elem.ID, out thicknessId);
                mapMaterialElem2D.TryGetValue(elem.ID, out matId);
                // Only members with both the same thickness id and the same material id are tested
                // for adjacency.
                if (thicknessIdCopy != thicknessId || materialId != matId)
                {
                    continue;
                }

                Vector3D normalVector = null;
                // A member without a stored normal is still tested; otherwise its normal must be
                // collinear with the copy's within 0.001.
                if (!vectors.TryGetValue(elem.ID, out normalVector) || Vector3DService.IsCollinear(normalVectorCopy, normalVector, 0.001))
                {
                    // Counts how many corner nodes of copyFem appear among the member's four
                    // nodes; two shared nodes mean a shared edge, e.g. triangle 1-2-3 against quad
                    // 3-2-5-6 shares 2 and 3, giving 2.
                    int connected = 0;
                    // test by node
                    if (copyFem.NodeI == elem.NodeI || (copyFem.NodeI == elem.NodeJ || (copyFem.NodeI == elem.NodeK || copyFem.NodeI == elem.NodeL)))
                    {
                        connected++;
                    }

                    if (copyFem.NodeJ == elem.NodeI || (copyFem.NodeJ == elem.NodeJ || (copyFem.NodeJ == elem.NodeK || copyFem.NodeJ == elem.NodeL)))
                    {
                        connected++;
                    }

                    if (copyFem.NodeK == elem.NodeI || (copyFem.NodeK == elem.NodeJ || (copyFem.NodeK == elem.NodeK || copyFem.NodeK == elem.NodeL)))
                    {
                        connected++;
                    }

                    // The fourth node is counted only for quadrilaterals, so a triangle's unused
                    // NodeL cannot add a match.
                    if (copyFem is IQuadrilateral && (copyFem.NodeL == elem.NodeI || (copyFem.NodeL == elem.NodeJ || (copyFem.NodeL == elem.NodeK || copyFem.NodeL == elem.NodeL))))
                    {
                        connected++;
                    }

                    // A single shared node (touching at a corner) is not enough to join the group.
                    if (connected > 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private void AddThickness(IStructuralModel structuralModel, IList<string> textLines)
        {
            // Two column layouts are accepted, told apart by whether SLAB-D sits in column 1 or
            // column 2; lines matching neither are ignored.
            var lines = textLines.Except(Settings.Default.THICKNESS).ToList();
            char comma = ',';
            NumberStyles style2 = NumberStyles.Any;
            foreach (var line in lines)
            {
                var cols = line.Split(new[] { comma });
                // This layout needs at least eight columns: id in 0, left and right thickness in 3
                // and 4, edge thickness in 7.
                if (cols[1].Equals(@"SLAB-D"))
                {
                    int id = 0; double val1 = 0d; double val2 = 0d;
                    if (int.TryParse(cols[0], out id))
                    {
                        var thikness1D = new MidasThickness();
                        // Border defaults to zero so a missing or unparsable edge value leaves no
                        // thickness at the edge.
                        thikness1D.ThicknessBorder = 0d;
                        if (double.TryParse(cols[3], style2, CultureInfo.InvariantCulture, out val1))
                        {
                            // Values are read in millimetres and stored in metres, e.g. 250
                            // becomes 0.25.
                            val1= UnitConvertor.Convert(val1, LengthUnits.millimeter, LengthUnits.meter);
                            thikness1D.ThicknessLeft = val1;
                        }

                        if (double.TryParse(cols[4], style2, CultureInfo.InvariantCulture, out val2))
                        {
                            val2 = UnitConvertor.Convert(val2, LengthUnits.millimeter, LengthUnits.meter);
                            thikness1D.ThicknessRight = val2;
                        }

                        if (double.TryParse(cols[7], style2, CultureInfo.InvariantCulture, out double edgeThickness))
                        {
                            edgeThickness = UnitConvertor.Convert(edgeThickness, LengthUnits.millimeter, LengthUnits.meter);
                            thikness1D.ThicknessBorder = edgeThickness;
                        }

                        // A second line with an id already in mapThickness makes Add throw.
                        mapThickness.Add(id, thikness1D);
                    }
                }
                else if (cols[2].Equals(@"SLAB-D"))
                {
                    int id = 0; double val1 = 0d; double val2 = 0d;
                    if (int.TryParse(cols[0], out id))
                    {
                        var thikness1D = new MidasThickness();
                        thikness1D.ThicknessBorder = 0d;
                        if (double.TryParse(cols[4], style2, CultureInfo.InvariantCulture, out val1))
                        {
                            val1 = UnitConvertor.Convert(val1, LengthUnits.millimeter, LengthUnits.meter);
                            thikness1D.ThicknessLeft = val1;
                        }

                        if (double.TryParse(cols[5], style2, CultureInfo.InvariantCulture, out val2))
                        {
                            val2 = UnitConvertor.Convert(val2, LengthUnits.millimeter, LengthUnits.meter);
                            thikness1D.ThicknessRight = val2;
                        }

                        if (!cols[6].Equals(@"0"))
                        {
                            if (double.TryParse(cols[8], style2, CultureInfo.InvariantCulture, out double edgeThickness))
                            {
                                edgeThickness = UnitConvertor.Convert(edgeThickness, LengthUnits.millimeter, LengthUnits.meter);
                                thikness1D.ThicknessBorder = edgeThickness;
                            }
                        }

                        mapThickness.Add(id, thikness1D);
                    }
                }
            }
        }

        private void AddElem2D(IStructuralModel structuralModel, IList<string> textLines)
        {
            var lines = textLines.Except(Settings.Default.ELEMENT2D).ToList();
            char comma = ',';
            IStructureItemFactory factory = structuralModel.StructureItemFactory;
            foreach (var line in lines)
            {
                var cols = line.Split(new[] { comma });
                // Columns are id, type, material id, thickness id, then three or four node
                // numbers; shorter lines are skipped.
                if (cols.Length >= 7)
                {
                    int id = 0; int n1 = 0; int n2 = 0; int n3 = 0; int n4 = 0; int mate = 0; int thick = 0;
                    string type = cols[1].Trim();
                    if (type.Equals(@"TRI")
                        || type.Equals(@"QUAD"))
                    {
                        if (int.TryParse(cols[0], out id))
                        {
                            if (int.TryParse(cols[2], out mate))
                            {
                                if (int.TryParse(cols[3], out thick))
                                {
                                    var isN1Exist = int.TryParse(cols[4], out n1);

                                    var isN2Exist = int.TryParse(cols[5], out n2);
                                    var isN3Exist = int.TryParse(cols[6], out n3);
                                    // The fourth node column is optional, so a triangle line may
                                    // end after column 6.
                                    var isN4Exist = cols.Length > 7 && int.TryParse(cols[7], out n4);
                                    if (isN1Exist && isN2Exist && isN3Exist)
                                    {
                                        // Both TRI and QUAD records become the same quadrilateral
                                        // element type; the fourth node decides its shape.
                                        var femel2D = QuadrilateralFactory.New();
                                        femel2D.ID = id;
                                        femel2D.NodeI = n1;
                                        femel2D.NodeJ = n2;
                                        femel2D.NodeK = n3;

                                        femel2D.IsCurved = false;
                                        // A fourth node of 0 or less is treated as absent, e.g.
                                        // "6,TRI,1,2,10,11,12,0" keeps NodeL unset and IsCurved
                                        // false, while "5,QUAD,1,2,10,11,12,13" sets NodeL to 13
                                        // and IsCurved true.
                                        if (isN4Exist && n4 > 0)
                                        {
                                            femel2D.NodeL = n4;
                                            femel2D.IsCurved = true;
                                        }

                                        // The element and both of its id maps are filled together;
                                        // a repeated element id throws from Add after the element
                                        // has already been added to anmFemel2D.
                                        anmFemel2D.Add(femel2D);
                                        mapMaterialElem2D.Add(id, mate);
                                        mapThicknessElem2D.Add(id, thick);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void MapMaterials(IStructuralModel structuralModel, IList<string> textLines)
        {
            // Reads the same element section as AddElem2D but only keeps CSS rows.
            var lines = textLines.Except(Settings.Default.ELEMENT2D).ToList();
            char comma = ',';
            IStructureItemFactory factory = structuralModel.StructureItemFactory;
            foreach (var line in lines)
            {
                var cols = line.Split(new[] { comma });
                if (cols.Length >= 7)
                {
                    int id = 0; int mat = 0;
                    if (cols[1].Trim().Equals(@"CSS"))
                    {
                        // Column 2 is the id and column 3 the material; the map is keyed by
                        // material.
                        if (int.TryParse(cols[2], out id) && int.TryParse(cols[3], out mat))
                        {
                            // For a material used by several CSS rows, the first row read wins and
                            // later ones are ignored.
                            if (!mapCssMaterials.ContainsKey(mat))
                            {
                                mapCssMaterials.Add(mat, id);
                            }
                        }
                    }
                }
            }
        }

        private void AddTendonGroups(IStructuralModel structuralModel, IList<string> textLines)
        {
            // Lines are filtered lazily here, since the result is enumerated only once.
            var lines = textLines.Except(Settings.Default.TENDONGROUP);
            var comma = ',';
            foreach (var line in lines)
            {
                var cols = line.Split(new[] { comma });
                // At least seven columns are needed so that the strand name in column 6 exists.
                if (cols.Length > 6)
                {
                    string name = cols[0].Trim();
                    string strand = cols[6].Trim();
                    // For a repeated group name the first strand read is kept.
                    if (!mapTendonGroups.ContainsKey(name))
                    {
                        mapTendonGroups.Add(name, strand);
                    }

                }
            }
        }
    }
}
