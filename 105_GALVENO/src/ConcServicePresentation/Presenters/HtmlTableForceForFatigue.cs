/*
 * Builds a two-row fatigue table of internal forces for one combination result, with the maximum
 * cyclic load first and the minimum second. Each column binds by name to a FatigueInternalForce
 * property and carries a unit converter plus a parameter naming the component. The shear column
 * shows a separately computed Q rather than Qy, and its sign is set from the two shear direction
 * vectors. If either extreme is missing, null is returned instead of a table.
 */
using System.Collections.Generic;
using System.Windows;
using CI.Common;
using CI.Common.UnitConverters;
using CI.Common.VectorExtensions;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using ServicePointResources = GALVENO.UI.Concrete.ServicePoint.Properties.Resources;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableForceForFatigue : HtmlTable
    {
        /// <summary>
        /// Read only inside Table, so missing extremes are detected there and not at construction.
        /// </summary>
        private readonly ResFatigueOneCombiEC2 resFatigueOneCombiEC2;

        public HtmlTableForceForFatigue(
            ResFatigueOneCombiEC2 resFatigueOneCombiEC2,
            ResourceDictionary resources)
            : base(resources)
        {
            this.resFatigueOneCombiEC2 = resFatigueOneCombiEC2;
        }

        public override SimpleTable Table()
        {
            string simbN = "N";
            var positionColumn = new TableColumnDefinition(
                "Position",
                Resources.DictionaryConcreteResultsString_HeaderRecalculatedInternalForcesTo,
                null,
                ServicePointResources.FatigueCyclicExplanation);

            var normalColumn = new TableColumnDefinition(
                "N",
                ProtocolHelpersCs.WriteSubscriptValue("N", "Ed,tot"),
                new ForceConverter(),
                Resources.DictionaryConcreteResultsString_ConcreteNEdExplanation);

            // Binds to Q, not Qy, so it shows the sign-adjusted value computed below.
            var shearYColumn = new TableColumnDefinition(
                "Q",
                ProtocolHelpersCs.WriteSubscriptValue("V", "Ed"),
                new ForceConverter(),
                Resources.DictionaryConcreteResultsString_ConcreteVEdExplanation);

            var torsionColumn = new TableColumnDefinition(
                "Mx",
                ProtocolHelpersCs.WriteSubscriptValue("T", "Ed"),
                new BendMomentConverter(),
                Resources.DictionaryConcreteResultsString_ConcreteTEdExplanation);

            var bendingYColumn = new TableColumnDefinition(
                "My",
                ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,ytot"),
                new BendMomentConverter(),
                Resources.DictionaryConcreteResultsString_ConcreteMEydExplanation);

            var bendingZColumn = new TableColumnDefinition(
                "Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,ztot"),
                new BendMomentConverter(),
                Resources.DictionaryConcreteResultsString_ConcreteMEzdExplanation);

            normalColumn.ConverterParameter = simbN;
            shearYColumn.ConverterParameter = "Vy";
            torsionColumn.ConverterParameter = "Mx";
            bendingYColumn.ConverterParameter = "My";
            bendingZColumn.ConverterParameter = "Mz";

            var columns = new List<TableColumnDefinition>
                {
                    positionColumn, normalColumn, shearYColumn, torsionColumn, bendingYColumn, bendingZColumn,
                };

            if (resFatigueOneCombiEC2.InternalForceMax == null || resFatigueOneCombiEC2.InternalForceMin == null)
            {
                return null;
            }

            double max = resFatigueOneCombiEC2.InternalForceMax.GetQ();
            double min = resFatigueOneCombiEC2.InternalForceMin.GetQ();

            var shearMax = resFatigueOneCombiEC2.InternalForceMax.GetShearDirection();
            // The * operator on two System.Windows.Vector values is the dot product, so this tests
            // whether the components of shearMax sum to a negative number; when they do, both
            // values are negated together, which keeps their sign relative to each other.
            if (System.Math.Sign(new Vector(1, 1) * shearMax) == -1)
            {
                // opposite ConvertedQy direction as shear direction
                max *= -1;
                min *= -1;
            }
            var shearMin = resFatigueOneCombiEC2.InternalForceMin.GetShearDirection();
            // A negative dot product means the two shear directions point more than 90 degrees
            // apart, so only min is negated. Example: max 10, min 4 and shearMax (0,-1) give max
            // -10 and min -4; shearMin (0,1) then gives a dot product of -1, so min returns to 4.
            if (System.Math.Sign(shearMax * shearMin) == -1)
            {
                // opposite ConvertedQy direction as shear direction
                min *= -1;
            }

            // Row order is fixed, max row then min row, and each row keeps its own full set of
            // force components.
            return new SimpleTable(
                new[]
                    {
                        new FatigueInternalForce(ServicePointResources.MaxCyclicLoad, resFatigueOneCombiEC2.InternalForceMax, max),
                        new FatigueInternalForce(ServicePointResources.MinCyclicLoad, resFatigueOneCombiEC2.InternalForceMin, min)
                    },
                columns);
        }
    }
}
