/*
 * Reads beam internal-force tables from an XML results document, sorts each row's forces by finite
 * element and by relative position along that element, and writes them to two binary streams. For
 * each ForcesBeam table it works out which child elements hold the load case, member, position and
 * six force components, either from fixed names or from a definition element. It then walks the
 * rows and fills a nested dictionary keyed by element id, position coefficient and load case
 * index. When nonConformMsg is set, it reports load cases that received no results and
 * intermediate braces with too few sections. Finally each element's sections go to one writer and
 * a reference record with a running offset to the other, and both writers are closed in finally.
 */
using AnalysisModel;
using CI.DataModel;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace StructuralModelTools
{
    public partial class StructuralModelFromXML
    {
        /// <summary>
        /// localPrinciple picks the output file pair and whether auxiliary values are computed per
        /// result; nonConformMsg turns on all nonconformity reporting in this method.
        /// </summary>
        private void AddInternalForces(XNamespace ns, XElement root, IStructuralModel structuralModel, IAnalysisModel analysisModel,
            LocalPrinciple localPrinciple, bool nonConformMsg)
        {
            // Both writers are declared outside the try so that finally can close whichever ones
            // were created, including the first if creating the second throws.
            BinaryWriter bwForces = null;
            BinaryWriter bwForcesOut = null;
            try
            {
            if (localPrinciple == LocalPrinciple.local)
            {
                bwForces = CreateBinaryWriter(@"c:\\W\\local.out.bin", structuralModel, analysisModel);
                bwForcesOut = CreateBinaryWriter(@"c:\\W\\local.outTran.bin", structuralModel, analysisModel);
            }
            else
            {
                bwForces = CreateBinaryWriter(@"c:\\W\\principle.out.bin", structuralModel, analysisModel);
                bwForcesOut = CreateBinaryWriter(@"c:\\W\\principle.outTran.bin", structuralModel, analysisModel);
            }


            // Holds a flag per load case that is set to true once a row for that case is stored;
            // entries still false after parsing are reported as having no results.
            IDictionary<string, bool> setLoadCaseMissingRes = GetLoadCaseForMissingRes(structuralModel);

            // This goes to bwForcesOut before any beam quarter record, so it comes first in that
            // stream.
            WriteUnity1dMemberWithNreForGuideMessage(analysisModel.GetReferenceHandler().GetOneToOneMapReference(), GetMember1DNames(structuralModel), bwForcesOut);

            // The outer key is the element id, the inner key is the relative position coefficient
            // along the element, and each list is indexed by the load case index from
            // mapLoadCaseName. It is handed to GetMemberQuarterStationMap before any row is read,
            // so whatever that adds is already there when rows merge in.
            IDictionary<int, IDictionary<float, IList<ResultVectorBeam>>> dctInternalForces = new Dictionary<int, IDictionary<float, IList<ResultVectorBeam>>>();
            GetMemberQuarterStationMap(dctInternalForces, structuralModel);

            // Once set to true this is never reset, so every later table also uses the Beam_Name
            // layout.
            bool bContainsXAxis = false;

            // Collects the last load case name written by each earlier table, used below to tell
            // repeated load case names apart.
            List<string> lstLCcase = new List<string>();
            foreach (XElement elForces in root.Elements(ns + "Table"))
            {
                // Tables of any other type, or with no data, are skipped.
                if (!elForces.Attribute("Type").Value.Equals("ForcesBeam") || IsTableWithoutData(ns, elForces))
                    continue;

                string lcCase = string.Empty;
                string sMemberName = string.Empty;

                // If the Forces_Beam_Def definition is found, the fixed Beam_Name layout with y, z
                // and r_* columns is used; otherwise the LCase definition is tried and the member
                // element name comes from the table's I_Def_Grp.
                XElement fiInfo = GetDefElement(ns, defFile, "ForcesBeam", "Forces_Beam_Def");
                if (fiInfo != null)
                {
                    bContainsXAxis = true;
                }
                else
                {
                    fiInfo = GetDefElement(ns, defFile, "ForcesBeam", "Forces_Beam_Def_LCase");
                }

                if (bContainsXAxis)
                {
                    sMemberName = "Beam_Name";
                }
                else
                {
                    sMemberName = GetMemberDefNameForArray(ns, elForces, "I_Def_Grp", "Name", "", true);
                    // An empty member element name means the table cannot be read, so it is
                    // skipped.
                    if (string.IsNullOrEmpty(sMemberName))
                        continue;
                }

                foreach (XElement item in elForces.Elements(ns + "ForcesBeam_Def"))
                {
                    XElement member = item.Element(ns + sMemberName);
                    // A block without the member element stops processing of all remaining blocks
                    // in this table, not just this one.
                    if (member == null)
                        break;

                    XElement force = member.Element(ns + "I_Def_Vector");
                    // The default column names come from attributes on I_Def_Vector and are empty
                    // when an attribute is missing.
                    string lcColumn = GetAttValOrEmptyString(force, "LC_Def_Name", "Name");
                    string memberColumn = GetAttValOrEmptyString(force, "Member_Name", "Name");
                    string section = GetAttValOrEmptyString(force, "section", "Name");
                    string axial = GetAttValOrEmptyString(force, "axial", "Name");
                    string y = string.Empty;
                    string z = string.Empty;
                    string rX = string.Empty;
                    string my = string.Empty;
                    string mz = string.Empty;

                    // The two layouts name the shear and moment columns differently, but both feed
                    // the same Qy, Qz, Mx, My and Mz fields.
                    if (bContainsXAxis)
                    {
                        y = GetAttValOrEmptyString(force, "y", "Name");
                        z = GetAttValOrEmptyString(force, "z", "Name");
                        rX = GetAttValOrEmptyString(force, "r_X", "Name");
                        my = GetAttValOrEmptyString(force, "r_Y", "Name");
                        mz = GetAttValOrEmptyString(force, "r_Z", "Name");
                    }
                    else
                    {
                        y = GetAttValOrEmptyString(force, "vy", "Name");
                        z = GetAttValOrEmptyString(force, "vz", "Name");
                        rX = GetAttValOrEmptyString(force, "mx", "Name");
                        my = GetAttValOrEmptyString(force, "my", "Name");
                        mz = GetAttValOrEmptyString(force, "mz", "Name");
                    }

                    // With a definition element, each column name can be replaced by the
                    // definition entry under its Beam_* or LCase_* key, with the given fallback
                    // name.
                    if (fiInfo != null)
                    {
                        string keyName = GetDefKeyName();
                        string defaultLCColumn = GetDefaultLoadCaseColumn();
                        string valueName = GetDefValueName();
                        string defaultMemberColumn = GetDefaultMemberColumn();
                        if (bContainsXAxis)
                        {
                            lcColumn = GetColumnNameFromDef(lcColumn, ns, fiInfo, "Beam_LC", keyName, defaultLCColumn, valueName, true);
                            memberColumn = GetColumnNameFromDef(memberColumn, ns, fiInfo, "Beam_Member", keyName, defaultMemberColumn, valueName, true);
                            section = GetColumnNameFromDef(section, ns, fiInfo, "Beam_Section", keyName, "section", valueName, true);
                            axial = GetColumnNameFromDef(axial, ns, fiInfo, "Beam_Axial", keyName, "axial", valueName, true);
                            y = GetColumnNameFromDef(y, ns, fiInfo, "Beam_Y", keyName, "y", valueName, true);
                            z = GetColumnNameFromDef(z, ns, fiInfo, "Beam_Z", keyName, "z", valueName, true);
                            rX = GetColumnNameFromDef(rX, ns, fiInfo, "Beam_RX", keyName, "r_X", valueName, true);
                            my = GetColumnNameFromDef(my, ns, fiInfo, "Beam_RY", keyName, "r_Y", valueName, true);
                            mz = GetColumnNameFromDef(mz, ns, fiInfo, "Beam_RZ", keyName, "r_Z", valueName, true);
                        }
                        else
                        {
                            lcColumn = GetColumnNameFromDef(lcColumn, ns, fiInfo, "LCase_LC", keyName, defaultLCColumn, valueName, true);
                            memberColumn = GetColumnNameFromDef(memberColumn, ns, fiInfo, "LCase_Member", keyName, defaultMemberColumn, valueName, true);
                            section = GetColumnNameFromDef(section, ns, fiInfo, "LCase_Section", keyName, "section", valueName, true);
                            axial = GetColumnNameFromDef(axial, ns, fiInfo, "LCase_Axial", keyName, "axial", valueName, true);
                            y = GetColumnNameFromDef(y, ns, fiInfo, "LCase_VY", keyName, "vy", valueName, true);
                            z = GetColumnNameFromDef(z, ns, fiInfo, "LCase_VZ", keyName, "vz", valueName, true);
                            rX = GetColumnNameFromDef(rX, ns, fiInfo, "LCase_MX", keyName, "mx", valueName, true);
                            my = GetColumnNameFromDef(my, ns, fiInfo, "LCase_MY", keyName, "my", valueName, true);
                            mz = GetColumnNameFromDef(mz, ns, fiInfo, "LCase_MZ", keyName, "mz", valueName, true);
                        }
                    }

                    // These track the previous row so that consecutive rows on the same bar can
                    // detect when they cross into another element; they are reset for each block.
                    string lastBarName = string.Empty;
                    IElement1D lastElement = null;
                    float lastOffsetCoef = 1f;
                    foreach (XElement row in item.Elements(ns + "Row"))
                    {
                        string barName = row.Element(ns + memberColumn).Attribute("Value").Value;
                        string rowLCase = row.Element(ns + lcColumn).Attribute("Value").Value;
                        // If an earlier table already recorded this name, the row is reassigned to
                        // the first model load case whose name starts with it and is not yet
                        // recorded. For example, with "LC1" recorded and cases LC1 and LC1a in the
                        // model, the row goes to LC1a. If no such case exists, the name stays
                        // unchanged.
                        if (lstLCcase.Any(o => string.Equals(o, rowLCase)))
                        {
                            foreach (ILoadCase loadCase in structuralModel.GetDataModel().GetContainer<ILoadCase>().Where(lc => lc.Name.StartsWith(rowLCase)))
                            {
                                if (!lstLCcase.Any(o => string.Equals(o, loadCase.Name)))
                                {
                                    rowLCase = loadCase.Name;
                                    break;
                                }
                            }
                        }

                        lcCase = rowLCase;
                        double position = GetAttDoubleValue(ns, row, section, "Value");
                        // Rows for bars missing from mapMember1DName are dropped without updating
                        // the last-row tracking.
                        if (!mapMember1DName.ContainsKey(barName))
                            continue;

                        // A new bar starts with lastOffsetCoef at 1, as if the previous element
                        // had been fully traversed.
                        if (!barName.Equals(lastBarName))
                        {
                            lastElement = null;
                            lastOffsetCoef = 1f;
                        }

                        IDictionary<float, IList<ResultVectorBeam>> dctInner = null;
                        float maxOffsetCoef = 0f;
                        IElement1D element = GetElementFromMember(barName, position, out maxOffsetCoef);
                        if (element == null)
                            continue;

                        // If the element changed while the previous row ended before 0.95 of its
                        // element, the position is moved back by 1e-05 and looked up again, so a
                        // station on an element boundary can resolve to the preceding element.
                        if (lastElement != element && lastOffsetCoef < 0.95)
                        {
                            position -= 1e-05;
                            element = GetElementFromMember(barName, position, out maxOffsetCoef);
                        }

                        if (dctInternalForces.ContainsKey(element.GetId()))
                            dctInner = dctInternalForces[element.GetId()];
                        else
                        {
                            dctInner = new Dictionary<float, IList<ResultVectorBeam>>();
                            dctInternalForces.Add(element.GetId(), dctInner);
                        }

                        // When the element changes, the previous row sat at the end of its element
                        // (within 0.001 of 1) and the new coefficient is below 0.001, the new key
                        // is set to exactly 0. For example, 0.9996 followed by 0.0004 gives key
                        // 0f.
                        if (lastElement != null)
                        {
                            if (lastElement.GetId() != element.GetId() && maxOffsetCoef < 0.001)
                            {
                                if (Math.Abs(lastOffsetCoef - 1f) < 0.001)
                                    maxOffsetCoef = 0f;
                            }
                        }

                        lastBarName = barName;
                        lastElement = element;
                        lastOffsetCoef = maxOffsetCoef;

                        IList<ResultVectorBeam> res = null;
                        // Keys are compared as exact floats, so rows for different load cases at
                        // the same coefficient share one list, which CreateListFEResForAnalysis
                        // sizes for the model's load cases.
                        if (dctInner.ContainsKey(maxOffsetCoef))
                            res = dctInner[maxOffsetCoef];
                        else
                        {
                            res = CreateListFEResForAnalysis(structuralModel);
                            dctInner.Add(maxOffsetCoef, res);
                        }


                        // Only load cases known to mapLoadCaseName are stored, and storing one
                        // marks it as having results.
                        if (mapLoadCaseName.ContainsKey(rowLCase))
                        {
                            if (setLoadCaseMissingRes.ContainsKey(rowLCase))
                                setLoadCaseMissingRes[rowLCase] = true;

                            int lcIdx = mapLoadCaseName[rowLCase];
                            // A later row with the same element, coefficient and load case
                            // overwrites the values set here.
                            ResultVectorBeam rs = res[lcIdx];

                            rs.N = (float)GetAttDoubleValue(ns, row, axial, "Value");

                            rs.Qy = (float)GetAttDoubleValue(ns, row, y, "Value");
                            rs.Qz = (float)GetAttDoubleValue(ns, row, z, "Value");

                            rs.Mx = (float)GetAttDoubleValue(ns, row, rX, "Value");
                            rs.My = (float)GetAttDoubleValue(ns, row, my, "Value");
                            rs.Mz = (float)GetAttDoubleValue(ns, row, mz, "Value");

                            if (localPrinciple == LocalPrinciple.principle)
                            {
                                // Auxiliary values are computed only in principle mode and need
                                // the resolved element.
                                ComputeAuxValuesSW(rs, element);
                            }
                        }
                        else
                        {
                            if (nonConformMsg)
                                AddNonConformity(typeof(LoadCaseNotFound).Name, rowLCase);
                        }
                    }
                }

                // Only the load case of the last row read in the table is recorded, and tables
                // that read no rows record nothing.
                if (!string.IsNullOrEmpty(lcCase))
                    lstLCcase.Add(lcCase);
            }

            if (nonConformMsg)
            {
                foreach (KeyValuePair<string, bool> item in setLoadCaseMissingRes)
                {
                    if (!item.Value)
                    {
                        AddNonConformity(typeof(NoResLoadCase).Name, item.Key);
                    }
                }

                // add nonconformity to intermediate brace members with fewer than three sections
                IContainer<IElement1D> lstElements = structuralModel.GetDataModel().GetContainer<IElement1D>();
                // Maps each intermediate brace element to its member, whose name is used in the
                // message.
                IDictionary<IElement1D, IMember1D> setIntermediate = GetSetOfIntermediateBrace(structuralModel);
                foreach (IElement1D element in lstElements)
                {
                    if (dctInternalForces.ContainsKey(element.GetId()))
                    {
                        // Fewer than three entries means fewer than three distinct position
                        // coefficients were collected for the element.
                        if (dctInternalForces[element.GetId()].Count < 3 && setIntermediate.ContainsKey(element))
                        {
                            AddNonConformity(typeof(MemberSectionNotEnough).Name, setIntermediate[element].Name);
                        }
                    }
                }
            }

            // offsetSectionGroup adds up the byte lengths returned for each element, so each
            // reference record in bwForcesOut points to where its element's data starts in
            // bwForces. For example, if the first element writes 120, the second record gets
            // offset 120.
            long lenSectionGroup = 0;
            long offsetSectionGroup = 0;
            foreach (KeyValuePair<int, IDictionary<float, IList<ResultVectorBeam>>> kvpOuter in dctInternalForces)
            {
                int beamQuartersStationRefId = GenerateReferenceBeamQuarters(kvpOuter.Key, analysisModel);
                // Elements whose reference id is not positive get no records and leave the offset
                // unchanged.
                if (beamQuartersStationRefId > 0)
                {
                    WriteBeamQuarter(beamQuartersStationRefId, kvpOuter.Value.Count, offsetSectionGroup, bwForcesOut);
                    lenSectionGroup = WriteBeamForcesQuarterFromListOfSections(kvpOuter.Value, bwForces);
                    offsetSectionGroup += lenSectionGroup;
                }
            }
            }
            finally
            {
                if (bwForces != null)
                    bwForces.Close();
                if (bwForcesOut != null)
                    bwForcesOut.Close();
            }
        }
    }
}
