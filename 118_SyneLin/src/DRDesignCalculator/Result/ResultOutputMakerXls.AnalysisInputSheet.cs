/*
 * Builds the analysis-input worksheet from the materials, reinforcement, tendons and member parts
 * of a design, writing header texts from ResourceStrings and values into numbered cells.
 * FillResultSheet moves one shared row counter down through six sections in fixed order: concrete,
 * reinforcement, prestressing steel, bond, bar and tendon to part mapping, and member parts. Each
 * section after the first starts with one blank row, a title row and a header row. Material
 * diagrams, parts, polygons and model lookups all come from the first entry of the class field
 * nonLinearResults, so that field must hold at least one result before the call. The bond section
 * also fills the class fields bondNames and bondsById, which keep their entries after the method
 * returns.
 */
namespace SyneLin.DRDesignCalculator.Result
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using SyneLinWsDRDesign = SyneLin.DRDesign;
    using AnalysisModel;
    using GALVENO;
    using Singletons;

    #endregion Using Directives

    public partial class ResultOutputMakerXls
    {
        /// <summary>
        /// Writes every section onto xls starting at row 1, and each block leaves row on its last
        /// written line so the next block can begin with row++. Headers switch between an EC layout
        /// and an ACI layout, but the cells of each data row follow the actual type of that row's
        /// material, so in a mixed model only the headers follow the first member part.
        /// physicalParameters may be null; it is read only for the long-term loading value of
        /// concrete.
        /// </summary>
        private void FillResultSheet(ExcelSheet xls, IEnumerable<SyneLinWsDRDesign.MemberPart2D> listMemberPart, IEnumerable<SyneLinWsDRDesign.IReinforcement2D> listReinforce, IEnumerable<SyneLinWsDRDesign.ITendon2D> listTendons, IEnumerable<SyneLinWsDRDesign.PhysicalParameter> physicalParameters)
        {
            // Defaults to the EC layout; an empty listMemberPart makes FirstOrDefault return null,
            // the is test fails and the EC headers are kept.
            bool isEC = true;

            if (listMemberPart.Select(m => m.Material).FirstOrDefault() is GALVENO.StructModel.Libraries.Material.American.IMatConcreteACI)
            {
                isEC = false;
            }

            // The sheet name and the title go first, and the concrete column headers go on row 2.
            xls.Name = ResourceStrings.GetText(2484);
            int row = 1;
            xls.Cells[row, 1].CellText = ResourceStrings.GetText(2533);

            row++;
            xls.Cells[row, 1].CellText = ResourceStrings.GetText(2248);

            // EC concrete uses header columns 2 to 8, ACI only 2 to 4, which matches the cells
            // filled for IMatConcreteACI below; columns 9 onward are shared by both layouts.
            if (isEC)
            {
                xls.Cells[row, 2].CellText = ResourceStrings.GetText(2624);
                xls.Cells[row, 3].CellText = ResourceStrings.GetText(2631);
                xls.Cells[row, 4].CellText = ResourceStrings.GetText(2638);
                xls.Cells[row, 5].CellText = ResourceStrings.GetText(2647);
                xls.Cells[row, 6].CellText = ResourceStrings.GetText(2666);
                xls.Cells[row, 7].CellText = ResourceStrings.GetText(2675);
                xls.Cells[row, 8].CellText = ResourceStrings.GetText(2686);
            }
            else
            {
                xls.Cells[row, 2].CellText = ResourceStrings.GetText(2711);
                xls.Cells[row, 3].CellText = ResourceStrings.GetText(2714);
                xls.Cells[row, 4].CellText = ResourceStrings.GetText(2717);
            }

            // Columns 18 and 25 are left without a header; they receive the Y values of the point
            // lists whose X values go into columns 17 and 24.
            xls.Cells[row, 9].CellText = ResourceStrings.GetText(2724);
            xls.Cells[row, 10].CellText = ResourceStrings.GetText(2745);
            xls.Cells[row, 11].CellText = ResourceStrings.GetText(2770);
            xls.Cells[row, 12].CellText = ResourceStrings.GetText(2795);
            xls.Cells[row, 13].CellText = ResourceStrings.GetText(2824);
            xls.Cells[row, 14].CellText = ResourceStrings.GetText(2829);
            xls.Cells[row, 15].CellText = ResourceStrings.GetText(2834);
            xls.Cells[row, 16].CellText = ResourceStrings.GetText(2839);
            xls.Cells[row, 17].CellText = ResourceStrings.GetText(2846);
            xls.Cells[row, 19].CellText = ResourceStrings.GetText(2861);
            xls.Cells[row, 20].CellText = ResourceStrings.GetText(2880);
            xls.Cells[row, 21].CellText = ResourceStrings.GetText(2901);
            xls.Cells[row, 22].CellText = ResourceStrings.GetText(2906);
            xls.Cells[row, 23].CellText = ResourceStrings.GetText(2911);
            xls.Cells[row, 24].CellText = ResourceStrings.GetText(2916);
            xls.Cells[row, 26].CellText = ResourceStrings.GetText(2951);

            // One row per distinct concrete material, compared with the material type's own
            // equality; the foreach casts each one to DRMaterial, so a material of another type
            // throws InvalidCastException.
            foreach (SyneLinWsDRDesign.DRMaterial concrete in listMemberPart.Select(p => p.Material).Distinct())
            {
                row++;
                xls.Cells[row, 1].CellText = string.IsNullOrEmpty(concrete.Name) ? "" : concrete.Name;
                xls.Cells[row, 3].CellNumber = concrete.Id;
                // r0 and maxR track two point lists that grow downward independently from this
                // row: r0 for the C1 list in columns 17 and 18, maxR for the C2 list in columns 24
                // and 25.
                int r0 = row;
                int maxR = row;

                // Both casts are tried; a material matching neither still gets its name, Id and
                // diagram values from column 9 on, but columns 2 and 4 to 8 stay empty.
                GALVENO.StructModel.Libraries.Material.ECEN.IMatConcreteECEN concreteEC = concrete as GALVENO.StructModel.Libraries.Material.ECEN.IMatConcreteECEN;
                if (concreteEC != null)
                {
                    xls.Cells[row, 2].CellNumber = concreteEC.Fck;
                    xls.Cells[row, 4].CellNumber = concreteEC.PartialFactor;
                    xls.Cells[row, 5].CellNumber = concreteEC.AlphaCC;
                    xls.Cells[row, 6].CellNumber = concreteEC.StressFactor;
                    // This EpsCu2 value is overwritten by the diagram's C2 further down when a ULS
                    // concrete diagram is found for this material.
                    xls.Cells[row, 7].CellNumber = concreteEC.EpsCu2;
                    xls.Cells[row, 8].CellText = concreteEC.DiagramShape == GALVENO.StructModel.Libraries.Material.ConcDiagramType.cdtRectangle ? ResourceStrings.GetText(3003) : ResourceStrings.GetText(2986);
                }

                GALVENO.StructModel.Libraries.Material.American.IMatConcreteACI concreteACI = concrete as GALVENO.StructModel.Libraries.Material.American.IMatConcreteACI;
                if (concreteACI != null)
                {
                    xls.Cells[row, 2].CellNumber = concreteACI.Fck;
                    xls.Cells[row, 4].CellNumber = concreteACI.EpsCu1;
                }

                // The diagram is found by comparing MatName with the material's Name, so materials
                // with equal names share the first matching diagram; a material with no match
                // keeps only its library values and row is not moved past this line.
                SyneLinWsDRDesign.PhysicalParameter itemConc = nonLinearResults[0].Data.MaterialDiagrams.FirstOrDefault(p => p.MatName == concrete.Name);
                if (itemConc != null)
                {
                    SyneLinWsDRDesign.MaterialDiagramConcreteULS concreteItem = itemConc as SyneLinWsDRDesign.MaterialDiagramConcreteULS;
                    if (concreteItem != null)
                    {
                        // For a non-linear diagram the strain is derived instead of read: 2 times
                        // FMax divided by EMod times (1 + FFactor). Example: FMax 20, EMod 30000
                        // and FFactor 0.5 give 40 / 45000, about 0.000889.
                        double perc = concreteItem.StrainC1;
                        if (concreteItem.CType == SyneLinWsDRDesign.ConcrDiagramType.NonLinear)
                        {
                            perc = 2 * concreteItem.FMax / (concreteItem.EMod * (1 + concreteItem.FFactor));
                        }

                        // Only EC concrete has column 7 replaced by the diagram's C2; ACI concrete
                        // leaves that column empty.
                        if (concreteEC != null)
                        {
                            xls.Cells[row, 7].CellNumber = concreteItem.C2;
                        }

                        xls.Cells[row, 9].CellNumber = perc;
                        xls.Cells[row, 10].CellNumber = concreteItem.FMax;
                        xls.Cells[row, 11].CellNumber = concreteItem.EMod;
                        xls.Cells[row, 12].CellNumber = concreteItem.C2;
                        xls.Cells[row, 13].CellNumber = concreteItem.FFactor;
                        xls.Cells[row, 14].CellNumber = concreteItem.C1;
                        xls.Cells[row, 15].CellNumber = concreteItem.EpsC3;

                        // FMaxC1 is written only when ShowProps is set; otherwise column 16 stays
                        // empty.
                        if (concreteItem.ShowProps)
                        {
                            xls.Cells[row, 16].CellNumber = concreteItem.FMaxC1;
                        }

                        // Columns 19 and 20 hold one of two fixed texts chosen by a flag, not a
                        // number.
                        xls.Cells[row, 19].CellText = concreteItem.IsDetFctm ? ResourceStrings.GetText(3027) : ResourceStrings.GetText(3022);

                        var epxls23 = xls.Cells[row, 20];
                        // The same condition picks this text and the branch below, so the text in
                        // column 20 always matches whether the C2 point list or the three scalar
                        // values in columns 21 to 23 were written.
                        epxls23.CellText = concreteItem.IsAutoPerC1 && concreteItem.C2NomEpsilonList != null ? ResourceStrings.GetText(3027) : ResourceStrings.GetText(3022);
                        if (concreteItem.IsAutoPerC1 && concreteItem.C2NomEpsilonList != null)
                        {
                            // Points start one row below the material row; a list of 5 points
                            // fills rows row+1 to row+5 in columns 24 and 25.
                            foreach (System.Windows.Point tuple in concreteItem.C2NomEpsilonList)
                            {
                                maxR = maxR + 1;
                                xls.Cells[maxR, 24].CellNumber = tuple.X;
                                xls.Cells[maxR, 25].CellNumber = tuple.Y;
                            }
                        }
                        else
                        {
                            xls.Cells[row, 21].CellNumber = concreteItem.SlopeC1;
                            xls.Cells[row, 22].CellNumber = concreteItem.TriSmoothness;
                            xls.Cells[row, 23].CellNumber = concreteItem.CheckIteration;
                        }

                        // Written for every ULS concrete diagram regardless of the auto flag, from
                        // the row below the material row downward.
                        foreach (System.Windows.Point tuple in concreteItem.C1NomEpsilonList)
                        {
                            r0 = r0 + 1;
                            xls.Cells[r0, 17].CellNumber = tuple.X;
                            xls.Cells[r0, 18].CellNumber = tuple.Y;
                        }

                        // The long-term loading value comes from the physicalParameters argument,
                        // not from nonLinearResults, and is matched by material name; a null
                        // argument or no match leaves column 26 empty.
                        SyneLinWsDRDesign.MaterialDiagramConcreteSLSEc2 concreteSLSEc2 = physicalParameters != null ? physicalParameters.OfType<SyneLinWsDRDesign.MaterialDiagramConcreteSLSEc2>().FirstOrDefault(p => p.MatName == concrete.Name) : null;
                        if (concreteSLSEc2 != null)
                        {
                            xls.Cells[row, 26].CellNumber = concreteSLSEc2.TccELongTermLoading;
                        }
                    }

                    // Moves row to the lower end of the longer point list so the next material
                    // starts below both. Example: a C1 list of 3 points and a C2 list of 5 on row
                    // 10 give r0 13 and maxR 15, so the next material is written on row 16.
                    row = Math.Max(r0, maxR);
                }
            }

            // Two increments leave one empty row before the reinforcement title; the same pattern
            // separates every later section.
            row++;
            row++;
            xls.Cells[row, 1].CellText = ResourceStrings.GetText(3034);
            row++;

            xls.Cells[row, 1].CellText = ResourceStrings.GetText(2248);
            xls.Cells[row, 2].CellText = ResourceStrings.GetText(3147);
            xls.Cells[row, 3].CellText = ResourceStrings.GetText(2714);
            // The ACI headers skip column 5, where the ACI data rows below write nothing.
            if (isEC)
            {
                xls.Cells[row, 4].CellText = ResourceStrings.GetText(3150);
                xls.Cells[row, 5].CellText = ResourceStrings.GetText(3157);
                xls.Cells[row, 6].CellText = ResourceStrings.GetText(3160);
                xls.Cells[row, 7].CellText = ResourceStrings.GetText(2686);
                xls.Cells[row, 8].CellText = ResourceStrings.GetText(3167);
                xls.Cells[row, 9].CellText = ResourceStrings.GetText(2846);
            }
            else
            {
                xls.Cells[row, 4].CellText = ResourceStrings.GetText(3204);
                xls.Cells[row, 6].CellText = ResourceStrings.GetText(3209);
                xls.Cells[row, 7].CellText = ResourceStrings.GetText(2686);
                xls.Cells[row, 8].CellText = ResourceStrings.GetText(3167);
                xls.Cells[row, 9].CellText = ResourceStrings.GetText(2846);
            }
            xls.Cells[row, 11].CellText = ResourceStrings.GetText(3204);
            xls.Cells[row, 12].CellText = ResourceStrings.GetText(3216);
            xls.Cells[row, 13].CellText = ResourceStrings.GetText(3221);
            xls.Cells[row, 14].CellText = ResourceStrings.GetText(3226);
            xls.Cells[row, 15].CellText = ResourceStrings.GetText(2638);
            xls.Cells[row, 16].CellText = ResourceStrings.GetText(2631);
            xls.Cells[row, 17].CellText = ResourceStrings.GetText(3231);
            xls.Cells[row, 18].CellText = ResourceStrings.GetText(3242);
            xls.Cells[row, 19].CellText = ResourceStrings.GetText(3253);
            xls.Cells[row, 20].CellText = ResourceStrings.GetText(3256);
            xls.Cells[row, 21].CellText = ResourceStrings.GetText(3259);

            // Two lookups are built before any reinforcement row is written: each material to the
            // part ids that carry it, and each tension-stiffening id to the element whose values
            // are printed.
            IDictionary<SyneLinWsDRDesign.DRMaterial, IList<int>> materialPartsDictionaryReinforcement = new Dictionary<SyneLinWsDRDesign.DRMaterial, IList<int>>();
            IDictionary<int, DataTensionStiffeningElement1D> reinforDictionary = new Dictionary<int, DataTensionStiffeningElement1D>();

            foreach (var item in listReinforce)
            {
                // Part ids are the keys of the returned map; ids already listed for the material
                // are removed by Except before adding, so a part used by several bars of the same
                // material appears once.
                IDictionary<int, int> parts = nonLinearResults[0].GetReinforcementParts(item);
                if (parts != null)
                {
                    IList<int> ids;
                    if (!materialPartsDictionaryReinforcement.TryGetValue(item.Material, out ids))
                    {
                        ids = new List<int>();
                        materialPartsDictionaryReinforcement.Add(item.Material, ids);
                    }
                    ids.AddRange(parts.Select(p => p.Key).Except(ids));
                }

                // For each reinforcement element the nonlinearity id is found in one of two ways:
                // an element mapped to a shell reads it from that shell's anisotropic material,
                // and any other element reads it from its 1D physical type. A failed lookup leaves
                // the id at 0.
                IEnumerable<DataElement1D> elements = nonLinearResults[0].GetReinforcementElements(item);
                if (elements != null)
                {
                    foreach (DataElement1D element in elements)
                    {
                        int nonlinearityId = 0;
                        int shellId;
                        // Model must be an AnalysisModelK2 here: the as cast gives null for any
                        // other type and the member access then throws NullReferenceException.
                        if ((nonLinearResults[0].Model as AnalysisModel.AnalysisModelK2).ElementShells.TryGetValue(element.Element.Id, out shellId))
                        {
                            AnalysisModel.Pshell shell = (nonLinearResults[0].Model as AnalysisModel.AnalysisModelK2).Pshells.FirstOrDefault(s => s.Id == shellId);
                            if (shell != null)
                            {
                                AnalysisModel.IMaterialAnisotropic anisotropic = (nonLinearResults[0].Model as AnalysisModel.AnalysisModelK2).AnisotropicMaterials.FirstOrDefault(m => m.Id == shell.MaterialId);
                                if (anisotropic != null)
                                {
                                    nonlinearityId = anisotropic.NonlinearityId;
                                }
                            }
                        }
                        else
                        {
                            int physicalTypeId = element.Element.PhysicalTypeId;
                            AnalysisModel.PhysicalType1DGeneral physicalType = (nonLinearResults[0].Model as AnalysisModel.AnalysisModelK2).PhysicalTypes.FirstOrDefault(t => t.Id == physicalTypeId);
                            if (physicalType != null)
                            {
                                nonlinearityId = physicalType.NonlinearityId;
                            }
                        }

                        AnalysisModel.IMaterialNonlinearity nonlinearity = (nonLinearResults[0].Model as AnalysisModel.AnalysisModelK2).MaterialNonlinearities.FirstOrDefault(n => n.Id == nonlinearityId);
                        if (nonlinearity != null)
                        {
                            // Only positive tension-stiffening ids are stored, and the first
                            // element found for an id wins; later elements with the same id are
                            // ignored.
                            if (nonlinearity.TensionStiffeningId > 0)
                            {
                                if (!reinforDictionary.ContainsKey(nonlinearity.TensionStiffeningId))
                                {
                                    reinforDictionary.Add(nonlinearity.TensionStiffeningId, element as DataTensionStiffeningElement1D);
                                }
                            }
                        }
                    }
                }
            }

            // Computed once from the cross-section of the whole calculation model and written into
            // every reinforcement row that has tension-stiffening data, so all those rows show the
            // same diameter.
            double maximalRoundReinforcementDiameter = AnalysisModel.CrossSectionHelper.GetMaximalRoundReinforcementDiameter(AnalysisModelCreator.GetCrossSectionOfModel(nonLinearResults[0].CalculationModel));

            // One row per part id of each distinct reinforcement material; a material whose parts
            // lookup returned null for every bar has no dictionary entry and produces no rows.
            foreach (SyneLinWsDRDesign.DRMaterialReinforcement reinforcement in listReinforce.Select(p => p.Material).Distinct())
            {
                IList<int> listMaterialPartsDictionary;
                if (materialPartsDictionaryReinforcement.TryGetValue(reinforcement, out listMaterialPartsDictionary))
                {
                    // The diagram is looked up by material name once per material and reused for
                    // every part row of that material.
                    SyneLinWsDRDesign.MaterialDiagram materialDiagram = nonLinearResults[0].Data.MaterialDiagrams.OfType<SyneLinWsDRDesign.MaterialDiagram>().FirstOrDefault(p => p.MatName == reinforcement.Name);
                    foreach (int partsDictionary in listMaterialPartsDictionary)
                    {
                        row++;
                        // The label combines the material name, empty when null or empty, with the
                        // part id through a format text from ResourceStrings.
                        xls.Cells[row, 1].CellText = string.Format(ResourceStrings.GetText(3276), string.IsNullOrEmpty(reinforcement.Name) ? "" : reinforcement.Name, partsDictionary);

                        // Columns 11 to 21 are filled only when reinforDictionary has an entry
                        // under this part id; otherwise they stay empty.
                        if (reinforDictionary.TryGetValue(partsDictionary, out var reinforValue))
                        {
                            xls.Cells[row, 11].CellNumber = reinforValue.AutomaticStiffener;
                            xls.Cells[row, 12].CellNumber = reinforValue.ActiveFactor;
                            xls.Cells[row, 13].CellNumber = reinforValue.BondFactor;
                            xls.Cells[row, 14].CellNumber = reinforValue.CorrectionFactor;
                            xls.Cells[row, 15].CellNumber = reinforValue.DesignParameter;
                            xls.Cells[row, 16].CellNumber = reinforValue.ONCCoefficient;
                            xls.Cells[row, 17].CellNumber = reinforValue.EffectiveAreaFactor;
                            xls.Cells[row, 18].CellNumber = reinforValue.ReinforcementRatio;
                            xls.Cells[row, 19].CellNumber = reinforValue.CrackSpacing;

                            xls.Cells[row, 20].CellNumber = maximalRoundReinforcementDiameter;

                            // ModelOfConcrete is converted through int to StiffeningModel, so the
                            // two enums must share numeric values for the printed name to be
                            // right.
                            xls.Cells[row, 21].CellText = GetStiffeningModelName((SyneLinWsDRDesign.StiffeningModel)(int)reinforValue.ModelOfConcrete);
                        }

                        CI.Geometry2D.IPolygon2D polygon = nonLinearResults[0].GetReinforcementPolygon(partsDictionary);

                        // EC steel fills columns 2 to 7 including the diagram-type text, while ACI
                        // steel below skips column 5.
                        GALVENO.StructModel.Libraries.Material.ECEN.IMatReinforcementECEN reinforcementEC = reinforcement as GALVENO.StructModel.Libraries.Material.ECEN.IMatReinforcementECEN;
                        if (reinforcementEC != null)
                        {
                            xls.Cells[row, 2].CellNumber = reinforcementEC.Fyk;
                            xls.Cells[row, 3].CellNumber = reinforcementEC.PartialFactor;
                            xls.Cells[row, 4].CellNumber = reinforcementEC.PartialCoef;
                            xls.Cells[row, 5].CellNumber = reinforcementEC.AlphaCC;
                            xls.Cells[row, 6].CellNumber = reinforcementEC.StressFactor;

                            string stype = ResourceStrings.GetText(3291);

                            // Any diagram type other than the three bilinear cases keeps the
                            // default text set just above.
                            switch (reinforcementEC.DiagramType)
                            {
                                case GALVENO.StructModel.Libraries.Material.ReinfDiagramType.rdtBiLinear_3A: stype = ResourceStrings.GetText(3294); break;
                                case GALVENO.StructModel.Libraries.Material.ReinfDiagramType.rdtBiLinear_3B: stype = ResourceStrings.GetText(3341); break;
                                case GALVENO.StructModel.Libraries.Material.ReinfDiagramType.rdtBiLinear_3C: stype = ResourceStrings.GetText(3394); break;
                            }

                            xls.Cells[row, 7].CellText = stype;
                        }

                        GALVENO.StructModel.Libraries.Material.American.IMatReinforcementACI reinforcementACI = reinforcement as GALVENO.StructModel.Libraries.Material.American.IMatReinforcementACI;
                        if (reinforcementACI != null)
                        {
                            xls.Cells[row, 2].CellNumber = reinforcementACI.Fyk;
                            xls.Cells[row, 3].CellNumber = reinforcementACI.PartialFactor;
                            xls.Cells[row, 4].CellNumber = reinforcementACI.PartialCoef;
                            xls.Cells[row, 6].CellNumber = reinforcementACI.StressFactor;
                            string stype = ResourceStrings.GetText(3291);

                            // The ACI diagram text depends on the name-matched material diagram,
                            // not on the library material: one text for a bilinear
                            // reinforcing-steel diagram, another for any other reinforcing-steel
                            // diagram, and the default when the diagram is missing or of another
                            // kind.
                            if ((materialDiagram as SyneLinWsDRDesign.IMaterialDiagramReinfSteel)?.IsBiLinear == true)
                            {
                                stype = ResourceStrings.GetText(3394);
                            }
                            else if (materialDiagram is SyneLinWsDRDesign.IMaterialDiagramReinfSteel)
                            {
                                stype = ResourceStrings.GetText(3403);
                            }

                            xls.Cells[row, 7].CellText = stype;
                        }

                        SyneLinWsDRDesign.MaterialDiagramReinfSteelULS uls = materialDiagram as SyneLinWsDRDesign.MaterialDiagramReinfSteelULS;
                        // The active-strain text in column 8 is written only when the matched
                        // diagram is a ULS reinforcing-steel diagram.
                        if (uls != null)
                        {
                            xls.Cells[row, 8].CellText = uls.ActiveStrain ? ResourceStrings.GetText(3027) : ResourceStrings.GetText(3022);
                        }

                        // Polygon vertices go one per row under the part row in columns 9 and 10,
                        // and row ends on the last vertex, so the next part row follows directly
                        // below it.
                        if (polygon != null)
                        {
                            foreach (System.Windows.Point p in polygon)
                            {
                                row++;
                                xls.Cells[row, 9].CellNumber = p.X;
                                xls.Cells[row, 10].CellNumber = p.Y;
                            }
                        }
                    }
                }
            }

            row++;
            row++;
            xls.Cells[row, 1].CellText = ResourceStrings.GetText(3412);
            row++;
            xls.Cells[row, 1].CellText = ResourceStrings.GetText(2248);
            xls.Cells[row, 2].CellText = ResourceStrings.GetText(3147);
            xls.Cells[row, 3].CellText = ResourceStrings.GetText(2714);
            xls.Cells[row, 4].CellText = ResourceStrings.GetText(3253);
            xls.Cells[row, 5].CellText = ResourceStrings.GetText(3499);
            if (isEC)
            {
                xls.Cells[row, 6].CellText = ResourceStrings.GetText(3502);
                xls.Cells[row, 7].CellText = ResourceStrings.GetText(3509);
                xls.Cells[row, 8].CellText = ResourceStrings.GetText(3160);
                xls.Cells[row, 9].CellText = ResourceStrings.GetText(2686);
                xls.Cells[row, 10].CellText = ResourceStrings.GetText(2846);
            }
            else
            {
                xls.Cells[row, 6].CellText = ResourceStrings.GetText(3204);
                xls.Cells[row, 8].CellText = ResourceStrings.GetText(3209);
                xls.Cells[row, 9].CellText = ResourceStrings.GetText(2686);
                xls.Cells[row, 10].CellText = ResourceStrings.GetText(2846);
            }

            // The same material to part ids grouping as for reinforcement, built from the tendon
            // parts.
            IDictionary<SyneLinWsDRDesign.DRMaterial, IList<int>> partsMemberListMaterialDictionary = new Dictionary<SyneLinWsDRDesign.DRMaterial, IList<int>>();
            foreach (var item in listTendons)
            {
                IDictionary<int, int> parts = nonLinearResults[0].GetTendonParts(item);
                if (parts != null)
                {
                    IList<int> ids;
                    if (!partsMemberListMaterialDictionary.TryGetValue(item.Material, out ids))
                    {
                        ids = new List<int>();
                        partsMemberListMaterialDictionary.Add(item.Material, ids);
                    }
                    ids.AddRange(parts.Select(p => p.Key).Except(ids));
                }
            }

            // One row per part id of each distinct prestressing material, laid out like the
            // reinforcement rows but with the polygon vertices in columns 10 and 11.
            foreach (SyneLinWsDRDesign.DRMaterialPrestressSteel tndonMaterial in listTendons.Select(p => p.Material).Distinct())
            {
                IList<int> idlist2;
                if (partsMemberListMaterialDictionary.TryGetValue(tndonMaterial, out idlist2))
                {
                    foreach (int partsDictionary in idlist2)
                    {
                        row++;
                        xls.Cells[row, 1].CellText = string.Format(ResourceStrings.GetText(3276), string.IsNullOrEmpty(tndonMaterial.Name) ? "" : tndonMaterial.Name, partsDictionary);

                        CI.Geometry2D.IPolygon2D polygon = nonLinearResults[0].GetTendonPolygon(partsDictionary);

                        GALVENO.StructModel.Libraries.Material.ECEN.IMatPrestressSteelECEN item_tendon2 = tndonMaterial as GALVENO.StructModel.Libraries.Material.ECEN.IMatPrestressSteelECEN;

                        // Only EC prestressing steel gets values in columns 2 to 9; any other type
                        // still gets its label and polygon rows.
                        if (item_tendon2 != null)
                        {
                            xls.Cells[row, 2].CellNumber = item_tendon2.Fyk;
                            xls.Cells[row, 3].CellNumber = item_tendon2.PartialFactor;
                            xls.Cells[row, 4].CellNumber = item_tendon2.PartialCoef;
                            xls.Cells[row, 5].CellNumber = item_tendon2.AlphaCC;
                            xls.Cells[row, 6].CellNumber = item_tendon2.StressFactor;
                            xls.Cells[row, 7].CellNumber = item_tendon2.Fpk;
                            xls.Cells[row, 8].CellNumber = item_tendon2.EpsUk;

                            string contr9 = ResourceStrings.GetText(3291);

                            switch (item_tendon2.DiagramType)
                            {
                                case GALVENO.StructModel.Libraries.Material.ReinfDiagramType.rdtBiLinear_3A: contr9 = ResourceStrings.GetText(3294); break;
                                case GALVENO.StructModel.Libraries.Material.ReinfDiagramType.rdtBiLinear_3B: contr9 = ResourceStrings.GetText(3341); break;
                                case GALVENO.StructModel.Libraries.Material.ReinfDiagramType.rdtBiLinear_3C: contr9 = ResourceStrings.GetText(3394); break;
                            }

                            xls.Cells[row, 9].CellText = contr9;
                        }

                        if (polygon != null)
                        {
                            foreach (System.Windows.Point p in polygon)
                            {
                                row++;
                                xls.Cells[row, 10].CellNumber = p.X;
                                xls.Cells[row, 11].CellNumber = p.Y;
                            }
                        }
                    }
                }
            }

            row++;
            row++;
            xls.Cells[row, 1].CellText = ResourceStrings.GetText(3520);
            row++;
            xls.Cells[row, 1].CellText = ResourceStrings.GetText(2248);
            xls.Cells[row, 2].CellText = ResourceStrings.GetText(3569);
            xls.Cells[row, 3].CellText = ResourceStrings.GetText(3576);
            xls.Cells[row, 4].CellText = ResourceStrings.GetText(3581);

            // bondIndex restarts at 0 on each call and grows only when a bond not yet in bondNames
            // is met, so reinforcement and tendon bonds share one numbering. Example: bars with
            // bonds A, A and B followed by a tendon with bond C give numbers 1, 2 and 3 to A, B
            // and C.
            int bondIndex = 0;
            foreach (var item in listReinforce)
            {
                foreach (DataElement1D element in nonLinearResults[0].GetReinforcementBondElements(item))
                {
                    DataBondElement1D bond = element as DataBondElement1D;
                    string bondName;
                    // A bond reached through several elements gets one name; since bondNames is a
                    // class field, entries already present keep the names they were given earlier.
                    if (!bondNames.TryGetValue(bond, out bondName))
                    {
                        bondName = string.Format(ResourceStrings.GetText(3592), ++bondIndex);
                        bondNames.Add(bond, bondName);
                    }
                    // bondsById maps every bond element id to its bond, overwriting any earlier
                    // entry for the same id; this method only writes it.
                    bondsById[element.Element.Id] = bond;
                }
            }

            foreach (var item in listTendons)
            {
                foreach (DataElement1D element in nonLinearResults[0].GetTendonBondElements(item))
                {
                    DataBondElement1D bond = element as DataBondElement1D;
                    string bondName;
                    if (!bondNames.TryGetValue(bond, out bondName))
                    {
                        bondName = string.Format(ResourceStrings.GetText(3592), ++bondIndex);
                        bondNames.Add(bond, bondName);
                    }
                    bondsById[element.Element.Id] = bond;
                }
            }

            // One row per named bond with its stress, slip limit and stiffness, in the order in
            // which bondNames enumerates.
            foreach (KeyValuePair<DataBondElement1D, string> bondEntry in bondNames)
            {
                row++;
                xls.Cells[row, 1].CellText = bondEntry.Value;
                xls.Cells[row, 2].CellNumber = bondEntry.Key.BondStress;
                xls.Cells[row, 3].CellNumber = bondEntry.Key.SlipLimit;
                xls.Cells[row, 4].CellNumber = bondEntry.Key.Stiffness;
            }

            row++;
            row++;
            xls.Cells[row, 1].CellText = ResourceStrings.GetText(3607);
            row++;
            xls.Cells[row, 1].CellText = ResourceStrings.GetText(2248);
            xls.Cells[row, 2].CellText = ResourceStrings.GetText(3650);
            xls.Cells[row, 3].CellText = ResourceStrings.GetText(1238);
            xls.Cells[row, 4].CellText = ResourceStrings.GetText(3667);
            xls.Cells[row, 5].CellText = ResourceStrings.GetText(3684);

            // Each bar row carries its Id and Part, and its part ids with their values start on
            // that same row in columns 4 and 5, one row per part.
            foreach (var item in listReinforce)
            {
                row++;
                xls.Cells[row, 1].CellText = string.IsNullOrEmpty(item.Name) ? "" : item.Name;
                xls.Cells[row, 2].CellNumber = item.Id;
                xls.Cells[row, 3].CellNumber = item.Part;
                int itemRow = row;

                // A null parts map is replaced by an empty one, so a bar without parts still gets
                // its own row.
                foreach (KeyValuePair<int, int> partItem in nonLinearResults[0].GetReinforcementParts(item) ?? new Dictionary<int, int>())
                {
                    xls.Cells[row, 4].CellText = string.Format(ResourceStrings.GetText(3276), string.IsNullOrEmpty(item.Material.Name) ? "" : item.Material.Name, partItem.Key);
                    xls.Cells[row, 5].CellNumber = partItem.Value;
                    row++;
                }

                // Steps back over the extra increment left by the last part, so row again points
                // at the last written row before the next bar's row++. With no parts, row stays
                // on the bar's own row.
                row = Math.Max(row - 1, itemRow);
            }

            // One extra row leaves a blank line between the bar block and the tendon block.
            row++;

            foreach (var item in listTendons)
            {
                row++;
                xls.Cells[row, 1].CellText = string.IsNullOrEmpty(item.Name) ? "" : item.Name;
                xls.Cells[row, 2].CellNumber = item.Id;
                xls.Cells[row, 3].CellNumber = item.Part;
                int itemRow = row;

                foreach (KeyValuePair<int, int> partItem in nonLinearResults[0].GetTendonParts(item) ?? new Dictionary<int, int>())
                {
                    xls.Cells[row, 4].CellText = string.Format(ResourceStrings.GetText(3276), string.IsNullOrEmpty(item.Material.Name) ? "" : item.Material.Name, partItem.Key);
                    xls.Cells[row, 5].CellNumber = partItem.Value;
                    row++;
                }

                // Example: a tendon on row 20 with three parts writes them on rows 20, 21 and 22
                // and leaves row at 23; Max(22, 20) puts it back on 22.
                row = Math.Max(row - 1, itemRow);
            }

            row++;
            row++;
            xls.Cells[row, 1].CellText = ResourceStrings.GetText(3699);
            row++;
            xls.Cells[row, 1].CellText = ResourceStrings.GetText(2248);
            xls.Cells[row, 2].CellText = ResourceStrings.GetText(3667);
            xls.Cells[row, 3].CellText = ResourceStrings.GetText(3742);

            // Last section: one row per member part with its name, its material's name and its Id;
            // Material must be non-null here because its Name is read without a check.
            foreach (var memberPart in listMemberPart)
            {
                row++;

                xls.Cells[row, 1].CellText = string.IsNullOrEmpty(memberPart.Name) ? "" : memberPart.Name;
                xls.Cells[row, 2].CellText = string.IsNullOrEmpty(memberPart.Material.Name) ? "" : memberPart.Material.Name;
                xls.Cells[row, 3].CellNumber = memberPart.Id;
            }
        }
    }
}
