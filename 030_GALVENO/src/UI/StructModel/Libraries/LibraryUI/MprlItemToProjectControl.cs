/*
 * Lets the user pick a material from the MPRL library table and turns the pick into a project
 * material. GetNewItemFromMPRL builds a filter from the requested type and the design code, shows
 * the table over the active window and reads back the selected element. It then hands the element
 * to the creator for that design code. Each creator builds the material, checks its name against
 * the project containers through CheckExistingMaterial, and either returns an existing material or
 * adds the new one to the structural model and reloads the matching presentation list.
 */
using System;
using System.Linq;
using System.Windows;

using CI.DataModel;

using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.StructModel.Libraries.Material.GFRP;

using SyneLin.MPRL;
using SyneLin.MprlModel;
using SyneLin.MprlDialog;
using Unity;

namespace GALVENO.UI.StructModel.Libraries.LibraryUI
{
    /// <summary>
    /// The Unity container and DesignCode together decide which library rows are offered and which
    /// factory family builds the result.
    /// </summary>
    public class MprlItemToProjectControl : IMprlItemToProjectControl
    {
        /// <summary>
        /// Used only to resolve the IMprlManager on each pick.
        /// </summary>
        private IUnityContainer container;

        public MprlItemToProjectControl()
        {
          
        }

        /// <summary>
        /// The design code given here selects both the library filter and the material factory
        /// family.
        /// </summary>
        public MprlItemToProjectControl(IUnityContainer container, CountryCode designCode)
        {
            this.container = container;
            this.DesignCode = designCode;
        }

        /// <summary>
        /// Only CH_SIA262_2013, EN199x_2004 and GFRP_TORTETRA lead to a created material; any other
        /// value makes GetNewItemFromMPRL return null even after a pick.
        /// </summary>
        public CountryCode DesignCode { get; set; }

        /// <summary>
        /// Returns null when nothing is selected, when the type is not one of the material
        /// interfaces (cross-section types still get a filter and a table), or when the design code
        /// has no creator.
        /// </summary>
        public object GetNewItemFromMPRL(Type type, IContainerStorage contStorage, bool allowChangeMatName)
        {
            // The main window is the fallback owner when no window is active.
            Window parWindow = Application.Current.MainWindow;

            // The first active window found becomes the owner of the library table.
            foreach (Window win in Application.Current.Windows)
            {
                if (win.IsActive)
                {
                    parWindow = win;
                    break;
                }
            }

            IMprlManager mprlMan = this.container.Resolve<IMprlManager>();

            // The type decides which table and material key the filter selects.
            IMprlFilter filter = GetMprlFilter(type);

            mprlMan.ShowMprlTable(filter, null, false, parWindow);

            IMprlElement selectedObj = null;

            // The selection is read right after the table call; a null header leaves selectedObj
            // null and the method returns null.
            IMprlElementHeader selectedheader = mprlMan.GetSelectedElement();

            if (selectedheader != null)
            {
                selectedObj = mprlMan.GetMprlElement(selectedheader);
            }

            if (selectedObj != null)
            {
                // This is the same set of types that GetMprlFilter maps to the materials tables.
                if (type == typeof(IMatConcrete) || type == typeof(IMatSteel) || type == typeof(IMatReinforcement) || type == typeof(IMaterial) || type == typeof(IMatPrestressSteel))
                {
                    if (this.DesignCode == CountryCode.CH_SIA262_2013)
                    {
                        return CreateMaterialSIA(selectedObj, contStorage, allowChangeMatName);
                    }
                    else if (this.DesignCode == CountryCode.EN199x_2004)
                    {
                        return CreateMaterialEN(selectedObj, contStorage, allowChangeMatName);
                    }
                    else if (this.DesignCode == CountryCode.GFRP_TORTETRA)
                    {
                        return CreateMaterialGFRP(selectedObj, contStorage, allowChangeMatName);
                    }
                }
            }

            // Reached when there was no selection, the type is not a material type, or the design
            // code matched none of the branches.
            return null;
        }

        /// <summary>
        /// Eurocode path: build the material, return an existing one if the user keeps it,
        /// otherwise add the new one to the model.
        /// </summary>
        private IMaterial CreateMaterialEN(IMprlElement selectedObj, IContainerStorage contStorage, bool allowChangeMatName)
        {
            // This factory is bound to the project storage and is used only for adding the
            // material.
            var factory = new MaterialFactoryECEN(contStorage);

            // The material itself is built with a separate factory of the same kind that is given
            // no storage.
            var resultMaterial = CreateNewMaterial.GetNewMaterial(selectedObj, new MaterialFactoryECEN(null));

            // A non-null result means the user chose the existing material, so the new one is not
            // added.
            var exMat = this.CheckExistingMaterial(resultMaterial, contStorage, allowChangeMatName);

            if (exMat != null)
            {
                return exMat;
            }
            else
            {
                this.AddMaterialIntoStructuralModel(resultMaterial, factory, contStorage);

                return resultMaterial;
            }
        }

        /// <summary>
        /// SIA path; it follows the same steps as CreateMaterialEN but uses the SIA factory.
        /// </summary>
        private IMaterial CreateMaterialSIA(IMprlElement selectedObj, IContainerStorage contStorage, bool allowChangeMatName)
        {
           var factory = new MaterialFactorySIA(contStorage);

           var resultMaterial = CreateNewMaterial.GetNewMaterial(selectedObj, new MaterialFactorySIA(null));

           var exMat = this.CheckExistingMaterial(resultMaterial, contStorage, allowChangeMatName);

           if (exMat != null)
           {
               return exMat;
           }
           else
           {
               this.AddMaterialIntoStructuralModel(resultMaterial, factory, contStorage);

               return resultMaterial;
           }
        }

        /// <summary>
        /// GFRP path; it follows the same steps as CreateMaterialEN but uses the GFRP factory.
        /// </summary>
        private IMaterial CreateMaterialGFRP(IMprlElement selectedObj, IContainerStorage contStorage, bool allowChangeMatName)
        {
            var factory = new MaterialFactoryGFRP(contStorage);

            var resultMaterial = CreateNewMaterial.GetNewMaterial(selectedObj, new MaterialFactoryGFRP(null));

            var exMat = this.CheckExistingMaterial(resultMaterial, contStorage, allowChangeMatName);

            if (exMat != null)
            {
                return exMat;
            }
            else
            {
                this.AddMaterialIntoStructuralModel(resultMaterial, factory, contStorage);
                return resultMaterial;
            }
        }

        /// <summary>
        /// Returns an existing material only when its name matches exactly and the user answers No;
        /// every other outcome returns null, so the caller adds the new material, possibly renamed.
        /// </summary>
        private IMaterial CheckExistingMaterial(IMaterial material, IContainerStorage contStorage, bool allowChangeMatName)
        {
            // Concrete and mechanical steel are both looked up in the general IMaterial container,
            // so a concrete can clash with a steel of the same name.
            if (material is IMatConcrete mc)
            {
                var container = contStorage.GetContainer<IMaterial>();
                if (container.Any(m=> m.Name == material.Name) )
                {
                    // No keeps the project material already named this way and drops the library
                    // pick.
                    if (MessageBox.Show(string.Format(GALVENO.BimPlanning.Localization.Resources.Materials.MaterialNameExistWarning, material.Name), GALVENO.BimPlanning.Localization.Resources.Warning, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No )
                        return container.FirstOrDefault(m => m.Name == material.Name);
                    else
                    {
                        // Yes without permission to rename leaves the name as it is, so a second
                        // material with the same name is added.
                        if (allowChangeMatName)
                        {
                            var count = 0;
                            // The match is a substring test, so names that only contain the new
                            // name also count; each match adds the value ChngMatName returns.
                            foreach (var mat in container.Where(m => m.Name.Contains(material.Name)))
                            {
                                count += ChngMatName(mat, material.Name);
                            }
                            // The suffix is one past that sum, for example a sum of 2 turns "C25"
                            // into "C25_3".
                            material.Name = $"{material.Name}_{count + 1}";
                        }
                    }
                }
            }
            else if (material is IMatSteel ms)
            {
                // Same steps as the concrete branch, checked against the same general container.
                var container = contStorage.GetContainer<IMaterial>();
                if (container.Any(m=> m.Name == material.Name) )
                {
                    if (MessageBox.Show(string.Format(GALVENO.BimPlanning.Localization.Resources.Materials.MaterialNameExistWarning, material.Name), GALVENO.BimPlanning.Localization.Resources.Warning, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No )
                        return container.FirstOrDefault(m => m.Name == material.Name);
                    else
                    {
                        if (allowChangeMatName)
                        {
                            var count = 0;
                            foreach (var mat in container.Where(m => m.Name.Contains(material.Name)))
                            {
                                count += ChngMatName(mat, material.Name);
                            }
                            material.Name = $"{material.Name}_{count + 1}";
                        }
                    }
                }
            }
            else if (material is IMatReinforcement mr)
            {
                // Reinforcement names are checked only against the reinforcement container.
                var container = contStorage.GetContainer<IMatReinforcement>();
                if (container.Any(m=> m.Name == material.Name) )
                {
                    if (MessageBox.Show(string.Format(GALVENO.BimPlanning.Localization.Resources.Materials.MaterialNameExistWarning, material.Name), GALVENO.BimPlanning.Localization.Resources.Warning, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No )
                        return container.FirstOrDefault(m => m.Name == material.Name);
                    else
                    {
                        if (allowChangeMatName)
                        {
                            var count = 0;
                            foreach (var mat in container.Where(m => m.Name.Contains(material.Name)))
                            {
                                count += ChngMatName(mat, material.Name);
                            }
                            material.Name = $"{material.Name}_{count + 1}";
                        }
                    }
                }
            }
            else if (material is IMatPrestressSteel mps)
            {
                // Prestressing steel names are checked only against the prestressing steel
                // container.
                var container = contStorage.GetContainer<IMatPrestressSteel>();
                if (container.Any(m=> m.Name == material.Name) )
                {
                    if (MessageBox.Show(string.Format(GALVENO.BimPlanning.Localization.Resources.Materials.MaterialNameExistWarning, material.Name), GALVENO.BimPlanning.Localization.Resources.Warning, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No )
                        return container.FirstOrDefault(m => m.Name == material.Name);
                    else
                    {
                        if (allowChangeMatName)
                        {
                            var count = 0;
                            foreach (var mat in container.Where(m => m.Name.Contains(material.Name)))
                            {
                                count += ChngMatName(mat, material.Name);
                            }
                            material.Name = $"{material.Name}_{count + 1}";
                        }
                    }
                }
            }
            // Also reached for a material that is none of the four kinds, so the caller goes on to
            // add it.
            return null;
        }

        /// <summary>
        /// Each kind is added through the factory, then MaterialCreateEmpty.CreateResultEmptyInput
        /// runs, and then the presentation list for that container is reloaded; a material of any
        /// other kind is not added.
        /// </summary>
        private void AddMaterialIntoStructuralModel(IMaterial material, IMaterialFactory factory, IContainerStorage contStorage)
        {
            if (material is IMatConcrete)
            {
                factory.AddMaterialIntoStructureModel(material);
                MaterialCreateEmpty.CreateResultEmptyInput(material);
                // Concrete and steel share the general material info list, which is reloaded from
                // the IMaterial container.
                MatLibrariesPresentation.InfoStorages.ReloadMaterialInfos(contStorage.GetContainer<IMaterial>(), true);
            }
            else if (material is IMatSteel)
            {
                factory.AddMaterialIntoStructureModel(material);
                MaterialCreateEmpty.CreateResultEmptyInput(material);
                MatLibrariesPresentation.InfoStorages.ReloadMaterialInfos(contStorage.GetContainer<IMaterial>(), true);
            }
            else if (material is IMatReinforcement)
            {
                factory.AddMaterialIntoStructureModel(material);
                MaterialCreateEmpty.CreateResultEmptyInput(material);
                // Reinforcement has its own info list, built from the reinforcement container.
                MatLibrariesPresentation.InfoStorages.ReloadMatReinConcMaterialInfos(contStorage.GetContainer<IMatReinforcement>(), true);
            }
            else if (material is IMatPrestressSteel)
            {
                factory.AddMaterialIntoStructureModel(material);
                MaterialCreateEmpty.CreateResultEmptyInput(material);
                // Prestressing steel has its own info list, built from the prestressing steel
                // container.
                MatLibrariesPresentation.InfoStorages.ReloadMatPrestressSteelInfos(contStorage.GetContainer<IMatPrestressSteel>(), true);
            }
        }

        /// <summary>
        /// Maps the requested type to a table and, for materials, a material key.
        /// </summary>
        private IMprlFilter GetMprlFilter(Type type)
        {
            IMprlFilter mprlFilter = new MprlFilter();

            // The country code is set first, so every table is narrowed to the current design
            // code.
            mprlFilter.SetCountryCode(this.DesignCode);

            // IMaterial itself falls through to the last branch and gets the MaterialAll key.
            if (type == typeof(IMatConcrete) || type == typeof(IMatSteel) || type == typeof(IMatReinforcement) || type == typeof(IMaterial) || type == typeof(IMatPrestressSteel))
            {
                mprlFilter.TableDefKey = TableContainerType.Materials;

                if (type == typeof(IMatConcrete))
                {
                    mprlFilter.SetTableMaterialKey(SyneLin.MprlModel.MaterialType.Concrete);
                }
                else if (type == typeof(IMatSteel))
                {
                    mprlFilter.SetTableMaterialKey(SyneLin.MprlModel.MaterialType.MechSteel);
                }
                else if (type == typeof(IMatReinforcement))
                {
                    mprlFilter.SetTableMaterialKey(SyneLin.MprlModel.MaterialType.ReinfSteel);
                }
                else if (type == typeof(IMatBoltGrade))
                {
                    mprlFilter.SetTableMaterialKey(SyneLin.MprlModel.MaterialType.BoltGrade);
                }
                else if (type == typeof(IMatPrestressSteel))
                {
                    // Prestressing steel replaces the materials table with its own table and sets
                    // no material key.
                    mprlFilter.TableDefKey = TableContainerType.PrestressSteels;
                }
                else
                {
                    mprlFilter.SetTableMaterialKey(SyneLin.MprlModel.MaterialType.MaterialAll);
                }
            }
            else
            {
                // Any type that is not a material interface opens the cross-section table.
                mprlFilter.TableDefKey = TableContainerType.CrossSecions;
            }

            return mprlFilter;
        }
    }
}
