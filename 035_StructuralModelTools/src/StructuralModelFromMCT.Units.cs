/*
 * Parses and converts data from MCT-style text models. Values are scaled in place by the
 * unitCoeffLength and unitCoeffStress fields, so those must be set before any conversion runs.
 * Lines are read while skipping blank and ';' lines. Beam result vectors are optionally turned
 * into element-local axes and streamed through two binary writers. Integer ids are handed out in
 * string-keyed conversion tables, and tapered dimensions are interpolated. Polygon cross sections
 * are created or replaced using the shared contCsss, mapMaterials and cssNames fields, and
 * ConvertIdeaName reads conversionTableCss, which has the shape CreateConversionTableCss returns.
 */
using GALVENO.Results;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using AnalysisModel;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using Point = System.Windows.Point;

namespace StructuralModelTools
{
    public partial class StructuralModelFromMCT
    {
        /// <summary>
        /// Scales a length in place by unitCoeffLength; for example, a coefficient of 0.001 turns
        /// 250 into 0.25.
        /// </summary>
        private void ConvertUnitLen(ref double x)
        {
            x = x * unitCoeffLength;
        }

        /// <summary>
        /// Scales a stress in place by the single factor unitCoeffStress.
        /// </summary>
        private void ConvertUnitSress(ref double x)
        {
            x = x * unitCoeffStress;
        }

        /// <summary>
        /// Areas scale by the square of the length coefficient, so a coefficient of 0.001 turns
        /// 5000 into 0.005.
        /// </summary>
        private void ConvertUnitArea(ref double x)
        {
            x = x * unitCoeffLength * unitCoeffLength;
        }

        /// <summary>
        /// Load MCT file (only uncommented lines)
        /// </summary>
        /// <param name="filePathMCT">mct file</param>
        /// <returns>List<string> с данными mct-файла</returns>
        private IList<string> ReadAllLines(string filePathMCT)
        {
            // A missing file gives an empty list rather than an exception.
            IList<string> rows = new List<string>();
            if (File.Exists(filePathMCT))
            {
                using (StreamReader sr = new StreamReader(filePathMCT, PrideZa.Plugin.CodeSettings.CodepageWin1250))
                {
                    string str = string.Empty;
                    while ((str = sr.ReadLine()) != null)
                    {
                        // Only spaces are trimmed for this test, so a line holding just a tab is
                        // kept. A line is dropped when it is empty, all spaces, or its first
                        // non-space character is ';'. Kept lines are stored untrimmed.
                        if (!(str.TrimStart(' ') == string.Empty || str.TrimStart(' ')[0] == ';'))
                            rows.Add(str);
                    }
                }
            }
            return rows;
        }
        /// <summary>
        /// Packs the six components into two 3D points, (Nxx, Mxx, Mxy) and (Vxx, Myy, Mzz). Each
        /// point is transformed at relativePosition along the element, and the result is written
        /// back into the same object, so the caller's vector is changed and narrowed to float.
        /// </summary>
        protected void AdaptToLocal(ResultVectorBeam internalForceVectorBeam, IElement1D elem1D, double relativePosition)
        {
            IPoint3D p1 = new Point3D((double)internalForceVectorBeam.Nxx, (double)internalForceVectorBeam.Mxx, (double)internalForceVectorBeam.Mxy);
            Point3D p2 = new Point3D((double)internalForceVectorBeam.Vxx, (double)internalForceVectorBeam.Myy, (double)internalForceVectorBeam.Mzz);
            IPoint3D group1 = FWHelper.FWGeometry.TransformToLocal(p1, elem1D, relativePosition);
            IPoint3D group2 = FWHelper.FWGeometry.TransformToLocal(p2, elem1D, relativePosition);
            internalForceVectorBeam.Nxx = (float)group1.X;
            internalForceVectorBeam.Mxx = (float)group1.Y;
            internalForceVectorBeam.Mxy = (float)group1.Z;
            internalForceVectorBeam.Vxx = (float)group2.X;
            internalForceVectorBeam.Myy = (float)group2.Y;
            internalForceVectorBeam.Mzz = (float)group2.Z;

        }
        /// <summary>
        /// Writes load-case records and then one index entry per result key into the extSxx stream,
        /// and appends the raw vectors to the extRxx stream. The dictionary key serves both as the
        /// argument to GetLoadCaseId and as the element id lookup. When localGlobal is 0, vectors
        /// are converted to local axes before writing.
        /// </summary>
        private void AddInternalDef(IStructuralModel structuralModel, IAnalysisModel analysisModel, string extRxx, string extSxx, IDictionary<int, IDictionary<float, IList<ResultVectorBeam>>> resImpulses, int localGlobal)
        {
            BinaryWriter wRxx = null;
            BinaryWriter wSxx = null;
            wRxx = AnalysisModel.AnalysisModelFactory.CreateExternalForcesFileWRiter(extRxx, structuralModel, analysisModel);
            wSxx = AnalysisModel.AnalysisModelFactory.CreateExternalForcesFileWRiter(extSxx, structuralModel, analysisModel);

            structuralModel.GetApplicationData().Values = true;
            structuralModel.GetApplicationData().LastUsedSolver = GALVENO.Results.SolverType.EC3;

            IContainer<IElement1D> contElem1D = structuralModel.GetContainer<IElement1D>();
            IContainer<ILoadCase> contLoadCases = structuralModel.GetContainer<ILoadCase>();

            // Load-case records go into wSxx before any per-key entry, so the index entries follow
            // them in the stream.
            CreateInternalDef(analysisModel.AnalysisModelLoadCases, contLoadCases, wSxx);

            long posAdd = 0;
            long currPos = 0;
            foreach (KeyValuePair<int, IDictionary<float, IList<ResultVectorBeam>>> elemResVectorBeam in resImpulses)
            {

                int intLCId = GetLoadCaseId(elemResVectorBeam.Key, analysisModel);

                // Keys whose load-case id is not positive are skipped entirely and do not advance
                // currPos.
                if (intLCId > 0)
                {
                    switch (localGlobal)
                    {
                        case 0:
                            {
                                IElement1D elem1D = null;
                                // If the element is not in the container, its vectors are still
                                // written, but untransformed.
                                if (contElem1D.TryGetValue(elemResVectorBeam.Key, out elem1D))
                                {
                                    foreach (KeyValuePair<float, IList<ResultVectorBeam>> pair in elemResVectorBeam.Value)
                                    {
                                        double relativePosition = (double)pair.Key;
                                        foreach (ResultVectorBeam rvb in pair.Value)
                                        {
                                            AdaptToLocal(rvb, elem1D, relativePosition);
                                        }
                                    }
                                }

                                break;
                            }
                        default:
                            // globalni
                            break;
                    }


                    // The entry records currPos, which is the byte offset where this key's data
                    // starts in the extRxx stream.
                    AddEntity(intLCId, elemResVectorBeam.Value.Values, currPos, wSxx);
                    posAdd = AppendMemeoryToFile(elemResVectorBeam.Value, wRxx);
                    // currPos is a running total of appended sizes; if the first append returns
                    // 480, the next entry is recorded at offset 480.
                    currPos = posAdd + currPos;

                }
            }

            wRxx.Close();
            wSxx.Close();
        }

        /// <summary>
        /// Returns 0 for an empty table. Every stored value is cast to int, so a non-int value
        /// throws InvalidCastException.
        /// </summary>
        private int GetMapMaxId(ISimpleConversionTableString convTable)
        {
            int maxId = 0;

            foreach (KeyValuePair<string, object> pair in convTable.GetEntities())
            {
                if ((int)pair.Value > maxId)
                    maxId = (int)pair.Value;
            }
            return maxId;
        }

        /// <summary>
        /// An existing name returns its stored id and leaves add false. A new name returns ++maxID
        /// and sets add, but the name is not stored here. Because maxID is passed by reference,
        /// successive calls hand out consecutive ids. For example, if the table maximum is 7, a
        /// call with findMaxID true gives 8, and a following call with findMaxID false gives 9.
        /// </summary>
        private int GetEntityId(ISimpleConversionTableString convTable, string name, bool findMaxID, ref int maxID, out bool add)
        {
            object value = default(object);
            int idToAdd = -1;
            add = false;
            if (convTable.TryGetStoreEntity(name, out value))
            {
                idToAdd = (int)value;
            }
            else
            {
                add = true;
                if (findMaxID)
                    maxID = GetMapMaxId(convTable);
                idToAdd = ++maxID;
            }
            return idToAdd;
        }

        private IDictionary<string, string> CreateConversionTableCss()
        {
            IDictionary<string, string> cssMapIdea = new Dictionary<string, string>();
            // The list file is looked up in the directory of the executing assembly, taken from
            // its CodeBase URI as a local path.
            string filePath = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath), "StatiCaFormulaInterpreterList.txt");
            var lines = ReadAllLines(filePath);
            foreach (string line in lines)
            {
                // Each line is expected as key;value, and lines without a ';' are ignored. The
                // first defined value for a key wins. A value equal to Undefined is not added, so
                // a later line with the same key can still supply one.
                string[] lineSplit = line.Split(';');
                if (lineSplit.Length > 1)
                {
                    string key = lineSplit[0].Trim();
                    string value = lineSplit[1].Trim();
                    if (!cssMapIdea.ContainsKey(key))
                    {
                        if (!String.Equals(value, PrideZa.Plugin.CodeSettings.Undefined))
                            cssMapIdea.Add(key, value);
                    }
                }
            }
            return cssMapIdea;
        }
        /// <summary>
        /// Computes dimb + (dime - dimb) * (position / tapLen)^exp. For example, 200 to 400 over
        /// tapLen 10 at position 5 gives 300 with exp 1 and 250 with exp 2. A tapLen of 0 gives a
        /// non-finite result.
        /// </summary>
        private double Interpolate(double dimb, double dime, double tapLen, double position, double exp)
        {
            double lengthPower = Math.Pow(tapLen, exp);
            double positionPower = Math.Pow(position, exp);
            double increment = (dime - dimb) / lengthPower * positionPower;
            return dimb + increment;
        }
        private IList<double> Interpolate(IList<double> dimb, IList<double> dime, double tapLen, double position, double exp)
        {
            double lengthPower = Math.Pow(tapLen, exp);
            double positionPower = Math.Pow(position, exp);
            IList<double> dims = new List<double>();
            // When the counts differ, the same dimb list instance is returned rather than a copy.
            if (dimb.Count == dime.Count)
            {
                for (int i = 0; i < dimb.Count; i++)
                {
                    double value = dime[i] - dimb[i];
                    double increment = value / lengthPower * positionPower;
                    value = dimb[i] + increment;
                    dims.Add(value);
                }
            }
            else
            {
                dims = dimb;
            }
            return dims;
        }

        /// <summary>
        /// Expects textGroup[4] to contain the general-section start marker and exactly one '='.
        /// The text after '=' and the entries from index 5 onward are coordinate tokens. Returns
        /// null when the group does not match this shape.
        /// </summary>
        private ICrossSection AddReplaceGeneralCss(IStructuralModel structuralModel, int uid, IList<string> textGroup)
        {
            if (textGroup.Count > 4)
            {
                string token = textGroup[4];
                if (token.Contains(PrideZa.Plugin.CodeSettings.StartGeneralCSSGroup))
                {
                    string[] split = textGroup[0].Split(',');
                    string[] split2 = token.Split('=');
                    if (split2.Length == 2)
                    {
                        IList<string> pointGroups = new List<string>();
                        pointGroups.Add(split2[1]);
                        for (int i = 5; i < textGroup.Count; i++)
                        {
                            pointGroups.Add(textGroup[i]);
                        }
                        IRegion2D regionIDA = CreateRegion2D(pointGroups);
                        ICrossSection finalCSS = null;
                        // An existing section with this uid has its region replaced; otherwise a
                        // new polygon section is created.
                        contCsss.TryGetValue(uid, out finalCSS);
                        if (finalCSS == null)
                        {
                            IMaterial dumyIMaterial = null;
                            // The new section takes the first material in mapMaterials enumeration
                            // order, or null when there are none.
                            IList<IMaterial> mats = mapMaterials.Values.ToList();
                            if (mats.Count > 0)
                            {
                                dumyIMaterial = mats[0];
                            }
                            finalCSS = FWHelper.FWStructModelFactory.CreateNewCrossSectionPolygon(structuralModel, dumyIMaterial, regionIDA, 0d, 0d, 0d, uid);
                        }
                        else
                        {
                            // Only the first component's region is replaced, identified by that
                            // component's name.
                            FWHelper.FWStructModelFactory.ReplaceRegionOfCrossSectionPolygon(structuralModel, finalCSS, finalCSS.GetComponents().Convert()[0].Name, regionIDA, 0d, 0d, 0d);
                        }
                        // The display name is the third comma-separated field of textGroup[0], so
                        // that line needs at least three fields. cssNames keeps only the first
                        // name recorded for each uid.
                        finalCSS.UserName = split[2];
                        // problem s duplicitnymi prurezmi, pokud je stejny prurez v cele konstrukci uveden jako ve vetsine
                        if (!cssNames.ContainsKey(uid))
                            cssNames.Add(uid, split[2]);

                        return finalCSS;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Each token is read as alternating x,z values, so "0,0,100,0" yields (0,0) and (100,0)
        /// before scaling. A value that fails to parse becomes 0, and an odd count of values throws
        /// at splitPoints[i + 1].
        /// </summary>
        private IRegion2D CreateRegion2D(IList<string> textPoints)
        {
            IList<Point> points = new List<Point>();
            foreach (string tok in textPoints)
            {
                var splitPoints = tok.Split(',');
                for (int i = 0; i < splitPoints.Length; i += 2)
                {
                    double xPt = 0;
                    double zPt = 0;
                    var culture = CultureInfo.InvariantCulture;
                    var style = NumberStyles.Any;
                    var resSucc = Double.TryParse(splitPoints[i], style, culture, out xPt);
                    var resSucc2 = Double.TryParse(splitPoints[i + 1], style, culture, out zPt);
                    ConvertUnitLen(ref xPt);
                    ConvertUnitLen(ref zPt);
                    points.Add(new Point(xPt, zPt));
                }
            }
            IPolygon2D polygonMcr = new Polygon2D(points);
            IPolyLine2D polyLineMcr = null;
            polygonMcr.TryGetBorder(out polyLineMcr);
            // The polygon's border polyline becomes the outline of the returned region.
            return new Region2D(polyLineMcr);
        }
        /// <summary>
        /// nazev pro package
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string ConvertIdeaName(string name)
        {
            // A hit in conversionTableCss is returned as is. Otherwise a name containing a
            // lowercase 'x' is fully uppercased, for example "l50x5" becomes "L50X5". The marker
            // check then runs on that uppercased text, and when the marker is present every 'X' is
            // replaced by '/'.
            string outNameForPackage = string.Empty;
            if (conversionTableCss.TryGetValue(name, out outNameForPackage))
            {
                return outNameForPackage;
            }

            if (name.Contains('x'))
            {
                name = name.ToUpper();
            }

            if (name.Contains(PrideZa.Plugin.CodeSettings.StartIDEAProfil))
            {
                if (name.Contains('X'))
                {
                    name = name.Replace('X', '/');
                }

            }
            return name;
        }
    }
}
