/*
 * Builds the protocol table of shear looped bars and returns null when the list is null or empty.
 * Table first turns each bar set into a ShearLoopedBarVM row. Two-way (2D) sets are read per layer
 * and carry an angle, while other sets add up their looped bars. It then picks one of two column
 * layouts, depending on whether any set was 2D, and passes the rows and columns to SimpleTable.
 */
using static GALVENO.Extension;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.Services.Converters;
using PrideZa.Translation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// One table row per bar set. The first argument of each TableColumnDefinition in Table is one
    /// of these property names, so renaming a property means changing that string too.
    /// </summary>
    internal class ShearLoopedBarVM
    {
        internal int Id { get; set; }

        internal double Diameter { get; set; }

        /// <summary>
        /// Filled only for non-2D sets, as bar count times the first bar's AreaCoeff, so it can be
        /// fractional. 2D rows leave it at 0.
        /// </summary>
        internal double Number { get; set; }

        internal double DistanceFirstDir { get; set; }

        /// <summary>
        /// Holds a different quantity on each path. For 2D sets it is bar area divided by both
        /// spacings, an area per unit area. For other sets it is the total area of all bars in the
        /// set.
        /// </summary>
        internal double As { get; set; }

        internal double LayerAngle { get; set; }

        internal double DistanceSecondDir { get; set; }

        internal double DiameterOmMandrel { get; set; }

        internal double EndEdgeLength { get; set; }

        internal GALVENO.StructModel.Libraries.Material.IMaterial Material { get; set; }
    }

    /// <summary>
    /// Vypise tabulku vazby nebo spony - nevypise nic pokud je links prazdny
    /// </summary>
    public class HtmlTableLinks : HtmlTable
    {
        private IList<IShearLoopedBars> links;
        public HtmlTableLinks(IList<IShearLoopedBars> links, ResourceDictionary resources)
            : base(resources)
        {
            this.links = links;
        }

        public override SimpleTable Table()
        {
            if (this.links == null || this.links.Count() < 1)
                return null;

            // Becomes true as soon as any set is 2D. It then selects the 2D column layout for the
            // whole table, including rows that came from non-2D sets, which keep LayerAngle at 0.
            bool isLinks2D = false;
            List<ShearLoopedBarVM> vm = new List<ShearLoopedBarVM>();
            foreach (IShearLoopedBars linkBar in this.links)
            {
                if (linkBar is IShearLoopedBars2D)
                {
                    isLinks2D = true;
                    IShearLoopedBars2D linkBar2D = linkBar as IShearLoopedBars2D;
                    // As is computed only when both spacings pass IsGreater(0, 1e-5), so the
                    // division never uses a zero spacing; otherwise it is 0. Example: diameter
                    // 0.01 and spacings 0.2 and 0.2 give π·0.0001/4 = 7.854e-5, divided by 0.04 =
                    // 1.963e-3.
                    vm.Add(new ShearLoopedBarVM()
                    {
                        Id = linkBar.Id,
                        Diameter = linkBar.Diameter,
                        DistanceFirstDir = linkBar.BarsDistanceFirstDir,
                        As = (linkBar.BarsDistanceFirstDir.IsGreater(0, 1e-5) && linkBar.BarsDistanceSecondDir.IsGreater(0, 1e-5)) ? Math.PI * Math.Pow(linkBar.Diameter, 2) / 4d / (linkBar.BarsDistanceFirstDir) / (linkBar.BarsDistanceSecondDir) : 0,
                        DistanceSecondDir = linkBar.BarsDistanceSecondDir,
                        EndEdgeLength = linkBar.EndEdgeLength,
                        DiameterOmMandrel = linkBar.InnerDiameterOfMandrel,
                        Material = linkBar.Material,
                        LayerAngle = linkBar2D.LayerAngle
                    });
                }
                else
                {                    
                    // Only the first looped bar is read, and its AreaCoeff is applied to the whole
                    // set. A set with no bars is left out of the table.
                    IOneLoopedBar barLink = linkBar.Bars.FirstOrDefault();
                    if (barLink != null)
                    {
                        // Example: 4 bars with AreaCoeff 2 and diameter 0.01 give Number 8 and As
                        // = 7.854e-5 · 4 · 2 = 6.283e-4.
                        vm.Add(new ShearLoopedBarVM()
                        {
                            Id = linkBar.Id,
                            Diameter = linkBar.Diameter,
                            Number = linkBar.Bars.Count * barLink.AreaCoeff,
                            DistanceFirstDir = linkBar.BarsDistanceFirstDir,
                            As = Math.PI * Math.Pow(linkBar.Diameter, 2) / 4d * linkBar.Bars.Count * barLink.AreaCoeff,
                            DistanceSecondDir = linkBar.BarsDistanceSecondDir,
                            EndEdgeLength = linkBar.EndEdgeLength,
                            DiameterOmMandrel = linkBar.InnerDiameterOfMandrel,
                            Material = linkBar.Material
                        });
                    }
                }
            }

            List<TableColumnDefinition> columns = new List<TableColumnDefinition>()
            {
                new TableColumnDefinition("Id", Resources.ReinfSectionDictionary_layer),
                new TableColumnDefinition("Diameter", "Ø", new CI.Common.UnitConverters.PLConverter())
            };

            if (isLinks2D)
            {
                // The 2D layout shows spacings in both directions, with x and y subscripts, plus
                // the layer angle, and has no Number column.
                columns.Add(new TableColumnDefinition("DistanceFirstDir", ProtocolHelpersCs.WriteSubscriptValue(Resources.ReinfSectionDictionary_distance, "x"), new CI.Common.UnitConverters.PLConverter()));
                columns.Add(new TableColumnDefinition("DistanceSecondDir", ProtocolHelpersCs.WriteSubscriptValue(Resources.ReinfSectionDictionary_distance, "y"), new CI.Common.UnitConverters.PLConverter()));
                columns.Add(new TableColumnDefinition("As", ProtocolHelpersCs.WriteSubscriptValue("A", "s"), new CI.Common.UnitConverters.PLLConverter()));
                columns.Add(new TableColumnDefinition("LayerAngle", Resources.ReinfSectionDictionary_angle, new CI.Common.UnitConverters.AngleConverter()));
                columns.Add(new TableColumnDefinition("DiameterOmMandrel", Resources.ReinfSectionDictionary_DiameterMandrel, new CI.Common.UnitConverters.CoeffConverter(), null, string.Empty));                
                columns.Add(new TableColumnDefinition("EndEdgeLength", Resources.ReinfSectionDictionary_AnchorageLength, new CI.Common.UnitConverters.PLConverter()));
                columns.Add(new TableColumnDefinition("Material", Resources.ReinfSectionDictionary_material, new MaterialNameConverter(), null, string.Empty));
            }
            else
            {
                // The non-2D layout starts with the count n and labels the second spacing S with
                // subscript s. It has no angle column.
                columns.Add(new TableColumnDefinition("Number", "n", new CI.Common.UnitConverters.CoeffConverter(), null, string.Empty));
                columns.Add(new TableColumnDefinition("DistanceFirstDir", Resources.ReinfSectionDictionary_distance, new CI.Common.UnitConverters.PLConverter()));
                columns.Add(new TableColumnDefinition("As", ProtocolHelpersCs.WriteSubscriptValue("A", "s"), new CI.Common.UnitConverters.PLLConverter()));
                columns.Add(new TableColumnDefinition("DistanceSecondDir", ProtocolHelpersCs.WriteSubscriptValue("S", "s"), new CI.Common.UnitConverters.PLConverter()));
                columns.Add(new TableColumnDefinition("DiameterOmMandrel", Resources.ReinfSectionDictionary_DiameterMandrel, new CI.Common.UnitConverters.CoeffConverter(), null, string.Empty));                                
                columns.Add(new TableColumnDefinition("EndEdgeLength", Resources.ReinfSectionDictionary_AnchorageLength, new CI.Common.UnitConverters.PLConverter()));
                columns.Add(new TableColumnDefinition("Material", Resources.ReinfSectionDictionary_material, new MaterialNameConverter(), null, string.Empty));
            }

            // If every non-2D set was skipped for having no bars, vm is empty, but a table with
            // headers is still returned.
            return new SimpleTable(vm, columns);
        }

       
    }
}
