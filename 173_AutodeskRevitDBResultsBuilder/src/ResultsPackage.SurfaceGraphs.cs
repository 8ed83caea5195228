/*
 * Builds surface result graphs for structural elements from stored analysis results, either from
 * extensible-storage entities on each element or from an in-memory results tree when the state is
 * Provided. GetSurfaceGraphs picks the elements and load cases to query and calls ProcessCase once
 * per element and load case. ProcessCase reads the X, Y and Z domain coordinates, works out a
 * local frame and builds one graph per requested measurement. When a different target frame is
 * asked for, it rotates paired or tensor components with AreasTransformation or
 * ForcesTransformation. Graphs for linear load combinations are then summed from the per-case
 * graphs using the component factors.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Exceptions;
using ResultsPackageBuildPanel.ImplementationClasses;
#endregion

namespace Autodesk.Revit.DB.ResultsBuilder
{
    public partial class ResultsPackage
    {
        /// <summary>
        /// Builds the graphs of one element for one load case (or for load-case-independent values
        /// when loadCase is null) and appends them to retMaps when loadCase is null or in
        /// simpleLoadCases, otherwise to auxMaps. It returns false only when one of the three
        /// domain coordinate measurements is missing or invalid. values_ is the stored entity for
        /// the case and is ignored, and may be null, when state is Provided.
        /// </summary>
        private bool ProcessCase(List<ElementId> simpleLoadCases, ElementId elemId, ElementId loadCase, ref List<SurfaceGraph> retMaps, ref List<SurfaceGraph> auxMaps, ICollection<int> resultsIndexes, SurfaceGraphParameters surfaceGraphMode, Entity values_)
        {
            // The X, Y and Z domain measurements hold the coordinates of the sample points; each
            // requested result graph is built over these same points.
            int sxIdx = FindMeasurementIndex(DomainResultType.X.ToString(), MeasurementResultType.Domain);
            int syIdx = FindMeasurementIndex(DomainResultType.Y.ToString(), MeasurementResultType.Domain);
            int szIdx = FindMeasurementIndex(DomainResultType.Z.ToString(), MeasurementResultType.Domain);
            // directionSpecified becomes true only when the stored entity carries a non-zero Z
            // direction. In the Default direction mode it decides whether results are re-expressed
            // in the analytical model's frame.
            bool directionSpecified = false; 
            XYZ defaultDirectionX = XYZ.BasisX;
            XYZ resZ = null;
            // With Provided data there is no entity to read, so the frame keeps BasisX and resZ
            // stays null, leaving the normal to be derived from the points.
            if (state == State.Provided)
            { 
                //do nothing 
            }
            else
            {
                // Schema version 4 and later store a default X direction; older entities keep
                // BasisX.
                if (ResultsAccess.ParseExtensibleStorageVersion(values_.Schema) >= 4)
                {
                    defaultDirectionX = values_.Get<XYZ>(fieldNameDirectionX, DisplayUnitType.DUT_CUSTOM);
                }

                // Schema version 15 and later may store a Z direction. A zero-length vector there
                // means none was given.
                if (ResultsAccess.ParseExtensibleStorageVersion(values_.Schema) >= 15)
                {
                    XYZ defaultDirectionZ = values_.Get<XYZ>(fieldNameDirectionZ, DisplayUnitType.DUT_CUSTOM);
                    if (!defaultDirectionZ.IsZeroLength())
                    {
                        directionSpecified = true;
                        resZ = defaultDirectionZ;
                    }
                }
            } 
            // Each coordinate must be present before any graph is built; a missing X, Y or Z
            // aborts the case with false.
            Entity sxVals;
            if(state == State.Provided)
            {
                sxVals = null;
                // In the Provided tree, data is keyed by element integer id, then load case
                // integer id, then measurement index.
                if (!resultsTreeStorage[elemId.IntegerValue][loadCase.IntegerValue].data.ContainsKey(sxIdx))
                    return false; 
            }
            else
            {
                sxVals = values_.Get<Entity>(MeasurementDescriptionFieldName(sxIdx));
                if (!sxVals.IsValid())
                    return false; 
            }
            // Only Imperial and Metric select a default units map. Any other UnitsSystem leaves
            // dutmap null, so each measurement keeps its own stored display unit.
            Dictionary<UnitType, DisplayUnitType> dutmap = null;
            switch (surfaceGraphMode.UnitsSystem)
            {
                case UnitsSystem.Imperial:
                    dutmap = GetDefaultImperialUnitsMap();
                    break;
                case UnitsSystem.Metric:
                    dutmap = GetDefaultMetricUnitsMap();
                    break; 
            }

            // The domain unit comes from the X measurement, overridden by the units map when the
            // map has an entry for its unit type.
            DisplayUnitType resXUnitType = measurements[sxIdx].DisplayUnitType; 
            if (dutmap != null)
            {
                if (dutmap.ContainsKey(measurements[sxIdx].UnitType))
                    resXUnitType = dutmap[measurements[sxIdx].UnitType]; 
            }
            // The values mode is read only from extensible storage. Provided data keeps Unknown,
            // so the zero-filling below never applies to it.
            ValuesMode xValuesMode = ValuesMode.Unknown;
            IList<double> sx;
            if(state == State.Provided)
            {
                sx = resultsTreeStorage[elemId.IntegerValue][loadCase.IntegerValue].data[sxIdx];
            }
            else
            {
                sx = sxVals.Get<IList<double>>(fieldNameValuesArray, resXUnitType);
                xValuesMode = (ValuesMode)sxVals.Get<int>(fieldNameValuesMode);
            }
            Entity syVals;
            if(state == State.Provided)
            {
                syVals = null;
                if (!resultsTreeStorage[elemId.IntegerValue][loadCase.IntegerValue].data.ContainsKey(syIdx))
                    return false;
            }
            else
            {
                syVals = values_.Get<Entity>(MeasurementDescriptionFieldName(syIdx));
                if (!syVals.IsValid())
                    return false;
            }
            ValuesMode yValuesMode = ValuesMode.Unknown;
            IList<double> sy;
            if(state == State.Provided)
            {
                sy = resultsTreeStorage[elemId.IntegerValue][loadCase.IntegerValue].data[syIdx];
            }
            else
            {
                // Y (and Z below) are read in the same display unit chosen for X, so all three
                // coordinates share one length unit.
                sy = syVals.Get<IList<double>>(fieldNameValuesArray, resXUnitType);
                yValuesMode = (ValuesMode)syVals.Get<int>(fieldNameValuesMode);
            }
            Entity szVals;
            if(state == State.Provided)
            {
                szVals = null;
                if (!resultsTreeStorage[elemId.IntegerValue][loadCase.IntegerValue].data.ContainsKey(szIdx))
                    return false;
            }
            else
            {
                szVals = values_.Get<Entity>(MeasurementDescriptionFieldName(szIdx));
                if (!szVals.IsValid())
                    return false;
            }
            ValuesMode zValuesMode = ValuesMode.Unknown;
            IList<double> sz;
            if(state == State.Provided)
            {
                sz = resultsTreeStorage[elemId.IntegerValue][loadCase.IntegerValue].data[szIdx];
            }
            else
            {
                sz = szVals.Get<IList<double>>(fieldNameValuesArray, resXUnitType);
                zValuesMode = (ValuesMode)szVals.Get<int>(fieldNameValuesMode);
            }

            // A coordinate stored in Zero mode is replaced by a list of zeros as long as another
            // non-zero coordinate. For example, if X is Zero and Y has 10 values, sx becomes ten
            // zeros. If all three are Zero, the lists stay as stored.
            if (xValuesMode == ValuesMode.Zero)
            {
                if (!(yValuesMode == ValuesMode.Zero))
                    sx = FillWithZeros(sy.Count);
                else if (!(zValuesMode == ValuesMode.Zero))
                    sx = FillWithZeros(sz.Count);
            }
            if (yValuesMode == ValuesMode.Zero)
            {
                if (!(xValuesMode == ValuesMode.Zero))
                    sy = FillWithZeros(sx.Count);
                else if (!(zValuesMode == ValuesMode.Zero))
                    sy = FillWithZeros(sz.Count);
            }
            if (zValuesMode == ValuesMode.Zero)
            {
                if (!(xValuesMode == ValuesMode.Zero))
                    sz = FillWithZeros(sx.Count);
                else if (!(yValuesMode == ValuesMode.Zero))
                    sz = FillWithZeros(sy.Count);
            }
            // Graphs are built only when the three coordinate lists have equal length. Otherwise
            // the method still returns true but adds nothing.
            if (sx.Count == sy.Count && sy.Count == sz.Count)
            {
                // Without a stored Z direction, the normal is estimated from the points. The edge
                // from point 0 to point 1 is crossed with point i minus point 0 for i from 2 on,
                // and the first cross product longer than 1e-7 is used. For example, points
                // (0,0,0), (1,0,0), (0,1,0) give (1,0,0)×(0,1,0) = (0,0,1). Collinear points, or
                // two or fewer points, leave BasisZ.
                if (resZ == null)
                {
                    resZ = XYZ.BasisZ;
                    int count = sx.Count;
                    if (count > 1 && count == sy.Count && count == sz.Count)
                    {
                        // lastPoint is the edge vector from the first to the second point, not a
                        // point.
                        XYZ firstPoint = new XYZ(sx[0], sy[0], sz[0]);
                        XYZ lastPoint = new XYZ(sx[1] - sx[0], sy[1] - sy[0], sz[1] - sz[0]);
                        for (int i = 2; i < count; ++i)
                        {
                            XYZ point = new XYZ(sx[i], sy[i], sz[i]);
                            XYZ vector = lastPoint.CrossProduct(point - firstPoint);
                            if (vector.GetLength() > 1e-7)
                            {
                                resZ = vector.Normalize();
                                // The normal is flipped to have a non-negative Z component, so the
                                // orientation does not depend on the order of the points.
                                if (resZ.Z < 0.0)
                                    resZ = -resZ;
                                break;
                            }
                        }
                    }
                }
                // The stored results frame takes X from the default direction, Z from the normal,
                // and Y as Z cross X.
                Transform local_cs = Transform.Identity;
                local_cs.BasisX = defaultDirectionX;
                local_cs.BasisY = resZ.CrossProduct(defaultDirectionX);
                local_cs.BasisZ = resZ;

                // anm_tr starts as a copy of local_cs and is replaced by the analytical model's
                // own coordinate system when one can be obtained.
                Transform anm_tr = new Transform(local_cs);

                // A physical element is mapped to its analytical model; an element that already is
                // an AnalyticalModel is used directly.
                if (elemId != null && elemId != ElementId.InvalidElementId)
                {
                    Element anm = resultsAccess.doc.GetElement(elemId);
                    if (!(anm is AnalyticalModel))
                        anm = anm.GetAnalyticalModel();
                    var amod = anm as AnalyticalModel;
                    if (amod != null)
                    {
                        // If the analytical model cannot provide a local coordinate system and
                        // throws ApplicationException, the identity transform is used instead of
                        // local_cs.
                        try
                        {
                            if (amod.GetLocalCoordinateSystem() is Transform transform) anm_tr = transform;
                        }
                        catch (Autodesk.Revit.Exceptions.ApplicationException)
                        {
                            anm_tr = Transform.Identity;
                        }
                    }
                }

                // create base maps 
                List<SurfaceGraph> baseList = new List<SurfaceGraph>(resultsIndexes.Count);
                // For each requested measurement, a base graph is built in local_cs. A null result
                // from GetSurfaceGraphOfValue is dropped.
                foreach (int measurement_index in resultsIndexes)
                {
                    // A null loadCase stands for the element's load-case-independent entity, so
                    // load-case-dependent measurements are skipped there. A real load case skips
                    // load-case-independent measurements instead.
                    if (loadCase == null)
                    {
                        if (measurements[measurement_index].DependencyType == MeasurementDependencyType.LoadCaseDependent)
                            continue; // skip load case dependend values
                    }
                    if (loadCase != null)
                    {
                        if (measurements[measurement_index].DependencyType == MeasurementDependencyType.LoadCaseIndependent)
                            continue; // skip load case independend values
                    }
                    // Every base graph uses the same sx, sy and sz lists, so all graphs of one
                    // case share the same points.
                    var t = GetSurfaceGraphOfValue(values_, measurement_index, sx, sy, sz, elemId, loadCase, local_cs,
                        resXUnitType, dutmap);
                    if (t != null)
                        baseList.Add(t);
                }
                // local_cs_pr marks whether the target frame local_cs_tr differs from the frame
                // the results were built in, which is the only case where components are rotated.
                bool local_cs_pr = false;
                Transform local_cs_tr = Transform.Identity;
                switch (surfaceGraphMode.DirectionType)
                {
                    // In CustomLocalPlane mode, the caller's full coordinate system is used when
                    // both directions are non-zero. Otherwise a frame is built from the caller's X
                    // direction and the computed normal.
                    case SurfaceGraphDirectionType.CustomLocalPlane:  
                        {
                            if (!surfaceGraphMode.DirectionX.IsZeroLength() && !surfaceGraphMode.DirectionZ.IsZeroLength())
                            {
                                local_cs_tr = surfaceGraphMode.LocalCoordinateSystem;
                            }
                            else
                            {
                                local_cs_tr.BasisX = surfaceGraphMode.DirectionX;
                                local_cs_tr.BasisZ = resZ;
                                local_cs_tr.BasisY = local_cs_tr.BasisZ.CrossProduct(local_cs_tr.BasisX);
                            }
                            // AlmostEqual compares the frames with tolerance, so nearly identical
                            // frames skip the transformation.
                            local_cs_pr = !local_cs.AlmostEqual(local_cs_tr);
                            break;
                        }
                    // In Default mode, rotation happens only when the entity stored its own Z
                    // direction; results are then re-expressed in the analytical model's frame.
                    // Any other direction type leaves local_cs_pr false.
                    case SurfaceGraphDirectionType.Default:
                        {
                            if (directionSpecified)
                            {
                                local_cs_pr = !local_cs.AlmostEqual(anm_tr);
                                local_cs_tr = anm_tr;
                            }

                            break;
                        }
                }

                // Rotating a component needs its partner components too. Partners that were not
                // requested come from the extra indexes that GetAuxResultsIndexes returns, built
                // in local_cs_tr, and are only used as inputs.
                if (local_cs_pr)
                {
                    List<int> addIdxs = GetAuxResultsIndexes(resultsIndexes);
                    List<SurfaceGraph> addList = new List<SurfaceGraph>();
                    foreach (int measurement_index in addIdxs)
                    {
                        var t = GetSurfaceGraphOfValue(values_, measurement_index, sx, sy, sz, elemId, loadCase,
                            local_cs_tr, resXUnitType, dutmap);
                        if (t != null)
                            addList.Add(t);
                    }

                    // Only base graphs are emitted. Each member of a convertible group is rebuilt
                    // on its own from the full group, and the addList graphs are never added to
                    // the output.
                    foreach (SurfaceGraph measure in baseList)
                    {
                        string nameX1;
                        string nameX2;
                        string nameY1;
                        string nameY2;
                        string nameXX;
                        string nameXY;
                        string nameYY;
                        // A four-name group is two planar vector pairs, (X1, Y1) and (X2, Y2),
                        // rotated together by AreasTransformation.
                        if (IsConvertableMeasurement4(measure.ResultType.ToString(), out nameX1, out nameY1, out nameX2, out nameY2))
                        {
                            // Each partner is looked up among the requested graphs first, then
                            // among the auxiliary ones.
                            SurfaceGraph surfx1 = baseList.Find(g => g.ResultType.ToString() == nameX1);
                            if (surfx1 == null)
                                surfx1 = addList.Find(g => g.ResultType.ToString() == nameX1);
                            SurfaceGraph surfx2 = baseList.Find(g => g.ResultType.ToString() == nameX2);
                            if (surfx2 == null)
                                surfx2 = addList.Find(g => g.ResultType.ToString() == nameX2);
                            SurfaceGraph surfy1 = baseList.Find(g => g.ResultType.ToString() == nameY1);
                            if (surfy1 == null)
                                surfy1 = addList.Find(g => g.ResultType.ToString() == nameY1);
                            SurfaceGraph surfy2 = baseList.Find(g => g.ResultType.ToString() == nameY2);
                            if (surfy2 == null)
                                surfy2 = addList.Find(g => g.ResultType.ToString() == nameY2);

                            // If any partner is missing, the measure is emitted unrotated, still
                            // tagged with the frame it was built in.
                            if (surfx1 != null && surfx2 != null && surfy1 != null && surfy2 != null)
                            {
                                // matrix1 is the rotation of the stored frame and matrix2 that of
                                // the target frame. Multiplying matrix2 by the transpose of
                                // matrix1 re-expresses local_cs components in local_cs_tr.
                                Matrix3 matrix1 = Matrix3.RotationByZX(
                                    new Vector3(local_cs.BasisZ.X, local_cs.BasisZ.Y, local_cs.BasisZ.Z),
                                    new Vector3(local_cs.BasisX.X, local_cs.BasisX.Y, local_cs.BasisX.Z));
                                Matrix3 matrix2 = Matrix3.RotationByZX(
                                    new Vector3(local_cs_tr.BasisZ.X, local_cs_tr.BasisZ.Y, local_cs_tr.BasisZ.Z),
                                    new Vector3(local_cs_tr.BasisX.X, local_cs_tr.BasisX.Y, local_cs_tr.BasisX.Z));
                                Matrix3 matrix = matrix2 * matrix1.Transpose();
                                // The values are copied because the transformation writes into its
                                // lists in place. Later members of the same group must still read
                                // the untransformed values from baseList.
                                List<double> tx1 = new List<double>( surfx1.Values);
                                List<double> ty1 = new List<double>(surfy1.Values);
                                List<double> tx2 = new List<double>(surfx2.Values);
                                List<double> ty2 = new List<double>(surfy2.Values);
                                AreasTransformation(matrix, ref tx1, ref ty1, ref tx2, ref ty2);
                                SurfaceGraph newGraph = null;
                                // The rebuilt graph keeps the points, ids, result type and units
                                // of the measure but carries the transformed values and the target
                                // frame.
                                if (measure.ResultType.ToString() == nameX1)
                                    newGraph = new SurfaceGraph(measure.Points, tx1, measure.ElementId, measure.LoadId, measure.ResultType, local_cs_tr, measure.DomainDisplayUnitType, measure.ValueDisplayUnitType);
                                else if (measure.ResultType.ToString() == nameY1)
                                    newGraph = new SurfaceGraph(measure.Points, ty1, measure.ElementId, measure.LoadId, measure.ResultType, local_cs_tr, measure.DomainDisplayUnitType, measure.ValueDisplayUnitType);
                                else if (measure.ResultType.ToString() == nameX2)
                                    newGraph = new SurfaceGraph(measure.Points, tx2, measure.ElementId, measure.LoadId, measure.ResultType, local_cs_tr, measure.DomainDisplayUnitType, measure.ValueDisplayUnitType);
                                else if (measure.ResultType.ToString() == nameY2)
                                    newGraph = new SurfaceGraph(measure.Points, ty2, measure.ElementId, measure.LoadId, measure.ResultType, local_cs_tr, measure.DomainDisplayUnitType, measure.ValueDisplayUnitType);

                                if (newGraph != null)
                                {
                                    // A list membership test routes the graph.
                                    // Load-case-independent graphs and graphs for directly
                                    // requested cases go to retMaps. Other cases go to auxMaps,
                                    // which only feed the combination sums.
                                    if (loadCase == null || simpleLoadCases.LastIndexOf(loadCase) >= 0)
                                        retMaps.Add(newGraph);
                                    else
                                        auxMaps.Add(newGraph);
                                }
                            }
                            else
                            {
                                if (loadCase == null || simpleLoadCases.LastIndexOf(loadCase) >= 0)
                                    retMaps.Add(measure);
                                else
                                    auxMaps.Add(measure);
                            }
                        }
                        else if (IsConvertableMeasurement3(measure.ResultType.ToString(), out nameXX, out nameYY, out nameXY))
                        {
                            // A three-name group is a planar symmetric tensor (XX, YY, XY),
                            // rotated by ForcesTransformation.
                            SurfaceGraph surfxx = baseList.Find(g => g.ResultType.ToString() == nameXX);
                            if (surfxx == null)
                                surfxx = addList.Find(g => g.ResultType.ToString() == nameXX);
                            SurfaceGraph surfxy = baseList.Find(g => g.ResultType.ToString() == nameXY);
                            if (surfxy == null)
                                surfxy = addList.Find(g => g.ResultType.ToString() == nameXY);
                            SurfaceGraph surfyy = baseList.Find(g => g.ResultType.ToString() == nameYY);
                            if (surfyy == null)
                                surfyy = addList.Find(g => g.ResultType.ToString() == nameYY);

                            // All three tensor components must be found, or the measure is emitted
                            // unrotated.
                            if (surfxx != null && surfxy != null && surfyy != null)
                            {
                                Matrix3 matrix1 = Matrix3.RotationByZX(
                                    new Vector3(local_cs.BasisZ.X, local_cs.BasisZ.Y, local_cs.BasisZ.Z),
                                    new Vector3(local_cs.BasisX.X, local_cs.BasisX.Y, local_cs.BasisX.Z));
                                Matrix3 matrix2 = Matrix3.RotationByZX(
                                    new Vector3(local_cs_tr.BasisZ.X, local_cs_tr.BasisZ.Y, local_cs_tr.BasisZ.Z),
                                    new Vector3(local_cs_tr.BasisX.X, local_cs_tr.BasisX.Y, local_cs_tr.BasisX.Z));
                                // The same frame-to-frame rotation as for the vector pairs is
                                // built here.
                                Matrix3 matrix = matrix2 * matrix1.Transpose();
                                List<double> txx = new List<double>(surfxx.Values);
                                List<double> tyy = new List<double>(surfyy.Values);
                                List<double> txy = new List<double>(surfxy.Values);
                                // The argument order is XX, XY, YY, which differs from the order
                                // in which the copies are made just above.
                                ForcesTransformation(matrix, ref txx, ref txy, ref tyy);
                                SurfaceGraph newGraph = null;
                                if (measure.ResultType.ToString() == nameXX)
                                    newGraph = new SurfaceGraph(measure.Points, txx, measure.ElementId, measure.LoadId, measure.ResultType, local_cs_tr, measure.DomainDisplayUnitType, measure.ValueDisplayUnitType);
                                else if (measure.ResultType.ToString() == nameYY)
                                    newGraph = new SurfaceGraph(measure.Points, tyy, measure.ElementId, measure.LoadId, measure.ResultType, local_cs_tr, measure.DomainDisplayUnitType, measure.ValueDisplayUnitType);
                                else if (measure.ResultType.ToString() == nameXY)
                                    newGraph = new SurfaceGraph(measure.Points, txy, measure.ElementId, measure.LoadId, measure.ResultType, local_cs_tr, measure.DomainDisplayUnitType, measure.ValueDisplayUnitType);

                                if (newGraph != null)
                                {
                                    if (loadCase == null || simpleLoadCases.LastIndexOf(loadCase) >= 0)
                                        retMaps.Add(newGraph);
                                    else
                                        auxMaps.Add(newGraph);
                                }
                            }
                            else
                            {
                                // An incomplete tensor group falls back to the unrotated base
                                // graph.
                                if (loadCase == null || simpleLoadCases.LastIndexOf(loadCase) >= 0)
                                    retMaps.Add(measure);
                                else
                                    auxMaps.Add(measure);
                            }
                        }
                        else
                        {
                            // Measurements outside any convertible group are emitted unchanged.
                            if (loadCase == null || simpleLoadCases.LastIndexOf(loadCase) >= 0)
                                retMaps.Add(measure);
                            else
                                auxMaps.Add(measure);
                        }
                    }
                }
                else
                {
                    // With no frame change, all base graphs are emitted as built in local_cs.
                    if (loadCase == null || simpleLoadCases.LastIndexOf(loadCase) >= 0)
                        retMaps.AddRange(baseList);
                    else
                        auxMaps.AddRange(baseList);
                }

                return true;
            }

            // Reached when the coordinate list lengths differ; the case counts as processed but
            // yields no graphs.
            return true;
        }
        /// <summary>
        /// Returns graphs for the elements in elementIds that have stored results. It covers simple
        /// load cases, load-case-independent values and linear load combinations, with the
        /// combinations summed from the per-case graphs. Auxiliary per-case graphs are used only as
        /// summands and are not returned.
        /// </summary>
        private IList<SurfaceGraph> GetSurfaceGraphs(ICollection<ElementId> elementIds, ICollection<ElementId> loadCasesOrCombinations, ICollection<int> resultsIndexes, SurfaceGraphParameters surfaceGraphMode)
        {
            
            // Stored results are loaded lazily on first query; later calls reuse the loaded state.
            if (state == State.NotLoaded)
                LoadFromESStorage(); 
            Schema analysisSchema;
            int version;
            // Provided data has no schema, so version is -1 and schema is null. Only the
            // extensible-storage branch below reads them.
            if (state == State.Provided)
            {
                version = -1;
            }
            else
            {
                analysisSchema = BuildAnalysisSchema();
                version = ResultsAccess.ParseExtensibleStorageVersion(analysisSchema);
            }
 
            Schema schema;
            if (state == State.Provided)
            {
                schema = null;
            }
            else
            {
                schema = BuildSchemaForElement(); 
            }
            // Every non-null id whose element is not a LoadCombination counts as a simple case,
            // even when the document returns no element for it.
            List<ElementId> simpleLoadCases = new List<ElementId>();
            Dictionary<string, ElementId> nameSet = new Dictionary<string, ElementId>();
            foreach (ElementId loadCaseOrCombination in loadCasesOrCombinations)
            {
                if (loadCaseOrCombination == null)
                    continue;
                Element el = resultsAccess.doc.GetElement(loadCaseOrCombination);
                if (el is LoadCombination)
                    continue;
                simpleLoadCases.Add(loadCaseOrCombination);
                // Only real LoadCase elements are indexed by name, and the names must be unique,
                // because Dictionary.Add throws ArgumentException on a repeated key.
                if (el is LoadCase)
                    nameSet.Add(el.Name, loadCaseOrCombination); 
            }
            List<ElementId> fullList;
            Dictionary<string, ElementId> fullNameSet;
            // FillLoadCombinations produces fullList, the load cases to process, and fullNameSet,
            // the name lookup used when summing combination components.
            FillLoadCombinations(simpleLoadCases, loadCasesOrCombinations, ref nameSet, out fullList, out fullNameSet); 

            IEnumerable<ElementId> queryIds;
            // Only elements that actually hold results are queried: keys of the in-memory tree for
            // Provided data, otherwise the package's element list.
            if (state == State.Provided)
            {
                queryIds = elementIds.Intersect(resultsTreeStorage.Keys.Select(k => new ElementId(k)));
            }
            else
            {
                queryIds = elementIds.Intersect(elements);
            }

            List<SurfaceGraph> retGraphs = new List<SurfaceGraph>(elementIds.Count * loadCasesOrCombinations.Count * resultsIndexes.Count);
            // Graphs are gathered per element, so combination sums only ever mix graphs of the
            // same element.
            foreach (ElementId elemId in queryIds)
            {
                List<SurfaceGraph> retPerLoadCase = new List<SurfaceGraph>(fullList.Count * resultsIndexes.Count);
                List<SurfaceGraph> auxPerLoadCase = new List<SurfaceGraph>(fullList.Count*resultsIndexes.Count);

                // Elements no longer present in the document are skipped.
                Element add = resultsAccess.doc.GetElement(elemId);
                if (add == null)
                    continue; 

                // простые 
                if (state == State.Provided)
                {
                    // In the Provided tree, every stored load case of the element is processed,
                    // not just the requested ones. Routing by simpleLoadCases in ProcessCase
                    // decides which are returned.
                    if (resultsTreeStorage.ContainsKey(elemId.IntegerValue)) {
                        var tdata = resultsTreeStorage[elemId.IntegerValue];
                        foreach (var ldind in tdata.Keys)
                        {
                            var loadCase = new ElementId(ldind);
                            // A false result only means that case produced no graphs; the loop
                            // moves on either way.
                            if (!ProcessCase(simpleLoadCases, elemId, loadCase, ref retPerLoadCase,
                                ref auxPerLoadCase, resultsIndexes, surfaceGraphMode, null))
                            {
                                continue;
                            }
                        }
                    }
                }
                else
                {
                    // In extensible storage, each element holds a map from load case id to a
                    // results entity. Cases in fullList without an entry, or with an invalid
                    // entity, are skipped.
                    Entity info = add.GetEntity(schema);
                    IDictionary<ElementId, Entity> entityMap = info.Get<IDictionary<ElementId, Entity>>(fieldLoadCasesMap);
                    foreach (ElementId loadCase in fullList)
                    {
                        if (!entityMap.ContainsKey(loadCase))
                            continue;
                        Entity values_ = entityMap[loadCase];
                        if (values_.IsValid())
                        {
                            if (!ProcessCase(simpleLoadCases, elemId, loadCase, ref retPerLoadCase,
                                ref auxPerLoadCase, resultsIndexes, surfaceGraphMode, values_))
                            {
                                continue;
                            }
                        }
                    }
                    // CASE 
                    if (version >= 8)
                    {
                        // Schema version 8 and later also store a load-case-independent entity,
                        // processed with a null load case so its graphs always reach the returned
                        // list.
                        Entity values_ = info.Get<Entity>(fieldLoadCase);
                        if (values_.IsValid())
                        {
                            ProcessCase(simpleLoadCases, elemId, null, ref retPerLoadCase,
                                ref auxPerLoadCase, resultsIndexes, surfaceGraphMode, values_);
                        }
                    }
                }

                // совмещенные нагружения
                foreach (ElementId loadCombination in loadCasesOrCombinations)
                {
                    // Null ids and ids that are not LoadCombination elements are skipped here,
                    // since simple cases were handled above.
                    if (loadCombination == null)
                        continue;
                    var lc = resultsAccess.doc.GetElement(loadCombination) as LoadCombination;
                    if (lc == null)
                        continue;
                    // только существующие результаты 
                    foreach (int measurement_index in resultsIndexes)
                    {
                        // A measurement whose name does not parse as a SurfaceResultType is
                        // matched as Unknown.
                        SurfaceResultType type = SurfaceResultType.Unknown;
                        SurfaceResultType resType;
                        if (Enum.TryParse(measurements[measurement_index].Name, out resType))
                            type = resType; 
                        SurfaceGraph resultMesurement = null;
                        // Only linear combinations are summed. Other combination types produce no
                        // graph.
                        if (lc.Type == LoadCombinationType.Linear)
                        {
                            var list = lc.GetComponents();
                          
                            int listCount = list.Count;
                            for (int i = 0; i < listCount; ++i)
                            {
                                // Components are matched by the name of their load case or
                                // combination, through fullNameSet, rather than by id.
                                string name = lc.Document.GetElement(list[i].LoadCaseOrCombinationId).Name;
                                double factor = list[i].Factor;
                                if (fullNameSet.ContainsKey(name))
                                {
                                    ElementId id = fullNameSet[name];
                                    // The summand is looked up first among returned graphs, then
                                    // among auxiliary ones. Components without a matching graph
                                    // are left out of the sum.
                                    SurfaceGraph measure = FindSurfaceGraphByTypeAndCase(retPerLoadCase, type, id);
                                    if (measure == null)
                                        measure = FindSurfaceGraphByTypeAndCase(auxPerLoadCase, type, id);
                                    if (measure != null)
                                    {
                                        // The first found component starts the sum scaled by its
                                        // factor and tagged with the combination id; each further
                                        // component is added scaled by its own factor. For
                                        // example, factors 1.35 and 1.5 give 1.35·A + 1.5·B.
                                        if (resultMesurement == null)
                                            resultMesurement = measure.Multiply(factor, lc.Id);
                                        else
                                            resultMesurement = resultMesurement.AddMultiplied(factor, measure);
                                    }
                                }
                            }
                        }

                        // The combination graph is added to the returned list only if at least one
                        // component contributed.
                        if (resultMesurement != null)
                            retPerLoadCase.Add(resultMesurement);
                    }
                }
                // auxPerLoadCase is discarded here, so graphs of cases that were not requested
                // never reach the caller.
                retGraphs.AddRange(retPerLoadCase);
            } // foreach by elementId
            return retGraphs;
        }

#region    Calc2
        /// <summary>
        /// Puts the planar symmetric tensor [[xx, xy], [xy, yy]] in the upper 2×2 block of a 3×3
        /// matrix with zeros elsewhere, forms matrix·F·matrixT, and reads the rotated components
        /// back. Under ordinary matrix products, a 90° rotation about Z turns xx=1, yy=0, xy=0 into
        /// xx=0, yy=1.
        /// </summary>
        static void ForceTransformation(Matrix3 matrix, Matrix3 matrixT, ref double xx, ref double xy, ref double yy)
        {
            Matrix3 f = new Matrix3();
            f[0, 0] = xx;
            f[1, 1] = yy;
            f[0, 1] = f[1, 0] = xy;
            f[2, 2] = 0;
            // matrixT is passed in so the transpose is computed once per list, not once per point.
            f = matrix * f * matrixT;
            xx = f[0, 0];
            yy = f[1, 1];
            xy = f[0, 1];
        }

        /// <summary>
        /// Rotates each point's two planar vectors (lx1, ly1) and (lx2, ly2) by matrix, with the z
        /// component set to 0, and writes the results back into the lists in place.
        /// </summary>
        static void AreasTransformation(Matrix3 matrix, ref List<double> lx1, ref List<double> ly1, ref List<double> lx2, ref List<double> ly2)
        {
            // vz is the negated third row of matrix. When it matches BasisZ, the rotation flips
            // the normal, and the two vector pairs then swap roles.
            XYZ vz = new XYZ(-matrix[2, 0], -matrix[2, 1], -matrix[2, 2]);
            bool exchange = vz.IsAlmostEqualTo(XYZ.BasisZ);
            int n = lx1.Count;
            // If the four lists differ in length, nothing is changed.
            if (n == ly1.Count && n == lx2.Count && n == ly2.Count)
            {
                for (int i = 0; i < n; ++i)
                {
                    Vector3 v1 = new Vector3(lx1[i], ly1[i], 0);
                    Vector3 v2 = new Vector3(lx2[i], ly2[i], 0);
                    v1 = matrix * v1;
                    v2 = matrix * v2;
                    // When the normal is flipped, the rotated second pair is stored in the first
                    // pair's slots and the first in the second's.
                    if (exchange)
                    {
                        lx1[i] = v2.X;
                        ly1[i] = v2.Y;
                        lx2[i] = v1.X;
                        ly2[i] = v1.Y;
                    }
                    else
                    {
                        lx1[i] = v1.X;
                        ly1[i] = v1.Y;
                        lx2[i] = v2.X;
                        ly2[i] = v2.Y;
                    }
                }
            }
        }
        /// <summary>
        /// Rotates each point's planar tensor (xx, xy, yy) with ForceTransformation and writes the
        /// results back into the lists in place. Lists of unequal length are left unchanged.
        /// </summary>
        static void ForcesTransformation(Matrix3 matrix, ref List<double> lxx, ref List<double> lxy, ref List<double> lyy)
        {
            XYZ vz = new XYZ(-matrix[2, 0], -matrix[2, 1], -matrix[2, 2]);
            // The same flipped-normal test as in AreasTransformation decides the sign handling.
            bool exchange = vz.IsAlmostEqualTo(XYZ.BasisZ);
            Matrix3 matrixT = matrix.Transpose();
            int n = lxx.Count;
            if (n == lxy.Count && n == lyy.Count)
            {
                for (int i = 0; i < n; ++i)
                {
                    double mxx = lxx[i];
                    double mxy = lxy[i];
                    double myy = lyy[i];
                    ForceTransformation(matrix, matrixT, ref mxx, ref mxy, ref myy);
                    // With a flipped normal, the rotated normal components xx and yy change sign
                    // while xy keeps its sign.
                    if (exchange)
                    {
                        lxx[i] = -mxx;
                        lxy[i] = mxy;
                        lyy[i] = -myy;
                    }
                    else
                    {
                        lxx[i] = mxx;
                        lxy[i] = mxy;
                        lyy[i] = myy;
                    }
                }
            }
        }
#endregion
        /// <summary>
        /// Returns a new list of n zeros, used to stand in for a coordinate stored in Zero mode. n
        /// of zero gives an empty list.
        /// </summary>
        private static List<double> FillWithZeros(int n)
        {
            List<double> retList = new List<double>(n);
            for (int i = 0; i < n; i++)
                retList.Add(0.0);
            return retList; 
        }
    }
}
