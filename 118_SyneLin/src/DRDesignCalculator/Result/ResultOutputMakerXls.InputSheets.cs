/*
 * Fills worksheets that list the finite elements behind each 2D member part, reinforcement or
 * tendon, with one sheet per call. Each writer names the sheet, writes a header row in row 1, and
 * then, for every input object, runs an element lookup keyed on the first entry of
 * nonLinearResults. It writes one row per element it finds. Rows run on across objects in
 * enumeration order, so the object name repeats on each of its element rows. All three methods
 * read nonLinearResults[0], so that list needs at least one entry or the indexing throws.
 */
namespace SyneLin.DRDesignCalculator.Result
{
    using AnalysisModel;
    using SyneLin.DRDesign;
    using Singletons;
    using System.Collections.Generic;

    public partial class ResultOutputMakerXls
    {
        private void WriteMemberPartsSheet(ExcelSheet sheet, IEnumerable<MemberPart2D> members2d)
        {
            sheet.Name = ResourceStrings.GetText(2215);
            CellGrid.GetCells(sheet)[1, 1].CellText = ResourceStrings.GetText(2248);
            CellGrid.GetCells(sheet)[1, 2].CellText = ResourceStrings.GetText(2257);
            CellGrid.GetCells(sheet)[1, 3].CellText = ResourceStrings.GetText(2272);
            CellGrid.GetCells(sheet)[1, 4].CellText = ResourceStrings.GetText(2283);
            CellGrid.GetCells(sheet)[1, 5].CellText = ResourceStrings.GetText(2294);
            CellGrid.GetCells(sheet)[1, 6].CellText = ResourceStrings.GetText(2305);
            // Row 1 holds the headers, so the counter starts at 1 and is incremented before each
            // write; e.g. a member with 2 elements followed by one with 3 fills rows 2–3 and then
            // 4–6.
            int num = 1;
            var members = members2d;
            // The list is passed by ref and read only when the lookup returns true, so an object
            // without elements adds no rows and leaves the counter unchanged.
            IList<IFemElement2D> elements = null;
            foreach (var member in members)
            {
                if (InstanceHolder0776.TryGetElements(MoorDirectory.Get(DictionaryValueGetter.FindNodePoint(this.nonLinearResults[0])), SingletonHolder0283.Get(member), ref elements))
                {
                    foreach (var item in elements)
                    {
                        num++;
                        // Null or whitespace-only names are written as an empty string, so the
                        // name cell is always set as text.
                        CellGrid.GetCells(sheet)[num, 1].CellText = string.IsNullOrWhiteSpace(member.Name) ? "" : member.Name;
                        CellGrid.GetCells(sheet)[num, 2].CellNumber = item.Id;
                        CellGrid.GetCells(sheet)[num, 3].CellNumber = Marker016.Get(item);
                        CellGrid.GetCells(sheet)[num, 4].CellNumber = InstanceHolder0472.Get(item);
                        CellGrid.GetCells(sheet)[num, 5].CellNumber = SingletonHolder0766.Get(item);
                        // Column 6 is written only for elements passing this check; for other
                        // elements that cell is left as it was.
                        if (ElementHasExtra.Has(item))
                        {
                            CellGrid.GetCells(sheet)[num, 6].CellNumber = Holder0622.Get(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same layout as the member sheet but with four columns; the four header texts
        /// reuse the member sheet's resource ids.
        /// </summary>
        private void WriteReinforcementSheet(ExcelSheet sheet, IEnumerable<IReinforcement2D> reinforcements2d)
        {
            sheet.Name = ResourceStrings.GetText(2316);
            CellGrid.GetCells(sheet)[1, 1].CellText = ResourceStrings.GetText(2248);
            CellGrid.GetCells(sheet)[1, 2].CellText = ResourceStrings.GetText(2257);
            CellGrid.GetCells(sheet)[1, 3].CellText = ResourceStrings.GetText(2272);
            CellGrid.GetCells(sheet)[1, 4].CellText = ResourceStrings.GetText(2283);
            int num = 1;
            var members = reinforcements2d;
            IList<IFemElement1D> elements = null;
            foreach (var member in members)
            {
                // Uses a different lookup chain from the member sheet, one that yields 1D
                // elements.
                if (ElmKeeper.TryGetElements(SingletonHolder1403.Get(DictionaryValueGetter.FindNodePoint(this.nonLinearResults[0])), InstanceHolder1112.Get(member), ref elements))
                {
                    foreach (var item in elements)
                    {
                        num++;
                        CellGrid.GetCells(sheet)[num, 1].CellText = string.IsNullOrWhiteSpace(member.Name) ? "" : member.Name;
                        CellGrid.GetCells(sheet)[num, 2].CellNumber = item.Id;
                        CellGrid.GetCells(sheet)[num, 3].CellNumber = ElementMaterialAccessor1D.Get(item);
                        CellGrid.GetCells(sheet)[num, 4].CellNumber = InstanceHolder0264.Get(item);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors WriteReinforcementSheet step for step, differing only in sheet name and input
        /// type; keeping the two layouts in step means changing both.
        /// </summary>
        private void WriteTendonSheet(ExcelSheet sheet, IEnumerable<ITendon2D> tendons2d)
        {
            sheet.Name = ResourceStrings.GetText(2391);
            CellGrid.GetCells(sheet)[1, 1].CellText = ResourceStrings.GetText(2248);
            CellGrid.GetCells(sheet)[1, 2].CellText = ResourceStrings.GetText(2257);
            CellGrid.GetCells(sheet)[1, 3].CellText = ResourceStrings.GetText(2272);
            CellGrid.GetCells(sheet)[1, 4].CellText = ResourceStrings.GetText(2283);
            int num = 1;
            var members = tendons2d;
            IList<IFemElement1D> elements = null;
            foreach (var member in members)
            {
                if (ElmKeeper.TryGetElements(SingletonHolder1403.Get(DictionaryValueGetter.FindNodePoint(this.nonLinearResults[0])), InstanceHolder1112.Get(member), ref elements))
                {
                    foreach (var item in elements)
                    {
                        // The counter advances before the write, so the last row written equals
                        // the total element count plus one.
                        num++;
                        CellGrid.GetCells(sheet)[num, 1].CellText = string.IsNullOrWhiteSpace(member.Name) ? "" : member.Name;
                        CellGrid.GetCells(sheet)[num, 2].CellNumber = item.Id;
                        CellGrid.GetCells(sheet)[num, 3].CellNumber = ElementMaterialAccessor1D.Get(item);
                        CellGrid.GetCells(sheet)[num, 4].CellNumber = InstanceHolder0264.Get(item);
                    }
                }
            }
        }
    }
}
