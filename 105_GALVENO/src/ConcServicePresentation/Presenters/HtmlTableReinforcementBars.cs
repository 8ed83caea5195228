/*
 * Builds the protocol table of longitudinal bars, tendons or tendon ducts. Table fills each row
 * according to that item's own type, but takes the Id header and the type-specific columns from
 * the first item only. Centre-point columns are then added for every layout, and bent-up columns
 * when any row is bent up, before rows and columns go to SimpleTable. It returns null for a null
 * or empty list or for a null first item.
 */
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.Services.Concrete.ReinforcedSection;
using PrideZa.Translation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.UI.Services.Converters;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Row model whose property names are the strings used in Table's column definitions. Only the
    /// properties that fit the row's item kind are set, and the rest stay at their defaults.
    /// </summary>
    internal class HtmlTableReinforcementBarsVM
    {
        internal int Id { get; set; }

        internal double Diameter { get; set; }

        /// <summary>
        /// Set for tendons only, and shown only when at least one item is post-tensioned.
        /// </summary>
        internal int NumStrandsInTendon { get; set; }

        internal double TendonArea { get; set; }

        internal bool IsPostTensioned { get; set; }

        internal IMaterial Material { get; set; }

        /// <summary>
        /// Set for tendon ducts only. Duct rows leave Material null.
        /// </summary>
        internal MaterialDuct MaterialDuct { get; set; }

        internal double CentrePointX { get; set; }

        internal double CentrePointY { get; set; }

        /// <summary>
        /// Set for plain bars only. When it is false, the bent-up distance and both inclinations
        /// are stored as 0.
        /// </summary>
        internal bool BentUpBar { get; set; }

        internal double BentUpDistance { get; set; }        

        internal double InclinationXY { get; set; }

        internal double InclinationXZ { get; set; }

        internal double InclinationYZ { get; set; }
    }

    /// <summary>
    /// Vypise tabulku s treny
    /// </summary>
    public class HtmlTableReinforcementBars : HtmlTable
    {
        private IList<IReinfBarBase> bars;
        public HtmlTableReinforcementBars(IList<IReinfBarBase> bars, ResourceDictionary resources)
            : base(resources)
        {
            this.bars = bars;
        }

        public override SimpleTable Table()
        {
            if (this.bars == null || this.bars.Count < 1)
                return null;

            // The list is known to be non-empty here, but its first element can still be null,
            // which also yields no table.
            IReinfBarBase barBase0 = this.bars.FirstOrDefault();
            if (barBase0 == null)
                return null;

            List<HtmlTableReinforcementBarsVM> vm = new List<HtmlTableReinforcementBarsVM>();

            // The Id header names the kind of the first element: bar by default, or tendon or
            // tendon duct when the first item is one of those.
            string barId = Resources.ReinfSectionDictionary_bar;
            if (barBase0 is ITendonBar)
            {
                barId = PrideZa.Translation.Resources.ReinfSectionDictionary_tendon;
            }
            else if (barBase0 is ITendonDuctBar)
            {
                barId = PrideZa.Translation.Resources.ReinfSectionDictionary_tendonDuct;
            }

            // Each row follows its own item's type, so in a mixed list a row can lack values for
            // the columns chosen from the first item.
            foreach (IReinfBarBase barBase in this.bars)
            {
                if (barBase is ITendonBar)
                {
                    vm.Add(new HtmlTableReinforcementBarsVM()
                    {
                        Id = barBase.Id,
                        NumStrandsInTendon = (barBase as ITendonBar).NumStrandsInTendon,
                        TendonArea = (barBase as ITendonBar).TendonArea,
                        IsPostTensioned = (barBase as ITendonBar).IsPostTensioned,
                        Material = barBase.Material,
                        CentrePointX = barBase.CentrePoint.X,
                        CentrePointY = barBase.CentrePoint.Y
                    });
                }
                else if (barBase is ITendonDuctBar)
                {
                    vm.Add(new HtmlTableReinforcementBarsVM()
                    {
                        Id = barBase.Id,
                        Diameter = barBase.Diameter,
                        MaterialDuct = (barBase as ITendonDuctBar).MaterialDuct,
                        CentrePointX = barBase.CentrePoint.X,
                        CentrePointY = barBase.CentrePoint.Y
                    });
                }
                else
                {
                    // Bent-up values are copied only when BentUpBar is true, so a straight bar
                    // shows zeros whatever its bent-up properties hold.
                    vm.Add(new HtmlTableReinforcementBarsVM()
                    {
                        Id = barBase.Id,
                        Diameter = barBase.Diameter,
                        Material = barBase.Material,
                        CentrePointX = barBase.CentrePoint.X,
                        CentrePointY = barBase.CentrePoint.Y,
                        BentUpBar = barBase.BentUpBar,
                        BentUpDistance = (barBase.BentUpBar) ? barBase.BentUpDistance : 0,
                        InclinationXZ = (barBase.BentUpBar) ? barBase.BarInclXZ : 0,
                        InclinationYZ = (barBase.BentUpBar) ? barBase.BarInclYZ : 0
                    });
                }
            }

            List<TableColumnDefinition> columns = new List<TableColumnDefinition>()
            {
                new TableColumnDefinition("Id", barId),
            };

            // The column set follows barBase0, matching the Id header chosen above.
            if (barBase0 is ITendonBar)
            {
                // The strand-count column is added only if at least one item is post-tensioned;
                // otherwise TendonArea comes right after the Id column.
                if (bars.Any(b => (b as ITendonBar).IsPostTensioned))
                {
                    columns.Add(new TableColumnDefinition("NumStrandsInTendon", ProtocolHelpersCs.WriteSubscriptValue("n", "s")));
                }
                columns.Add(new TableColumnDefinition("TendonArea", ProtocolHelpersCs.WriteSubscriptValue("A", "s"), new CI.Common.UnitConverters.PLLConverter()));
                columns.Add(new TableColumnDefinition("IsPostTensioned", Resources.ReinfSectionDictionary_typeOfPrestressing, new TypePrestressingConverter(), null, string.Empty));
                columns.Add(new TableColumnDefinition("Material", Resources.ReinfSectionDictionary_material, new MaterialNameConverter(), null, string.Empty));
            }
            else if (barBase0 is ITendonDuctBar)
            {
                columns.Add(new TableColumnDefinition("Diameter", "Ø", new CI.Common.UnitConverters.PLConverter()));
                columns.Add(new TableColumnDefinition("MaterialDuct", Resources.ReinfSectionDictionary_material, new TendonDuctMaterialConverter(), null, string.Empty));

            }
            else
            {
                columns.Add(new TableColumnDefinition("Diameter", "Ø", new CI.Common.UnitConverters.PLConverter()));                
                columns.Add(new TableColumnDefinition("Material", Resources.ReinfSectionDictionary_material, new MaterialNameConverter(), null, string.Empty));
            }


            // These columns are common to every layout. The row's X coordinate appears under
            // header Y and its Y coordinate under header Z.
            columns.Add(new TableColumnDefinition("CentrePointX", "Y", new CI.Common.UnitConverters.PLConverter()));
            columns.Add(new TableColumnDefinition("CentrePointY", "Z", new CI.Common.UnitConverters.PLConverter()));

            // Decided from the rows, not from the first item, so a single bent-up bar anywhere
            // adds these four columns to the whole table.
            if (vm.Any(b => b.BentUpBar))
            {
                columns.Add(new TableColumnDefinition("BentUpBar", PrideZa.Translation.Resources.ReinfSectionDictionary_bentUp, new BoolNameConverter(), null, null));
                columns.Add(new TableColumnDefinition("BentUpDistance", ProtocolHelpersCs.WriteSubscriptValue("s", "b"), new CI.Common.UnitConverters.PLConverter()));
                columns.Add(new TableColumnDefinition("InclinationXZ", ProtocolHelpersCs.WriteSubscriptValue("α", "XZ"), new CI.Common.UnitConverters.AngleConverter()));
                columns.Add(new TableColumnDefinition("InclinationYZ", ProtocolHelpersCs.WriteSubscriptValue("α", "YZ"), new CI.Common.UnitConverters.AngleConverter()));
            }

            return new SimpleTable(vm, columns);
        }
    }
}
