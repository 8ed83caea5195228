/*
 * Builds material entries from comma-separated text lines and assigns start and end cross-sections
 * to members that belong to tapered groups. AddComposite reads one line and, when present, the
 * line after it, creates concrete or steel through AddConcrete or AddSteel, and stores the
 * resulting list in mapCompositeMaterial under the incoming uid. AddConcrete reuses or creates a
 * material in contMaterial and takes its strength and modulus from the grade tables in GetFck and
 * GetEmod. UpdateTaperedMembers walks taperedGroups. It places each member along its group with
 * GetPositionLength, builds end sections from taperedCss, and applies the matching mapCssOffsets
 * entries, removing them once all groups are done.
 */
using CI.DataModel;
using CI.DataStorage;
using CI.Geometry3D;
using CI.Geometry3D.Repository;
using CI.Loading;
using CI.Loading.EditModel;
using CI.Material;
using CI.ProjectData;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Assignment;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Section;
using GALVENO.StructModel.Libraries.Section.StandardSections;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.NonUniformity;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.ShellClasses;
using PrideZa.Api.Project;
using PrideZa.Plugin.ConvertUtils;
using PrideZa.Plugin.Utilities;
using PrideZa.Utility;
using Newtonsoft.Json;
using StructuralModelTools.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Material = GALVENO.StructModel.Libraries.Material;

namespace StructuralModelTools
{
    public partial class StructuralModelFromMCT
    {
        /// <summary>
        /// Returns the last material created from textElements[index] and, when one follows,
        /// textElements[index + 1]. Every material created, or the fallback concrete, is recorded
        /// in mapCompositeMaterial under uid.
        /// </summary>
        private IMaterial AddComposite(IStructuralModel structuralModel,int uid, IList<string> textElements, int index)
        {
            char[] separatedComp = { ',' };
            string[] valuesComp = textElements[index].Split(separatedComp);
            IMaterial composite = null;
            IList<IMaterial> mats = new List<IMaterial>();
            bool concr1 = false;
            bool steel1 = false;

            // The first line is read only when it has at least 13 fields. Field 10 holds the type
            // text and field 12 the text passed on as the material name.
            if (valuesComp.Length > 12)
            {
                string typeMat1 = valuesComp[10].Trim();
                if (typeMat1.Equals("TD_CONCRETE"))
                {
                    // The last argument is null, so GetFck records a non-conformity and returns
                    // 30000000.0, and GetEmod keeps the material's current modulus. Field 12
                    // therefore only sets the name.
                    composite = AddConcrete(structuralModel, uid, valuesComp[12], null);
                    mats.Add(composite);
                    concr1 = true;
                }
                if (typeMat1.Equals("TD_STEEL"))
                {
                    int uidSteel = uid;
                    if (concr1)
                    {
                        uidSteel = uidSteel + 10000;
                    }

                    composite = AddSteel(structuralModel, uidSteel, valuesComp[12], valuesComp[12]);
                    mats.Add(composite);
                    steel1 = true;

                }
            }

            // The next line is read only when one exists. It needs at least two fields for the
            // type check, and four when the type matches, or the indexing throws
            // IndexOutOfRangeException.
            if (index < textElements.Count - 1)
            {
                char[] separatedComp2 = { ',' };
                string[] valuesComp2 = textElements[index + 1].Split(separatedComp2);
                string typeMat2 = valuesComp2[1].Trim();
                if (typeMat2.Equals("TD_CONCRETE"))
                {
                    // The second-line concrete moves to uid + 10000 only when the first line
                    // produced steel and no concrete, so the two materials do not share an id. For
                    // example, uid 5 with steel first gives concrete 10005.
                    int uidConc = uid;
                    if (!concr1 & steel1)
                    {
                        uidConc = uidConc + 10000;
                    }
                    composite = AddConcrete(structuralModel, uidConc, valuesComp2[3], null);
                    mats.Add(composite);
                    concr1 = true;

                }
                if (typeMat2.Equals("TD_STEEL"))
                {
                    // The second-line steel takes uid + 10000 when a concrete was already created
                    // under uid. For example, concrete 5 on the first line gives steel 10005.
                    int uidSteel = uid;
                    if (concr1)
                    {
                        uidSteel = uidSteel + 10000;
                    }

                    composite = AddSteel(structuralModel, uidSteel, valuesComp2[3], valuesComp2[3]);
                    mats.Add(composite);
                }
            }

            // When neither line names a recognised type, the whole first line goes to the other
            // AddConcrete overload. That single material is added to the list twice.
            if (mats.Count == 0)
            {
                IMaterial concreteSection = AddConcrete(structuralModel, uid, valuesComp);
                mats.Add(concreteSection);
                mats.Add(concreteSection);
                composite = concreteSection;
            }

            // The key is always the incoming uid, even when one of the listed materials was
            // created under uid + 10000.
            mapCompositeMaterial.Add(uid, mats);

            return composite;
        }

        /// <summary>
        /// Looks up the material under uid in contMaterial and creates it in the model with
        /// CreateMaterial(-1, uid) when absent. It then overwrites its name, Fck and modulus.
        /// separated2 becomes the name, while separated12 is the grade text read by GetFck and
        /// GetEmod.
        /// </summary>
        private IMaterial AddConcrete(IStructuralModel structuralModel, int uid, string separated2, string separated12)
        {

            IMaterial concrete;
            IMatConcreteECEN concreteSection = null;
            if (contMaterial.Exist(uid, out concrete))
            {
                // A reused material keeps its other properties, and only the values set below
                // change.
                concreteSection = concrete as IMatConcreteECEN;
            }
            else
            {
                concreteSection = structuralModel.CreateMaterial(-1, uid) as IMatConcreteECEN;
            }

            concreteSection.Name = separated2;
            concreteSection.Fck = GetFck(separated12, concreteSection.Name);
            // Marks Fck as manually set, so the value written above is the one kept, including the
            // 30000000.0 default for an unknown grade.
            concreteSection.ManualValuesFck = true;
            // The current Emod is passed as the default, so an unmatched or null grade leaves the
            // modulus unchanged.
            concreteSection.Emod = GetEmod(separated12, concreteSection.Emod);
            return concreteSection;
        }

        /// <summary>
        /// Returns the modulus for a known grade text, or defVal if the text is null or unmatched.
        /// Only a 6-character trimmed text can match. For example, " C30/37 " gives 31938000000.0.
        /// </summary>
        private double GetEmod(string crtGrade, double defVal)
        {
            // The trim happens before the length test, so surrounding spaces do not block a match.
            string cgrade = crtGrade?.Trim();
            if (cgrade != null)
            {
                int len = cgrade.Length;
                if (len == 6)
                {
                    // Index 4 is the first digit after the slash and picks the branch; for
                    // example, "C30/37" has '3' there. With the length fixed at 6, StartsWith
                    // amounts to a whole-string case-insensitive match. The table stops at C50/60,
                    // so higher grades that GetFck knows still return defVal here.
                    switch (cgrade[4])
                    {
                        case '1':
                            {
                                if (cgrade.StartsWith("C12/15", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    return 25786000000.0;
                                }
                                break;
                            }
                        case '2':
                            {
                                if (cgrade.StartsWith("C16/20", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    return 27402000000.0;
                                }
                                if (cgrade.StartsWith("C20/25", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    return 28847000000.0;
                                }
                                break;
                            }
                        case '3':
                            {
                                if (cgrade.StartsWith("C25/30", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    return 30471000000.0;
                                }
                                if (cgrade.StartsWith("C30/37", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    return 31938000000.0;
                                }
                                break;
                            }
                        case '4':
                            {
                                if (cgrade.StartsWith("C35/45", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    return 33282000000.0;
                                }
                                break;
                            }
                        case '5':
                            {
                                if (cgrade.StartsWith("C40/50", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    return 34525000000.0;
                                }
                                if (cgrade.StartsWith("C45/55", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    return 35684000000.0;
                                }
                                break;
                            }
                        case '6':
                            {
                                if (cgrade.StartsWith("C50/60", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    return 36773000000.0;
                                }
                                break;
                            }
                    }
                }
            }
            return defVal;
        }

        /// <summary>
        /// Returns Fck for a known grade text. For example, "C30/37" gives 30000000.0. Null or
        /// unmatched text records a ConcreteCssMatNotFound entry under matName and returns
        /// 30000000.0.
        /// </summary>
        private double GetFck(string crtGrade, string matName)
        {
            string cgrade = crtGrade?.Trim();
            if (cgrade != null)
            {
                // Six-character grades are dispatched on index 4, the first digit after the slash,
                // as in GetEmod; for example, "C55/67" has '6'. "C90/105" is the only
                // seven-character grade matched.
                switch (cgrade.Length)
                {
                    case 6:
                        {
                            switch (cgrade[4])
                            {
                                case '1':
                                    {
                                        if (cgrade.StartsWith("C12/15", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            return 12000000.0;
                                        }
                                        break;
                                    }
                                case '2':
                                    {
                                        if (cgrade.StartsWith("C16/20", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            return 16000000.0;
                                        }
                                        if (cgrade.StartsWith("C20/25", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            return 20000000.0;
                                        }
                                        break;
                                    }
                                case '3':
                                    {
                                        if (cgrade.StartsWith("C25/30", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            return 25000000.0;
                                        }
                                        if (cgrade.StartsWith("C30/37", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            return 30000000.0;
                                        }
                                        break;
                                    }
                                case '4':
                                    {
                                        if (cgrade.StartsWith("C35/45", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            return 35000000.0;
                                        }
                                        break;
                                    }
                                case '5':
                                    {
                                        if (cgrade.StartsWith("C40/50", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            return 40000000.0;
                                        }
                                        if (cgrade.StartsWith("C45/55", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            return 45000000.0;
                                        }
                                        break;
                                    }
                                case '6':
                                    {
                                        if (cgrade.StartsWith("C50/60", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            return 50000000.0;
                                        }
                                        if (cgrade.StartsWith("C55/67", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            return 55000000.0;
                                        }
                                        break;
                                    }
                                case '7':
                                    {
                                        if (cgrade.StartsWith("C60/75", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            return 60000000.0;
                                        }
                                        break;
                                    }
                                case '8':
                                    {
                                        if (cgrade.StartsWith("C70/85", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            return 70000000.0;
                                        }
                                        break;
                                    }
                                case '9':
                                    {
                                        if (cgrade.StartsWith("C80/95", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            return 80000000.0;
                                        }
                                        break;
                                    }
                            }
                            break;
                        }
                    case 7:
                        {
                            if (cgrade.StartsWith("C90/105", StringComparison.InvariantCultureIgnoreCase))
                            {
                                return 90000000.0;
                            }
                            break;
                        }
                }
            }
            // Any input that no case returned from lands here, including null, empty text and
            // well-formed grades outside the table.
            AddToCertificationList(typeof(ConcreteCssMatNotFound).Name, matName,nonConf);
            return 30000000.0;
        }

        /// <summary>
        /// Processes each tapered group over member uids From to To inclusive. It gives every
        /// member part whose cross-section has a valid taperedCss entry a start section
        /// (CrossSectionJ) and an end section (CrossSectionK). Both are built from the member's
        /// position within the group's total length.
        /// </summary>
        private void UpdateTaperedMembers(IStructuralModel structuralModel)
        {
            // Collects the cross-section ids whose offsets were applied. Removal waits until after
            // all groups so that every part sharing that id in this pass receives the same
            // offsets. The list can hold the same id more than once.
            IList<int> mapUsedOffsets = new List<int>();
            IContainer<IMember1D> membs = structuralModel.GetContainer<IMember1D>();
            foreach (TaperedGroup tg in taperedGroups)
            {
                // The group length is computed once and shared by every member in the group as the
                // common reference for positions.
                double length = GetLengthOfTaperedGroup(tg.From, tg.To, membs);
                IMember1D crt = null;
                for (int i = tg.From; i <= tg.To; i++)
                {
                    // Uids in the range that have no member are skipped.
                    if (membs.Exist(i, out crt))
                    {
                        double mItemJ;
                        double mItemK;
                        // For FORWARD the start position is below the end position. Otherwise
                        // positions are measured from the To end, so mItemJ exceeds mItemK.
                        GetPositionLength(i, tg.From, tg.To, tg.Dir, membs, out mItemJ, out mItemK);

                        foreach (IElement1D memPart in SimplifiedModelM17.GetMemberParts(crt))
                        {
                            if (memPart.CrossSection != null)
                            {
                                int cssUid = memPart.CrossSection.Id;

                                if (taperedCss.TryGetValue(cssUid, out TaperedCss taperedMemPart))
                                {
                                    // Parts whose tapered entry is not valid keep their current
                                    // sections and get no offsets.
                                    if (taperedMemPart.IsValid)
                                    {
                                        ICrossSection leftCss = null;
                                        ICrossSection rightCss = null;

                                        // For any direction other than FORWARD, the two section
                                        // definitions are passed in swapped order, which pairs
                                        // with positions measured from the To end.
                                        if (tg.Dir.Equals("FORWARD"))
                                        {
                                            leftCss = SetLinearCrossSection(structuralModel, length, mItemJ, tg.ZVar, tg.YVar, taperedMemPart.CssDef1, taperedMemPart.CssDef2);
                                            rightCss = SetLinearCrossSection(structuralModel, length, mItemK, tg.ZVar, tg.YVar, taperedMemPart.CssDef1, taperedMemPart.CssDef2);
                                        }
                                        else
                                        {
                                            leftCss = SetLinearCrossSection(structuralModel, length, mItemJ, tg.ZVar, tg.YVar, taperedMemPart.CssDef2, taperedMemPart.CssDef1);
                                            rightCss = SetLinearCrossSection(structuralModel, length, mItemK, tg.ZVar, tg.YVar, taperedMemPart.CssDef2, taperedMemPart.CssDef1);
                                        }

                                        // Both end sections get the same name, built from the
                                        // first definition's name and the member name, whatever
                                        // the direction.
                                        leftCss.Name = string.Format("FromCssUid_{0}_{1}", taperedMemPart.CssDef1.Name, crt.Name);
                                        rightCss.Name = string.Format("FromCssUid_{0}_{1}", taperedMemPart.CssDef1.Name, crt.Name);

                                        memPart.CrossSectionJ = leftCss;
                                        memPart.CrossSectionK = rightCss;

                                        if (mapCssOffsets.TryGetValue(cssUid, out OffsetCss offset))
                                        {
                                            AddOffsets(memPart, offset);
                                            mapUsedOffsets.Add(cssUid);
                                        }
                                        // Runs after the end sections and any offsets are set, so
                                        // the part is updated with all of them at once.
                                        memPart.Update();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            foreach (int uid in mapUsedOffsets)
            {
                // The check skips ids already removed when the same id was recorded more than
                // once.
                if (mapCssOffsets.ContainsKey(uid))
                {
                    bool isRemoved = mapCssOffsets.Remove(uid);
                }
            }
        }

        /// <summary>
        /// Sets the start and end positions of member memUid along the group From..To by summing
        /// member lengths. Uids that have no member add zero.
        /// </summary>
        private void GetPositionLength(int memUid, int from, int to, string dir, IContainer<IMember1D> contMems, out double begPos, out double endPos)
        {
            begPos = 0;
            endPos = 0;
            IMember1D mem = null;
            IList<int> members = GetMemberOrder(memUid, from, to, contMems);
            // For FORWARD, begPos is the summed length of the members returned by GetMemberOrder,
            // and endPos adds the member's own length.
            if (dir.Equals("FORWARD"))
            {
                foreach (int member in members)
                {
                    if (contMems.Exist(member, out mem))
                    {
                        begPos = begPos + GetMemberLength(mem);
                    }
                }
                endPos = begPos;
                if (contMems.Exist(memUid, out mem))
                {
                    endPos = endPos + GetMemberLength(mem);
                }
            }
            else
            {
                // Otherwise endPos sums the members with uids above memUid up to To, and begPos
                // adds the member's own length. For example, members 5..7 with lengths 2, 3 and 4
                // and memUid 6 give endPos 4 and begPos 7.
                for (int counter = to; counter > memUid; counter--)
                {
                    if (contMems.Exist(counter, out mem))
                    {
                        endPos = endPos + GetMemberLength(mem);
                    }
                }
                begPos = endPos;
                if (contMems.Exist(memUid, out mem))
                {
                    begPos = begPos + GetMemberLength(mem);
                }
            }
        }
    }
}
