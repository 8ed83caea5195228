/*
 * Builds bill-of-material lists for a structural model, either for the whole model or for a given
 * selection, and prices the records through PriceCalculator. Each public property fills its list
 * on first read: the member steel and concrete lists come from CalculateDesignMembersBOM, the
 * per-cross-section steel list from CalculateDesignMembersBOMCss, and the design-group concrete
 * lists, the 2D list and the rib flag from CalculateDesignGroupsBOM. Results are cached in fields
 * behind the ready and readyDGs flags and are not recomputed once the flag is set. The 2D list is
 * rebuilt by both the member and the group calculation, so its contents depend on which of them
 * ran last.
 */
using System.Collections.Generic;
using CI.DataModel;
using System.Linq;
using CI.Common.CheckMember;
using GALVENO.Services.Common;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.BillOfMaterial
{
    public class BillOfMaterial
    {
        /// <summary>
        /// Model whose containers supply the members when no selection is given; it is also handed
        /// to every PriceCalculator created here.
        /// </summary>
        private GALVENO.StructModel.IStructuralModel storage;
        /// <summary>
        /// Optional set of items to report on; null means the whole model, and each calculation
        /// expands or filters it differently.
        /// </summary>
        private IEnumerable<IModelItem> selection;
        /// <summary>
        /// Set only at the end of CalculateDesignMembersBOM, so if that method throws, the next
        /// read of a member list runs it again.
        /// </summary>
        private bool ready = false;
        /// <summary>
        /// Set only at the end of CalculateDesignGroupsBOM, and it guards bomDGConcrete,
        /// bomDGConcreteForSummary, bom2D and isAnyRib together.
        /// </summary>
        private bool readyDGs = false;
        /// <summary>
        /// True when any collected check member is a compound 1D rib; it is set before the concrete
        /// filter, so a rib group that is later skipped still sets it.
        /// </summary>
        bool isAnyRib;
        private List<BOMRecord> bomSteel;
        private List<BOMRecord> bomSteelCss;
        private List<BOMRecord> bomConcrete;
        /// <summary>
        /// Written by both CalculateDesignMembersBOM and CalculateDesignGroupsBOM, each of which
        /// replaces it with a new list.
        /// </summary>
        private List<BOMRecord> bom2D;
        private List<BOMRecord> bomDGConcrete;
        /// <summary>
        /// Holds one summed record per design group that passes the concrete and non-empty filters,
        /// in the same order as the groups.
        /// </summary>
        private List<BOMRecord> bomDGConcreteForSummary;


        /// <summary>
        /// The selection defaults to null, which makes each calculation read members from the
        /// model's containers instead.
        /// </summary>
        public BillOfMaterial(GALVENO.StructModel.IStructuralModel storage, IEnumerable<IModelItem>selection = null)
        {
            this.storage = storage;
            this.selection = selection;
        }

        public List<BOMRecord> DesignMembersBOMSteel
        {
            get
            {
                if (!ready)
                {
                    CalculateDesignMembersBOM();
                }
                return bomSteel;
            }
        }
        /// <summary>
        /// Uses a null check rather than a flag, because CalculateDesignMembersBOMCss sets the
        /// field to null first and only assigns it once the list is complete.
        /// </summary>
        public List<BOMRecord> DesignMembersBOMSteelCss
        {
            get
            {
                if (bomSteelCss == null)
                {
                    CalculateDesignMembersBOMCss();
                }
                return bomSteelCss;
            }
        }

        public List<BOMRecord> DesignMembersBOMConcrete
        {
            get
            {
                if (!ready)
                {
                    CalculateDesignMembersBOM();
                }
                return bomConcrete;
            }
        }

        public List<BOMRecord> DesignGroupsBOMConcrete
        {
            get
            {
                if (!readyDGs)
                {
                    CalculateDesignGroupsBOM();
                }
                return bomDGConcrete;
            }
        }

        public List<BOMRecord> DesignGroupsBOMConcreteForSummary
        {
            get
            {
                if (!readyDGs)
                {
                    CalculateDesignGroupsBOM();
                }
                return bomDGConcreteForSummary;
            }
        }
        /// <summary>
        /// Reading this before any member list triggers only the group calculation; a later read of
        /// a member list rebuilds bom2D through CalculateDesignMembersBOM.
        /// </summary>
        public List<BOMRecord> DesignMembersBOM2D
        {
            get
            {
                if (!readyDGs)
                {
                    CalculateDesignGroupsBOM();
                }
                return bom2D;
            }
        }
        public bool IsAnyRib
        {
            get
            {
                if (!readyDGs)
                {
                    CalculateDesignGroupsBOM();
                }
                return isAnyRib;
            }
        }

        /// <summary>
        /// Groups the steel elements of the collected members by cross-section and material,
        /// producing one record per distinct pair, and then prices each record.
        /// </summary>
        private void CalculateDesignMembersBOMCss()
        {
            bomSteelCss = null;
            IList<IModelItem> designMembers;
            if (selection == null)
            {
                // With no selection only design members are collected; 2D members are not added
                // here.
                designMembers = new List<IModelItem>();
                foreach (var member in storage.ContainerStorage.GetContainer<IDesignMember>())
                {
                    designMembers.Add(member);
                }
            }
            else
            {
                designMembers = new List<IModelItem>();
                foreach (var itm in selection)
                {
                    // Design groups are expanded into their non-null group members; any other
                    // selected item is kept as it is and filtered out below if it is neither kind
                    // of member.
                    if (itm is IDesignGroup)
                    {
                        foreach (var itr in (itm as IDesignGroup).GroupMembers)
                        {
                            if (itr != null)
                            {
                                designMembers.Add(itr);
                            }
                        }
                    }
                    else
                    {
                        designMembers.Add(itm);
                    }
                }
            }
            // The key joins the cross-section text with the material name, so the same section in
            // two steel grades yields two records.
            var csss = new Dictionary<string, BOMRecord>();
            foreach (var designMember in designMembers)
            {
                // A plain 1D member contributes its own elements; a design member contributes the
                // elements of each of its members.
                if (designMember is IMember1D)
                {
                    var member = designMember as IMember1D;
                    foreach (var elem in member.Elements1D)
                    {
                        
                            ICrossSection cs = elem.CrossSectionBegin;
                            // Only the begin cross-section and its first component decide the
                            // material, so an element is counted as steel or not by that single
                            // component.
                            IMaterial mat = cs.Components.Items[0].Material;
                            if (mat is IMatSteel)
                            {
                                // Example: section Id 3 named "IPE200" in material "S235" gives
                                // the key "3 - IPE200S235" and the record name "3 - IPE200".
                                var code = string.Format("{0} - {1}", cs.Id, cs.Name) + mat.Name;
                                BOMRecord bomrec = null;
                                // The first element with a given key creates the record with
                                // Quantity 1 and UniformMember set; later elements with that key
                                // reuse the same record.
                                if (!csss.TryGetValue(code, out bomrec))
                                {
                                    bomrec = new BOMRecord();
                                    csss.Add(code, bomrec);
                                    bomrec.Name = string.Format("{0} - {1}", cs.Id, cs.Name);
                                    bomrec.CssName = string.Format("{0} - {1}", cs.Id, cs.Name);
                                    bomrec.MaterialName = mat.Name;
                                    bomrec.Quantity = 1;
                                    bomrec.UniformMember = true;
                                }
                                // Every steel element, including the one that created the record,
                                // is passed to BOMHelper.AddRecord with its record.
                                BOMHelper.AddRecord(elem, bomrec);
                            }
                        
                    }
                }
                else
                {
                    // Items that are neither a 1D member nor a design member leave this null and
                    // are skipped.
                    var asd = designMember as IDesignMember;

                    if (asd != null)
                    {
                        foreach (var cBase in asd.Members)
                        {
                            // Direct cast: every member of a design member reached here must be an
                            // IMember1D, otherwise an InvalidCastException is thrown.
                            var member = (IMember1D)cBase;

                            foreach (var elem in member.Elements1D)
                            {
                                ICrossSection cs = elem.CrossSectionBegin;
                                IMaterial mat = cs.Components.Items[0].Material;
                                if (mat is IMatSteel)
                                {
                                    var code = string.Format("{0} - {1}", cs.Id, cs.Name) + mat.Name;
                                    BOMRecord bomrec = null;
                                    if (!csss.TryGetValue(code, out bomrec))
                                    {
                                        bomrec = new BOMRecord();
                                        csss.Add(code, bomrec);
                                        bomrec.Name = string.Format("{0} - {1}", cs.Id, cs.Name);
                                        bomrec.CssName = string.Format("{0} - {1}", cs.Id, cs.Name);
                                        bomrec.MaterialName = mat.Name;
                                        bomrec.Quantity = 1;
                                        bomrec.UniformMember = true;
                                    }
                                    BOMHelper.AddRecord(elem, bomrec);
                                }

                            }
                        }
                    }
                }

            }
            bomSteelCss = csss.Values.ToList();
            // Pricing runs only after all elements are added, so each record is priced once on its
            // final contents.
            PriceCalculator priceCalculator = new PriceCalculator(storage);
            foreach (var itr in bomSteelCss)
            {
                priceCalculator.CalculatePrice(itr);
            }
        }

        /// <summary>
        /// Prices every collected member and sorts the resulting records into 2D, steel and
        /// concrete lists using the code returned by GetDesignMemberContentType.
        /// </summary>
        private void CalculateDesignMembersBOM()
        {
            PriceCalculator priceCalculator = new PriceCalculator(storage); 
            bomSteel = new List<BOMRecord>();
            bomConcrete = new List<BOMRecord>();
            bom2D = new List<BOMRecord>();
            // Each tuple pairs a record with its material, so steel and concrete records merge
            // only when both the material reference and the record match.
            var  tempSteelBoms = new List<System.Tuple<IMaterial, BOMRecord>>();
            var  tempConcreteBoms = new List<System.Tuple<IMaterial, BOMRecord>>();

            IList<IModelItem> designMembers;
            // With no selection both design members and 2D members are collected; a selection is
            // taken as given, groups included.
            if (selection == null)
            {
                designMembers = new List<IModelItem>();
                foreach (var member in storage.ContainerStorage.GetContainer<IDesignMember>())
                {
                    designMembers.Add(member);
                }
                foreach (var member in storage.ContainerStorage.GetContainer<IMember2D>())
                {
                    designMembers.Add(member); 
                }
            }
            else
            {
                designMembers = selection.ToList();
            }
            foreach (var designMember in designMembers)
            {
                if (designMember is IDesignGroup)
                {
                    foreach (var member in (designMember as IDesignGroup).GroupMembers)
                    {
                        // CalculatePrice returns tuples whose first item is the material and whose
                        // second is the priced record.
                        var globlist = priceCalculator.CalculatePrice(member);
                        // Code 4, mixed or unknown material, matches no case, so its records are
                        // dropped.
                        var memberType = GetDesignMemberContentType(member);
                        foreach (var itr in globlist)
                        {
                            bool isThere = false;
                            switch (memberType)
                            {
                                case 1:
                                    foreach (var boml in bom2D)
                                    {
                                        // bom2D is not cleared per group, so a 2D record from a
                                        // group can merge with one added by an earlier group.
                                        if (boml.Equals(itr.Item2))
                                        {
                                            isThere = true;
                                            // Merging adds one to Quantity and appends the name;
                                            // for example records named "B1" and "B2" that are
                                            // equal become one record named "B1, B2".
                                            boml.Quantity++;
                                            boml.Name = boml.Name+", "+ itr.Item2.Name;
                                            break;
                                        }
                                    }
                                    if (!isThere)
                                    {
                                        bom2D.Add(itr.Item2);
                                    }
                                    break;
                                case 2:
                                    foreach (var boml in tempSteelBoms)
                                    {
                                        // The material is compared by reference and the record by
                                        // BOMRecord.Equals; both must match for a merge.
                                        if (boml.Item1 == itr.Item1 && boml.Item2.Equals(itr.Item2))
                                        {
                                            isThere = true;
                                            boml.Item2.Quantity++;
                                            boml.Item2.Name = boml.Item2.Name+", "+ itr.Item2.Name;
                                            break;
                                        }
                                    }
                                    if (!isThere)
                                    {
                                        tempSteelBoms.Add(itr);
                                    }
                                    break;
                                case 3:
                                    foreach (var boml in tempConcreteBoms)
                                    {
                                        if (boml.Item1 == itr.Item1 && boml.Item2.Equals(itr.Item2))
                                        {
                                            isThere = true;
                                            boml.Item2.Quantity++;
                                            boml.Item2.Name = boml.Item2.Name+", "+ itr.Item2.Name;
                                            break;
                                        }
                                    }
                                    if (!isThere)
                                    {
                                        tempConcreteBoms.Add(itr);
                                    }
                                    break;

                            }
                        }
                    }
                    // The temp lists are cleared after each group, so records are merged only
                    // within one group and appended once.
                    foreach (var boml in tempSteelBoms)
                    {
                        bomSteel.Add(boml.Item2);
                    }
                    foreach (var boml in tempConcreteBoms)
                    {
                        bomConcrete.Add(boml.Item2);
                    }
                    tempSteelBoms.Clear();
                    tempConcreteBoms.Clear();
                    continue;
                }
                // Items outside a design group are never merged: each record is appended as it
                // comes.
                var globlist2 = priceCalculator.CalculatePrice(designMember);
                var memberType2 = GetDesignMemberContentType(designMember);
                foreach (var boml in globlist2)
                {
                    switch (memberType2)
                    {
                        case 1:
                            bom2D.Add(boml.Item2);
                            break;
                        case 2:
                            bomSteel.Add(boml.Item2);
                            break;
                        case 3:
                            bomConcrete.Add(boml.Item2);
                            break;

                    }
                }
            }


            // Only set after all members have been processed, which makes both member-list getters
            // return cached lists afterwards.
            ready = true;
        }

        /// <summary>
        /// Builds one record per material for each concrete design group, plus one summed record
        /// per group, and sets the rib flag while scanning.
        /// </summary>
        private void CalculateDesignGroupsBOM()
        {
            // Every list and the rib flag are reset here, so the results reflect only this run.
            isAnyRib = false;
            PriceCalculator priceCalculator = new PriceCalculator(storage);
            bomDGConcrete = new List<BOMRecord>();
            bom2D = new List<BOMRecord>();
            bomDGConcreteForSummary = new List<BOMRecord>();
            IList<IModelItem> designMembers = new List<IModelItem>();
            if (selection == null)
            {
                foreach (var member in storage.ContainerStorage.GetContainer<ICheckMember>())
                {
                    designMembers.Add(member);
                }
            }
            else
            {
                foreach (var itm in selection)
                {
                    if (itm is ICheckMember)
                    {
                        designMembers.Add(itm);
                    }
                }
            }
            // The loop variable is typed, which inserts a cast: every collected check member must
            // also be an IDesignGroup, or an InvalidCastException is thrown.
            foreach (IDesignGroup designMember in designMembers)
            {
                bool is2D = false;
                // The leading member decides the kind of group: a design member makes it a 1D
                // group, a 2D member a 2D group, and anything else skips the group.
                if (designMember.Validator.LeadingMember is IDesignMember)
                {
                    if (designMember is ICompoundCheckMember1D && (designMember as ICompoundCheckMember1D).MemberType == Member1DType.RIB)
                    {
                        isAnyRib = true;
                    }
                    // A 1D group counts as concrete only when the first member's first element has
                    // a concrete first component in its begin cross-section; otherwise the group
                    // is skipped.
                    var itm = (designMember.Validator.LeadingMember as IDesignMember).Members.FirstOrDefault();
                     
                    if (itm == null)
                    {
                        continue;
                    }
                    var member = itm as IMember1D;
                    if (member == null || !(member.Elements1D[0].CrossSectionBegin.Components.Items[0].Material is IMatConcrete))
                    {

                        continue;
                    }
                }
                else if (designMember.Validator.LeadingMember is IMember2D)
                {
                    is2D = true;
                    var member = designMember.Validator.LeadingMember as IMember2D;
                    // A 2D group is kept only when its first 2D element uses a concrete material.
                    if (member == null || !(member.Elements2D[0].Material is IMatConcrete))
                    {

                        continue;
                    }
                }
                else
                {
                    continue;
                }
                // Groups without members add nothing, not even an empty summary record.
                if (designMember.GroupMembers.Count() == 0)
                {
                    continue;
                }
                // Records of all group members are combined per material; the summary record
                // accumulates every record regardless of material.
                var dictForMatSections = new Dictionary<IMaterial, BOMRecord>();
                var sumBOMRec = new BOMRecord();
                sumBOMRec.ReinfBarsList = new List<ReinfBarsLength>();
                foreach (var tem in designMember.GroupMembers)
                {
                    var globlist2 = priceCalculator.CalculatePrice(tem);
                    foreach (var itr in globlist2)
                    {
                        BOMRecord bomRecord;
                        // On a repeated material the stored record and the new one are combined
                        // with the + operator, and the text fields are taken from the newer
                        // record.
                        if (dictForMatSections.ContainsKey(itr.Item1))
                        {
                            dictForMatSections.TryGetValue(itr.Item1, out bomRecord);
                            bomRecord = bomRecord + itr.Item2;
                            bomRecord.CssName = itr.Item2.CssName;
                            bomRecord.MaterialName = itr.Item2.MaterialName;
                            bomRecord.Name = designMember.Name;
                            bomRecord.CurrencySign = itr.Item2.CurrencySign;
                            // The entry is removed and added again so the dictionary holds the
                            // record produced by the + operator.
                            dictForMatSections.Remove(itr.Item1);
                            dictForMatSections.Add(itr.Item1, bomRecord);
                        }
                        else
                        {
                            // The first record for a material is stored as it is, renamed to the
                            // group name.
                            itr.Item2.Name = designMember.Name;
                            dictForMatSections.Add(itr.Item1, itr.Item2);
                        }
                        
                        // Every record is added to the sum, including the first one for each
                        // material.
                        sumBOMRec = sumBOMRec + itr.Item2;
                    }
                }
                // Each per-material record goes to the 2D list or to the 1D concrete list
                // depending on the leading member.
                foreach (var kvp in dictForMatSections)
                {

                    if (is2D)
                    {
                        bom2D.Add(kvp.Value);


                    }
                    else
                    {
                        bomDGConcrete.Add(kvp.Value);

                    }
                    // Rates and coefficients are copied from each per-material record in turn, so
                    // the summary keeps those of the last one enumerated.
                    sumBOMRec.CurrencySign = kvp.Value.CurrencySign;
                    sumBOMRec.VolumeCoeffConcrete = kvp.Value.VolumeCoeffConcrete;
                    sumBOMRec.WeightCoeffReinforcement = kvp.Value.WeightCoeffReinforcement;
                    sumBOMRec.WeightCoeffSteel = kvp.Value.WeightCoeffSteel;
                    sumBOMRec.UnitPaintingSurfacePrice = kvp.Value.UnitPaintingSurfacePrice;
                    sumBOMRec.UnitPriceConcrete = kvp.Value.UnitPriceConcrete;
                    sumBOMRec.UnitPriceReinforcement = kvp.Value.UnitPriceReinforcement;
                    sumBOMRec.UnitPriceSteel = kvp.Value.UnitPriceSteel;
                }
                bomDGConcreteForSummary.Add(sumBOMRec);
            }

            readyDGs = true;
        }

        /// <summary>
        /// Classifies a member by the materials of its elements: 1 for a 2D member, 2 for steel
        /// only, 3 for concrete only and 4 for mixed, unknown or no material found.
        /// </summary>
        private int GetDesignMemberContentType(IModelItem desM)
        {
            bool hasUnIdentifiedMat = false;
            bool hasSteelMat = false;
            bool hasConcreteMat = false;
            bool is2D = false;
            if (desM is IDesignMember)
            {
                // Only the 1D members of a design member are scanned; other members add no
                // material.
                foreach (var m in (desM as IDesignMember).Members)
                {
                    
                    if (m is IMember1D)
                    {
                        foreach (var cs in (m as IMember1D).Elements1D)
                        {
                            // As elsewhere, the material is read from the first component of each
                            // element's begin cross-section.
                            var mat = cs.CrossSectionBegin.Components.Items[0].Material;
                            if (mat is IMatConcrete)
                            {
                                hasConcreteMat = true;
                            }
                            else if (mat is IMatSteel)
                            {
                                hasSteelMat = true;
                            }
                            else
                            {
                                hasUnIdentifiedMat = true;
                            }

                        }
                    }

                }

            }
            else if (desM is IMember1D)
            {
                foreach (var cs in (desM as IMember1D).Elements1D)
                {
                    var mat = cs.CrossSectionBegin.Components.Items[0].Material;
                    if (mat is IMatConcrete)
                    {
                        hasConcreteMat = true;
                    }
                    else if (mat is IMatSteel)
                    {
                        hasSteelMat = true;
                    }
                    else
                    {
                        hasUnIdentifiedMat = true;
                    }

                }
            }
            else if (desM is IMember2D)
            {
                is2D = true;
            }

            // A member holding both steel and concrete is treated as mixed and gets 4.
            if (hasConcreteMat & hasSteelMat)
            {
                hasUnIdentifiedMat = true;
            }
            // && binds looser than |, so this reads is2D && (hasConcreteMat | hasSteelMat).
            if (is2D && hasConcreteMat | hasSteelMat)
            {
                hasUnIdentifiedMat = true;
            }
            if (hasUnIdentifiedMat)
            {
                return 4;
            }
            else if (is2D)
            {
                return 1;
            }
            else if (hasSteelMat)
            {
                return 2;
            }
            else if (hasConcreteMat)
            {
                return 3;
            }
            // Reached when no flag is set, for example a design member with no 1D members or
            // elements.
            return 4;
            
        }


    }

       
}
