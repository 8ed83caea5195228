/*
 * Builds or reuses prestressing-steel material diagrams in the model's collection of
 * MaterialDiagram objects from an IMaterialPrestressingDiagramParam, by one of two routes. When
 * the param yields a non-empty integer id list, each id resolves a material through MaterialHelper
 * and gets one ULS and one SLS diagram, both shaped from a single discretized polygon or, unless
 * the param flag is set, from Eurocode-style curves. Otherwise a polygon is built from the param's
 * point list and one diagram is made for the material found by MaterialLookup and the requested
 * combination. CreateDiagramPolygon and GetOriginSegmentSlope prepare that point list, and
 * GetEcenUlsPrestressDiagram derives a five-point stress-strain polygon from the steel's
 * properties.
 */
namespace SyneLin.DRDesign.Commands
{
    /// <summary>
    /// Fixed GUID that gives the command class a stable COM/interop identity.
    /// </summary>
    [System.Runtime.InteropServices.Guid("0D8A1463-2956-4620-912C-BDB993219E6C")]
    public sealed class CreateMaterialPrestressingDiagramCommand : DRDesignCommandBase
    {
        /// <summary>
        /// Built from the value 1 and passed to InstanceHolder0466 to read the safety factor from
        /// the concrete setup; the diagram lookups below compare against CombinationType.ULS
        /// instead.
        /// </summary>
        private const GALVENO.Analysis.CombinationType UlsCombination = (GALVENO.Analysis.CombinationType)1;

        public CreateMaterialPrestressingDiagramCommand()
        {
        }

        /// <summary>
        /// Does no work of its own and hands the context, param and model to Singletons.Token068.
        /// </summary>
        public override object ExecuteCommand(SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext context, object param, IDRModel2D model)
        {
            return Singletons.Token068.Invoke(context, param, model);
        }

        public static MaterialDiagram Execute(SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext context, object param, IDRModel2D model)
        {
            // An `as` cast, so diagramParam is null when param has another type; that null then
            // goes into the first SingletonHolder1348 call.
            IMaterialPrestressingDiagramParam diagramParam = param as IMaterialPrestressingDiagramParam;
            DRMaterial material = null;
            MaterialDiagram diagram = null;
            CI.Geometry2D.IPolygon2D polygon;
            PrestressingDiagram prestressingDiagram;
            if (Singletons.SingletonHolder1348.Call(diagramParam) != null)
            {
                if (Singletons.Holder030.Call(Singletons.SingletonHolder1348.Call(diagramParam)) > 0)
                {
                    // Called once with the context and the id list, before the discretization is
                    // set up and before any material is resolved.
                    Singletons.SharedHolder054.Call(context, Singletons.SingletonHolder1348.Call(diagramParam));
                    CI.Geometry2D.GeomTools2D.DiscretizationParam discretization = Singletons.DiscretizationFactory.Invoke();
                    // The discretization takes the three values 1e+12, 1 and 5d through separate
                    // setters before the polygon from Holder114 is discretized; all ids in the
                    // loop share that one discretized polygon.
                    Singletons.SingletonHolder0132.Call(discretization, 1e+12);
                    Singletons.DiscretizationMinCount.Call(discretization, 1);
                    Singletons.InstanceHolder1068.Call(discretization, 5d);
                    CI.Geometry2D.IPolygon2D discretizedPolygon = Singletons.InstanceHolder05510.Invoke(Singletons.SingletonHolder022.Invoke(Singletons.Holder114.Call(diagramParam)), discretization);
                    // A struct List<int>.Enumerator, advanced and read by ref through helpers so
                    // its position is kept; the finally block disposes it even if creating a
                    // diagram throws.
                    System.Collections.Generic.List<int>.Enumerator idEnumerator = Singletons.ObjectHolder089.Call(Singletons.SingletonHolder1348.Call(diagramParam));
                    try
                    {
                        while (Singletons.EnumeratorAdvancer.Invoke(ref idEnumerator))
                        {
                            int reinforcementId = Singletons.Token075.Invoke(ref idEnumerator);
                            // The material key is resource string 9385 formatted with the integer
                            // id, so each id can resolve to a different prestressing material.
                            material = MaterialHelper.GetPrestressingFromReinforcement(context, model, Singletons.SingletonHolder0894.Invoke(Singletons.ResourceStringProvider.GetString(9385), (object)reinforcementId));
                            System.Collections.Generic.IEnumerable<MaterialDiagram> ulsCandidates = System.Linq.Enumerable.OfType<MaterialDiagram>((System.Collections.IEnumerable)Singletons.SharedSlot123.Call(model));
                            // Reuse needs reference equality on the material and a ULS
                            // combination, so a diagram with the same material but the SLS
                            // combination does not count.
                            diagram = System.Linq.Enumerable.FirstOrDefault<MaterialDiagram>(ulsCandidates, d => object.ReferenceEquals(Singletons.SentinelHolder51.Call(d), material) && Singletons.SingletonHolder0452.Call(d) == CombinationType.ULS);
                            if (diagram == null)
                            {
                                PrestressingDiagram ulsDiagram = Singletons.PrestressingDiagramFactory.Invoke(Singletons.SingletonHolder0533.Invoke(discretizedPolygon), Singletons.ParamAccessor.Call(diagramParam));
                                // When the flag is false, a non-null Eurocode ULS curve replaces
                                // the polygon-based diagram. The same flag is then passed to
                                // Token005.
                                if (!Singletons.ParamFlagReader.Call(diagramParam))
                                {
                                    PrestressingDiagram ecenUlsDiagram = GetEcenUlsPrestressDiagram(model, material);
                                    if (ecenUlsDiagram != null)
                                    {
                                        ulsDiagram = ecenUlsDiagram;
                                    }
                                }

                                diagram = Singletons.Token005.Call(Singletons.ModelAccessor.Call(model), context, material, ulsDiagram, Singletons.ParamFlagReader.Call(diagramParam)) as MaterialDiagram;
                                // New diagrams get the label from the param and an explicit
                                // combination. The later lookups match on that combination, so
                                // running the command again finds these diagrams instead of making
                                // duplicates.
                                Singletons.SingletonHolder0972.Call(diagram, Singletons.ParamLabelReader.Call(diagramParam));
                                Singletons.SelfHolder040.Call(diagram, CombinationType.ULS);
                            }

                            System.Collections.Generic.IEnumerable<MaterialDiagram> slsCandidates = System.Linq.Enumerable.OfType<MaterialDiagram>((System.Collections.IEnumerable)Singletons.SharedSlot123.Call(model));
                            // The SLS pass repeats the ULS steps with
                            // TendonHelper.GetEcenSlsPrestressDiagram and SingletonHolder0973; it
                            // overwrites diagram, so only the SLS result survives the iteration.
                            diagram = System.Linq.Enumerable.FirstOrDefault<MaterialDiagram>(slsCandidates, d => object.ReferenceEquals(Singletons.SentinelHolder51.Call(d), material) && Singletons.SingletonHolder0452.Call(d) == CombinationType.SLS);
                            if (diagram == null)
                            {
                                PrestressingDiagram slsDiagram = Singletons.PrestressingDiagramFactory.Invoke(Singletons.SingletonHolder0533.Invoke(discretizedPolygon), Singletons.ParamAccessor.Call(diagramParam));
                                if (!Singletons.ParamFlagReader.Call(diagramParam))
                                {
                                    PrestressingDiagram ecenSlsDiagram = TendonHelper.GetEcenSlsPrestressDiagram(model, material);
                                    if (ecenSlsDiagram != null)
                                    {
                                        slsDiagram = ecenSlsDiagram;
                                    }
                                }

                                diagram = Singletons.SingletonHolder0973.Call(Singletons.ModelAccessor.Call(model), context, material, slsDiagram, Singletons.ParamFlagReader.Call(diagramParam)) as MaterialDiagram;
                                Singletons.SingletonHolder0972.Call(diagram, Singletons.ParamLabelReader.Call(diagramParam));
                                Singletons.SelfHolder040.Call(diagram, CombinationType.SLS);
                            }
                        }
                    }
                    finally
                    {
                        idEnumerator.Dispose();
                    }

                    // Returns what the last id's SLS step found or created. Diagrams for earlier
                    // ids and the ULS diagrams stay only in the model. A non-empty list never
                    // reaches the point-list route below.
                    return diagram;
                }
            }

            // The point-list route needs a non-null list with a count of at least two; with zero
            // or one point the command returns null and creates nothing.
            if (Singletons.SingletonHolder38.Call(diagramParam) == null || Singletons.Holder020.Call(Singletons.SingletonHolder38.Call(diagramParam)) < 2)
            {
                return null;
            }

            polygon = CreateDiagramPolygon(Singletons.SingletonHolder38.Call(diagramParam));
            material = Singletons.MaterialLookup.Invoke(SyneLin.DRDesign.Data.MaterialType.PrestressingSteel, Singletons.SingletonHolder1169.Call(diagramParam));
            if (material == null)
            {
                return null;
            }

            prestressingDiagram = Singletons.PrestressingDiagramFactory.Invoke(Singletons.SingletonHolder0533.Invoke(polygon), Singletons.ParamAccessor.Call(diagramParam));
            // Unlike the id route, this lookup matches on the material alone, so any existing
            // diagram for that material is returned whatever its combination.
            diagram = System.Linq.Enumerable.FirstOrDefault<MaterialDiagram>(System.Linq.Enumerable.OfType<MaterialDiagram>((System.Collections.IEnumerable)Singletons.SharedSlot123.Call(model)), d => object.ReferenceEquals(Singletons.SentinelHolder51.Call(d), material));
            if (diagram == null)
            {
                // For SLS the diagram comes from the Eurocode SLS curve with flag false, and the
                // polygon-based prestressingDiagram goes unused. Every other combination passes
                // prestressingDiagram with flag true.
                if (Singletons.ParamCombinationReader.Call(diagramParam) == CombinationType.SLS)
                {
                    diagram = Singletons.SingletonHolder0973.Call(Singletons.ModelAccessor.Call(model), context, material, TendonHelper.GetEcenSlsPrestressDiagram(model, material), false) as MaterialDiagram;
                }
                else
                {
                    diagram = Singletons.Token005.Call(Singletons.ModelAccessor.Call(model), context, material, prestressingDiagram, true) as MaterialDiagram;
                }

                Singletons.SingletonHolder0972.Call(diagram, Singletons.ParamLabelReader.Call(diagramParam));
                // The combination stored on the new diagram is the one read from the param, so it
                // matches the branch taken above.
                Singletons.SelfHolder040.Call(diagram, Singletons.ParamCombinationReader.Call(diagramParam));
            }

            return diagram;
        }

        private static CI.Geometry2D.IPolygon2D CreateDiagramPolygon(System.Collections.Generic.IEnumerable<System.Windows.Point> points)
        {
            // default(Point) is (0,0). Each point's difference from it is tested by
            // InstanceHolder1102 with tolerance 1e-06, and EnsureMonotonicPoints is applied only
            // when no point passes that test.
            if (!System.Linq.Enumerable.Any<System.Windows.Point>(points, p => Singletons.InstanceHolder1102.Invoke(Singletons.PointDifferenceCalculator.Invoke(p, default(System.Windows.Point)), 1e-06)))
            {
                points = MaterialHelper.EnsureMonotonicPoints(points);
            }

            CI.Geometry2D.Polygon2D polygon = Singletons.SingletonHolder0533.Invoke(points);
            // The slope is NaN when no origin point or suitable neighbour exists. It is passed to
            // ReorderPolygonFromFirstPoint only when SelfHolder033 rejects it.
            double originSlope = GetOriginSegmentSlope(polygon);
            if (!Singletons.SelfHolder033.Invoke(originSlope))
            {
                MaterialHelper.ReorderPolygonFromFirstPoint(polygon, originSlope);
            }

            return polygon;
        }

        /// <summary>
        /// Finds the first vertex passing the same origin test used in CreateDiagramPolygon and
        /// returns SelfHolder116 of the Lintel/Tundra ratio of its neighbour. The following
        /// neighbour is tried first and the preceding one second; each is used only if
        /// InstanceHolder0818 accepts its Lintel value against 0 with tolerance 0.001.
        /// </summary>
        private static double GetOriginSegmentSlope(CI.Geometry2D.IPolygon2D polygon)
        {
            if (System.Linq.Enumerable.Any<System.Windows.Point>((System.Collections.Generic.IEnumerable<System.Windows.Point>)polygon, p => Singletons.InstanceHolder1102.Invoke(Singletons.PointDifferenceCalculator.Invoke(p, default(System.Windows.Point)), 1e-06)))
            {
                System.Windows.Point origin = System.Linq.Enumerable.FirstOrDefault<System.Windows.Point>((System.Collections.Generic.IEnumerable<System.Windows.Point>)polygon, p => Singletons.InstanceHolder1102.Invoke(Singletons.PointDifferenceCalculator.Invoke(p, default(System.Windows.Point)), 1e-06));
                int originIndex = Singletons.SingletonHolder0904.Call(System.Linq.Enumerable.ToList<System.Windows.Point>((System.Collections.Generic.IEnumerable<System.Windows.Point>)polygon), origin);
                System.Windows.Point neighbour;
                // Bounds check so the following neighbour is read only when originIndex + 1 is
                // below the count from Holder020; an origin at the last vertex falls through to
                // the preceding neighbour.
                if (originIndex + 1 < Singletons.Holder020.Call(polygon))
                {
                    neighbour = Singletons.PointAtIndex.Call(polygon, originIndex + 1);
                    if (Singletons.InstanceHolder0818.Invoke(Singletons.Lintel.Invoke(ref neighbour), 0d, 0.001))
                    {
                        System.Windows.Point nextPoint = Singletons.PointAtIndex.Call(polygon, originIndex + 1);
                        return Singletons.SelfHolder116.Invoke(Singletons.Lintel.Invoke(ref nextPoint) / Singletons.Tundra.Invoke(ref nextPoint));
                    }
                }

                // An origin at index 0 has no preceding neighbour, so with no usable following one
                // the method ends with NaN.
                if (originIndex > 0)
                {
                    neighbour = Singletons.PointAtIndex.Call(polygon, originIndex - 1);
                    if (Singletons.InstanceHolder0818.Invoke(Singletons.Lintel.Invoke(ref neighbour), 0d, 0.001))
                    {
                        System.Windows.Point previousPoint = Singletons.PointAtIndex.Call(polygon, originIndex - 1);
                        return Singletons.SelfHolder116.Invoke(Singletons.Lintel.Invoke(ref previousPoint) / Singletons.Tundra.Invoke(ref previousPoint));
                    }
                }
            }

            return double.NaN;
        }

        /// <summary>
        /// Returns null for a null material or when any of three steel properties passes its
        /// tolerance test (0.001, 0.001, 1e-06). It throws with resource string 18520 when the
        /// material is not DRMaterialPrestressSteelEc2.
        /// </summary>
        private static PrestressingDiagram GetEcenUlsPrestressDiagram(IDRModel2D model, DRMaterial material)
        {
            if (material == null)
            {
                return null;
            }

            DRMaterialPrestressSteelEc2 prestressSteel = material as DRMaterialPrestressSteelEc2;
            if (prestressSteel != null)
            {
                if (Singletons.InstanceHolder1102.Invoke(Singletons.InstanceHolder10010.Call(prestressSteel), 0.001) || (Singletons.InstanceHolder1102.Invoke(Singletons.Holder19.Call(prestressSteel), 0.001) || Singletons.InstanceHolder1102.Invoke(Singletons.InstanceHolder1186.Call(prestressSteel), 1e-06)))
                {
                    return null;
                }

                // The defaults of 0.9 times the InstanceHolder1186 value and a factor of 1.15 are
                // used unless the model's setup is an IConcSetupECEN, which then supplies both.
                double ultimateStrain = 0.9 * Singletons.InstanceHolder1186.Call(prestressSteel);
                double safetyFactor = 1.15;
                double ultimateStress, yieldStress, yieldStrain, compressionStress, compressionStrain, limitStrain, limitStress;
                if (Singletons.SingletonHolder0754.Call(model) != null)
                {
                    if (Singletons.SingletonHolder0754.Call(model) is GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN)
                    {
                        GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN concreteSetup = Singletons.SingletonHolder0754.Call(model) as GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN;
                        safetyFactor = concreteSetup != null ? Singletons.InstanceHolder0466.Call(concreteSetup, UlsCombination) : safetyFactor;
                        ultimateStrain = concreteSetup != null ? Singletons.EcenModulusCalculator.Call(concreteSetup, Singletons.InstanceHolder1186.Call(prestressSteel), null) : ultimateStrain;
                    }
                }

                ultimateStress = Singletons.SingletonHolder593.Call(prestressSteel, safetyFactor);
                // Worked example with Holder037 = 1600, factor 1.15 and Holder19 = 195000:
                // yieldStress ≈ 1391.3, yieldStrain ≈ 0.00713, compressionStress ≈ 695.65 and
                // compressionStrain ≈ 0.00357.
                yieldStress = Singletons.Holder037.Call(prestressSteel) / safetyFactor;
                yieldStrain = yieldStress / Singletons.Holder19.Call(prestressSteel);
                compressionStress = yieldStress / 2d;
                compressionStrain = compressionStress / Singletons.Holder19.Call(prestressSteel);
                limitStrain = 0.06;
                // The compression branch continues from compressionStrain to strain 0.06 with
                // slope Holder19 × 1e-05. With the numbers above: 695.65 + (0.06 − 0.00357) ×
                // 195000 × 1e-05 ≈ 695.76.
                limitStress = compressionStress + (limitStrain - compressionStrain) * Singletons.Holder19.Call(prestressSteel) * 1e-05;
                CI.Geometry2D.Polygon2D polygon = Singletons.Token017.Invoke();
                // The five points run from the most negative strain through the origin to
                // ultimateStrain. Strain rises only if ultimateStrain exceeds yieldStrain, which
                // depends on the setup-derived value.
                Singletons.InstanceHolder0397.Call(polygon, new System.Windows.Point(-limitStrain, -limitStress));
                Singletons.InstanceHolder0397.Call(polygon, new System.Windows.Point(-compressionStrain, -compressionStress));
                Singletons.InstanceHolder0397.Call(polygon, new System.Windows.Point(0d, 0d));
                Singletons.InstanceHolder0397.Call(polygon, new System.Windows.Point(yieldStrain, yieldStress));
                Singletons.InstanceHolder0397.Call(polygon, new System.Windows.Point(ultimateStrain, ultimateStress));
                // The finished polygon is passed to PrestressingDiagramFactory with the argument
                // 3, while the other factory calls pass the value from ParamAccessor.
                return Singletons.PrestressingDiagramFactory.Invoke(polygon, 3);
            }

            throw Singletons.InstanceHolder1137.Invoke(Singletons.ResourceStringProvider.GetString(18520));
        }
    }
}
