/*
 * Builds the calculation worksheet of the Excel result export from the given members and
 * reinforcements, reading every analysis value from the first entry of nonLinearResults. The sheet
 * is written top to bottom in five sections: concrete materials, reinforcement materials with
 * their diagram polygon points, bond elements, reinforcements with their ids, and members. Each
 * section writes a title row and a header row, then its data rows. A single row counter moves
 * through all sections and always points at the last row written, so each data row first
 * increments it. While listing bonds, the method also records every bond element in bondsById
 * under its element id.
 */
using AnalysisModel;
using GALVENO;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesign;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.American;
using CI.CrossSection;
using CI.Geometry2D;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesignCalculator.Properties;



namespace SyneLin.DRDesignCalculator.Result
{
    public partial class ResultOutputMakerXls
    {
        /// <summary>
        /// Requires nonLinearResults to hold at least one entry whose Project.Model can be cast
        /// directly to Model2DBase, otherwise the cast throws; allReinforcements is enumerated
        /// several times, so it must yield the same items each time for the sections to agree.
        /// </summary>
        private void FillCalculationSheet(ExcelSheet worksheet, IEnumerable<MemberPart2D> allMembers, IEnumerable<IReinforcement2D> allReinforcements)
        {
            // The header layout is chosen from the first member's material only: any material
            // other than IMatConcreteACI, including null when allMembers is empty, selects the EN
            // headers.
            bool isEN = true;
            DRMaterial firstMemberMaterial = allMembers.Select(it => it.Material).FirstOrDefault();
            if (firstMemberMaterial is IMatConcreteACI)
                isEN = false;

            worksheet.Name = ResourceStrings.GetText(2484);
            // Row 1 holds the section title and row 2 the header; the material loop increments
            // before writing, so the first material lands on row 3.
            int rowNum = 1;
            worksheet.Cells[rowNum, 1].Value = Resources.Strings.Strings.MP_MATERIALS_TITLE;
            rowNum = rowNum + 1;
            worksheet.Cells[rowNum, 1].Value = Resources.Strings.Strings.MP_MATERIALS_NAME;

            // The EN headers use columns 2 to 5 and the ACI headers only columns 2 and 3; columns
            // 6 to 10 below are shared by both layouts.
            if (isEN)
            {
                worksheet.Cells[rowNum, 2].Value = Resources.Strings.Strings.MP_MATERIALS_TYPE;
                worksheet.Cells[rowNum, 3].Value = Resources.Strings.Strings.MP_MATERIALS_DENSITY;
                worksheet.Cells[rowNum, 4].Value = Resources.Strings.Strings.MP_MATERIALS_COMPRESSIVE_STRENGTH;
                worksheet.Cells[rowNum, 5].Value = Resources.Strings.Strings.MP_MATERIALS_AGGREGATE_TYPE;
            }
            else
            {
                worksheet.Cells[rowNum, 2].Value = Resources.Strings.Strings.MP_MATERIALS_CONCRETE_CLASS;
                worksheet.Cells[rowNum, 3].Value = Resources.Strings.Strings.MP_MATERIALS_CONCRETE_TYPE;
            }
            worksheet.Cells[rowNum, 6].Value = ResourceStrings.GetText(3819);
            worksheet.Cells[rowNum, 7].Value = ResourceStrings.GetText(3830);
            worksheet.Cells[rowNum, 8].Value = ResourceStrings.GetText(3849);
            worksheet.Cells[rowNum, 9].Value = ResourceStrings.GetText(2829);
            worksheet.Cells[rowNum, 10].Value = ResourceStrings.GetText(2834);

            // Beta stays 0 when the model has no Member2DAttribute, which makes the reduced
            // modulus in column 7 equal to the plain SLS modulus.
            double Beta = 0;
            Member2DAttribute att = ((Model2DBase)nonLinearResults[0].Project.Model).GetAttribute<Member2DAttribute>();
            if (att != null)
            {
                Beta = att.BetaConcrete;
            }

            IDictionary<DRMaterial, IList<int>> mp2DIds;
            IDictionary<int, DataTensionStiffeningElement1D> tensionStiffeningElements;
            // Distinct uses the material type's own equality, so members sharing one material
            // object produce a single row.
            foreach (var material in allMembers.Select(it => it.Material).Distinct())
            {
                rowNum++;

                // A null or empty name is written as an empty string rather than left unset.
                worksheet.Cells[rowNum, 1].Value = string.IsNullOrEmpty(material.Name) ? "" : material.Name;
                // Column 3 starts with the weight and is overwritten by the SLS diagram's modulus
                // below when a matching diagram exists.
                worksheet.Cells[rowNum, 3].NumberValue = material.Weight;
                int firstRow = rowNum;
                int lastRow = rowNum;

                // The ECEN and ACI checks are independent; a material implementing neither gets
                // only its name and weight plus any SLS values.
                if (material is IMatConcreteECEN matECEN)
                {
                    worksheet.Cells[rowNum, 2].NumberValue = matECEN.E;
                    worksheet.Cells[rowNum, 4].NumberValue = matECEN.Fck;
                    worksheet.Cells[rowNum, 5].NumberValue = matECEN.Fctm;
                }

                if (material is IMatConcreteACI matACI)
                {
                    worksheet.Cells[rowNum, 2].NumberValue = matACI.Fc;
                }

                // Takes the first SLS concrete diagram among the design model's physical
                // parameters whose Material equals the current material; when none matches,
                // columns 6 to 10 stay empty for this row.
                PhysicalParameter pp2DSls = Enumerable.FirstOrDefault(nonLinearResults[0].DesignModel.PhysicalParameters, (it) => it is MaterialDiagramConcreteSLS diagram && diagram.Material == material);
                if (pp2DSls != null)
                {
                    MaterialDiagramConcreteSLS matSls = pp2DSls as MaterialDiagramConcreteSLS;
                    if (matSls != null)
                    {
                        worksheet.Cells[rowNum, 3].NumberValue = matSls.E;
                        worksheet.Cells[rowNum, 6].NumberValue = Beta;
                        // Divides the SLS modulus by 1 + Beta; for example E = 30000 with Beta =
                        // 0.5 gives 30000 / 1.5 = 20000.
                        worksheet.Cells[rowNum, 7].NumberValue = matSls.E / (1 + Beta);
                        worksheet.Cells[rowNum, 8].NumberValue = matSls.Fctm;
                        worksheet.Cells[rowNum, 9].NumberValue = matSls.EpsCtm;
                        worksheet.Cells[rowNum, 10].NumberValue = matSls.Fcm;
                    }
                }

                rowNum = Math.Max(firstRow, lastRow);
            }

            // Two increments leave one empty row between the last material row and the next
            // section's title.
            rowNum++;
            rowNum++;
            worksheet.Cells[rowNum, 1].Value = ResourceStrings.GetText(3034);
            rowNum++;
            worksheet.Cells[rowNum, 1].Value = Resources.Strings.Strings.MP_MATERIALS_NAME;
            worksheet.Cells[rowNum, 2].Value = ResourceStrings.GetText(3147);
            worksheet.Cells[rowNum, 3].Value = Resources.Strings.Strings.MP_MATERIALS_CONCRETE_TYPE;
            if (isEN)
            {
                worksheet.Cells[rowNum, 4].Value = ResourceStrings.GetText(3150);
                worksheet.Cells[rowNum, 5].Value = ResourceStrings.GetText(3157);
                worksheet.Cells[rowNum, 6].Value = ResourceStrings.GetText(3160);
                worksheet.Cells[rowNum, 7].Value = ResourceStrings.GetText(2686);
                worksheet.Cells[rowNum, 8].Value = ResourceStrings.GetText(3167);
                worksheet.Cells[rowNum, 9].Value = ResourceStrings.GetText(2846);
            }
            else
            {
                worksheet.Cells[rowNum, 4].Value = ResourceStrings.GetText(3204);
                worksheet.Cells[rowNum, 6].Value = ResourceStrings.GetText(3209);
                worksheet.Cells[rowNum, 7].Value = ResourceStrings.GetText(2686);
                worksheet.Cells[rowNum, 8].Value = ResourceStrings.GetText(3167);
                worksheet.Cells[rowNum, 9].Value = ResourceStrings.GetText(2846);
            }
            worksheet.Cells[rowNum, 11].Value = ResourceStrings.GetText(3204);
            worksheet.Cells[rowNum, 12].Value = ResourceStrings.GetText(3216);
            worksheet.Cells[rowNum, 13].Value = ResourceStrings.GetText(3221);
            worksheet.Cells[rowNum, 14].Value = ResourceStrings.GetText(3226);
            worksheet.Cells[rowNum, 15].Value = Resources.Strings.Strings.MP_MATERIALS_COMPRESSIVE_STRENGTH;
            worksheet.Cells[rowNum, 16].Value = Resources.Strings.Strings.MP_MATERIALS_DENSITY;
            worksheet.Cells[rowNum, 17].Value = ResourceStrings.GetText(3231);
            worksheet.Cells[rowNum, 18].Value = ResourceStrings.GetText(3242);
            worksheet.Cells[rowNum, 19].Value = ResourceStrings.GetText(3253);
            worksheet.Cells[rowNum, 20].Value = ResourceStrings.GetText(3256);
            worksheet.Cells[rowNum, 21].Value = ResourceStrings.GetText(3259);

            // Both maps are filled in one pass over the reinforcements before any row is written:
            // mp2DIds groups reinforcement ids by material, and tensionStiffeningElements maps
            // bind offsets to tension stiffening elements.
            mp2DIds = new Dictionary<DRMaterial, IList<int>>();
            tensionStiffeningElements = new Dictionary<int, DataTensionStiffeningElement1D>();
            foreach (var reinforcement in allReinforcements)
            {
                // A reinforcement with no id map adds nothing to mp2DIds, but its elements are
                // still checked for tension stiffening below.
                IDictionary<int, int> reinforcementIds = nonLinearResults[0].GetReinforcementIds(reinforcement);
                if (reinforcementIds != null)
                {
                    if (!mp2DIds.TryGetValue(reinforcement.Material, out IList<int> mpIds))
                    {
                        mpIds = new List<int>();
                        mp2DIds.Add(reinforcement.Material, mpIds);
                    }
                    // Only keys not already listed for this material are appended, so an id shared
                    // by several reinforcements of one material appears once, in first-seen order.
                    mpIds.AddRange(reinforcementIds.Select(it => it.Key).Except(mpIds));
                }

                // Each element is traced through its physical type id to the physical type, then
                // through that type's material id to the first cross-section nonlinearity with the
                // same material id.
                IEnumerable<DataElement1D> dataElements = nonLinearResults[0].GetElements(reinforcement);
                if (dataElements != null)
                {
                    foreach (var dataElement in dataElements)
                    {
                        int physicalTypeId = dataElement.Element.PhysicalType_id;
                        PhysicalType1DGeneral physType =
                            Enumerable.FirstOrDefault((nonLinearResults[0].AnalysisModel as AnalysisModel.AnalysisModelK2).PhysicalTypes, (it => it.GetId() == physicalTypeId));

                        if (physType != null)
                        {
                            int materialId = physType.Material_id;
                            IMaterialNonlinearity materialNonlinearity =
                                Enumerable.FirstOrDefault((nonLinearResults[0].AnalysisModel as AnalysisModel.AnalysisModelK2).CrossSectionNonlinearities, it => it.Material_id == materialId);

                            // Only nonlinearities with a positive bind offset count, and the first
                            // element found for a given offset is kept; later elements with the
                            // same offset are ignored.
                            if (materialNonlinearity != null && materialNonlinearity.GetBindOffset() > 0)
                            {
                                if (!tensionStiffeningElements.ContainsKey(materialNonlinearity.GetBindOffset()))
                                {
                                    // The as cast stores null when the element is not a
                                    // DataTensionStiffeningElement1D.
                                    tensionStiffeningElements.Add(materialNonlinearity.GetBindOffset(), dataElement as DataTensionStiffeningElement1D);
                                }
                            }
                        }
                    }
                }
            }

            // One project-wide coefficient, repeated in column 20 of every row that has tension
            // stiffening data.
            double stiffeningCoefficient = nonLinearResults[0].Project.Setup.TensionStiffeningCoefficient;
            // Materials whose reinforcements all returned no id map have no entry in mp2DIds and
            // produce no rows.
            foreach (var material in allReinforcements.Select(it => it.Material).Distinct())
            {
                if (mp2DIds.TryGetValue(material, out IList<int> materialIds))
                {
                    // The diagram may be null; the ACI branch and the SLS check below both handle
                    // that case by falling back to defaults or leaving the cell empty.
                    SyneLin.DRDesign.MaterialDiagram diagram = Enumerable.FirstOrDefault(nonLinearResults[0].DesignModel.PhysicalParameters.OfType<SyneLin.DRDesign.MaterialDiagram>(), it => it.Material == material);
                    // One row per material id, labelled with the formatted material name and id;
                    // polygon points for that id follow on the rows below it.
                    foreach (int mpId in materialIds)
                    {
                        rowNum++;
                        worksheet.Cells[rowNum, 1].Value = string.Format(ResourceStrings.GetText(3276), string.IsNullOrEmpty(material.Name) ? "" : material.Name, mpId);
                        // Ids are matched against the bind offsets collected above, so columns 11
                        // to 21 are filled only for ids that equal such an offset.
                        if (tensionStiffeningElements.TryGetValue(mpId, out DataTensionStiffeningElement1D tensionStiffening))
                        {
                            worksheet.Cells[rowNum, 11].NumberValue = tensionStiffening.ReinforcementRatio;
                            worksheet.Cells[rowNum, 12].NumberValue = tensionStiffening.EffectiveArea;
                            worksheet.Cells[rowNum, 13].NumberValue = tensionStiffening.EffectiveHeight;
                            worksheet.Cells[rowNum, 14].NumberValue = tensionStiffening.Diameter;
                            worksheet.Cells[rowNum, 15].NumberValue = tensionStiffening.Fctm;
                            worksheet.Cells[rowNum, 16].NumberValue = tensionStiffening.Ecm;
                            worksheet.Cells[rowNum, 17].NumberValue = tensionStiffening.Beta1;
                            worksheet.Cells[rowNum, 18].NumberValue = tensionStiffening.Beta2;
                            worksheet.Cells[rowNum, 19].NumberValue = tensionStiffening.MaxCrackSpacing;
                            worksheet.Cells[rowNum, 20].NumberValue = stiffeningCoefficient;
                            worksheet.Cells[rowNum, 21].Value = GetStiffeningModelName((StiffeningModel)tensionStiffening.StiffeningModel);
                        }

                        // Fetched before the material columns are filled but written last, because
                        // its points move the row counter past this id's own row.
                        IPolygon2D polygon = nonLinearResults[0].GetPolygon(mpId);
                        if (material is IMatReinforcementECEN reinfECEN)
                        {
                            worksheet.Cells[rowNum, 2].NumberValue = reinfECEN.E;
                            worksheet.Cells[rowNum, 3].NumberValue = reinfECEN.UnitMass;
                            worksheet.Cells[rowNum, 4].NumberValue = reinfECEN.Fyk;
                            worksheet.Cells[rowNum, 5].NumberValue = reinfECEN.Ftk;
                            worksheet.Cells[rowNum, 6].NumberValue = reinfECEN.Epsuk;
                            // This default text stays when the ECEN diagram type matches none of
                            // the three cases below.
                            string diagramType = ResourceStrings.GetText(3291);
                            switch (reinfECEN.DiagramType)
                            {
                                case ReinfDiagramType.InclinedTopBranch:
                                    diagramType = ResourceStrings.GetText(3294);
                                    break;
                                case ReinfDiagramType.HorizontalTopBranch:
                                    diagramType = ResourceStrings.GetText(3341);
                                    break;
                                case ReinfDiagramType.Bilinear:
                                    diagramType = ResourceStrings.GetText(3394);
                                    break;
                            }
                            worksheet.Cells[rowNum, 7].Value = diagramType;
                        }

                        if (material is IMatReinforcementACI reinfACI)
                        {
                            worksheet.Cells[rowNum, 2].NumberValue = reinfACI.E;
                            worksheet.Cells[rowNum, 3].NumberValue = reinfACI.UnitMass;
                            worksheet.Cells[rowNum, 4].NumberValue = reinfACI.Fy;
                            worksheet.Cells[rowNum, 6].NumberValue = reinfACI.Fu;
                            string diagramType = ResourceStrings.GetText(3291);
                            // A null diagram or one that is not a reinforcement steel diagram
                            // keeps the default text; a steel diagram gives the bilinear text when
                            // IsBilinear is true and another text otherwise.
                            if ((diagram as IMaterialDiagramReinfSteel)?.IsBilinear == true)
                            {
                                diagramType = ResourceStrings.GetText(3394);
                            }
                            else if (diagram is IMaterialDiagramReinfSteel)
                            {
                                diagramType = ResourceStrings.GetText(3403);
                            }
                            worksheet.Cells[rowNum, 7].Value = diagramType;
                        }

                        // Column 8 is filled only for SLS steel diagrams, with one of two texts
                        // chosen by the TensionStiffening flag.
                        if (diagram is MaterialDiagramReinfSteelSLS diagramSls)
                        {
                            worksheet.Cells[rowNum, 8].Value = diagramSls.TensionStiffening ? ResourceStrings.GetText(3027) : ResourceStrings.GetText(3022);
                        }

                        if (polygon != null)
                        {
                            // Each point takes its own row below the id row, with X in column 9
                            // and Y in column 10; for example, four points after an id on row 30
                            // fill rows 31 to 34, and the next id goes on row 35.
                            foreach (System.Windows.Point point in polygon)
                            {
                                rowNum++;
                                worksheet.Cells[rowNum, 9].NumberValue = point.X;
                                worksheet.Cells[rowNum, 10].NumberValue = point.Y;
                            }
                        }
                    }
                }
            }

            rowNum++;
            rowNum++;
            worksheet.Cells[rowNum, 1].Value = ResourceStrings.GetText(3520);
            rowNum++;
            worksheet.Cells[rowNum, 1].Value = Resources.Strings.Strings.MP_MATERIALS_NAME;
            worksheet.Cells[rowNum, 2].Value = ResourceStrings.GetText(3569);
            worksheet.Cells[rowNum, 3].Value = ResourceStrings.GetText(3576);
            worksheet.Cells[rowNum, 4].Value = ResourceStrings.GetText(3581);

            // Keys are the bond element objects, so an element returned for several reinforcements
            // is named and listed once.
            IDictionary<DataBondElement1D, string> bondNames = new Dictionary<DataBondElement1D, string>();
            int bondCount = 0;
            foreach (var reinforcement in allReinforcements)
            {
                foreach (var dataElement in nonLinearResults[0].GetBondElements(reinforcement))
                {
                    DataBondElement1D bondElement = dataElement as DataBondElement1D;
                    if (!bondNames.TryGetValue(bondElement, out string bondName))
                    {
                        // The pre-increment numbers bonds from 1 in the order they are first met;
                        // the first new element gets 1 and the third gets 3.
                        bondName = string.Format(ResourceStrings.GetText(3592), ++bondCount);
                        bondNames.Add(bondElement, bondName);
                    }
                    // Every element id is recorded, including repeats, and a later element with
                    // the same id replaces the earlier entry.
                    bondsById[dataElement.Element.Id] = bondElement;
                }
            }

            // One row per distinct bond element, with its stiffness, strength and ultimate slip in
            // columns 2 to 4.
            foreach (var bond in bondNames)
            {
                rowNum++;
                worksheet.Cells[rowNum, 1].Value = bond.Value;
                worksheet.Cells[rowNum, 2].NumberValue = bond.Key.BondStiffness;
                worksheet.Cells[rowNum, 3].NumberValue = bond.Key.BondStrength;
                worksheet.Cells[rowNum, 4].NumberValue = bond.Key.UltimateSlip;
            }

            rowNum++;
            rowNum++;
            worksheet.Cells[rowNum, 1].Value = ResourceStrings.GetText(3607);
            rowNum++;
            worksheet.Cells[rowNum, 1].Value = Resources.Strings.Strings.MP_MATERIALS_NAME;
            worksheet.Cells[rowNum, 2].Value = ResourceStrings.GetText(3650);
            worksheet.Cells[rowNum, 3].Value = ResourceStrings.GetText(1238);
            worksheet.Cells[rowNum, 4].Value = ResourceStrings.GetText(3667);
            worksheet.Cells[rowNum, 5].Value = ResourceStrings.GetText(3684);

            // Each reinforcement writes its name, diameter and area on one row, and its ids start
            // on that same row in columns 4 and 5.
            foreach (var reinforcement in allReinforcements)
            {
                rowNum++;
                worksheet.Cells[rowNum, 1].Value = string.IsNullOrEmpty(reinforcement.Name) ? "" : reinforcement.Name;
                worksheet.Cells[rowNum, 2].NumberValue = reinforcement.Diameter;
                worksheet.Cells[rowNum, 3].NumberValue = reinforcement.Area;
                int reinforcementRow = rowNum;
                // A null id map is replaced by an empty one so the reinforcement still gets its
                // row; for example, three ids starting on row 20 fill rows 20 to 22 and leave the
                // counter at 23 before the correction below.
                foreach (var reinforcementId in nonLinearResults[0].GetReinforcementIds(reinforcement) ?? new Dictionary<int, int>())
                {
                    worksheet.Cells[rowNum, 4].Value = string.Format(ResourceStrings.GetText(3276), string.IsNullOrEmpty(reinforcement.Material.Name) ? "" : reinforcement.Material.Name, reinforcementId.Key);
                    worksheet.Cells[rowNum, 5].NumberValue = reinforcementId.Value;
                    rowNum++;
                }
                // This undoes the increment after the last id, if any, so rowNum points at the last row
                // written and the next reinforcement's increment lands on the row right after it.
                rowNum = Math.Max(reinforcementRow, rowNum - 1);
            }

            rowNum++;
            rowNum++;
            worksheet.Cells[rowNum, 1].Value = ResourceStrings.GetText(3699);
            rowNum++;
            worksheet.Cells[rowNum, 1].Value = Resources.Strings.Strings.MP_MATERIALS_NAME;
            worksheet.Cells[rowNum, 2].Value = ResourceStrings.GetText(3667);
            worksheet.Cells[rowNum, 3].Value = ResourceStrings.GetText(3742);

            // One row per member in input order with no de-duplication, listing its name, material
            // name and thickness.
            foreach (var member in allMembers)
            {
                rowNum++;
                worksheet.Cells[rowNum, 1].Value = string.IsNullOrEmpty(member.Name) ? "" : member.Name;
                worksheet.Cells[rowNum, 2].Value = string.IsNullOrEmpty(member.Material.Name) ? "" : member.Material.Name;
                worksheet.Cells[rowNum, 3].NumberValue = member.Thickness;
            }
        }
    }
}
