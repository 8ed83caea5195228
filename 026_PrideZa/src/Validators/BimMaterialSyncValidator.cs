/*
 * Compares the materials of newly loaded BIM models with those of the current structural model and
 * reports which connection points and substructures use a changed material, and whether that
 * change needs user interaction. Validate flattens the BIM materials, 1D elements and
 * cross-sections of all new models into lists and matches materials by Id to build the changed
 * set. It then walks connection points and substructures, calling CheckDesignMember for their
 * design members. CheckDesignMember can append entries to the same ChangedMaterials list that
 * Validate returns, so members checked later also see materials added by earlier checks.
 */
using GALVENO;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.SteelStructure;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using PrideZa.Plugin;
using PrideZa.Store.Validators;
using System.Collections.Generic;
using System.Linq;
using Element1D = SyneLin.OpenModel.Model.Element1D;
using Material = SyneLin.OpenModel.Material.Material;

namespace PrideZa.Validators
{
    public class BimMaterialSyncValidator : IBimMaterialSyncValidator
    {
        public BimMaterialSyncValidator()
        {
        }

        /// <summary>
        /// Returns the IOM instances of changed materials and the names of affected connection
        /// points and substructures; both lists are emptied at the end unless some affected item
        /// lacks a matching connection point in a new BIM model.
        /// </summary>
        public IBimEntitySyncValidatorResult Validate(IList<Store.States.SelectedItem> items2sync, IList<ModelBIM> newBimModels, IStructuralModel currentStructuralModel)
        {
            // collect all current IOM materials
            List<IMaterial> listMatIOM = currentStructuralModel.Model.GetContainer<IMaterial>().ToList();
            // Steel, concrete, reinforcement and prestressing materials of every BIM model go into
            // one list; a material present in several models appears once per model.
            var materialsInModels = new List<Material>();
            newBimModels.ForEach(x =>
            {
                materialsInModels.AddRange(x.Model.MatSteel);
                materialsInModels.AddRange(x.Model.MatConcrete);
                materialsInModels.AddRange(x.Model.MatReinforcement);
                materialsInModels.AddRange(x.Model.MatPrestressSteel);
            });

            // collect all elements
            var element1DInModels = new List<Element1D>();
            newBimModels.ForEach(x =>
            {
                element1DInModels.AddRange(x.Model.Element1D);
            });

            // collect all css
            var css1DInModels = new List<CrossSection>();
            newBimModels.ForEach(x =>
            {
                css1DInModels.AddRange(x.Model.CrossSection);
            });

            List<Material> changedMaterials = new List<Material>();
            BimMaterialSyncValidatorResult validatorResult = new BimMaterialSyncValidatorResult()
            {
                ChangedMaterials = new List<IMaterial>(),
                AffectedItems = new List<string>(),
            };

            // Each BIM material is matched to the first IOM material with the same Id.
            foreach (Material bimMaterial in materialsInModels)
            {
                // find corresponding material in IOM
                IMaterial iomMaterial = listMatIOM.Find(m => m.Id == bimMaterial.Id);
                if (iomMaterial == null)
                {
                    // Nothing to update
                    continue;
                }

                // Only materials reported as changed are recorded; the BIM instance guards against
                // duplicates while the IOM instance is what the result exposes.
                if (ValidatorHelper.CheckMaterialForChange(changedMaterials, bimMaterial, iomMaterial))
                {
                    // mark material as changed, so members with material to update can be easily found
                    // and check already added Materials to prevent duplicates
                    if (!changedMaterials.Contains(bimMaterial))
                    {
                        changedMaterials.Add(bimMaterial);
                        validatorResult.ChangedMaterials.Add(iomMaterial);
                    }
                }

                // Removing the matched IOM material means a second BIM material with the same Id,
                // such as the same material in two models, finds no match and is skipped, so only
                // its first occurrence is compared.
                listMatIOM.Remove(iomMaterial);
            }

            // find all members with material which has been changed
            // model members
            var connectionPoints = currentStructuralModel.Model.GetContainer<IConnectionPoint>();
            bool changeRequireUserInteraction = false;
            foreach (IConnectionPoint point in connectionPoints)
            {
                IEnumerable<IConnectedMember> connectedDesignMembers = ValidatorHelper.GetConnectedDesignMembers(point);
                foreach (var designMember in connectedDesignMembers)
                {
                    // Connected members of other types are not checked.
                    var connectedMember = designMember as ConnectedMember;
                    if (connectedMember != null)
                    {
                        if (CheckDesignMember(validatorResult.ChangedMaterials, connectedMember.Member, element1DInModels, css1DInModels, materialsInModels))
                        {
                            if (!validatorResult.AffectedItems.Contains(point.Name))
                            {
                                // to be processed only once
                                validatorResult.AffectedItems.Add(point.Name);
                            }
                            // User interaction is needed when any new BIM model has no connection
                            // point whose node Id equals this point's Id; with two models where
                            // only one contains it, the flag becomes true.
                            newBimModels.ForEach(x =>
                            {
                                if (!x.Model.ConnectionPoint.Exists(c => c.Node.Id == point.Id))
                                {
                                    changeRequireUserInteraction = true;
                                }
                            });
                        }
                    }
                }
            }

            // Each substructure is checked through both its current design members and its backup
            // design members with the same logic.
            var m_curGeneralModelPresenter = currentStructuralModel.Model.GetContainer<ISubStructure>();
            foreach (var subAsm in m_curGeneralModelPresenter)
            {
                foreach (IDesignMemberInSubStructure designMemberReference in subAsm.Data.DesignMembersRepository)
                {
                    if (CheckDesignMember(validatorResult.ChangedMaterials, designMemberReference.Reference, element1DInModels, css1DInModels, materialsInModels))
                    {
                        if (!validatorResult.AffectedItems.Contains(subAsm.Name))
                        {
                            // to be processed only once
                            validatorResult.AffectedItems.Add(subAsm.Name);
                        }
                        // When a substructure is affected, every connection in it is looked up in
                        // every new BIM model, not only the connection of the matching member.
                        foreach (IConnectionPoint cp in subAsm.Data.ConnectionsRepository)
                        {
                            newBimModels.ForEach(x =>
                            {
                                if (!x.Model.ConnectionPoint.Exists(c => c.Node.Id == cp.Id))
                                {
                                    changeRequireUserInteraction = true;
                                }
                            });
                        }
                    }
                }
                foreach (IDesignMemberInSubStructure designMemberReference in subAsm.Data.DesignMembersBackup)
                {
                    if (CheckDesignMember(validatorResult.ChangedMaterials, designMemberReference.Reference, element1DInModels, css1DInModels, materialsInModels))
                    {
                        if (!validatorResult.AffectedItems.Contains(subAsm.Name))
                        {
                            // to be processed only once
                            validatorResult.AffectedItems.Add(subAsm.Name);
                        }
                        foreach (IConnectionPoint cp in subAsm.Data.ConnectionsRepository)
                        {
                            newBimModels.ForEach(x =>
                            {
                                if (!x.Model.ConnectionPoint.Exists(c => c.Node.Id == cp.Id))
                                {
                                    changeRequireUserInteraction = true;
                                }
                            });
                        }
                    }
                }
            }

            // Without any affected item missing from a BIM model, both lists are cleared, so the
            // result reports nothing even when materials did change.
            if (false == changeRequireUserInteraction)
            {
                validatorResult.AffectedItems.Clear();
                validatorResult.ChangedMaterials.Clear();
            }

            return validatorResult;
        }

        /// <summary>
        /// Returns true as soon as one cross-section component, at the begin or end of any element
        /// of a Member1D, uses a material in changedMaterials, or differs from the material of the
        /// matching parametric cross-section in the BIM models.
        /// </summary>
        private static bool CheckDesignMember(
            List<IMaterial> changedMaterials,
            IModelItem designMember,
            List<Element1D> element1DInModels,
            List<CrossSection> css1DInModels,
            List<Material> materialsInModels)
        {
            // Items that are not a DesignMember, and members that are not Member1D, never make
            // this return true.
            if (designMember is DesignMember designMemberInSub)
            {
                foreach (var memberI in designMemberInSub.Members)
                {
                    if (memberI is Member1D member1D)
                    {
                        foreach (IElement1D elm1d in member1D.Elements)
                        {
                            // The BIM element with the same Id supplies the new cross-section;
                            // when none exists only the changed-material test applies.
                            Element1D foundElement = element1DInModels.Find(el => el.Id == elm1d.Id);
                            foreach (var cssCompItem in elm1d.CrossSectionBegin.CrossSection.CssComponentRepository)
                            {
                                // The begin check comes first, so a hit at the begin returns
                                // before the end cross-section is examined.
                                if (changedMaterials.Find(m => m.Id == cssCompItem.Material.Id) != null)
                                {
                                    return true;
                                }
                                if (foundElement != null)
                                {
                                    // The cast gives null for cross-sections that are not
                                    // CrossSectionParameter, which skips the material comparison.
                                    CrossSectionParameter cssParam = css1DInModels.Find(css => css.Id == foundElement.CrossSectionBegin.Id) as CrossSectionParameter;
                                    // For example, a component with material Id 5 against a BIM
                                    // parameter with material Id 7 counts as a change.
                                    if (cssParam != null && cssParam.Material.Id != cssCompItem.Material.Id)
                                    {
                                        Material material = materialsInModels.Find(m => m.Id == cssParam.Material.Id);
                                        if (material != null)
                                        {
                                            if (!changedMaterials.Exists(m => m.Id == cssParam.Material.Id))
                                            {
                                                // Material 7 is added as a MatSteelECEN carrying
                                                // only the Id and the BIM name, whatever kind of
                                                // material it is, so later members using Id 7 are
                                                // found by the first test.
                                                changedMaterials.Add(new MatSteelECEN() { Id = cssParam.Material.Id, Name = material.Name });
                                            }
                                        }
                                        // This returns true even when material 7 is not among the
                                        // BIM materials and nothing was added.
                                        return true;
                                    }
                                }
                            }
                            // The end cross-section repeats the begin logic, using the BIM
                            // element's end cross-section.
                            foreach (var cssCompItem in elm1d.CrossSectionEnd.CrossSection.CssComponentRepository)
                            {
                                if (changedMaterials.Find(m => m.Id == cssCompItem.Material.Id) != null)
                                {
                                    return true;
                                }
                                if (foundElement != null)
                                {
                                    CrossSectionParameter cssParam = css1DInModels.Find(css => css.Id == foundElement.CrossSectionEnd.Id) as CrossSectionParameter;
                                    if (cssParam != null && cssParam.Material.Id != cssCompItem.Material.Id)
                                    {
                                        Material material = materialsInModels.Find(m => m.Id == cssParam.Material.Id);
                                        if (material != null)
                                        {
                                            if (!changedMaterials.Exists(m => m.Id == cssParam.Material.Id))
                                            {
                                                changedMaterials.Add(new MatSteelECEN() { Id = cssParam.Material.Id, Name = material.Name });
                                            }
                                        }
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached only when no component of any element matched either test.
            return false;
        }
    }
}
