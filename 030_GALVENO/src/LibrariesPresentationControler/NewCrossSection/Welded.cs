using CI.Common;
using CI.Common.Controls.DataLibrary;
using CI.Common.Convert2D;
using CI.Common.CrossSection.Flat;
using CI.Common.MPRL;
using CI.Common.TypesPresentControler;
using CI.DataModel;
using CI.Presentation2D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Calc;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.MPRL;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    /// <summary>
    /// Top-level tree node whose children are built once, in the constructor.
    /// </summary>
    public class Welded : CssTypeItem
    {
        public Welded(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            // The id and type are set before the children, and SubItems gets an empty list before
            // FillSubIems runs, because that method calls SubItems.Clear and would fail on a null
            // list.
            SetId(CssTypeItem.IdSteel);
            SetCssType(CssType.WeldedCss);
            SetSubItems(new List<CssTypeItem>());
            FillSubIems(mprl, contStorage, projLibrary);
        }

        /// <summary>
        /// Заповняє підчлени
        /// </summary>
        private void FillSubIems(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            // Clearing first lets the list be refilled without duplicates. The order of the Add
            // calls is the order shown to the user: I, asymmetric I, T.
            SubItems.Clear();
            // The third constructor argument is null for every sub-item; the creator object is
            // what later builds the section.
            SubItems.Add(new CssTypeItem(MultyLanguage.rm.GetString(CrossSectionConst.IdNameI), CssType.WeldedI, null, new WeldedICreator(mprl, contStorage, projLibrary)));
            SubItems.Add(new CssTypeItem(MultyLanguage.rm.GetString(CrossSectionConst.IdNameIAsym), CssType.WeldedIAsym, null, new WeldedIAsymCreator(mprl, contStorage, projLibrary)));
            SubItems.Add(new CssTypeItem(MultyLanguage.rm.GetString(CrossSectionConst.IdNameT), CssType.WeldedT, null, new WeldedTCreator(mprl, contStorage, projLibrary)));
        }
    }

    /// <summary>
    /// Клас для створення зварного перетину двотавара з несиметричними полками
    /// </summary>
    class WeldedIAsymCreator : ICreateCrossSection
    {
        IMprlManager mprl;
        IContainerStorage contStorage;
        ILibraryController projLibrary;
        /// <summary>
        /// Kept in a field, so the material chosen by one Initialize call is still there on the
        /// next call on the same instance.
        /// </summary>
        IMaterial defaultMat;
        /// <summary>
        /// Replaced on every Initialize call; Editor always returns the latest one, or null before
        /// the first call.
        /// </summary>
        GALVENO.UI.StructModel.Libraries.CrossSection.NewEditCssVMBase editorVM;

        public WeldedIAsymCreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }

        /// <summary>
        /// Створення нового перетину.
        /// </summary>
        /// <param name="designCode">Код норми.</param>
        /// <returns></returns>
        public bool Initialize(CountryCode designCode,
            IMaterial defaultMaterial = null,
            Window owner = null)
        {
            // The material is chosen in this order: the caller's material, then the first steel
            // material in project storage, then a material built for the design code.
            if (defaultMaterial == null)
            {
                IContainer<IMaterial> cont = contStorage.GetContainer<IMaterial>();
                // The first match in container order wins; a non-steel material is never picked
                // here.
                if (cont.Any(m => m is IMatSteel))
                    defaultMat = cont.FirstOrDefault(m => m is IMatSteel);
                else
                {
                    // Only Ukraine and Russia build a default here; for any other code defaultMat
                    // keeps whatever it held before, which is null on a first call, and SetName
                    // below is then skipped for a null value.
                    if (designCode == CountryCode.Ukraine)
                    {
                        // Both branches pass a base factory to ToCoefEks with the same FnkTable
                        // entry; only the base factory differs between them.
                        var materialFactorySNiP = MaterialFactoryFNKTable.ToKui(null, null);
                        defaultMat = MaterialFactoryFNKTable.ToCoefEks(materialFactorySNiP, FnkTable.S590);
                    }
                    else if (designCode == CountryCode.Russia)
                    {
                        var materialFactorySP = MaterialFactoryFNKTable.ToPromstroy(null, null);
                        defaultMat = MaterialFactoryFNKTable.ToCoefEks(materialFactorySP, FnkTable.S590);
                    }

                    defaultMat?.SetName(MultyLanguage.rm.GetString(Const.IdMaterialDefault));
                }
            }
            else
                defaultMat = defaultMaterial;

            // Runs even when defaultMat is null. Each localized name follows the number it belongs
            // to. The arguments are fixed, so every new section of this shape starts out the same.
            ICrossSection cs = Welded9_I_Asym.Create(
                new CrossSectionFactory(null, mprl), defaultMat, 0.2, MultyLanguage.rm.GetString(CrossSectionConst.IdNameW), 0.2,
                MultyLanguage.rm.GetString(CrossSectionConst.IdNameF), 0.366, MultyLanguage.rm.GetString(CrossSectionConst.IdNameT), -1);

            // The editor receives the freshly built section together with the storage and library
            // it may need for editing.
            editorVM = new GALVENO.UI.StructModel.Libraries.CrossSection.NewEditCssVMWelded9_I_Asym(mprl, contStorage, cs, projLibrary);

            // Always returns true, whatever material was found; owner is not used.
            return true;
        }

        public GALVENO.UI.StructModel.Libraries.CrossSection.NewEditCssVMBase Editor
        {
            get { return editorVM; }
        }

    }

    /// <summary>
    /// Клас для створення зварного перетину двотавара
    /// </summary>
    class WeldedICreator : ICreateCrossSection
    {
        IMprlManager mprl;
        IContainerStorage contStorage;
        ILibraryController projLibrary;
        IMaterial defaultMat;
        GALVENO.UI.StructModel.Libraries.CrossSection.NewEditCssVMBase editorVM;

        public WeldedICreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }

        /// <summary>
        /// Створення нового перетину.
        /// </summary>
        /// <param name="designCode">Код норми.</param>
        /// <returns></returns>
        public bool Initialize(CountryCode designCode,
            IMaterial defaultMaterial = null,
            Window owner = null)
        {
            // The same material selection as the asymmetric creator: the caller's material first,
            // then the first stored steel, then one built for Ukraine or Russia.
            if (defaultMaterial == null)
            {
                IContainer<IMaterial> cont = contStorage.GetContainer<IMaterial>();
                if (cont.Any(m => m is IMatSteel))
                    defaultMat = cont.FirstOrDefault(m => m is IMatSteel);
                else
                {
                    // For any other design code, no material is built here, so defaultMat keeps
                    // its earlier value.
                    if (designCode == CountryCode.Ukraine)
                    {
                        var materialFactorySNiP = MaterialFactoryFNKTable.ToKui(null, null);
                        defaultMat = MaterialFactoryFNKTable.ToCoefEks(materialFactorySNiP, FnkTable.S590);
                    }
                    else if (designCode == CountryCode.Russia)
                    {
                        var materialFactorySP = MaterialFactoryFNKTable.ToPromstroy(null, null);
                        defaultMat = MaterialFactoryFNKTable.ToCoefEks(materialFactorySP, FnkTable.S590);
                    }

                    defaultMat?.SetName(MultyLanguage.rm.GetString(Const.IdMaterialDefault));
                }
            }
            else
                defaultMat = defaultMaterial;


            ICrossSection cs = Welded5_I.Create(
                new CrossSectionFactory(null, mprl), defaultMat, 0.2, MultyLanguage.rm.GetString(CrossSectionConst.IdNameW), 0.368,
                MultyLanguage.rm.GetString(CrossSectionConst.IdNameF), -1);

            // Pairs the section with the editor for this shape; the two must match.
            editorVM = new GALVENO.UI.StructModel.Libraries.CrossSection.NewEditCssVMWelded5_I(mprl, contStorage, cs, projLibrary);

            // Always returns true; owner is unused.
            return true;
        }

        public GALVENO.UI.StructModel.Libraries.CrossSection.NewEditCssVMBase Editor
        {
            get { return editorVM; }
        }
    }

    /// <summary>
    /// Клас для створення зварного перетину T
    /// </summary>
    class WeldedTCreator:ICreateCrossSection
    {
        IMprlManager mprl;
        IContainerStorage contStorage;
        ILibraryController projLibrary;
        IMaterial defaultMat;
        GALVENO.UI.StructModel.Libraries.CrossSection.NewEditCssVMBase editorVM;

        public WeldedTCreator(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary)
        {
            this.mprl = mprl;
            this.contStorage = contStorage;
            this.projLibrary = projLibrary;
        }

        /// <summary>
        /// Створення нового перетину.
        /// </summary>
        /// <param name="designCode">Код норми.</param>
        /// <returns></returns>
        public bool Initialize(CountryCode designCode,
            IMaterial defaultMaterial = null,
            Window owner = null)
        {
            // The same three-step material choice as the other two creators.
            if (defaultMaterial == null)
            {
                IContainer<IMaterial> cont = contStorage.GetContainer<IMaterial>();
                if (cont.Any(m => m is IMatSteel))
                    defaultMat = cont.FirstOrDefault(m => m is IMatSteel);
                else
                {
                    // Only Ukraine and Russia reach a built material; other codes leave defaultMat
                    // unchanged.
                    if (designCode == CountryCode.Ukraine)
                    {
                        var materialFactorySNiP = MaterialFactoryFNKTable.ToKui(null, null);
                        defaultMat = MaterialFactoryFNKTable.ToCoefEks(materialFactorySNiP, FnkTable.S590);
                    }
                    else if (designCode == CountryCode.Russia)
                    {
                        var materialFactorySP = MaterialFactoryFNKTable.ToPromstroy(null, null);
                        defaultMat = MaterialFactoryFNKTable.ToCoefEks(materialFactorySP, FnkTable.S590);
                    }

                    defaultMat?.SetName(MultyLanguage.rm.GetString(Const.IdMaterialDefault));
                }
            }
            else
                defaultMat = defaultMaterial;

            // Besides the number-and-name pairs, the T shape takes a fixed false flag before the
            // final -1.
            ICrossSection cs = Welded17_T.Create(
                new CrossSectionFactory(null, mprl), defaultMat, 0.3, MultyLanguage.rm.GetString(CrossSectionConst.IdNameW), 0.2,
                MultyLanguage.rm.GetString(CrossSectionConst.IdNameF), false, -1);

            // The editor built here is the one Editor hands out until the next Initialize call.
            editorVM = new GALVENO.UI.StructModel.Libraries.CrossSection.NewEditCssVMWelded17_T(mprl, contStorage, cs, projLibrary);
            // Always returns true; owner is unused.
            return true;
        }

        public GALVENO.UI.StructModel.Libraries.CrossSection.NewEditCssVMBase Editor
        {
            get { return editorVM; }
        }
    }
}
