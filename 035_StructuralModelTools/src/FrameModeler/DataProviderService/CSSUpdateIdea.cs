/*
 * Synchronises the cross-sections of a target project with those of a source project, along with
 * the materials and the material conversion table they depend on. Update drives the pass: it drops
 * target reinforced sections that have no cross-section, syncs materials and the conversion table,
 * then for each source cross-section either updates the target one with the same key and type in
 * place or inserts a clone. Finally it deletes target cross-sections the source no longer has.
 * UpdateData copies one cross-section's contents, recursing into nested sub-sections and
 * attributes, and SyncComponents copies its component list. Every material reference is re-pointed
 * through GetEquivalentTargetMaterial, which matches by key in the target model, so materials are
 * synced before any cross-section is copied.
 */
using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Setup;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.Attributes;
using GALVENO.StructModel.Libraries.CrossSection.Fibres;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Sync;
using SyneLin.WsLibCssService.Gcss;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FrameModeler.DataProviderService {
    public partial class CSSUpdateIdea
    {
        /// <summary>
        /// Both models are assigned at the start of each Update call and are overwritten on the
        /// next one, so an instance holds only the pair from its latest run.
        /// </summary>
        private IStructuralModel structuralModelTo;
        private IStructuralModel structuralModelFrom;

        // Exist css member
        IList<int> exist_id = new List<int>();
        IList<int> exist_idmatS = new List<int>();
        IList<int> exist_idmatC = new List<int>();

        /// <summary>
        /// Static, so one logger is created when the class is first used and is shared by every
        /// instance.
        /// </summary>
        private static IIdeaLogger ideaLogger = Logger.Instance.GetIdeaLogger(nameof(WsProxy), LoggerCreationOptions.None);
        /// <summary>
        /// Mutates only the target project: iFrom is read, never written. The order of steps
        /// matters. Reinforced sections are mapped to their cross-section keys before any
        /// cross-section is replaced, because those old keys are what later lookups match on.
        /// Materials come before cross-sections because every copied material is resolved by key in
        /// the target container.
        /// </summary>
        public void Update(IServiceInputParam iFrom, IServiceInputParam iTo)
        {
            // These are the live containers, so removals and additions below change the models
            // directly.
            var Solids_From = iFrom.Project.GetStructuralModel().GetContainer<ICrossSection>();
            var Solids_To = iTo.Project.GetStructuralModel().GetContainer<ICrossSection>();

            structuralModelTo = iTo.Project.GetStructuralModel();
            structuralModelFrom = iFrom.Project.GetStructuralModel();

            // exist_id is reused twice within one run. It first collects keys whose cross-section
            // type changed, and after being cleared it collects every key that survives the
            // update. Anything left over from a previous call must not leak in.
            this.exist_id.Clear();
            this.exist_idmatS.Clear();
            this.exist_idmatC.Clear();

            // Reinforced sections belong to the target model, so the target cross-section each one
            // points at is what gets replaced or removed later.
            var reinforcedSections = iTo.Project.GetStructuralModel().GetContainer<IReinforcedSection>();

            // Pairs each target cross-section key with the reinforced section that uses it. A key
            // can appear in several pairs when several reinforced sections share one
            // cross-section.
            IList<Tuple<int, IReinforcedSection>> relationSectionMembers = new List<Tuple<int, IReinforcedSection>>();

            List<int> sectionsWithoutCss = new List<int>();

            foreach (var css in reinforcedSections)
            {
                if (css.CrossSection != null)
                {
                    relationSectionMembers.Add(new Tuple<int, IReinforcedSection>(css.CrossSection.GetKey(), css));
                }
                else
                {
                    // Collected first and removed in a second loop, so the container is not
                    // changed while it is being enumerated.
                    sectionsWithoutCss.Add(css.GetKey());
                }
            }

            // remove reinforced sections without cross-section
            foreach (int idmatCss in sectionsWithoutCss)
            {
                // The result is discarded; a key that is already gone is simply skipped.
                bool removed = reinforcedSections.Remove(idmatCss);
            }

            // Fetched once, before any change, and searched for design members each time a cloned
            // cross-section is inserted.
            var checkContainer = iTo.Project.GetStructuralModel().GetContainer<ICheckMember>();

            // Materials are synced first, so the conversion entries and sections below are resolved
            // against a target material list that already holds the source's keys.
            this.SyncMaterials(iFrom, iTo);
            this.SyncConversionTable(iFrom, iTo);

            // cross-sections whose type has changed
            foreach (var s in Solids_From)
            {
                ICrossSection target = null;
                Solids_To.TryGetValue(s.Value.GetKey(), out target);
                if (target != null && s.Value.GetCrossSectionType() != target.GetCrossSectionType())
                {
                    exist_id.Add(s.Value.GetKey());
                }
            }

            // Iterates a snapshot of the keys because entries are removed from the same container
            // inside the loop.
            foreach (var item in Solids_To.Keys.ToList())
            {
                if (exist_id.Contains(item))
                {
                    Solids_To.Remove(item);
                }
            }

            // From here on exist_id holds the keys to keep, not the keys to drop.
            exist_id.Clear();

            var ss = iTo.Project.GetStructuralModel().GetContainer<ICalculationSetup>();
            // The setup may be null when the target has no calculation-setup container or it is
            // empty; that null is passed straight to the reinforced section updates.
            ICalculationSetup setup = (ss != null) ? ss.FirstOrDefault() : null;

            foreach (var item in Solids_From)
            {
                var member = new { key = item.Key, value = item.Value };
                ICrossSection css_1 = null;
                // Lookup uses the cross-section's own key, not the enumeration key, so both are
                // expected to agree for a match.
                Solids_To.TryGetValue(member.value.GetKey(), out css_1);
                if (css_1 != null)
                {
                    // An equal type is guaranteed when a target entry is still present, since
                    // mismatches were removed above. The check keeps the in-place path limited to
                    // same-type pairs.
                    if (member.value.GetCrossSectionType() == css_1.GetCrossSectionType())
                    {
                        // In-place branch: the existing target object keeps its identity, so
                        // elements and reinforced sections that reference it stay attached and
                        // only need recomputing.
                        UpdateData(member.value, css_1, structuralModelTo, true);
                        if (css_1.GetKey() != member.value.GetKey())
                        {
                            // Forces the target object's key to the source key when the two
                            // differ.
                            css_1.SetKey(member.value.GetKey());
                        }

                        exist_id.Add(member.value.GetKey());

                        foreach (var map in relationSectionMembers.Where(map => map.Item1 == member.value.GetKey()))
                        {
                            IReinforcedSection current = map.Item2;
                            // Each reinforced section built on this cross-section recalculates
                            // against the calculation setup, which may be null.
                            current.Update(setup, null);
                        }

                        // Skips the clone branch, which is reached only when no target with this
                        // key is left.
                        continue;
                    }
                }

                // Clone branch, for source cross-sections that are new to the target or whose type
                // changed. UpdateData then re-points the clone's materials from source objects to
                // target-model objects with the same keys.
                ICrossSection cssNew = member.value.Clone() as ICrossSection;
                UpdateData(member.value, cssNew, structuralModelTo, true);
                if (cssNew.GetKey() != member.value.GetKey())
                {
                    cssNew.SetKey(member.value.GetKey());
                }
                // Inserted under the source container's key, and exist_id below records that same
                // key so the final sweep keeps it.
                iTo.Project.GetStructuralModel().GetContainer<ICrossSection>().AddFromSourceModel(cssNew, member.key);

                exist_id.Add(member.key);

                // Reinforced sections that pointed at the removed cross-section with this key are
                // re-bound to the new object and fully recomputed, since their old reference is no
                // longer in the container.
                foreach (var map in relationSectionMembers.Where(map => map.Item1 == cssNew.GetKey()))
                {
                    IReinforcedSection current = map.Item2;
                    current.CrossSection = cssNew;
                    current.AllSettings(true, true, true, true, true, true);
                }

                // Design members still hold references to the removed cross-section object. Each
                // element whose start or end cross-section has this key is switched to the new
                // object and refreshed.
                var members = checkContainer.OfType<ICompoundCheckMember1D>();
                foreach (ICompoundCheckMember1D m in members)
                {
                    var imember = m.OriginalMember != null ? m.OriginalMember.Member as CI.Common.CheckMember.IDesignMember : null;

                    if (imember != null)
                    {
                        // Filters to members with at least one element whose start or end
                        // cross-section matches, before walking all their elements.
                        var elements = imember.Members.OfType<IMember1D>().Where(c => c.Elements.Any(el =>
                            el.CrossSection.GetKey() == cssNew.GetKey() || el.CrossSectionEnd.GetKey() == cssNew.GetKey()));
                        foreach (var e in elements)
                        {
                            foreach (var el in e.Elements)
                            {
                                if (el.CrossSection.GetKey() == cssNew.GetKey())
                                {
                                    el.CrossSection = cssNew;
                                }

                                // Start and end are checked separately, so a tapered element that
                                // uses the same key at one end only gets just that end replaced.
                                if (el.CrossSectionEnd.GetKey() == cssNew.GetKey())
                                {
                                    el.CrossSectionEnd = cssNew;
                                }

                                // Refreshed for every element of a matching member, including
                                // elements that did not reference this key.
                                el.Refresh();
                            }
                        }
                    }
                }
            }

            // Clears the modified flag on the cross-section container after the updates and
            // insertions.
            Solids_To.SetModified(false);
            (iTo.Project.GetStructuralModel()).CrossSection2DsChanged();

            // Final sweep: every target cross-section whose key was neither updated nor inserted
            // is absent from the source and is deleted. Reinforced sections that used it are
            // deleted too, because they would otherwise point at a missing cross-section.
            foreach (var item in Solids_To.Keys.ToList())
            {
                if (!exist_id.Contains(item))
                {
                    bool remove = Solids_To.Remove(item);
                    // update Reinf Section
                    IEnumerable<Tuple<int, IReinforcedSection>> map2 = relationSectionMembers.Where(it => it.Item1 == item);
                    foreach (var map in map2)
                    {
                        reinforcedSections.Remove(map.Item2.GetKey());
                    }
                }
            }

            // The change notification is raised again after the removals.
            (iTo.Project.GetStructuralModel()).CrossSection2DsChanged();
        }


        /// <summary>
        /// Makes the target material keys match the source keys. Keys only in the target are
        /// removed. Keys only in the source and keys in both are handed to SyncMaterial: with a
        /// null reference for source-only keys, and with the existing target object for shared
        /// ones. Example: source {1,2} and target {2,3} gives 3 removed, 1 passed with null, 2
        /// passed with the target's material.
        /// </summary>
        private void SyncMaterials(IServiceInputParam iFrom, IServiceInputParam iTo)
        {
            var SolidsMat_From = iFrom.Project.GetStructuralModel().GetContainer<IMaterial>();
            var SolidsMat_To = iTo.Project.GetStructuralModel().GetContainer<IMaterial>();


            // m_id_ALL holds source-only keys, m_id_BOTH shared keys and m_id_ONLY target-only
            // keys.
            List<int> m_id_ALL = new List<int>();
            List<int> m_id_ONLY = new List<int>();
            List<int> m_id_BOTH = new List<int>();

            foreach (IMaterial mat in SolidsMat_From)
            {
                if (SolidsMat_To.Keys.Contains(mat.GetKey()))
                {
                    m_id_BOTH.Add(mat.GetKey());
                }
                else
                {
                    m_id_ALL.Add(mat.GetKey());
                }
            }

            foreach (IMaterial mat in SolidsMat_To)
            {
                if (!SolidsMat_From.Keys.Contains(mat.GetKey()))
                {
                    m_id_ONLY.Add(mat.GetKey());
                }
            }

            // Target-only materials are removed before anything is synced, so the later key
            // lookups cannot match them.
            foreach (var item in m_id_ONLY)
            {
                bool removed = SolidsMat_To.Remove(item);
            }

            foreach (var item in m_id_ALL)
            {
                IMaterial source;
                SolidsMat_From.TryGetValue(item, out source);
                // A fresh null reference is passed for each source-only key.
                IMaterial newMat = null;
                this.SyncMaterial(source, ref newMat);
            }


            foreach (var item in m_id_BOTH)
            {
                IMaterial sourceSolidsMat;
                SolidsMat_From.TryGetValue(item, out sourceSolidsMat);

                IMaterial targetSolidsMat;
                SolidsMat_To.TryGetValue(item, out targetSolidsMat);

                // The target's own instance is passed by reference, so SyncMaterial may work on it
                // or replace the local reference.
                IMaterial materialTo = targetSolidsMat;
                this.SyncMaterial(sourceSolidsMat, ref materialTo);
            }

        }

        /// <summary>
        /// Brings the target's cross-section-to-material conversion entries in line with the
        /// source. Target keys the source lacks are removed. Source keys the target lacks are added
        /// with the target-model material of the same key. For shared keys the entry is replaced
        /// only when it does not already hold that target-model material. Example: with source keys
        /// 1,2 and target keys 2,3, key 3 is removed, key 1 added and key 2 rechecked.
        /// </summary>
        private void SyncConversionTable(IServiceInputParam iFrom, IServiceInputParam iTo)
        {
            IMaterialContainerConversionTable sourceTable = iFrom.Project.GetStructuralModel().GetMaterialContainerConversionTable();
            IMaterialContainerConversionTable targetTable = iTo.Project.GetStructuralModel().GetMaterialContainerConversionTable();

            IList<int> sourceCssList = sourceTable.GetCssKeys();
            IList<int> targetCssList = targetTable.GetCssKeys();

            List<int> newSourceCssList = new List<int>();
            List<int> newTargetCssList = new List<int>();
            List<int> concernedKeys = new List<int>();

            foreach (int cssKey in sourceCssList)
            {
                IMaterial mat;
                // A source key counts as shared only when the target table returns a material for
                // it; otherwise it is treated as new.
                if (targetTable.TryGetMaterial(cssKey, out mat))
                {
                    concernedKeys.Add(cssKey);
                }
                else
                {
                    newSourceCssList.Add(cssKey);
                }
            }


            foreach (int cssKey in targetCssList)
            {
                if (!sourceCssList.Contains(cssKey))
                {
                    newTargetCssList.Add(cssKey);
                }
            }




            // Removals run before additions, so a key is never both added and removed in one pass.
            foreach (int key in newTargetCssList)
            {
                targetTable.RemoveCss(key);
            }

            foreach (int key in newSourceCssList)
            {
                IMaterial mat;
                sourceTable.TryGetMaterial(key, out mat);
                // Resolves to the target model's material by key. That lookup yields null when the
                // target has no material with that key, and null is then what gets stored.
                var material = GetEquivalentTargetMaterial(mat, iTo.Project.GetStructuralModel());
                targetTable.AddMaterial(material, key);
            }

            foreach (int key in concernedKeys)
            {
                IMaterial mat1, mat2;
                sourceTable.TryGetMaterial(key, out mat1);
                targetTable.TryGetMaterial(key, out mat2);

                var equivalent = GetEquivalentTargetMaterial(mat1, iTo.Project.GetStructuralModel());
                // Comparison by reference. An entry already holding the very same target object is
                // left untouched. Any other object, including a source-model material or null,
                // causes a remove and re-add.
                if (equivalent != mat2)
                {
                    targetTable.RemoveCss(key);
                    targetTable.AddMaterial(equivalent, key);
                }
            }
        }

        /// <summary>
        /// Update data in target Cross-section from source cross-section
        /// </summary>
        /// <param name="sourceWsCss"></param>
        /// <param name="destIdeaCss"></param>
        /// <param name="structuralModel"></param>
        public void UpdateData(ICrossSection sourceWsCss, ICrossSection destIdeaCss, IStructuralModel structuralModel, bool registerNewComponent = true)
        {
            IMaterial mat = null;

            // Components
            this.SyncComponents(sourceWsCss, destIdeaCss, structuralModel, registerNewComponent);

            // Cuts
            destIdeaCss.GetCuts().Clear();
            foreach (ICssCut cssSourceCut in sourceWsCss.GetCuts())
            {
                destIdeaCss.GetCuts().Add(cssSourceCut.Clone() as ICssCut);
            }

            // The joints flag is only ever set to true here. A source with no joints, or with null
            // joints, leaves the target's flag as it was.
            if (sourceWsCss.GetJoints() != null)
            {
                if (sourceWsCss.GetJoints().Any())
                {
                    destIdeaCss.SetJoints(true);
                    destIdeaCss.Refresh();
                }
            }

            // Shear data is written into the target's existing shear object rather than replacing
            // it.
            sourceWsCss.GetShear().CopyTo(destIdeaCss.GetShear());
            destIdeaCss.SetColor(sourceWsCss.GetColor());
            destIdeaCss.SetShearFinDirection(sourceWsCss.GetShearFinDirection());
            // The type is copied before the switch, but the switch itself reads the source's type.
            destIdeaCss.SetCrossSectionType(sourceWsCss.GetCrossSectionType());
            destIdeaCss.SetDescription(sourceWsCss.GetDescription());
            destIdeaCss.SetInputPointLocation(sourceWsCss.GetInputPointLocation());

            // Fibres
            if (sourceWsCss.GetFibres() != null)
            {
                // A target without a fibre list gets an empty one before the clear-and-fill below.
                if (destIdeaCss.GetFibres() == null)
                {
                    destIdeaCss.SetFibres(new List<ICssFibre>());
                }

                destIdeaCss.GetFibres().Clear();
                foreach (ICssFibre sourceFibre in sourceWsCss.GetFibres())
                {
                    // Each fibre is cloned, its material is re-pointed to the target model's
                    // material with the same key, and its geometry is recomputed for that material
                    // before it is stored.
                    var fibre = sourceFibre.Clone() as CssFibre;
                    IMaterial fibreMat = null;
                    fibreMat = GetEquivalentTargetMaterial(fibre.GetMaterial(), structuralModel);
                    fibre.SetMaterial(fibreMat);
                    fibre.UpdateGeometry();
                    destIdeaCss.GetFibres().Add(fibre);
                }
            }
            else if (destIdeaCss.GetFibres() != null)
            {
                // When the source has no fibres, the target keeps an empty list rather than null.
                destIdeaCss.GetFibres().Clear();
            }

            //Gcss attributes
            if ((sourceWsCss as ElementWithAttributes).HasAttribute<GcssComponentsAttribute>())
            {
                var sourceAttribute = (sourceWsCss as ElementWithAttributes).GetAttribute<GcssComponentsAttribute>();
                // The attribute is cloned, and then each nested original cross-section in the
                // clone is overwritten from the matching source entry by Id. This way the nested
                // sections end up holding target-model materials instead of source ones.
                var gcsAttr = sourceAttribute.Clone() as GcssComponentsAttribute;

                if ((destIdeaCss as ElementWithAttributes).HasAttribute<GcssComponentsAttribute>())
                {
                    var destAttribute = (destIdeaCss as ElementWithAttributes).GetAttribute<GcssComponentsAttribute>();
                    (destIdeaCss as ElementWithAttributes).DeleteAttribute(destAttribute);
                }

                // The dictionary values are enumerated from the clone, and each Id is looked up in
                // the source attribute. Both share the same Ids because one is a clone of the
                // other.
                foreach (var gcssAttr in gcsAttr.Data.Values)
                {
                    var sourceItem = sourceAttribute.Data[gcssAttr.Id];
                    // Recursion with false for the registration flag. Nested cross-sections go
                    // through the same full copy, including their own attributes and type switch.
                    UpdateData(sourceItem.OriginalCss, gcssAttr.OriginalCss, structuralModel, false);
                }
                (destIdeaCss as ElementWithAttributes).SetAttribute(gcsAttr);
            }

            if ((sourceWsCss as ElementWithAttributes).HasAttribute<DesignDataEN1993Attribute>())
            {
                // The copy constructor makes the target attribute independent of the source's
                // instance; any attribute already on the target is deleted before it is set.
                var sourceAttribute = new DesignDataEN1993Attribute((sourceWsCss as ElementWithAttributes).GetAttribute<DesignDataEN1993Attribute>());

                if ((destIdeaCss as ElementWithAttributes).HasAttribute<DesignDataEN1993Attribute>())
                {
                    var destSourceAttribute = (destIdeaCss as ElementWithAttributes).GetAttribute<DesignDataEN1993Attribute>();
                    (destIdeaCss as ElementWithAttributes).DeleteAttribute(destSourceAttribute);
                }
                (destIdeaCss as ElementWithAttributes).SetAttribute(sourceAttribute);

                destIdeaCss.Refresh();
            }



            // The casts below assume the target has the same concrete class as the source. Update
            // guarantees this, because it only updates in place on an equal type and otherwise
            // clones the source.
            switch (sourceWsCss.GetCrossSectionType())
            {
                // pair css
                case CrossSectionType.CSC_UPE_2:
                case CrossSectionType.CSC_L_PAIR:
                case CrossSectionType.CSC_PAIR_I:
                case CrossSectionType.CSC_PAIR_C:
                case CrossSectionType.CSC_PAIR_I_ASYM:
                case CrossSectionType.CSC_L_PAIR_LONG:
                    {
                        PairCrossSection css_ws = (PairCrossSection)sourceWsCss;
                        PairCrossSection css_idea = (PairCrossSection)destIdeaCss;

                        // Both members of the pair are full cross-sections themselves and get the
                        // complete recursive copy before the pair-level data is set.
                        this.UpdateData(css_ws.GetFirst(), css_idea.GetFirst(), structuralModel, true);
                        this.UpdateData(css_ws.GetSecond(), css_idea.GetSecond(), structuralModel, true);

                        mat = GetEquivalentTargetMaterial(css_ws.GetMaterial(), structuralModel);

                        css_idea.SetMaterial(mat);
                        css_idea.SetSecondRotation(css_ws.GetSecondRotation());
                        css_idea.SetDistance(css_ws.GetDistance());
                        // The region is recomputed last because it depends on both members, the
                        // rotation and the distance.
                        css_idea.RecalculateRegion();
                    }
                    break;

                // box Fl css
                case CrossSectionType.CSC_BOX_FLANGE:
                    {
                        var css_ws = sourceWsCss as CrossSectionBoxFl;
                        var css_idea = destIdeaCss as CrossSectionBoxFl;

                        mat = GetEquivalentTargetMaterial(css_ws.GetInnerPlateMatCz(), structuralModel);
                        // The inner plate material is set on its own and then passed again to
                        // SetVoids.
                        css_idea.SetInnerPlateMatCz(mat);

                        css_idea.SetVoids(mat, css_ws.GetUp(), css_ws.GetLow(), css_ws.GetRight(), css_ws.GetLeft(), css_ws.GetUpHeight(), css_ws.GetLowHeight(), css_ws.GetLeftWidth());

                        css_idea.SetThickFlangeTop(css_ws.GetThickFlangeTop());
                        css_idea.SetThickFlangeBottom(css_ws.GetThickFlangeBottom());

                        css_idea.SetThickPlateLeft(css_ws.GetThickPlateLeft());
                        css_idea.SetThickPlateRight(css_ws.GetThickPlateRight());

                        // The flange plate materials are passed as the source returns them,
                        // without the key lookup used for the inner plate.
                        css_idea.SetOuterPlateMatFlange(css_ws.GetOuterPlateMatFlange());
                        css_idea.SetInnerPlateMatFlange(css_ws.GetInnerPlateMatFlange());
                    }
                    break;

                // box Web css
                case CrossSectionType.CSC_BOX_WEB:
                    {
                        var css_ws = sourceWsCss as CrossSectionBoxWeb;
                        var css_idea = destIdeaCss as CrossSectionBoxWeb;

                        // Here the inner plate material is used only as the SetVoids argument; no
                        // separate setter is called.
                        mat = GetEquivalentTargetMaterial(css_ws.GetInnerPlateMatCy(), structuralModel);

                        css_idea.SetVoids(mat, css_ws.GetUp(), css_ws.GetLow(), css_ws.GetRight(), css_ws.GetLeft(), css_ws.GetUpHeight(), css_ws.GetLowHeight(), css_ws.GetLeftWidth());

                        css_idea.SetThickFlangeTop(css_ws.GetThickFlangeTop());
                        css_idea.SetThickFlangeBottom(css_ws.GetThickFlangeBottom());

                        css_idea.SetThickPlateLeft(css_ws.GetThickPlateLeft());
                        css_idea.SetThickPlateRight(css_ws.GetThickPlateRight());

                        css_idea.SetOuterPlateMatFlange(css_ws.GetOuterPlateMatFlange());
                        css_idea.SetInnerPlateMatFlange(css_ws.GetInnerPlateMatFlange());
                    }
                    break;

                // box delta css
                case CrossSectionType.CSC_BOX_DELTA:
                    {
                        var css_ws = sourceWsCss as CrossSectionBoxDelta;
                        var css_idea = destIdeaCss as CrossSectionBoxDelta;

                        mat = GetEquivalentTargetMaterial(css_ws.GetInnerPlateMatCy(), structuralModel);

                        // This variant also takes the right width and the fill material of the
                        // void.
                        css_idea.SetVoids(mat, css_ws.GetUp(), css_ws.GetLow(), css_ws.GetRight(), css_ws.GetLeft(), css_ws.GetUpHeight(), css_ws.GetLowHeight(), css_ws.GetLeftWidth(), css_ws.GetRightWidth(), css_ws.FillVoidMat());

                        css_idea.SetThickFlangeTop(css_ws.GetThickFlangeTop());
                        css_idea.SetThickFlangeBottom(css_ws.GetThickFlangeBottom());

                        css_idea.SetThickPlateLeft(css_ws.GetThickPlateLeft());
                        css_idea.SetThickPlateRight(css_ws.GetThickPlateRight());

                        css_idea.SetOuterPlateMatFlange(css_ws.GetOuterPlateMatFlange());
                        css_idea.SetInnerPlateMatFlange(css_ws.GetInnerPlateMatFlange());
                    }
                    break;


                // box triangle css
                case CrossSectionType.CSC_BOX_TRIANGLE:
                    {
                        var css_ws = sourceWsCss as CrossSectionBoxTriangle;
                        var css_idea = destIdeaCss as CrossSectionBoxTriangle;

                        mat = GetEquivalentTargetMaterial(css_ws.GetInnerPlateMatCy1(), structuralModel);

                        // The triangle variant takes only the upper height, and has a single
                        // side-plate thickness and a single flange material.
                        css_idea.SetVoids(mat, css_ws.GetUp(), css_ws.GetLow(), css_ws.GetRight(), css_ws.GetLeft(), css_ws.GetUpHeight());

                        css_idea.SetThickFlangeTop(css_ws.GetThickFlangeTop());
                        css_idea.SetThickFlangeBottom(css_ws.GetThickFlangeBottom());

                        css_idea.SetThickPlateLeft(css_ws.GetThickPlateLeft());

                        css_idea.SetOuterPlateMatFlange(css_ws.GetOuterPlateMatFlange());
                    }
                    break;

                // box 2I
                case CrossSectionType.CSC_BOX_2I:
                    {
                        var css_ws = sourceWsCss as CrossSectionBox2I;
                        var css_idea = destIdeaCss as CrossSectionBox2I;

                        mat = GetEquivalentTargetMaterial(css_ws.GetMaterial(), structuralModel);
                        css_idea.SetMaterial(mat);

                        // The material is set at the box level and the web is then copied
                        // recursively as its own cross-section.
                        this.UpdateData(css_ws.GetWeb(), css_idea.GetWeb(), structuralModel, true);
                    }
                    break;

                // box 2U
                case CrossSectionType.CSC_UPE_2_BOX:
                    {
                        var css_ws = sourceWsCss as CrossSectionBox2U;
                        var css_idea = destIdeaCss as CrossSectionBox2U;

                        mat = GetEquivalentTargetMaterial(css_ws.GetMaterial(), structuralModel);
                        css_idea.SetMaterial(mat);

                        this.UpdateData(css_ws.GetWeb(), css_idea.GetWeb(), structuralModel, true);
                    }
                    break;

                // Box 2L
                case CrossSectionType.CSC_L_2_BOX:
                    {
                        var css_ws = sourceWsCss as CrossSectionBox2L;
                        var css_idea = destIdeaCss as CrossSectionBox2L;

                        mat = GetEquivalentTargetMaterial(css_ws.GetMaterial(), structuralModel);
                        css_idea.SetMaterial(mat);

                        // Only the first web is copied recursively.
                        this.UpdateData(css_ws.GetWeb1(), css_idea.GetWeb1(), structuralModel, true);
                    }
                    break;

                // Box 4L
                case CrossSectionType.CSC2_4L_BOX:
                    {
                        var css_ws = sourceWsCss as CrossSectionBox4L;
                        var css_idea = destIdeaCss as CrossSectionBox4L;

                        mat = GetEquivalentTargetMaterial(css_ws.GetMaterial(), structuralModel);
                        css_idea.SetMaterial(mat);

                        // Only the single component returned by GetComponent is copied
                        // recursively.
                        this.UpdateData(css_ws.GetComponent(), css_idea.GetComponent(), structuralModel, true);
                    }
                    break;

                // Welded I
                case CrossSectionType.CSC_I_WELDED:
                    {
                        var css_ws = sourceWsCss as CrossSectionWeldedI;
                        var css_idea = destIdeaCss as CrossSectionWeldedI;

                        mat = GetEquivalentTargetMaterial(css_ws.GetWBMaterial(), structuralModel);

                        // The web material is mapped first because SetDimensions takes it together
                        // with the main dimensions.
                        css_idea.SetDimensions(mat, css_ws.GetA(), css_ws.GetB(), css_ws.GetTf(), css_ws.GetTw());

                        css_idea.SetWeldWT(css_ws.GetWeldWT());

                        css_idea.SetWB(css_ws.GetWB());
                        css_idea.SetWBWeldWT(css_ws.GetWBWeldWT());

                        css_idea.SetWC(css_ws.GetWC());

                        // recalculate region
                        css_idea.RecalculateRegion();
                    }
                    break;
                // Welded I Asy
                case CrossSectionType.CSC_I_WELDED_ASYMM:
                    {
                        var css_ws = sourceWsCss as CrossSectionWeldedIAsym;
                        var css_idea = destIdeaCss as CrossSectionWeldedIAsym;

                        mat = GetEquivalentTargetMaterial(css_ws.GetWBMaterial(), structuralModel);

                        // The asymmetric variant passes separate top and bottom dimensions and two
                        // flange thicknesses.
                        css_idea.SetDimensions(mat, css_ws.GetA(), css_ws.GetB(), css_ws.GetAd(), css_ws.GetBd(), css_ws.GetTf1(), css_ws.GetTf2());

                        css_idea.SetWeldW1T(css_ws.GetWeldW1T());

                        css_idea.SetW2(css_ws.GetW2());
                        css_idea.SetW21WeldWT(css_ws.GetW21WeldWT());
                        css_idea.SetW22WeldWT(css_ws.GetW22WeldWT());

                        // recalculate region
                        css_idea.RecalculateRegion();

                    }
                    break;

                // Welded T
                case CrossSectionType.CSC_T_WELDED:
                    {
                        var css_ws = sourceWsCss as CrossSectionWeldedT;
                        var css_idea = destIdeaCss as CrossSectionWeldedT;

                        mat = GetEquivalentTargetMaterial(css_ws.GetWBMaterial(), structuralModel);

                        css_idea.SetDimensions(mat, css_ws.GetA(), css_ws.GetB(), css_ws.GetTf(), css_ws.GetTw());

                        css_idea.SetWeldWT(css_ws.GetWeldWT());

                        css_idea.SetWB(css_ws.GetWB());
                        css_idea.SetWBWeldWT(css_ws.GetWBWeldWT());

                        css_idea.SetWC(css_ws.GetWC());

                        // recalculate region
                        css_idea.RecalculateRegion();
                    }
                    break;

                // I welded and rebar
                case CrossSectionType.CSC2_TIOW:
                    {

                        var css_ws = sourceWsCss as CrossSectionTI;
                        var css_idea = destIdeaCss as CrossSectionTI;

                        mat = GetEquivalentTargetMaterial(css_ws.GetSoilMaterial(), structuralModel);
                        css_idea.SetSoilMaterial(mat);

                        // The nested section is copied before the region and rebar faces are
                        // recalculated, since that calculation reads its updated state.
                        this.UpdateData(css_ws.GetTi0(), css_idea.GetTi0(), structuralModel, true);

                        css_idea.CalcRegionAndRebarInnerOutFace();
                        css_idea.UpdateGeometry();
                    }
                    break;

                // Types with no case get only the generic data copied above.
                default:
                    break;
            }

            // The name is set last, after all type-specific setters.
            destIdeaCss.SetName(sourceWsCss.GetName());

            destIdeaCss.Refresh();
        }


        /// <summary>
        /// Makes the target's component list a copy of the source's, position by position. Each
        /// target component at a shared index is discarded and replaced by a clone of the source
        /// component, carrying the mapped material, the color and a cloned local coordinate system.
        /// Example: 3 source and 5 target components give slots 0 to 2 replaced and slots 4 then 3
        /// removed. 5 source and 3 target give slots 0 to 2 replaced and clones of 3 and 4
        /// appended.
        /// </summary>
        private void SyncComponents(ICrossSection source, ICrossSection target, IStructuralModel structuralModel, bool registerNewComponet = true)
        {

            // The number of positions both lists have; only these are overwritten in place.
            int index = Math.Min(source.GetComponents().Count, target.GetComponents().Count);

            for (int i = 0; i < index; i++)
            {
                ICssComponent cssSourceComponents = source.GetComponents()[i];
                ICssComponent cssTargetComponents = target.GetComponents()[i];

                // Overwrites the local variable, so the old target component is only used to read
                // nothing and is dropped when the slot is reassigned below.
                cssTargetComponents = cssSourceComponents.Clone() as ICssComponent;

                // Null when the target model has no material with the source component's key.
                cssTargetComponents.SetMat(GetEquivalentTargetMaterial(cssSourceComponents.GetMat(), structuralModel));

                cssTargetComponents.SetColor(cssSourceComponents.GetColor());

                cssTargetComponents.SetLCS(cssSourceComponents.GetLCS().Clone() as CI.Geometry2D.IRegion2D);
                cssTargetComponents.Refresh();
                target.GetComponents()[i] = cssTargetComponents;
            }



            if (target.GetComponents().Count > index)
            {

                // Removal runs from the end so the indices still to be removed stay valid.
                for (int i = target.GetComponents().Count - 1; i >= index; i--)
                {
                    target.GetComponents().RemoveAt(i);
                }
            }
            else if (source.GetComponents().Count > index)
            {
                // The count is read once into n; the source list is not changed inside the loop.
                for (int i = index, n = source.GetComponents().Count; i < n; i++)
                {
                    ICssComponent css = source.GetComponents()[i];
                    ICssComponent cssTargetComponents = null;
                    cssTargetComponents = css.Clone() as ICssComponent;


                    cssTargetComponents.SetMat(GetEquivalentTargetMaterial(css.GetMat(), structuralModel));
                    cssTargetComponents.SetColor(css.GetColor());
                    cssTargetComponents.SetLCS(css.GetLCS().Clone() as CI.Geometry2D.IRegion2D);
                    cssTargetComponents.Refresh();
                    target.GetComponents().Add(cssTargetComponents);
                }
            }

            target.Refresh();


        }




        /// <summary>
        /// Finds the material in the given model that has the same key as sourceMaterial and
        /// returns that target-model instance. It returns null when the model has no material
        /// container or no material with that key. sourceMaterial must not be null because its key
        /// is read.
        /// </summary>
        private IMaterial GetEquivalentTargetMaterial(IMaterial sourceMaterial, IStructuralModel structuralModelTo)
        {
            IContainer<IMaterial> materialContainerTarget;
            if (structuralModelTo.TryGetContainer<IMaterial>(out materialContainerTarget))
            {
                IMaterial targetMaterialEquivalent;
                // Matching is by key only; no other material property is compared.
                bool hasEquivalent =
                    materialContainerTarget.TryGetValue(sourceMaterial.GetKey(), out targetMaterialEquivalent);

                if (hasEquivalent)
                {
                    return targetMaterialEquivalent;
                }
            }

            return null;
        }
    }
}
