/*
 * Builds the presentation data for plate results. It first collects every plate of a steel
 * structure model, with a group label and a yield stress, and renames materials so that plates
 * sharing a source material but differing in yield stress get distinct names. It then turns the
 * per-plate strain and stress results, matched to plates by UniqueId, into rows per plate or per
 * plate and load case. The same renamed material names feed both the result rows and the design
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using PrideZa.Structure.Results;
using PrideZa.Structure.Services.CalculationSettings;

namespace PrideZa.Structure.Presentation.ResultsData
{
    public static class PlateResultDataBuilder
    {
        /// <summary>
        /// Two plates count as equal when their source material names match and their yield
        /// stresses agree after truncation to whole numbers, so stresses differing only in the
        /// fraction count as one.
        /// </summary>
        private sealed class MaterialNameFyEqualityComparer : IEqualityComparer<PlateInGroup>
        {
            public bool Equals(PlateInGroup x, PlateInGroup y)
            {
                if (x.SourceMaterialName != y.SourceMaterialName)
                {
                    return false;
                }

                return (int)x.LimitStress == (int)y.LimitStress;
            }

            /// <summary>
            /// A constant hash puts every plate in the same bucket, so Distinct and GroupBy decide
            /// equality through Equals alone.
            /// </summary>
            public int GetHashCode(PlateInGroup obj)
            {
                return 0;
            }
        }

        private sealed class PlateInGroup
        {
            private string materialName;

            public PlateInGroup(IPlate plate, string group)
            {
                Plate = plate;
                Group = group;
                IMatSteel matSteel = plate.Material as IMatSteel;
                // Steel materials give a thickness-dependent yield stress; any other or missing
                // material falls back to a fixed value.
                LimitStress = matSteel != null ? matSteel.GetFy(plate.Thickness) : 235E+6;
                SourceMaterialName = plate.Material?.Name;
            }

            public string Group { get; }

            public double LimitStress { get; }

            /// <summary>
            /// Returns the name assigned by GetAllPlates when there is one, otherwise the source
            /// material name.
            /// </summary>
            public string MaterialName
            {
                get { return materialName ?? SourceMaterialName; }
                internal set { materialName = value; }
            }

            public IPlate Plate { get; }

            public string SourceMaterialName { get; }

        }

        public static PlatesResultData Create(IDictionary<int, PlateResult> results, IDictionary<int, string> loadCasesNames,
            object generatedModel, ICalculationSettings calculationSettings, int[] selectedLoadCaseIds, bool extremeOnly)
        {
            double limitStrain = GetLimitStrain(calculationSettings);

            List<PlateInGroup> allPlates = GetAllPlates(generatedModel);

            // Without an explicit selection, every named load case is used.
            ICollection<int> loadCaseIds = selectedLoadCaseIds ?? loadCasesNames.Keys;

            // The query is deferred, so plate lookups and filtering run again each time
            // PlateResults is enumerated.
            IEnumerable<PlateResultData> plateResults = results.Values.SelectMany(p =>
            {
                PlateInGroup plate = allPlates.Find(i => i.Plate.UniqueId == p.Id);

                var strains = p.Strains.Where(i => loadCaseIds.Contains(i.Key));
                var stresses = p.Stresses.Where(i => loadCaseIds.Contains(i.Key));

                // In extreme mode the peaks are taken over all selected load cases together,
                // giving one row per plate; otherwise each selected load case gets its own row,
                // even when the plate has no values for it.
                if (extremeOnly)
                {
                    return new List<PlateResultData> { CreatePlateResultData(plate, loadCasesNames, limitStrain, strains, stresses) };
                }

                var output = new List<PlateResultData>(loadCaseIds.Count);
                foreach (int lcId in loadCaseIds)
                {
                    IEnumerable<KeyValuePair<int, double>> strainsOfThisCase = strains.Where(i => i.Key == lcId);
                    IEnumerable<KeyValuePair<int, double>> stressOfThisCase = stresses.Where(i => i.Key == lcId);

                    output.Add(CreatePlateResultData(plate, loadCasesNames, limitStrain, strainsOfThisCase, stressOfThisCase));
                }

                return output;
            });

            // One design row per distinct pair of source material and truncated yield stress,
            // carrying the possibly renamed material name.
            IEnumerable<PlateDesignData> designData = allPlates.Distinct(new MaterialNameFyEqualityComparer()).GroupBy(i => i.MaterialName)
                .SelectMany(m => m.OrderBy(i => i.MaterialName)
                    .Select(pr => new PlateDesignData { MaterialName = pr.MaterialName, Fy = pr.LimitStress, LimitStrain = limitStrain })
                );

            return new PlatesResultData(plateResults, designData);
        }

        public static PlateResultData Extreme(this IEnumerable<PlateResultData> source)
        {
            // Picks the element with the largest PlateResultData.MaxSelector value.
            return source.MaxByOrDefault(PlateResultData.MaxSelector);
        }

        private static PlateResultData CreatePlateResultData(PlateInGroup plate, IDictionary<int, string> loadCasesNames, double limitStrain,
            IEnumerable<KeyValuePair<int, double>> strains, IEnumerable<KeyValuePair<int, double>> stresses)
        {
            // Peaks are chosen by absolute value, but the stored MaxStrain and MaxStress keep
            // their sign.
            KeyValuePair<int, double> lsMax = strains.MaxByOrDefault(i => Math.Abs(i.Value));
            KeyValuePair<int, double> sMax = stresses.MaxByOrDefault(i => Math.Abs(i.Value));

            // The strain peak decides the reported load case; if its value is zero, the stress
            // peak's load case is used, and an id without a name falls back to the first named
            // load case.
            int lsMaxLcId = lsMax.Value == 0 ? sMax.Key : lsMax.Key;

            if (!loadCasesNames.ContainsKey(lsMaxLcId))
            {
                lsMaxLcId = loadCasesNames.Keys.FirstOrDefault();
            }

            PlateResultData plateResult = new PlateResultData
            {
                Id = plate.Plate.Id,
                Name = plate.Plate.GetPlateName(),
                Group = plate.Group,
                MaterialName = plate.MaterialName,
                LoadCaseId = lsMaxLcId,
                LoadCaseName = loadCasesNames[lsMaxLcId],
                Thickness = plate.Plate.Thickness,
                LimitStrain = limitStrain,
                LimitStress = plate.LimitStress,
                MaxStrain = lsMax.Value,
                MaxStress = sMax.Value
            };
            return plateResult;
        }

        private static List<PlateInGroup> GetAllPlates(object generatedModel) // IGeometricalModel
        {
            // A model that is not an ISteelStructureModel, or has no geometry, yields an empty
            // list.
            IGeometricalModel geometry = (generatedModel as ISteelStructureModel)?.Geometry;

            if (geometry != null)
            {
                // Beam plates are grouped under the beam name, plate parts of members under their
                // own name, and connection plates under the connection point name.
                List<PlateInGroup> output = geometry.MembersInSubstructure.SelectMany(m => m.Beams.Values.SelectMany(b => b.Plates.Values.Select(p => new PlateInGroup(p, b.Name))))
                    .Concat(geometry.MembersInSubstructure.SelectMany(c => // connected plates
                        c.Parts.Values.OfType<IPlate>().Select(p => new PlateInGroup(p, p.Name))))
                    .Concat(geometry.Connections.SelectMany(c => c.Parts.Values.OfType<IPlate>()
                        .Select(p => new PlateInGroup(p, c.ConnectionPoint.Name))))
                    .ToList();

                // set new group name
                foreach (var materialGr in output.GroupBy(i => i.SourceMaterialName))
                {
                    int index = 1;
                    // Within one source material, subgroups of equal truncated yield stress are
                    // sorted from highest to lowest; the highest keeps the source name and the
                    // rest are numbered. For example, material A with stresses 355e6 and 335e6
                    // leaves the 355e6 plates as A and names the others A - 1.
                    foreach (var item in materialGr.GroupBy(i => i, new MaterialNameFyEqualityComparer()).OrderByDescending(i => i.Key.LimitStress).Skip(1))
                    {
                        foreach (PlateInGroup p in item)
                        {
                            p.MaterialName = $"{p.SourceMaterialName} - {index}";
                        }

                        index++;
                    }
                }

                return output;
            }

            return new List<PlateInGroup>(0);
        }

        private static double GetLimitStrain(ICalculationSettings calculationSettings)
        {
            // The limit strain comes from the mesh settings and is shared by every plate.
            return calculationSettings.Mesh.LimitStrain;
        }
    }
}
