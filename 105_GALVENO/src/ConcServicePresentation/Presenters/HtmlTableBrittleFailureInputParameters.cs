/*
 * Builds a two-row table that compares prestress before and after reduction for the
 * brittle-failure check. Table() defines six columns whose path strings match the property names
 * of the nested BrittleFailureLine class. It then creates one line from the original prestress
 * force and area, and one from the reduced force, area and reduction factor. These lines, not the
 * result object, are the rows, so the columns bind to BrittleFailureLine properties.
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
    public class HtmlTableBrittleFailureInputParameters : HtmlTable
    {
        IResSLSBrittleFailure actResult;
        public HtmlTableBrittleFailureInputParameters(IResSLSBrittleFailure actResult, ResourceDictionary resources) : base(resources)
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
            TableColumnDefinition area = new TableColumnDefinition("Area", ProtocolHelpersCs.WriteSubscriptValue("A", "p"), new PLLConverter(), Resources.DictionaryConcreteResultsString_BrittleFailureApExplanation, true);
            TableColumnDefinition factor = new TableColumnDefinition("Factor", Resources.DictionaryConcreteResultsString_BrittleFailureReductionFactor, new CoeffConverter(), Resources.DictionaryConcreteResultsString_BrittleFailureReductionFactorExplanation, true);

            // The force and moment columns pass their own component name as converter parameter;
            // Area and Factor pass none.
            n.ConverterParameter = "N";
            my.ConverterParameter = "My";
            mz.ConverterParameter = "Mz";

            List<TableColumnDefinition> cols = new List<TableColumnDefinition>();
            cols.Add(type);
            cols.Add(n);
            cols.Add(my);
            cols.Add(mz);
            cols.Add(area);
            cols.Add(factor);

            List<object> rows = new List<object>();
            // The original line has no reduction factor, so NaN fills its Factor cell; how NaN
            // appears depends on CoeffConverter.
            rows.Add(new BrittleFailureLine(Resources.DictionaryConcreteResultsString_BrittleFailureOriginal, actResult.OriginalPrestressForce.N, actResult.OriginalPrestressForce.My, actResult.OriginalPrestressForce.Mz, actResult.OriginalPrestressArea, Double.NaN));
            // Both lines read from actResult without a null check, so OriginalPrestressForce and
            // ReducedPrestressForce must be set before Table() is called.
            rows.Add(new BrittleFailureLine(Resources.DictionaryConcreteResultsString_BrittleFailureReduced, actResult.ReducedPrestressForce.N, actResult.ReducedPrestressForce.My, actResult.ReducedPrestressForce.Mz, actResult.ReducedPrestressArea, actResult.PrestressReductionFactor));

            if (rows.Count == 0)
            {
                return null;
            }

            return new SimpleTable(rows, cols);
        }

        /// <summary>
        /// Read-only row holder whose property names Type, N, My, Mz, Area and Factor must stay
        /// equal to the column path strings above; renaming one breaks that column's binding.
        /// </summary>
        class BrittleFailureLine
        {
            private string type;
            private double n;
            private double my;
            private double mz;
            private double area;
            private double factor;
            public BrittleFailureLine(string type, double n, double my, double mz, double area, double factor)
            {
                this.type = type;
                this.n = n;
                this.my = my;
                this.mz = mz;
                this.area = area;
                this.factor = factor;
            }
            public string Type { get => type; }
            public double N { get => n; }
            public double My { get => my; }
            public double Mz { get => mz; }
            public double Area { get => area;}
            public double Factor { get => factor; }
        }
    }

}
