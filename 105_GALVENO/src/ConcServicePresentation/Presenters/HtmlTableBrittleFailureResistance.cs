/*
 * Builds a two-row table that sets the forces under reduced prestress against the ultimate forces
 * and the tensile stress values of the brittle-failure check. Table() defines six columns whose
 * paths match the properties of the nested BrittleFailureLineVM class. It always adds exactly two
 * lines, a forces line and a resistance line. When either force object on the result is null, that
 * line is still added with NaN force values, so the table keeps its two-row shape.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Converter;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Collections.Generic;
using GALVENO.Services.Concrete.ServicePoint.Results;
using System;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableBrittleFailureResistance : HtmlTable
    {
        IResSLSBrittleFailure actResult;
        public HtmlTableBrittleFailureResistance(IResSLSBrittleFailure actResult, ResourceDictionary resources) : base(resources)
        {
            this.actResult = actResult;
        }

        public override SimpleTable Table()
        {
            // Get unit and convert it
            TableColumnDefinition type = new TableColumnDefinition("Type", Resources.DictionaryConcreteResultsString_BrittleFailureType);
            TableColumnDefinition n = new TableColumnDefinition("N", "N", new ForceConverter());
            TableColumnDefinition my = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter());
            TableColumnDefinition mz = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter());
            TableColumnDefinition sigmact = new TableColumnDefinition("Sigmact", ProtocolHelpersCs.WriteSubscriptValue("σ", "ct"), new StressConverter(), Resources.DictionaryConcreteResultsString_BrittleFailureSigmactExplanation, true);
            TableColumnDefinition fctm = new TableColumnDefinition("Fctm", ProtocolHelpersCs.WriteSubscriptValue("f", "ctm"), new StressConverter(), Resources.DictionaryConcreteResultsString_MaterialfctmExplanation, true);

            // Sigmact and Fctm share StressConverter and carry explanation texts, unlike the plain
            // force and moment columns set up here.
            n.ConverterParameter = "N";
            my.ConverterParameter = "My";
            mz.ConverterParameter = "Mz";

            List<TableColumnDefinition> cols = new List<TableColumnDefinition>();
            cols.Add(type);
            cols.Add(n);
            cols.Add(my);
            cols.Add(mz);
            cols.Add(sigmact);
            cols.Add(fctm);

            List<object> rows = new List<object>();
            // The forces line never carries stresses: Sigmact and Fctm are NaN whether or not the
            // force object exists.
            if (actResult.ForcesWithReducedPrestress != null)
            {
                rows.Add(new BrittleFailureLineVM(Resources.DictionaryConcreteResultsString_BrittleFailureForces, actResult.ForcesWithReducedPrestress.N, actResult.ForcesWithReducedPrestress.My, actResult.ForcesWithReducedPrestress.Mz, Double.NaN, Double.NaN));
            }
            else
            {
                // With no forces available, all five numeric cells are NaN and only the label
                // remains.
                rows.Add(new BrittleFailureLineVM(Resources.DictionaryConcreteResultsString_BrittleFailureForces, Double.NaN, Double.NaN, Double.NaN, Double.NaN, Double.NaN));
            }
            // The resistance line always carries SigmaCt and Fctm from the result; only its three
            // force values depend on this null check.
            if (actResult.UltimiteForcesWithReducedPrestress != null)
            {
                rows.Add(new BrittleFailureLineVM(Resources.DictionaryConcreteResultsString_BrittleFailureResistance, actResult.UltimiteForcesWithReducedPrestress.N, actResult.UltimiteForcesWithReducedPrestress.My, actResult.UltimiteForcesWithReducedPrestress.Mz, actResult.SigmaCt, actResult.Fctm));
            }
            else
            {
                // Missing ultimate forces leave N, My and Mz as NaN while the stress values are
                // still filled. For example, a result with stresses but no ultimate forces gives
                // three NaN cells followed by two numbers.
                rows.Add(new BrittleFailureLineVM(Resources.DictionaryConcreteResultsString_BrittleFailureResistance, Double.NaN, Double.NaN, Double.NaN, actResult.SigmaCt, actResult.Fctm));
            }

            if (rows.Count == 0)
            {
                return null;
            }

            return new SimpleTable(rows, cols);
        }

        /// <summary>
        /// Read-only row holder; its property names must match the column paths Type, N, My, Mz,
        /// Sigmact and Fctm for the values to appear.
        /// </summary>
        class BrittleFailureLineVM
        {
            private string type;
            private double n;
            private double my;
            private double mz;
            private double sigmact;
            private double fctm;
            public BrittleFailureLineVM(string type, double n, double my, double mz, double sigmact, double fctm)
            {
                this.type = type;
                this.n = n;
                this.my = my;
                this.mz = mz;
                this.sigmact = sigmact;
                this.fctm = fctm;
            }
            public string Type { get => type; }
            public double N { get => n; }
            public double My { get => my; }
            public double Mz { get => mz; }
            public double Sigmact { get => sigmact; }
            public double Fctm { get => fctm; }
        }
    }

}
