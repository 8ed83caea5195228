/*
 * Assembles the top-level list of cross-section type items for the new-section wizard. Four
 * entries are always added in a fixed order. A fifth, StudsInWallHolding, is added only when a
 * program configuration entry holds a positive value. The filter material is used only by that
 * optional entry.
 */
using CI.Common.TypesPresentControler;
using CI.DataModel;
using CI.Presentation2D;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Cases;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.MPRL;
using System.Collections.Generic;


namespace GALVENO.LibrariesPresentationControler.NewCrossSection
{
    /// <summary>
    /// Данные для создания нового сечения
    /// </summary>
    public class WizardData
    {
        
        public WizardData()
        {
 
        }

        /// <summary>
        /// Создаёт данные для создания нового сечения
        /// </summary>
        /// <returns>Содержание группы типов - Список сечений с их подсечениями</returns>
        public IList<CssTypeItem> Create(IMprlManager mprl, IContainerStorage contStorage, ILibraryController projLibrary, IMaterial filter)
        {
            // A new list on every call, so callers never share items between calls.
            IList<CssTypeItem> items = new List<CssTypeItem>();

            // Every item gets the same three services, and the list order is the order in which
            // the types appear.
            items.Add(new ExamplePresent4(mprl, contStorage, projLibrary));
            items.Add(new Welded(mprl, contStorage, projLibrary));
            items.Add(new Universal(mprl, contStorage, projLibrary));
            items.Add(new CSectionCreator(mprl, contStorage, projLibrary));

            object value = null;
            uint internalStructure = 0u;
            // TryGetValue fills value through ref. The value must be a boxed uint for the unboxing
            // cast to succeed. A missing or null entry leaves internalStructure at zero.
            if (ProgramCore.MathProgramCore.MTESteel.Cfg.TryGetValue(1015, ref value) && value != null)
                internalStructure = (uint)value;
            // Zero, whether missing or stored, hides the studs entry; any positive value shows it.
            if (internalStructure > 0u)
                items.Add(new StudsInWallHolding(mprl, contStorage, projLibrary, filter));
                

            return items;
        }
    }
}
