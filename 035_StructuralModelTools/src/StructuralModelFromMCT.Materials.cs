/*
 * Reads groups of text lines from the "[HMH SECTIONS]", "[COMPOSITE SECTIONS]" and "[MATERIAL]"
 * blocks and turns them into cross-sections, offsets and materials in the structural model.
 * Results go into shared dictionaries keyed by model id: mapCssOffsets, mapCsss, taperedCss and
 * cssNames for sections, and mapMaterials, keyed by the file's material id, for materials. Section
 * ids pass through the "FORMER_TYPE" conversion table as "CSS" plus the file id. The tapered
 * branch of AddCsss takes the first entry of mapMaterials, so it only sees materials that were
 * added before it runs.
 */
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace StructuralModelTools
{
    public partial class StructuralModelFromMCT
    {
        /// <summary>
        /// Makes two passes. The HMH pass creates real cross-sections. The composite pass adds
        /// offsets, names and placeholders only where the first pass left no entry.
        /// </summary>
        private void AddCsss(IStructuralModel structuralModel, IList<string> textLines)
        {
            ISimpleConversionTableString conversionTable = structuralModel.Supplementary.GetConversionTable<ISimpleConversionTableString>(typeof(SimpleConversionTableString), "FORMER_TYPE");
            // New model ids are numbered on from the largest id already in the conversion table,
            // so they do not collide with existing entries.
            int updateId = GetMaxId(conversionTable);

            IList<IList<string>> lsToEvaluate = Splitter(Find(textLines, "[HMH SECTIONS]"));
            char separatorChar = ',';
            char yearchar = '\"';
            foreach (IList<String> separees in lsToEvaluate)
            {
                if (separees.Count > 0)
                {
                    string firstString = separees[0];
                    // If the first line contains exactly two quote characters, the text between
                    // them is dropped and the quotes are kept. This stops commas inside a quoted
                    // name from shifting the fields. For example, `1, "HEA,200",x` becomes `1,
                    // "",x`. Lines with any other number of quotes are left unchanged.
                    if (firstString.Contains(yearchar))
                    {
                        string[] sepYear = firstString.Split(yearchar);
                        if (sepYear.Length == 3)
                        {
                            firstString = sepYear[0] + yearchar + yearchar + sepYear[2];
                        }
                    }
                    // A row is only parsed when its sixth character is the separator. That means
                    // the id field must take exactly five characters, as in "    1,...".
                    char resSepar = firstString[5];
                    if(resSepar==(separatorChar))
                    {
                        string [] newSeparated =firstString.Split(separatorChar);

                        int maybeUid = 0;
                        // Rows whose first field is not an integer are skipped silently.
                        if (int.TryParse(newSeparated[0], out maybeUid))
                        {
                            int uidOfTypeDefinitionInMIDAS = maybeUid;
                            string idOfTypeToUpdate = "CSS" + newSeparated[0].Trim();
                            // The toRemove flag returned here is only acted on after the section
                            // has been created and stored, so the new model id is used first and
                            // the table entry is removed afterwards.
                            int uidOfTypeInModel = UpdateId(conversionTable, idOfTypeToUpdate, false, ref updateId, out bool toRemove);
                            var offsets = GetOffsets(newSeparated);
                            // This Add has no ContainsKey guard, unlike the same step in the
                            // composite pass below.
                            mapCssOffsets.Add(uidOfTypeInModel, offsets);
                            ICrossSection cssdef = CreateCs(structuralModel, uidOfTypeInModel, uidOfTypeDefinitionInMIDAS, separees);
                            if (cssdef != null)
                            {
                                IList<ICrossSection> lcss = new List<ICrossSection>();
                                lcss.Add(cssdef);
                                mapCsss.Add(uidOfTypeInModel, lcss);
                            }

                            if (toRemove)
                            {
                                var csRemoved = conversionTable.RemoveId(idOfTypeToUpdate, uidOfTypeInModel);
                            }

                        }
                    }
                }
            }
            // Composite groups are split on "SECT", and each group's first field has the form
            // "SECT=n". Fields other than "=n" with an integer n are ignored.
            foreach (IList<String> r in Splitter(Find(textLines, "[COMPOSITE SECTIONS]"), "SECT"))
            {
                if (r.Count > 0)
                {
                    var separated = r.ToArray()[0].Split(separatorChar);
                    var type = separated[0].Split(new[] { '=' });
                    if (type.Length == 2)
                    {
                        int maybeUid = 0;
                        if (int.TryParse(type[1], out maybeUid))
                        {
                            string idOfTypeToUpdate = "CSS" + type[1].Trim();
                            int uidOfTypeInModel = UpdateId(conversionTable, idOfTypeToUpdate, false, ref updateId, out bool toRemove);
                            if (toRemove)
                            {
                                conversionTable.RemoveId(idOfTypeToUpdate, uidOfTypeInModel);
                            }
                            var offsets = GetOffsets(separated);
                            
                            // When no fixed X displacement was parsed, the offset type codes are
                            // reduced. Types "1" and "2" become "0", and "3" and "4" become "1".
                            // Any other code is kept.
                            if (offsets.FixedDisplacement == 0)
                            {
                                var value = offsets.Type;
                                if (value == "1" || value == "2")
                                {
                                    offsets.Type = "0";
                                }
                                else if (value == "3" || value == "4")
                                {
                                    offsets.Type = "1";
                                }
                            }
                            // Offsets already stored by the HMH pass take precedence over
                            // composite offsets for the same model id.
                            if (!mapCssOffsets.ContainsKey(uidOfTypeInModel))
                            {
                                mapCssOffsets.Add(uidOfTypeInModel, offsets);
                            }

                            // Section type "5" becomes a tapered section. Its start and end are
                            // the same 0.1 by 0.1 family section, made with the first stored
                            // material, which may be null if no material exists yet.
                            if (separated[1].Trim().Equals("5"))
                            {
                                TaperedCss cs = new TaperedCss {CalculateMemberlength = false};
                                IMaterial mat = mapMaterials.Values.FirstOrDefault();
                                IList<double> dimensions = new List<double>();
                                dimensions.Add(0.1);
                                dimensions.Add(0.1);
                                cs.StartCs = CreateFamilyCs(structuralModel, uidOfTypeInModel, null, mat, dimensions);
                                cs.AddEndCs(cs.StartCs);
                                taperedCss.Add(uidOfTypeInModel, cs);
                            }
                            else
                            {
                                // Other types reserve a list holding a single null entry, unless
                                // the HMH pass already created a real section under this id.
                                if (!mapCsss.ContainsKey(uidOfTypeInModel))
                                {
                                    IList<ICrossSection> lm = new List<ICrossSection>();
                                    lm.Add(null);
                                    mapCsss.Add(uidOfTypeInModel, lm);
                                }
                            }

                            // The name comes from the third comma-separated field and is stored
                            // only for the first occurrence of an id.
                            if (!cssNames.ContainsKey(uidOfTypeInModel))
                            {
                                cssNames.Add(uidOfTypeInModel, separated[2]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads offsets from fixed field positions, so separated needs at least six entries.
        /// Fields 3 to 5 give type, check position and length position. With more than nine fields,
        /// pairs (6,7) and (8,9) are a flag and a value for X and Y. With more than eleven fields,
        /// field 9 is then read as FixedDisplacementType, and fields 10 and 11 overwrite Y minus
        /// and Y plus.
        /// </summary>
        private OffsetCss GetOffsets(string[] separated)
        {
            // NumberStyles.Any with the invariant culture expects '.' as the decimal point and
            // also accepts signs, exponents and thousands separators.
            var number = NumberStyles.Any;
            int helpInt = 0;
            double helpDouble = 0.0;
            var offsets = new OffsetCss();
            offsets.Type = separated[3].Trim();
            if (Int32.TryParse(separated[4].Trim(), out helpInt))
            {
                offsets.CheckPosition = helpInt;
            }

            if (Int32.TryParse(separated[5].Trim(), out helpInt))
            {
                offsets.AlongLength = helpInt;
            }
            if (separated.Length > 9)
            {
                bool offsSet1 = Int32.TryParse(separated[6].Trim(), out helpInt);
                // With flag 1 and value 0.05, both X offsets are set to the value after
                // FixedNegativeOffset, and FixedDisplacement becomes 1. Only this X branch sets
                // FixedDisplacement.
                if (offsSet1 && (helpInt == 1))
                {
                    if (double.TryParse(separated[7].Trim(), number, CultureInfo.InvariantCulture, out helpDouble))
                    {
                        FixedNegativeOffset(ref helpDouble);
                        offsets.FixedDisplacemntXMinus = helpDouble;
                        offsets.FixedDisplacemntXPlus = helpDouble;
                        offsets.FixedDisplacement = 1;
                    }
                }

                bool offsSet2 = Int32.TryParse(separated[8].Trim(), out helpInt);
                if (offsSet2 && (helpInt == 1))
                {
                    if (double.TryParse(separated[9].Trim(), number, CultureInfo.InvariantCulture, out helpDouble))
                    {
                        FixedNegativeOffset(ref helpDouble);
                        offsets.FixedDisplacemntYMinus = helpDouble;
                        offsets.FixedDisplacemntYPlus = helpDouble;
                    }
                    // A Y offset with no X offset forces Type to "0".
                    if (offsets.FixedDisplacement == 0)
                    {
                        offsets.Type = "0";
                    }
                }
            }
                
            if (separated.Length > 11)
            {
                if (Int32.TryParse(separated[9].Trim(), out helpInt))
                {
                    offsets.FixedDisplacementType = helpInt;
                }

                if (double.TryParse(separated[10].Trim(), number, CultureInfo.InvariantCulture, out helpDouble))
                {
                    FixedNegativeOffset(ref helpDouble);
                    offsets.FixedDisplacemntYMinus = helpDouble;
                }
                if (double.TryParse(separated[11].Trim(), number, CultureInfo.InvariantCulture, out helpDouble))
                {
                    FixedNegativeOffset(ref helpDouble);
                    offsets.FixedDisplacemntYPlus = helpDouble;
                }
            }

            return offsets;
        }

        /// <summary>
        /// Each line's first field is the material id and its second field chooses the builder. For
        /// a repeated id the builder still runs, but only the first material is kept in
        /// mapMaterials.
        /// </summary>
        private void AddMaterials(IStructuralModel structuralModel, IList<string> textLines)
        {
            IList<String> lsToEvaluate = Find(textLines, "[MATERIAL]");
            char separatorChar = ',';

            for (int i = 0; i < lsToEvaluate.Count; i++)
            {
                var separated = lsToEvaluate[i].Split(separatorChar);
                int uidOfTypeMIDAS;
                if (Int32.TryParse(separated[0], out uidOfTypeMIDAS))
                {
                    string tempo = separated[1].Trim();
                    IMaterial mat = null;
                    if (tempo.Equals("CONC-THAI"))
                    {
                        // Concrete of type "CONC-THAI" reads its name from field 2 and a further
                        // value from field 12, so the line needs at least thirteen fields.
                        mat = AddConcrete(structuralModel, uidOfTypeMIDAS, separated[2], separated[12]);
                    }
                    else
                    {
                        if (tempo.Equals("USER-DEFINED"))
                        {
                            mat = AddSteel(structuralModel, uidOfTypeMIDAS, separated[2], separated);
                        }
                        else if (tempo.Equals("USER"))
                        {
                            // The "USER" variant gets the whole block and the current index
                            // instead of a split line.
                            mat = AddSteel(structuralModel, uidOfTypeMIDAS, lsToEvaluate, i);
                        }
                        else
                        {
                            mat = AddGeneral(structuralModel, uidOfTypeMIDAS, separated);
                        }
                    }

                    if (!mapMaterials.ContainsKey(uidOfTypeMIDAS))
                    {
                        mapMaterials.Add(uidOfTypeMIDAS, mat);
                    }
                }
            }
        }

        /// <summary>
        /// Reuses the material already registered in contMaterial under this id, otherwise adds a
        /// new one. Each optional field is read only when the line is long enough. Field 10 is
        /// tensile strength and passes through PositiveStress. Field 11 is the aging factor and
        /// field 12 the redistribution coefficient. Unparsable numbers leave the property
        /// untouched.
        /// </summary>
        private IMaterial AddGeneral(IStructuralModel structuralModel, int uid, string[] separated)
        {
            IMaterial mat = null;
            var number = NumberStyles.Any;
            if (!contMaterial.TryGetValue(uid, out mat))
            {
                mat = structuralModel.Materials.AddId(uid);
            }
            if (2 < separated.Length)
            {
                mat.Name = separated[2];
            }
            double helpDouble = 0;
            if (10 < separated.Length)
            {
                if (double.TryParse(separated[10].Trim(), number, CultureInfo.InvariantCulture, out helpDouble))
                {
                    PositiveStress(ref helpDouble);
                    mat.TensileStrength = helpDouble;
                }
            }
            if (11 < separated.Length)
            {
                double helpDoubleMin = 0;
                if (double.TryParse(separated[11].Trim(), number, CultureInfo.InvariantCulture, out helpDoubleMin))
                {
                    mat.AgingFactor = helpDoubleMin;
                }
            }
            if (12 < separated.Length)
            {
                double helpDoubleMax = 0;
                if (double.TryParse(separated[12].Trim(), number, CultureInfo.InvariantCulture, out helpDoubleMax))
                {
                    mat.RedistributionCoefficient = helpDoubleMax;
                }
            }
            return mat;
        }

        /// <summary>
        /// Reuses a material from contMaterial through an IMatSteelECEN cast, or adds one with
        /// AddId(-1, uid). Tensile strength is read only when there are more than fourteen fields.
        /// Field 14 is used unless fields 2 and 12 are equal after trimming, in which case field 10
        /// is used. The value then passes through PositiveStress.
        /// </summary>
        private IMaterial AddSteel(IStructuralModel structuralModel, int uid, string separated, string[] sep)
        {
            IMatSteelECEN matSteel = null;
            if (contMaterial.TryGetValue(uid, out IMaterial mat))
            {
                matSteel = mat as IMatSteelECEN;
            }
            else
            {
                matSteel = structuralModel.Materials.AddId(-1, uid) as IMatSteelECEN;
            }
            matSteel.Name = separated;
            if (sep != null)
            {
                if (sep.Length > 14)
                {
                    string value = sep[14];
                    if(sep[2].Trim().Equals(sep[12].Trim()))
                    {
                        value = sep[10];
                    }
                    var number = NumberStyles.Any;
                    double helpDouble = 0;
                    if (double.TryParse(value.Trim(), number, CultureInfo.InvariantCulture, out helpDouble))
                    {
                        PositiveStress(ref helpDouble);
                        matSteel.TensileStrength = helpDouble;
                    }
                }
            }
            return matSteel;
        }

    }
}
